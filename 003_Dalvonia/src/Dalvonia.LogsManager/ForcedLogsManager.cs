using System;
using System.IO;

namespace Dalvonia.LogsManager
{
    /// <summary>
    /// Sends the program's logs while support asks for them (the forced-logs flag): they are
    /// copied into the store, under Logs\&lt;machine&gt;\&lt;UTC time&gt; of the backup destination.
    /// </summary>
    public class ForcedLogsManager
    {
        /// <summary>Copies every log file; throws when the store cannot take them, so the caller tries again.</summary>
        public void SendLogs()
        {
            Settings oSettings = Settings.GetInstance();
            string sLogs = oSettings._DalvoniaPaths.LogsFolder;
            if (!Directory.Exists(sLogs))
                return;
            string sTarget = Path.Combine(oSettings.BackupDestinationFolder, "Logs", Environment.MachineName, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss"));
            Directory.CreateDirectory(sTarget);
            foreach (string sFile in Directory.GetFiles(sLogs))
            {
                // The logger keeps its file open: it is read shared.
                using (FileStream oIn = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (FileStream oOut = new FileStream(Path.Combine(sTarget, Path.GetFileName(sFile)), FileMode.Create, FileAccess.Write))
                    oIn.CopyTo(oOut);
            }
        }
    }
}
