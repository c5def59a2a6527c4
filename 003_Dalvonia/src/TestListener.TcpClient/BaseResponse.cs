namespace TestListener.TcpClient
{
    /// <summary>
    /// A reply of the folder sync helper over its TCP link, a JSON object such as
    /// {"action":"start_sync","error":""}. The property names are the JSON names.
    /// </summary>
    public class BaseResponse
    {
        /// <summary>The command the reply answers: start_sync, stop_sync or status.</summary>
        public string action { get; set; }

        /// <summary>Empty when the command succeeded, otherwise the helper's error.</summary>
        public string error { get; set; }
    }
}
