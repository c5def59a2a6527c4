namespace ClientCommunicator
{
    /// <summary>
    /// Hands the requests the service receives to the program: GET requests (fetching a status)
    /// to GetActionEvent, POST requests (changing something) to InvokeActionEvent. The handler
    /// fills in the answer on the same WCFEventArgs.
    /// </summary>
    public class EventDispatcher
    {
        public delegate void DispatchRequestDelegate(WCFEventArgs e);

        public event DispatchRequestDelegate InvokeActionEvent;

        public event DispatchRequestDelegate GetActionEvent;

        public void DispatchGet(WCFEventArgs e)
        {
            DispatchRequestDelegate handler = GetActionEvent;
            if (handler != null)
                handler(e);
        }

        public void DispatchInvoke(WCFEventArgs e)
        {
            DispatchRequestDelegate handler = InvokeActionEvent;
            if (handler != null)
                handler(e);
        }
    }
}
