using System.IO;
using GenieLog;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Objects the whole program shares. <see cref="ologger"/> is the program log, MainLog.txt
    /// in the logs folder unless <see cref="Settings.nLoadGlobalSettings"/> names another.
    /// </summary>
    public static class CoreStaticMembers
    {
        const string MAIN_LOG = "MainLog.txt";
        static readonly object s_oLock = new object();
        static Logger s_oLogger;
        static readonly IconOverlayHandler s_oOverlay = new IconOverlayHandler();

        public static Logger ologger
        {
            get
            {
                lock (s_oLock)
                {
                    if (s_oLogger == null)
                    {
                        Settings oSettings = Settings.GetInstance();
                        s_oLogger = NewLogger(Path.Combine(oSettings._DalvoniaPaths.LogsFolder, MAIN_LOG), oSettings._Configurations.EnableLog);
                    }
                    return s_oLogger;
                }
            }
        }

        /// <summary>The settings the backup engine runs with: the program's one settings object.</summary>
        public static Settings oSettings
        {
            get { return Settings.GetInstance(); }
        }

        /// <summary>The shell's backup-state icons; none while the backup markers are off.</summary>
        public static IconOverlayHandler oIconOverlayhandler
        {
            get { return Settings.GetInstance().IsMarkersDisabled() ? null : s_oOverlay; }
        }

        internal static void SetLogFile(string sPath, bool bEnabled)
        {
            lock (s_oLock)
            {
                if (s_oLogger != null)
                    s_oLogger.Dispose();
                s_oLogger = NewLogger(sPath, bEnabled);
            }
        }

        static Logger NewLogger(string sPath, bool bEnabled)
        {
            LogSettings oLogSettings = new LogSettings();
            oLogSettings.MultiInstance = true;
            oLogSettings.LoggingEnabled = bEnabled;
            oLogSettings.FilePath = sPath;
            return new Logger("Dalvonia", oLogSettings);
        }
    }
}
