using System;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Status summary the backup engine sends to the UI (SharedEvents.BackupManagerSendUIStatusDelegate).
    /// </summary>
    public class BackupStatus
    {
        public ProtectionLevel enumCurrentPLevel { get; set; }

        /// <summary>Files selected for backup that are not backed up yet.</summary>
        public int nPendingFilesCount { get; set; }

        /// <summary>Files the engine could not back up (its failed files), which the dashboard offers as skipped.</summary>
        public int nSkippedFilesCount { get; set; }

        /// <summary>Files backed up so far.</summary>
        public long nTotalFileBackedUp { get; set; }

        /// <summary>Upload speed in bytes per second; negative while it is not known.</summary>
        public double dSpeedinBytes { get; set; }

        public DateTime dtiLastBackupRun { get; set; }

        public DateTime dtiNextBackupRun { get; set; }

        public BackupStatus()
        {
            enumCurrentPLevel = ProtectionLevel.NO_PROTECTION_LEVEL;
            dSpeedinBytes = -1;
            dtiLastBackupRun = DateTime.MinValue;
            dtiNextBackupRun = DateTime.MinValue;
        }
    }
}
