// Stand-in for the app vendor's licence server (receipt, verify and account requests, lines over HTTP), which is not to be had:
// an HTTP server on a loopback port that refuses every request in the server's own terms (first line ERROR, then why).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Android.StandIn
{
    public sealed partial class LicenceServerStandIn : IDisposable
    {
        internal const string Refusal = "ERROR\nThe licence server refuses: no licence can be validated here.\n";

        HttpListener listener;

        /// <summary>The paths of the requests it was sent, in order.</summary>
        public List<string> Requests { get; } = new List<string>();

        /// <summary>Starts listening on a free loopback port and returns it.</summary>
        public int Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { Name = "licence server stand-in", IsBackground = true }.Start();
            return port;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        reader.ReadToEnd();
                    }
                    lock (Requests)
                    {
                        Requests.Add(context.Request.Url.AbsolutePath);
                    }
                    Android.Util.Log.Info("LicenceServer", context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + ": refused");
                    byte[] answer = Encoding.UTF8.GetBytes(Refusal);
                    context.Response.ContentType = "text/plain";
                    context.Response.ContentLength64 = answer.Length;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
        }

        public void Dispose()
        {
            listener?.Close();
        }
    }
}
