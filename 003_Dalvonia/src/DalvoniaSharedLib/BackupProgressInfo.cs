namespace DalvoniaSharedLib
{
    /// <summary>
    /// One progress report of the backup engine (SharedEvents.BackupProgressDelegate): the file
    /// being worked on, how far it is, and the step of the backup.
    /// </summary>
    public class BackupProgressInfo
    {
        /// <summary>Name of the current file, without its folder.</summary>
        public string sFileName { get; set; }

        /// <summary>Full path of the current file.</summary>
        public string sFullFileName { get; set; }

        /// <summary>Progress of the current file, 0 to 100.</summary>
        public double dFileProgressPercentage { get; set; }

        /// <summary>Number of files handled in this step so far.</summary>
        public int nFilesCount { get; set; }

        public BackupProgressState enumProgressState { get; set; }

        /// <summary>The file is sent as a difference to its earlier version.</summary>
        public bool bIsXDeltaProgress { get; set; }

        /// <summary>The report is about making the volume shadow copy, not about a file.</summary>
        public bool bIsVssProgress { get; set; }

        public bool bIsSQLBackupProgress { get; set; }

        public BackupProgressInfo()
        {
            sFileName = "";
            sFullFileName = "";
            enumProgressState = BackupProgressState.BACKUP_PROGRESS_STATE_UNDEFINED;
        }
    }
}
