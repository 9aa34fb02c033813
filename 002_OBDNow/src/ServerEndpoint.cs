/*
 * Pairs an IP address with a port for one network endpoint.
 */
using System.Net;

namespace com.cynotec.OBDNow
{
    class ServerEndpoint
    {
        public IPAddress Address { get; set; }
        public int Port { get; set; }
    }
}
