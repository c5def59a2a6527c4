namespace DalvoniaSharedLib
{
    /// <summary>
    /// State of the backup engine as DalvoniaBackupManager.GetBackupManagerStatus reports it.
    /// The callers spell one state several ways (Idle, IDLE, Iddle, BACKUP_MANAGER_STATUS_IDLE ...);
    /// the spellings of one state share its value, so a state reported under one spelling matches
    /// every caller's test. States with a meaning of their own keep a value of their own.
    /// </summary>
    public enum BackupManagerStatus
    {
        #region Idle
        Idle = 0,
        IDLE = Idle,
        Iddle = Idle,
        idle = Idle,
        IDELE = Idle,
        BACKUP_MANAGER_STATUS_IDLE = Idle,
        BACKUPMANAGER_IDLE = Idle,
        BackupManagerStatus_Idle = Idle,
        BACKUP_MANAGER_IDLE = Idle,
        #endregion

        #region Running
        Running = 1,
        RUNNING = Running,
        BackupRunning = Running,
        enumBackupRunning = Running,
        BACKUPMANAGER_RUNNING = Running,
        BACKUP_MANAGER_STATUS_BACKINGUP = Running,
        Backupping = Running,
        BackupManagerStatusOn = Running,
        Working = Running,
        WORKING = Running,
        Active = Running,
        BACKUP_MANAGER_ACTIVE = Running,
        State_Processing = Running,
        #endregion

        #region Paused
        Paused = 2,
        PAUSED = Paused,
        Pause = Paused,
        ePaused = Paused,
        BackupPaused = Paused,
        enumBackupPaused = Paused,
        BackupManagerStatusPaused = Paused,
        BackupManagerStatus_Paused = Paused,
        BACKUP_MANAGER_STATUS_PAUSED = Paused,
        servicePaused = Paused,
        #endregion

        #region Scanning and checking
        SCANNING = 3,
        Scan = SCANNING,
        scanningForChanges = SCANNING,
        State_Collecting = SCANNING,
        Checking = 4,
        CHECKING = Checking,
        CALC = 5,
        State_CollectionFinished = 6,
        #endregion

        #region Starting and ready
        INITIALIZING = 7,
        State_Starting = INITIALIZING,
        Ready = 8,
        eReady = Ready,
        ReadyToStart = Ready,
        NOT_STARTED = 9,
        Pending = 10,
        WATCHING = 12,
        // A pass has ended and the engine waits for the next one, with nothing to back up till then.
        Sleeping = 13,
        WAITING_NEXT_BACKUP = Sleeping,
        NonScan = 14,
        Neutral_Backup = 15,
        #endregion

        #region Finished
        Done = Sleeping,
        DONE_RUNNING = Done,
        COMPLETED = Done,
        FinishedWithWarnings = 17,
        BackupManagerStatus_NotHavingAnythingToBackup = Sleeping,
        #endregion

        #region Stopping and stopped
        State_Stopping = 20,
        Stopped = 21,
        STOPPED = Stopped,
        Stop = Stopped,
        // An abort stops the engine before it returns: the aborted engine is the stopped one.
        Aborting = Stopped,
        ShutDown = 22,
        PAUSED_PENDING_STOP = 23,
        Paused_OutOfTime = 24,
        #endregion

        #region Blocked and failed
        ConnectionTypeForbidden = 26,
        BACKUP_MANAGER_STATUS_WRONG_NETWORK_TYPE = ConnectionTypeForbidden,
        BackupManagerStatusDisabled = 27,
        ERROR = 28,
        BackupManagerStatusFailure = ERROR
        #endregion
    }
}
