namespace JalteTra
{
    /// <summary>
    /// The older front's name for the one logger, <see cref="GenieLog.Logger"/>.
    /// </summary>
    public class Logger : GenieLog.Logger
    {
        public Logger(string sName, LogSettings oSettings)
            : base(sName, oSettings)
        {
        }
    }

    /// <summary>
    /// <see cref="GenieLog.LogSettings"/> filled in one call: console echo, lowest entry type, file,
    /// flush per entry, several processes on one file, server log.
    /// </summary>
    public class LogSettings : GenieLog.LogSettings
    {
        public LogSettings(bool bConsoleOutput, GenieLog.LogActionType eMinLogLevel, string sFilePath, bool bForceFlush, bool bMultiInstance, bool bIsServerLog)
        {
            this.bConsoleOutput = bConsoleOutput;
            MinLogLevel = eMinLogLevel;
            FilePath = sFilePath;
            this.bForceFlush = bForceFlush;
            MultiInstance = bMultiInstance;
            this.bIsServerLog = bIsServerLog;
        }
    }

    /// <summary>
    /// The entry types under the older front's name; they are <see cref="GenieLog.LogActionType"/> values.
    /// </summary>
    public static class LogActionType
    {
        public const GenieLog.LogActionType Copy = GenieLog.LogActionType.Copy;
        public const GenieLog.LogActionType Error = GenieLog.LogActionType.Error;
    }

    /// <summary>
    /// The entry statuses under the older front's name; they are <see cref="GenieLog.LogActionStatus"/> values.
    /// </summary>
    public static class LogActionStatus
    {
        public const GenieLog.LogActionStatus Failure = GenieLog.LogActionStatus.Failure;
    }
}
