// Stands in for the online account server of the backup client (sign-up, sign-in and computer
// activation, the account's computers, user flags, quota, policy). It answers the requests of the
// client's online classes (Dalvonia.CommonTypes.OnlineRequest): a form POSTed to /api/<Action>,
// answered with <OnlineApi><Response><ErrorCode/><Message/></Response></OnlineApi>.
// Every account is a trial that is not paid, refused as expired once the trial has ended; a licence
// check (SQL Server backup, storage devices) always refuses; deployment tokens are not held, so a token is always refused.
// Usage: AccountServer.exe <accounts folder> [port] [store folder]   (port default 8080, the client's
// default; the store folder is the client's backup destination, whose files are the used space)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace AccountServer
{
    static class Program
    {
        public const int DEFAULT_PORT = 8080;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: AccountServer.exe <accounts folder> [port] [store folder]");
                return 2;
            }
            int nPort = args.Length > 1 ? int.Parse(args[1]) : DEFAULT_PORT;
            string sPrefix = "http://127.0.0.1:" + nPort + "/";
            Accounts oAccounts = new Accounts(args[0], sPrefix);
            if (args.Length > 2)
                Accounts.StoreFolder = args[2];

            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add(sPrefix);
            oListener.Start();
            Console.WriteLine("Account server stand-in on " + sPrefix + ", accounts in " + Path.GetFullPath(args[0]));
            while (true)
            {
                HttpListenerContext oContext = oListener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(oAccounts, oContext));
            }
        }

        static void Serve(Accounts oAccounts, HttpListenerContext oContext)
        {
            try
            {
                string sBody;
                using (StreamReader oReader = new StreamReader(oContext.Request.InputStream, Encoding.UTF8))
                    sBody = oReader.ReadToEnd();
                string sPath = oContext.Request.Url.AbsolutePath;
                string sAnswer = sPath.StartsWith("/api/")
                    ? oAccounts.Answer(sPath.Substring(5), Accounts.ParseForm(sBody))
                    : null;
                if (sAnswer == null)
                {
                    oContext.Response.StatusCode = 404;
                    oContext.Response.Close();
                    return;
                }
                byte[] aAnswer = Encoding.UTF8.GetBytes(sAnswer);
                oContext.Response.ContentType = "text/xml; charset=utf-8";
                oContext.Response.ContentLength64 = aAnswer.Length;
                oContext.Response.OutputStream.Write(aAnswer, 0, aAnswer.Length);
                oContext.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try
                {
                    oContext.Response.StatusCode = 500;
                    oContext.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
