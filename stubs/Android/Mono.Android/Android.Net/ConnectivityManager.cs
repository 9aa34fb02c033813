// Stand-in for Mono.Android: Android.Net.ConnectivityManager and its network records; it answers as the host's
// NetworkAvailable setting says (one Wi-Fi network, connected, or none).
using Android.StandIn;

namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object
    {
        public Network[] GetAllNetworks() => Host.NetworkAvailable ? new[] { new Network() } : new Network[0];

        public NetworkInfo[] GetAllNetworkInfo() => Host.NetworkAvailable ? new[] { new NetworkInfo() } : new NetworkInfo[0];

        public NetworkInfo GetNetworkInfo(Network network) => network == null ? null : new NetworkInfo();

        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities();
    }

    public partial class Network : Java.Lang.Object
    {
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        public ConnectivityType Type => ConnectivityType.Wifi;

        public bool IsAvailable => Host.NetworkAvailable;

        public bool IsConnected => Host.NetworkAvailable;

        public string ExtraInfo => "\"standin\"";
    }

    public partial class NetworkCapabilities : Java.Lang.Object
    {
        public bool HasTransport(TransportType transportType) => transportType == TransportType.Wifi;
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }

    public enum TransportType
    {
        Cellular = 0,
        Wifi = 1,
    }
}
