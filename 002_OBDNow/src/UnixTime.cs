/*
 * Converts milliseconds elapsed since the Unix epoch into a DateTime with UTC kind.
 */
using System;

namespace com.cynotec.OBDNow
{
    internal class UnixTime
    {
        internal static DateTime FromUnixMilliseconds(long ap)
        {
            DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return d.AddMilliseconds(ap);
        }
    }
}
