namespace ClientCommunicator
{
    /// <summary>
    /// Format of a request's body and answer (?format=JSON). The service itself works in XML; a
    /// JSON message is translated on the way in and out (WCFEventArgs.TranslateJSON/TranslateXML).
    /// </summary>
    public enum CommFormat
    {
        XML,
        JSON
    }
}
