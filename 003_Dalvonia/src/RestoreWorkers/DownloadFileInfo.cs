namespace RestoreWorkers
{
    /// <summary>
    /// One file for DownloadHandler to fetch: where from, where to, and the id that comes back
    /// with its completion.
    /// </summary>
    public class DownloadFileInfo
    {
        public string sURL { get; set; }

        public string sDownloadDestination { get; set; }

        public ulong fileID { get; set; }
    }
}
