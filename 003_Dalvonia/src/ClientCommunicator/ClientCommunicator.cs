using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;

namespace ClientCommunicator
{
    /// <summary>
    /// The service object behind IClientCommunicator. It reads the action and format of a call,
    /// hands the request to the program through the EventDispatcher and returns the answer the
    /// handler set. An unknown action or format is answered with HTTP 400.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ClientCommunicator : IClientCommunicator
    {
        private readonly EventDispatcher _dispatcher;

        public ClientCommunicator(EventDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public Stream CloudClientFetch(string action, string format)
        {
            WCFEventArgs e = CreateArgs(action, format);
            if (e == null)
                return BadRequest(action, format);

            _dispatcher.DispatchGet(e);
            return Answer(e);
        }

        public Stream CloudClientInvoke(string action, string format, Stream body)
        {
            WCFEventArgs e = CreateArgs(action, format);
            if (e == null)
                return BadRequest(action, format);

            if (body != null)
            {
                using (StreamReader reader = new StreamReader(body, Encoding.UTF8))
                {
                    e.Request = reader.ReadToEnd();
                }
            }

            _dispatcher.DispatchInvoke(e);
            return Answer(e);
        }

        private static WCFEventArgs CreateArgs(string action, string format)
        {
            CommActions commAction;
            if (String.IsNullOrEmpty(action) || !Enum.TryParse(action, true, out commAction) || !Enum.IsDefined(typeof(CommActions), commAction))
                return null;

            CommFormat commFormat = CommFormat.XML;
            if (!String.IsNullOrEmpty(format) && (!Enum.TryParse(format, true, out commFormat) || !Enum.IsDefined(typeof(CommFormat), commFormat)))
                return null;

            return new WCFEventArgs() { Action = commAction, MessageFormat = commFormat };
        }

        private static Stream Answer(WCFEventArgs e)
        {
            SetContentType(e.MessageFormat == CommFormat.JSON ? "application/json; charset=utf-8" : "application/xml; charset=utf-8");
            return new MemoryStream(Encoding.UTF8.GetBytes(e.Response ?? ""));
        }

        private static Stream BadRequest(string action, string format)
        {
            WebOperationContext context = WebOperationContext.Current;
            if (context != null)
                context.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.BadRequest;
            SetContentType("text/plain; charset=utf-8");
            return new MemoryStream(Encoding.UTF8.GetBytes(String.Format("Unknown action '{0}' or format '{1}'", action, format)));
        }

        private static void SetContentType(string contentType)
        {
            WebOperationContext context = WebOperationContext.Current;
            if (context != null)
                context.OutgoingResponse.ContentType = contentType;
        }
    }
}
