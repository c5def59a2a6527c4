namespace Dalvonia.BackupManager
{
    /// <summary>
    /// How a backup started with DalvoniaBackupManager.vStartBackup looks for work. The full kinds
    /// check every selected file against the store as well as against the index, the others trust
    /// the index; NonScan and StartNoScan send the pending list without scanning first.
    /// </summary>
    public enum ScanType
    {
        #region Incremental
        Normal = 0,
        NORMAL = Normal,
        Quick,
        Smart,
        Soft,
        Previous,
        Manual,
        eAutoManual,
        BACKUP,
        SCHEDULED,
        AllSchedule,
        All,
        NonSystem,
        WithSystem,
        NewSystemBackup,
        RealtimeFiles,
        SCAN_MODIFIED_FILE,
        EScanTypeRunNow,
        STANDALONE_BACKUP,
        WITHOUT_OPEN_DIALOG,
        NEW_POLICY,
        UPGRADE_POLICY,
        AnalysisInitialization,
        DBScan,
        #endregion

        #region Full
        Full,
        FullScan,
        FirstFullScan,
        EScanTypeFull,
        Forced,
        REBUILD,
        Verification,
        StateCheckManifest,
        FullLocal_And_Cloud_Sync,
        #endregion

        #region Local copy (hybrid)
        E_HYBRID_BACKUP,
        HybridScan,
        HybridPlus,
        SCAN_TYPE_INCREMENTAL_HYBRIDBACKUP,
        ScanType_DIFFERENTIAL,
        #endregion

        #region Without a scan
        NonScan,
        StartNoScan
        #endregion
    }
}
