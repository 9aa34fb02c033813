// Stand-in for the internet time servers (NIST, daytime protocol, RFC 867) the app's trial clock asks: a TCP server on a
// loopback port that tells each caller this machine's clock (UTC) in NIST's daytime format, then closes.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Android.StandIn
{
    public sealed partial class TimeServerStandIn : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        /// <summary>Starts listening on a free loopback port and returns it.</summary>
        public int Start()
        {
            listener.Start();
            new Thread(Serve) { Name = "time server stand-in", IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>The daytime line NIST sends: "\nJJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *\n" (JJJJJ the Modified Julian Day).</summary>
        internal static string DaytimeLine(DateTime utc)
        {
            int mjd = (utc.Date - new DateTime(1858, 11, 17)).Days;
            return "\n" + mjd.ToString("00000") + " " + utc.ToString("yy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " 00 0 0   0.0 UTC(NIST) * \n";
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient caller = listener.AcceptTcpClient())
                    {
                        byte[] line = Encoding.ASCII.GetBytes(DaytimeLine(DateTime.UtcNow));
                        try
                        {
                            caller.GetStream().Write(line, 0, line.Length);
                        }
                        catch (System.IO.IOException)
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

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
