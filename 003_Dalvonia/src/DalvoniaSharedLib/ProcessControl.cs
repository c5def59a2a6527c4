using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Keeps the program to one copy per session.
    /// </summary>
    public static class ProcessControl
    {
        private static Mutex s_instanceMutex;

        /// <summary>
        /// Takes the named mutex for this process. Returns true when this call created it, that is
        /// when no other copy holds it (callers treat true as "this is the first instance"). The
        /// mutex is kept for the life of the process. Where named mutexes are not shared between
        /// processes (mono off Windows), a lock on a file named after the mutex in the data folder
        /// stands for it.
        /// </summary>
        public static bool ThisProcessIsAlreadyRunning(string mutexName)
        {
            if (Platforms.Platform.IsNixRunning())
            {
                string sLockPath = Path.Combine(Dalvonia.Settings.GetInstance()._DalvoniaPaths.DataFolderPath,
                    (mutexName ?? "").Replace('\\', '_') + ".lock");
                return Platforms.ProcessLock.TryNamedLock(sLockPath) == Platforms.ProcessLock.FlockResult.Ok;
            }

            bool createdNew;
            Mutex mutex = new Mutex(true, mutexName, out createdNew);
            if (createdNew)
            {
                s_instanceMutex = mutex;
            }
            else
            {
                mutex.Dispose();
            }
            return createdNew;
        }

        /// <summary>
        /// True when another process of the given program (name with or without ".exe") runs in
        /// this process's session.
        /// </summary>
        public static bool IsProcessRunningOnSession(string processName)
        {
            string name = processName ?? "";
            if (name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                name = Path.GetFileNameWithoutExtension(name);

            Process current = Process.GetCurrentProcess();
            int sessionId = GetSessionId(current);
            foreach (Process process in Process.GetProcesses())
            {
                using (process)
                {
                    if (process.Id != current.Id && string.Equals(GetProgramName(process), name, StringComparison.OrdinalIgnoreCase)
                        && GetSessionId(process) == sessionId)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The process name, or for a program run by mono (whose process is named after mono) the
        /// name of the first .exe on its command line; "" for a process that went away.
        /// </summary>
        private static string GetProgramName(Process process)
        {
            try
            {
                string sName = process.ProcessName;
                string sCmdLine = "/proc/" + process.Id + "/cmdline";
                if (sName.StartsWith("mono", StringComparison.OrdinalIgnoreCase) && File.Exists(sCmdLine))
                {
                    foreach (string sArg in File.ReadAllText(sCmdLine).Split('\0'))
                    {
                        if (sArg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                            return Path.GetFileNameWithoutExtension(sArg);
                    }
                }
                return sName;
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static int GetSessionId(Process process)
        {
            try
            {
                return process.SessionId;
            }
            catch (Exception)
            {
                // Where sessions are not reported, every process counts as in the same session.
                return 0;
            }
        }
    }
}
