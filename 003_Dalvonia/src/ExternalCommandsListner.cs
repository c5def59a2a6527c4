/*
 * Lets one process run a loopback TCP command server and lets other processes send it text
 * commands. The constructor starts a background thread that listens on a loopback port chosen by
 * the OS and writes that port number to a file in the data folder. The thread then accepts
 * connections one at a time, reads each until the sender closes it, decodes the bytes as UTF-16
 * and passes the string to the static CmdHandlerFunction callback. A sender reads the port back
 * from the same file and writes its message over a short-lived connection.
 * DALVONIA_DATA_FOLDER_PATH must be set before either side touches the port file, because both
 * build its path from it.
 */
using System;

////@begin includes

using System.IO;
using System.Net;
using System.Threading;
using System.Net.Sockets;
using Platforms;
////@end includes

namespace Dalvonia
{
    class ExternalCommandsListner
    {
        //--------------------------- C O M M A N D   H A N D L E R -----------------------------------//
        static public  CommandsHandler CmdHandlerFunction;
        /// <summary>
        /// Receives the complete decoded text of one connection and runs on the serving thread, not
        /// on the sender's thread.
        /// </summary>
        public delegate void CommandsHandler(String sCMD);
        //---------------------------------------------------------------------------------------------//

        #region Properties
        public static String DALVONIA_DATA_FOLDER_PATH 
        {
            get { return s_appdatapath; }
            set { s_appdatapath = value; }
        }
        #endregion Properties
        public ExternalCommandsListner()
	    {
            // Passes this instance as the thread argument, and as a background thread it does not
            // keep the process alive on exit.
            Thread t = new Thread(ServingThread);
            t.IsBackground = true;
            t.Start(this);
	    }
        public static bool ShouldBeServer()
        {
            return (Platform.GetDalvoniaProcess() == null);
        }
        public static void SaveRunningPort(int prt)
        {
            try
            {
                // If the data folder path is still null, Path.Combine throws and the catch
                // swallows it, so no port is saved and senders later get -1.
                string portfile = Path.Combine(s_appdatapath, PORT_INFO_FILE_NAME);
                // Overwrites any earlier content with the bare decimal port, so port 51234 becomes
                // the text "51234".
                System.IO.File.WriteAllText(
                    portfile,
                    String.Format("{0}", prt)
                );
            }
            catch (Exception)
            {

            }
        }
        public static int LoadRunningServerPort()
        {
            try
            {
                string portfile = Path.Combine(s_appdatapath, PORT_INFO_FILE_NAME);
                string prt = System.IO.File.ReadAllText(portfile);
                // A missing file, empty text or non-numeric text throws here and falls through to
                // the -1 result.
                int iPort = int.Parse(prt);

                return iPort;
            }
            catch (Exception)
            {

            }
            // Callers treat a negative value as meaning no server port is known.
            return -1;
        }
        public static String GetHostname()
        {
            //Try to get the Hostname
            string output;
            // Runs the external hostname command; only exit code 0 uses its output, so "box\r\n"
            // becomes "box".
            Int32 res = Platform.Execute("hostname", "", out output);
            if (res == 0)
                return output.TrimEnd('\n', '\r');

            return "localhost";
        }
        public static IPAddress GetIPAddress()
        {
            IPAddress ipAddress = null;
            //Try to get the IP address
            try
            {

                String sIP=IPAddress.Loopback.ToString();
                Console.WriteLine( "Loopback IP address : " +sIP);

                // Caches the resolved name in the static field, so later calls skip the external
                // command.
                if(hostname == "")
                {
                    hostname = GetHostname();
                }
                // Takes the first address DNS lists; an empty list throws and leads into the
                // localhost fallback.
                ipAddress= Dns.GetHostEntry(hostname).AddressList[0];

            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to Start Serving Thread on host {0} , Fallback to 'localhost'\n Exception :\n{1}", hostname, e.Message);
                try
                {
                    ipAddress = Dns.GetHostEntry("localhost").AddressList[0];
                }
                catch (Exception e2)
                {
                    Console.WriteLine("Failed to Getting DNS Host Entry with 'localhost' string, Fallback to ::1 IPv6's Localhost.\nException was : \n{0}", e2.Message);
                    // Replaces the cached hostname with "::1", which later log messages then show;
                    // this last lookup is outside any try, so its failure reaches the caller.
                    hostname = "::1";
                    ipAddress = Dns.GetHostEntry(hostname).AddressList[0];
                }
            }

            return ipAddress;
        }
        public static bool SendClientMessageToServer(String message)
        {
           
            Int32 Port = LoadRunningServerPort();
            if (Port < 0)
            {
                /**
                 * this means server hasn't saved the port info, which is only possible if there is no server running.
                 * client should stop and do nothing.
                 */
                throw new System.InvalidOperationException("Could not communicate with server. Unknown port ");
            }

            string strTrace = "";
            try
            {
                // The logged hostname is informational only, because the connection below always
                // targets loopback.
                Console.WriteLine("**** Now send message <{0}> to server listing on {1} @ {2}", message, hostname, Port);

                Int32 port = Port;
                // Uses loopback because ServingThread binds only to IPAddress.Loopback.
                IPAddress ip = IPAddress.Loopback;
                IPEndPoint ep = new IPEndPoint(ip, port);
                Console.WriteLine("Initializting Client on EndPoint : {0}", ep.ToString());
                TcpClient pClient = new TcpClient(ep.Address.ToString(), ep.Port);

                         
                Byte[] data = new Byte[256];

                // Replaces the 256-byte buffer, so message length is not capped; UTF-16 uses two
                // bytes per character, so "open" becomes 8 bytes.
                data = System.Text.Encoding.Unicode.GetBytes(message);
                NetworkStream stream = pClient.GetStream();

                stream.Write(data, 0, data.Length);
                // Closing ends the connection, which makes the server's Read return 0 and
                // completes the message on its side.
                stream.Close();
                pClient.Close();
                return true;
            }
            catch (ArgumentNullException e)
            {
                strTrace = "ArgumentNullException: " + e;
            }
            catch (SocketException e)
            {
                // A refused or unreachable port ends up here and the method returns false; the
                // trace text stays local.
                strTrace = "SocketException: " + e.ToString();
            }

            return false;
        }
        static public void ServingThread(Object obj)
        {
            ExternalCommandsListner pListner = (ExternalCommandsListner)obj;
            Console.WriteLine("Starting Commands serving thread @ {0}", hostname);

            TcpListener pServer= null;

            string strTrace;

            IPAddress ipAddress= null;
            // Binds to loopback only, so only processes on the same machine can connect.
            ipAddress = IPAddress.Loopback;


            /**
             * open TCP listner
             */
            try
            {
                pServer = new TcpListener(ipAddress, 0);
                pServer.Start();

                IPEndPoint ep = (IPEndPoint)pServer.LocalEndpoint;
                Console.WriteLine("External Commands Server Started @ with EndPoint {0}", ep.ToString());

                Console.WriteLine("^^Port");
                Console.WriteLine(ep.Address);
                Console.WriteLine(ep.AddressFamily);
                Console.WriteLine(ep.ToString());
                SaveRunningPort(ep.Port);

       
               
                strTrace = "Waiting for a connection...";
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception at creating TCP socket: " + e);
                strTrace = "Error: " + e;
            }

            while (true)
            {
                System.Threading.Thread.Sleep(10);


                // Blocks until a client connects; each connection is handled fully on this thread
                // before the next accept, so a slow handler delays later senders.
                TcpClient client = pServer.AcceptTcpClient();

                Byte[] data = new Byte[256];
                NetworkStream stream = client.GetStream();
                MemoryStream ms = new MemoryStream();
                int nRead;
                // Gathers 256-byte chunks until the sender closes, and decodes only after all
                // bytes arrive, so no character is split at a chunk boundary.
                while ((nRead = stream.Read(data, 0, data.Length)) > 0)
                    ms.Write(data, 0, nRead);

                string sData = System.Text.Encoding.Unicode.GetString(ms.ToArray());


                //callback
                if(CmdHandlerFunction != null)
                    CmdHandlerFunction(sData);

                stream.Close();
                client.Close();
            }
        }

        /// <summary>
        /// A file name relative to the data folder path, shared by the server that writes it and
        /// the senders that read it.
        /// </summary>
        static public string PORT_INFO_FILE_NAME = "prt.dat";

        /// <summary>
        /// An empty string means not yet resolved, and GetIPAddress fills it on first use.
        /// </summary>
        public static string hostname = "";

        private static String s_appdatapath;
       
    
    }
}
