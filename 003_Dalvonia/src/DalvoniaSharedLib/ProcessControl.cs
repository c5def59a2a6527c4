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
        /// mutex is kept for the life of the process.
        /// </summary>
        public static bool ThisProcessIsAlreadyRunning(string mutexName)
        {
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
            foreach (Process process in Process.GetProcessesByName(name))
            {
                using (process)
                {
                    if (process.Id != current.Id && GetSessionId(process) == sessionId)
                        return true;
                }
            }
            return false;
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
