namespace Dalvonia.BackupManager
{
    /// <summary>What the list of files shows: the files waiting in the backup cart, or what a scan found.</summary>
    public enum ViewMode
    {
        ModeInBackupCart,
        View_Scan_Result
    }

    /// <summary>The list of files the pending files window shows.</summary>
    public static class BackupList
    {
        /// <summary>The list the window opens with next.</summary>
        public static ViewMode SelectedMode { get; set; }
    }
}
