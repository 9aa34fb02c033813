// Stand-in for the internet time servers (NIST, daytime protocol, RFC 867) the app's trial clock asks: a TCP server on a
// loopback port that tells each caller this machine's clock (UTC) in NIST's daytime format, then closes.
using System;
using System.IO;
using System.Text;

namespace Android.StandIn
{
    public sealed class TimeServerStandIn : LoopbackServerStandIn
    {
        /// <summary>The daytime line NIST sends: "\nJJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *\n" (JJJJJ the Modified Julian Day).</summary>
        internal static string DaytimeLine(DateTime utc)
        {
            int mjd = (utc.Date - new DateTime(1858, 11, 17)).Days;
            return "\n" + mjd.ToString("00000") + " " + utc.ToString("yy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " 00 0 0   0.0 UTC(NIST) * \n";
        }

        protected override void Answer(Stream stream)
        {
            byte[] line = Encoding.ASCII.GetBytes(DaytimeLine(DateTime.UtcNow));
            stream.Write(line, 0, line.Length);
        }
    }
}
