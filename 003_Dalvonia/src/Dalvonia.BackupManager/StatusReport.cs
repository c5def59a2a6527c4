using System;

namespace Dalvonia.BackupManager
{
    /// <summary>
    /// One report of the backup's state for the account server (BackupStatusReport queues them
    /// and keeps them on disk with XmlSerializer).
    /// </summary>
    public class StatusReport
    {
        public enum ReportType
        {
            BackupReady,
            BackupStarted,
            BackupFinished,
            BackupStopped,
            ThrottleStart,
            ThrottleStop
        }

        /// <summary>A new report has no type yet ((ReportType)(-1)): BackupStatusReport queues none for it.</summary>
        public ReportType Type { get; set; } = (ReportType)(-1);

        public DateTime ReportDateUTC { get; set; }

        public Guid ReportGuid { get; set; }

        /// <summary>Files waiting to be backed up.</summary>
        public long PendingCount { get; set; }

        /// <summary>Files and bytes the run sent.</summary>
        public long JobRunCount { get; set; }

        public long JobRunSize { get; set; }

        /// <summary>Files and bytes the store holds.</summary>
        public long TotalBackupCount { get; set; }

        public long TotalBackupSize { get; set; }

        public long TotalFailedFiles { get; set; }
    }
}
