namespace DalvoniaSharedLib
{
    /// <summary>
    /// Step of the backup that a progress report (BackupProgressInfo) belongs to. The spellings of
    /// one step (Copy, Copying, CopyingFile, BACKUP_PROGRESS_STATE_COPYING ...) share its value.
    /// </summary>
    public enum BackupProgressState
    {
        #region Idle and unknown
        BACKUP_PROGRESS_STATE_UNDEFINED = 0,
        BS_Unknown = BACKUP_PROGRESS_STATE_UNDEFINED,
        Idle = 1,
        NotProcessing = 2,
        Initializing = 3,
        #endregion

        #region Preparing
        BACKUP_PROGRESS_STATE_PREPROCESS = 4,
        Prepare = BACKUP_PROGRESS_STATE_PREPROCESS,
        PrepareFile = BACKUP_PROGRESS_STATE_PREPROCESS,
        BACKUP_PROGRESS_STATE_SHADOWCOPY = 5,
        PrepareXDelta = 6,
        ParsingFiles = 7,
        LookingForAnalysisFiles = 8,
        Hashing = 9,
        ComparingHash = 10,
        GenieHeader = 11,
        DumpingJournal = 12,
        Activiation = 13,
        #endregion

        #region Copying
        BACKUP_PROGRESS_STATE_COPYING = 14,
        Copy = BACKUP_PROGRESS_STATE_COPYING,
        Copying = BACKUP_PROGRESS_STATE_COPYING,
        CopyingFile = BACKUP_PROGRESS_STATE_COPYING,
        Compressing = 15,
        Archiving = 16,
        InApp_Encryption = 17,
        Delete = 18,
        Execution = 19,
        #endregion

        #region Uploading
        BACKUP_PROGRESS_STATE_UPLOADING = 20,
        Upload = BACKUP_PROGRESS_STATE_UPLOADING,
        Uploading = BACKUP_PROGRESS_STATE_UPLOADING,
        UploadingFile = BACKUP_PROGRESS_STATE_UPLOADING,
        UPLOAD_CHUNKS_STARTED = BACKUP_PROGRESS_STATE_UPLOADING,
        CHUNK_COMMITED = 22,
        #endregion

        #region Verifying and hybrid
        BACKUP_PROGRESS_STATE_VERIFYING = 23,
        Verify = BACKUP_PROGRESS_STATE_VERIFYING,
        BACKUP_PROGRESS_STATE_TRANSIT_TO_HYBRID = 24,
        Hybrid = BACKUP_PROGRESS_STATE_TRANSIT_TO_HYBRID,
        HybridUploadData = 25,
        SaveInternalInformation = 26,
        #endregion

        #region SQL
        SQLBackup = 27,
        SQLUpload = 28,
        #endregion

        #region Paused, stopped and finished
        BACKUP_PROGRESS_STATE_PAUSE = 29,
        Paused = BACKUP_PROGRESS_STATE_PAUSE,
        UnPausing = 30,
        BACKUP_PROGRESS_STATE_ABORT = 31,
        BackupCancelled = BACKUP_PROGRESS_STATE_ABORT,
        Completed = 32
        #endregion
    }
}
