namespace GenieLog
{
    /// <summary>
    /// Outcome written beside a log entry. Spellings that name the same outcome share a value.
    /// </summary>
    public enum LogActionStatus
    {
        Log = 0,
        Information = Log,
        ENTER = 1,
        Start = ENTER,
        FLAG_PROGRESS = 2,
        InnerFinish = 3,
        Success = 4,
        Warning = 5,
        Error = 6,
        StatusError = Error,
        ACTION_STATUS_ERROR = Error,
        Failure = 7,
        Failed = Failure,
        ActionFailure = Failure
    }

    /// <summary>
    /// Kind of a log entry, ordered by weight (plain and progress lines lowest, errors highest): a
    /// logger writes only the typed entries at or above its <see cref="LogSettings.MinLogLevel"/>;
    /// <see cref="Off"/> as the minimum writes nothing. Spellings of one kind share its value.
    /// </summary>
    public enum LogActionType
    {
        None = 0,
        DefaultType = 1,
        Normal = DefaultType,
        Generic = DefaultType,
        Log = DefaultType,
        LogActDEFAULT = DefaultType,
        INFO = DefaultType,
        PROGRESS = 2,
        StateChange = 3,
        Running = 4,
        ProgramStart = 5,
        ACTION = 6,
        Action = ACTION,
        LogActionCopy = 7,
        Copy = LogActionCopy,
        DownloadFile = 8,
        BACKUP = 9,
        SOFTWARE_LOGIN = 10,
        Flags = 11,
        LogActWarning = 12,
        Error = 13,
        Exception = 14,
        Off = 0x7fff
    }
}
