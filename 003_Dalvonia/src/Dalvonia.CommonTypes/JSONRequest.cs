namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// A command to the folder sync helper over its TCP link, sent as the JSON object
    /// {"action":"start_sync"} (start_sync, stop_sync or status). The property name is the JSON name.
    /// </summary>
    public class JSONRequest
    {
        public string action { get; set; }
    }
}
