/*
 * Runs a local TCP server on loopback port 5555 that accepts one peer, sends it commands and
 * passes each JSON reply to a static callback. Creating a TCPCommunicator starts ServingThread,
 * which opens the static listener once, blocks until a client connects, stores it in
 * connectedTCPClient and starts ClientThread to read its replies. SendClientMessageToServer writes
 * raw UTF-8 text to that stored client. AssignAction sets the shared action type that ClientThread
 * checks for every reply: start and stop replies go to ResponseHandler, status replies go to
 * StatusResponseHandler. Handlers run on the reader thread, not on the UI thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dalvonia.CommonTypes;

using Newtonsoft.Json;
using TestListener.TcpClient;

namespace Dalvonia
{
    class TCPCommunicator
    {
        public delegate void CommandsHandler(BaseResponse response);
        public delegate void StatusCommandsHandler(StatusResponse response);

        /// <summary>
        /// All threads share this value without locking. It must be set through AssignAction before
        /// the first reply arrives; otherwise ActionType().Equals throws on null, and ClientThread
        /// logs the error and closes the connection.
        /// </summary>
        private static string _actionType;
        public static CommandsHandler ResponseHandler;
        public static StatusCommandsHandler StatusResponseHandler;

        private static BaseResponse returnedResults, ReturnedResult;
        private static StatusResponse ReturnedStatusResult;
        /// <summary>
        /// The constructor fills this only while it is empty, so later instances keep the first
        /// value.
        /// </summary>
        public static string hostname = "";
        private static TcpListener tcpListener = null;
        /// <summary>
        /// Holds the most recently accepted client and stays null until a peer connects.
        /// </summary>
        private static TcpClient connectedTCPClient;
        private static string s_appdatapath;
        public static int listenerPort;

        public static string ActionType()
        {
            return _actionType;
        }

        public static string DALVONIA_DATA_FOLDER_PATH
        {
            get
            {
                return s_appdatapath; ;
            }
            set
            {
                s_appdatapath = value;
            }

        }

        public static void SaveRunningPort(int port)
        {
        }


        /// <summary>
        /// Each instance starts its own thread. The listener is static, so a second instance reuses
        /// it, and its thread waits for another client.
        /// </summary>
        public TCPCommunicator()
        {
            if (hostname == "")
                hostname = GetHostname();

            Thread serverListeningThreadCommand = new Thread(ServingThread);
            serverListeningThreadCommand.Start(this);

        }

        /// <summary>
        /// With isListen true, the given port comes back unchanged; otherwise an integer is parsed
        /// from text read through ZlpIOHelper. Any failure, such as an unreadable file or text that
        /// is not a number, gives -1.
        /// </summary>
        public static int LoadRunningServerPort(bool isListen, int port = 0)
        {
            try
            {
                int portToStartLookingFrom = port;
                if (!isListen)
                    portToStartLookingFrom = Int32.Parse(ZetaLongPaths.ZlpIOHelper.ReadAllText(""));

                return portToStartLookingFrom;
            }
            catch (Exception)
            {
            }

            return -1;
        }

        public string GetHostname()
        {
            return "localhost";
        }

        public static void AssignAction(string actionType)
        {
            _actionType = actionType;
        }

        /// <summary>
        /// Returns true only after a send on a connected client. Before any peer has connected,
        /// connectedTCPClient is null, so the NullReferenceException is logged and false is
        /// returned. No length or delimiter is added, so the peer receives only the raw bytes.
        /// </summary>
        public static bool SendClientMessageToServer(String jsonCommand)
        {
            try
            {
                if (connectedTCPClient.Connected)
                {
                    var sendData = Encoding.UTF8.GetBytes(jsonCommand);
                    connectedTCPClient.Client.Send(sendData);
                    return true;
                }
            }
            catch (Exception E)
            {
                CoreStaticMembers.ologger.LogException(string.Format("Couldn't send command to sync: {0}", E));
            }
            return false;
        }



        /// <summary>
        /// Communicator Thread Logic
        /// </summary>
        /// <param name="obj"></param>
        private static void ServingThread(object obj)
        {
            TCPCommunicator parameters = (TCPCommunicator)obj;
            // Getting the local host

            IPAddress hostAddr = null;

            try
            {
                hostAddr = IPAddress.Loopback;
            }
            catch (Exception)
            {
                try
                {
                    hostAddr = Dns.GetHostEntry("localhost").AddressList[0];
                    hostname = "localhost";
                }
                catch (Exception E)
                {
                    hostAddr = IPAddress.Parse("127.0.0.1");

                    CoreStaticMembers.ologger.LogException
                        (string.Format("Exception at creating IP address, local host was created, Exception is: {0}", E));
                }
            }

            try
            {
                // The listener is created once per process; a listener already set up by an
                // earlier thread is reused.
                if (tcpListener == null)
                {
                    if (tcpListener != null)
                        tcpListener.Stop();

                    tcpListener = new TcpListener(hostAddr, 5555);
                    tcpListener.Start();
                }

                IPEndPoint iP = null;

                if (tcpListener.LocalEndpoint is IPEndPoint)
                    iP = (IPEndPoint)tcpListener.LocalEndpoint;
            }
            catch (Exception E)
            {
                CoreStaticMembers.ologger.LogException
                  (string.Format("Couldn't initiate TCP listener: {0}", E));
            }

            try
            {
                // Blocks until one peer connects, and this thread accepts only that one
                // connection. If the listener failed to start, this call throws, and the error is
                // logged.
                connectedTCPClient = tcpListener.AcceptTcpClient();
                Thread clientThread = new Thread(ClientThread);
                clientThread.Start(connectedTCPClient);
            }
            catch (Exception E)
            {
                CoreStaticMembers.ologger.LogException(string.Format("Failed to open TCP listener thread: {0}", E));
            }
        }

        /// <param name="_tcpClient"></param>
        private static void ClientThread(object _tcpClient)
        {
            string messageReceived = string.Empty;
            TcpClient tcpClient = (System.Net.Sockets.TcpClient)_tcpClient;
            // DateParseHandling.None keeps date-like strings as strings, so the re-serialized text
            // passed to the deserializers holds them as they arrived.
            try
            {
                // The replies carry no length or delimiter, so each one is read as one whole JSON
                // value, however its bytes are split or joined on the way.
                JsonTextReader replies = new JsonTextReader(new System.IO.StreamReader(tcpClient.GetStream(), Encoding.UTF8)) { SupportMultipleContent = true, DateParseHandling = DateParseHandling.None };
                // Connected reflects only the last socket operation, so the loop mostly ends when
                // Read returns false at the end of the stream or when an exception is thrown.
                while (tcpClient.Connected)
                {
                    //Received from server (a new message arrived)
                    if (!replies.Read())
                    {
                        // Read returns false once the peer closes its side and the stream ends.
                        tcpClient.Close();
                        break;
                    }
                    // ReadFrom consumes the whole value that starts at the current token and
                    // leaves the reader after it, ready for the next Read. ToString then writes
                    // the value back out as indented JSON.
                    messageReceived = Newtonsoft.Json.Linq.JToken.ReadFrom(replies).ToString();

                    // Replies that arrive while the action type is anything else are read and
                    // dropped.
                    if (ActionType().Equals("start") || ActionType().Equals("stop"))
                    {
                        // A JSON reply of another shape still reaches the handler, as null; one
                        // that is not JSON ends the loop through the catch.
                        ReturnedResult = DeserializeResponse(messageReceived);
                        if (ResponseHandler != null) ResponseHandler(ReturnedResult);
                    }
                    else if (ActionType().Equals("status"))
                    {
                        ReturnedStatusResult = DeserializeStatusResponse(messageReceived);
                        if (StatusResponseHandler != null) StatusResponseHandler(ReturnedStatusResult);
                    }
                }
            }
            catch (Exception E)
            {
                // Any exception, including one thrown by a handler, ends this connection's loop.
                // ServingThread does not accept another client afterwards.
                CoreStaticMembers.ologger.LogException(string.Format("Exception at TCP listener \"Client Thread\": {0}", E));
                tcpClient.Close();
            }
        }

        /// <summary>
        /// Returns null both when the text fails to bind and when it is the JSON literal null. The
        /// caller still passes that null on to the handler.
        /// </summary>
        private static BaseResponse DeserializeResponse(string responseStr)
        {
            try
            {
                return JsonConvert.DeserializeObject(responseStr, typeof(BaseResponse)) as BaseResponse;
            }
            catch (Exception E)
            {
                CoreStaticMembers.ologger.LogException(string.Format("Failed to Deserialize Sync response{0}", E));
                return null;
            }
        }

        /// <summary>
        /// Follows the same rules as DeserializeResponse, but for status replies.
        /// </summary>
        private static StatusResponse DeserializeStatusResponse(string responseStr)
        {
            try
            {
                return JsonConvert.DeserializeObject(responseStr, typeof(StatusResponse)) as StatusResponse;
            }
            catch (Exception E)
            {
                CoreStaticMembers.ologger.LogException(string.Format("Failed to Deserialize Status response{0}", E));
                return null;
            }
        }
    }
}
