namespace TestListener.TcpClient
{
    /// <summary>
    /// The sync helper's reply to "status": what it is doing and how far it is.
    /// </summary>
    public class StatusResponse : BaseResponse
    {
        /// <summary>The file being synced.</summary>
        public string file { get; set; }

        public int files_count { get; set; }

        /// <summary>What is being done with the file (for example upload or download).</summary>
        public string action_type { get; set; }

        /// <summary>Bytes to sync in all.</summary>
        public long total_size { get; set; }

        /// <summary>Bytes synced so far.</summary>
        public long completed_size { get; set; }
    }
}
