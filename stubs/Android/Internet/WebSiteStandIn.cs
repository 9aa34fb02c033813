// Stand-in for the web sites the app opens through Java.Net.URL (the connectivity probe's www.google.com): an HTTP server on
// a loopback port that answers every page with 200 OK and no content. Point Host.HttpHost at it ("127.0.0.1:<port>") for a
// network with internet; without it the probe finds no internet.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Android.StandIn
{
    public sealed partial class WebSiteStandIn : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        /// <summary>Starts listening on a free loopback port and returns it.</summary>
        public int Start()
        {
            listener.Start();
            new Thread(Serve) { Name = "web site stand-in", IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient caller = listener.AcceptTcpClient())
                    {
                        try
                        {
                            Answer(caller.GetStream());
                        }
                        catch (IOException)
                        {
                            // the caller went away
                        }
                    }
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
        }

        // reads the request line and headers, up to the blank line (the requests are GETs: no body), and answers 200 OK
        static void Answer(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII, false, 1024, true);
            string line = reader.ReadLine();
            Android.Util.Log.Info("Web", (line ?? string.Empty) + ": 200 OK");
            while (!string.IsNullOrEmpty(line))
            {
                line = reader.ReadLine();
            }
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
            stream.Write(answer, 0, answer.Length);
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
