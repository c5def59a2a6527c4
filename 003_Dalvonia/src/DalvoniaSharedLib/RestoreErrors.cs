namespace DalvoniaSharedLib
{
    /// <summary>
    /// Why a single file of a download or restore failed (DownloadHandler.DownloadCompleteDelegate).
    /// </summary>
    public enum RestoreErrors
    {
        None = 0,

        /// <summary>The server could not be reached or did not answer with the file.</summary>
        DownloadFailed = 1,

        /// <summary>The file could not be written to its destination.</summary>
        WriteFailed = 2,

        /// <summary>The download was aborted.</summary>
        Aborted = 3
    }
}
