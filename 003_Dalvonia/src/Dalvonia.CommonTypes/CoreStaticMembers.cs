using System.IO;
using GenieLog;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Objects the whole program shares. <see cref="ologger"/> is the program log, Dalvonia.txt in
    /// the logs folder, made on first use.
    /// </summary>
    public static class CoreStaticMembers
    {
        static readonly object s_oLock = new object();
        static Logger s_oLogger;

        public static Logger ologger
        {
            get
            {
                if (s_oLogger == null)
                {
                    lock (s_oLock)
                    {
                        if (s_oLogger == null)
                        {
                            LogSettings oLogSettings = new LogSettings();
                            oLogSettings.MultiInstance = true;
                            oLogSettings.FilePath = Path.Combine(Settings.GetInstance()._DalvoniaPaths.LogsFolder, "Dalvonia.txt");
                            s_oLogger = new Logger("Dalvonia", oLogSettings);
                        }
                    }
                }
                return s_oLogger;
            }
        }
    }
}
