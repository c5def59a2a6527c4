namespace ClientCommunicator
{
    /// <summary>
    /// Actions a local management client asks of the backup service. The request carries the
    /// action by name (?action=StartBackup), so the names are the protocol.
    /// </summary>
    public enum CommActions
    {
        BackupStatus,
        GetRestoreStatus,
        DataSelection,
        Activation,
        Settings,
        Filters,
        StartBackup,
        PauseBackup,
        ResumeBackup,
        StartBackupNow,
        SetBackupPerformanceLow,
        SetBackupPerformanceAuto,
        ResumeFileCollector,
        ListFiles,
        ListVersions,
        ListPendingFiles,
        RestoreFiles,
        FinishRestore,
        AbortRestore,
        SetNetworkCredentials
    }
}
