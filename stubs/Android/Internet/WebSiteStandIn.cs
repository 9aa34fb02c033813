// Stand-in for the web sites the app opens through Java.Net.URL (the connectivity probe's www.google.com): an HTTP server on
// a loopback port that answers every page with 200 OK and no content. Point Host.HttpHost at it ("127.0.0.1:<port>") for a
// network with internet; without it the probe finds no internet.
using System.IO;
using System.Text;

namespace Android.StandIn
{
    public sealed class WebSiteStandIn : LoopbackServerStandIn
    {
        // reads the request line and headers, up to the blank line (the requests are GETs: no body), and answers 200 OK
        protected override void Answer(Stream stream)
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
    }
}
