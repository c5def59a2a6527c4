using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TestListener.TcpClient;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// TCPCommunicator.cs with the test as the sync helper: it connects to the program's port,
    /// reads the command and answers.
    /// </summary>
    public class TcpCommunicatorTests
    {
        [Fact]
        public void Helper_reply_goes_to_the_handler_of_the_last_action()
        {
            CoreTestData.Use();
            StatusResponse oReply = null;
            ManualResetEventSlim oArrived = new ManualResetEventSlim();
            TCPCommunicator.StatusResponseHandler = r => { oReply = r; oArrived.Set(); };
            TCPCommunicator.AssignAction("status");
            new TCPCommunicator();

            using (TcpClient oHelper = new TcpClient())
            {
                for (int i = 0; !oHelper.Connected; i++)
                {
                    try { oHelper.Connect("127.0.0.1", 5555); }
                    catch (SocketException) { if (i > 50) throw; Thread.Sleep(100); }
                }
                bool bSent = false;
                for (int i = 0; i < 50 && !bSent; i++)
                {
                    bSent = TCPCommunicator.SendClientMessageToServer("{\"action\":\"status\"}");
                    if (!bSent)
                        Thread.Sleep(100);
                }
                Assert.True(bSent);
                byte[] aCommand = new byte[256];
                int nRead = oHelper.GetStream().Read(aCommand, 0, aCommand.Length);
                Assert.Contains("status", Encoding.UTF8.GetString(aCommand, 0, nRead));

                byte[] aReply = Encoding.UTF8.GetBytes("{\"action\":\"status\",\"error\":\"\",\"file\":\"a.txt\",\"files_count\":3,\"total_size\":10,\"completed_size\":4}");
                oHelper.GetStream().Write(aReply, 0, aReply.Length);

                Assert.True(oArrived.Wait(10000));
                Assert.Equal("a.txt", oReply.file);
                Assert.Equal(3, oReply.files_count);
                Assert.Equal(4, oReply.completed_size);

                // A reply longer than one read, and two replies in one write, each reach the
                // handler whole.
                string sLong = new string('d', 300) + "/b.txt";
                List<StatusResponse> lstReplies = new List<StatusResponse>();
                CountdownEvent oThree = new CountdownEvent(3);
                TCPCommunicator.StatusResponseHandler = r => { lock (lstReplies) lstReplies.Add(r); oThree.Signal(); };
                aReply = Encoding.UTF8.GetBytes("{\"action\":\"status\",\"file\":\"" + sLong + "\"}{\"action\":\"status\",\"file\":\"c.txt\"}{\"action\":\"status\",\"file\":\"d.txt\"}");
                oHelper.GetStream().Write(aReply, 0, aReply.Length);
                Assert.True(oThree.Wait(10000));
                Assert.Equal(new[] { sLong, "c.txt", "d.txt" }, lstReplies.Select(r => r == null ? null : r.file));
            }
        }
    }
}
