using System;
using System.Diagnostics;
using System.IO;
using DalvoniaSharedLib;

namespace Dalvonia.DeltaManagers
{
    /// <summary>The sessions that build a file's differences to its stored version (rdiff).</summary>
    public static class RSyncManager
    {
        /// <summary>The process id of the running session, kept in the RSync temp folder.</summary>
        const string SESSION_FILE = "session.pid";

        /// <summary>
        /// Ends the rdiff process of the last session, if it still runs, and empties the RSync
        /// temp folder of its leftovers.
        /// </summary>
        public static void KillLastRdiffSession()
        {
            string sFolder = Settings.GetInstance()._DalvoniaPaths.RSyncTempFolder;
            if (string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder))
                return;
            string sSession = Path.Combine(sFolder, SESSION_FILE);
            int nPid;
            if (File.Exists(sSession) && int.TryParse(File.ReadAllText(sSession).Trim(), out nPid))
            {
                try
                {
                    using (Process oProcess = Process.GetProcessById(nPid))
                    {
                        if (oProcess.ProcessName.IndexOf("rdiff", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            oProcess.Kill();
                            oProcess.WaitForExit(5000);
                        }
                    }
                }
                catch (ArgumentException)
                {
                    // The session has ended already.
                }
            }
            PathHelper.EmptyDirectory(sFolder);
        }
    }
}
