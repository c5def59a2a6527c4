namespace GenieLog
{
    /// <summary>
    /// How a <see cref="Logger"/> writes: the file, whether it writes at all, the lowest entry
    /// type it keeps, and whether each entry is flushed at once.
    /// </summary>
    public class LogSettings
    {
        public bool LoggingEnabled = true;
        public bool bForceFlush = true;
        public bool MultiInstance = false;
        public bool bIsServerLog = false;
        /// <summary>Also echo each entry to the console.</summary>
        public bool bConsoleOutput = false;
        public LogActionType MinLogLevel = LogActionType.None;
        public string FilePath = string.Empty;

        public LogSettings()
        {
        }
    }
}
