using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Platforms
{
    /// <summary>
    /// What differs between Windows, macOS and other Unix systems: folders, processes and
    /// running a command.
    /// </summary>
    public static class Platform
    {
        static bool s_bInitialised;
        static bool s_bMac;

        /// <summary>Finds out which system runs the program; done once, on first need.</summary>
        public static void InitPlatform()
        {
            if (s_bInitialised)
                return;
            s_bMac = Environment.OSVersion.Platform == PlatformID.MacOSX
                || (Environment.OSVersion.Platform == PlatformID.Unix && Directory.Exists("/System/Library/CoreServices"));
            s_bInitialised = true;
        }

        public static bool IsMacRunning()
        {
            InitPlatform();
            return s_bMac;
        }

        /// <summary>True on any Unix-like system, macOS included.</summary>
        public static bool IsNixRunning()
        {
            PlatformID ePlatform = Environment.OSVersion.Platform;
            return ePlatform == PlatformID.Unix || ePlatform == PlatformID.MacOSX;
        }

        public static string AppendBS(this string sPath)
        {
            return DalvoniaSharedLib.PathHelper.AddBS(sPath);
        }

        public static string GetSpecialFolderPath(Environment.SpecialFolder eFolder)
        {
            return Environment.GetFolderPath(eFolder);
        }

        public static string GetUserProfilePath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        }

        /// <summary>The folder of the program's files.</summary>
        public static string GetExecutableDir()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>Session 0 is where services run, without a desktop.</summary>
        public static bool IsRunningInSystemSession(int nSessionId)
        {
            return !IsNixRunning() && nSessionId == 0;
        }

        /// <summary>Another running copy of this program (same process name), or null.</summary>
        public static Process GetDalvoniaProcess()
        {
            Process oSelf = Process.GetCurrentProcess();
            foreach (Process oProcess in Process.GetProcessesByName(oSelf.ProcessName))
            {
                if (oProcess.Id != oSelf.Id)
                    return oProcess;
            }
            return null;
        }

        /// <summary>
        /// 64-bit FNV-1a hash of a path or name, without regard to letter case (as Windows
        /// compares paths); the key of the program's path tables.
        /// </summary>
        public static ulong ComputeHash(string sText)
        {
            return ComputeHashEx((sText ?? string.Empty).ToLowerInvariant());
        }

        /// <summary>64-bit FNV-1a hash of the text's UTF-8 bytes, letter case counting.</summary>
        public static ulong ComputeHashEx(string sText)
        {
            ulong uHash = 14695981039346656037UL;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(sText ?? string.Empty))
            {
                uHash ^= b;
                uHash *= 1099511628211UL;
            }
            return uHash;
        }

        /// <summary>Runs a command, waits for it and gives its standard output; returns its exit code, -1 when it cannot start.</summary>
        public static int Execute(string sCommand, string sArguments, out string sOutput)
        {
            sOutput = string.Empty;
            try
            {
                ProcessStartInfo oInfo = new ProcessStartInfo(sCommand, sArguments);
                oInfo.UseShellExecute = false;
                oInfo.RedirectStandardOutput = true;
                oInfo.CreateNoWindow = true;
                using (Process oProcess = Process.Start(oInfo))
                {
                    sOutput = oProcess.StandardOutput.ReadToEnd();
                    oProcess.WaitForExit();
                    return oProcess.ExitCode;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }

    /// <summary>Whether the user is in a full-screen program (a game, a presentation), when notifications should wait.</summary>
    public static class NotificationStateCheck
    {
        enum QUERY_USER_NOTIFICATION_STATE
        {
            QUNS_NOT_PRESENT = 1,
            QUNS_BUSY = 2,
            QUNS_RUNNING_D3D_FULL_SCREEN = 3,
            QUNS_PRESENTATION_MODE = 4,
            QUNS_ACCEPTS_NOTIFICATIONS = 5,
            QUNS_QUIET_TIME = 6,
            QUNS_APP = 7
        }

        [DllImport("shell32.dll")]
        static extern int SHQueryUserNotificationState(out QUERY_USER_NOTIFICATION_STATE pquns);

        public static bool IsFullScreenAppRunning()
        {
            try
            {
                QUERY_USER_NOTIFICATION_STATE eState;
                if (SHQueryUserNotificationState(out eState) != 0)
                    return false;
                return eState == QUERY_USER_NOTIFICATION_STATE.QUNS_BUSY
                    || eState == QUERY_USER_NOTIFICATION_STATE.QUNS_RUNNING_D3D_FULL_SCREEN
                    || eState == QUERY_USER_NOTIFICATION_STATE.QUNS_PRESENTATION_MODE;
            }
            catch (Exception)
            {
                // No shell to ask: nothing is known to be full screen.
                return false;
            }
        }
    }

    public static class SysEnvironment
    {
        /// <summary>The system's double-click time, in milliseconds.</summary>
        public static double GetDoubleClickTime()
        {
            return System.Windows.Forms.SystemInformation.DoubleClickTime;
        }
    }

    /// <summary>A drive that came or went.</summary>
    public class DriveDetectorEventArgs : EventArgs
    {
        public string Drive = string.Empty;
    }

    /// <summary>
    /// One program copy per lock file: the first to open the file keeps it open and locked for
    /// its lifetime.
    /// </summary>
    public static class ProcessLock
    {
        public enum FlockResult
        {
            Ok,
            Fail
        }

        static FileStream s_oLockFile;

        public static FlockResult TryNamedLock(string sLockPath)
        {
            if (s_oLockFile != null)
                return FlockResult.Ok;
            try
            {
                string sDir = Path.GetDirectoryName(sLockPath);
                if (!string.IsNullOrEmpty(sDir))
                    Directory.CreateDirectory(sDir);
                s_oLockFile = new FileStream(sLockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                s_oLockFile.Lock(0, 1);
                return FlockResult.Ok;
            }
            catch (IOException)
            {
                if (s_oLockFile != null)
                {
                    s_oLockFile.Dispose();
                    s_oLockFile = null;
                }
                return FlockResult.Fail;
            }
        }
    }
}
