/*
 * Keeps message state for one dispatcher, and processMsg decodes an incoming byte buffer as UTF-16
 * text into that state.
 */
using System.Net.Sockets;
namespace Dalvonia
{
    class DalvoniaCommandDispatcher
    {
        private TcpClient mscClient;
        private string mstrMessage;
        private string mstrResponse;
        private byte[] bytesSent;



        public void processMsg(TcpClient client, NetworkStream stream, byte[] bytesReceived)
        {

            // Decodes the whole buffer as UTF-16, the same Unicode encoding that the listener's
            // senders use.
            mstrMessage = System.Text.Encoding.Unicode.GetString(bytesReceived, 0, bytesReceived.Length);


        }



    }
}
