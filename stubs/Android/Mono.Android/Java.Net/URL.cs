// Stand-in for Mono.Android: Java.Net.URL, HttpURLConnection and UnknownHostException. A request really goes out over
// HTTP, but to the host's HttpHost (loopback by default; "host:port" sets the port too), keeping the URL's path; with no network
// (Host.NetworkAvailable false) the name does not resolve.
using System;
using System.Net.Http;
using Android.StandIn;

namespace Java.Net
{
    public partial class URL : Java.Lang.Object
    {
        readonly Uri uri;

        public URL(string spec)
        {
            uri = new Uri(spec);
        }

        public HttpURLConnection OpenConnection() => new HttpURLConnection(uri);
    }

    public partial class HttpURLConnection : Java.Lang.Object
    {
        readonly Uri uri;
        readonly HttpRequestMessage request;
        int responseCode = -1;

        internal HttpURLConnection(Uri uri)
        {
            this.uri = uri;
            string[] target = Host.HttpHost.Split(':');
            request = new HttpRequestMessage(HttpMethod.Get, new UriBuilder(uri) { Scheme = Uri.UriSchemeHttp, Host = target[0], Port = target.Length > 1 ? int.Parse(target[1]) : uri.Port }.Uri);
        }

        public int ConnectTimeout { get; set; }

        public void SetRequestProperty(string key, string value) => request.Headers.TryAddWithoutValidation(key, value);

        public void Connect()
        {
            if (!Host.NetworkAvailable)
            {
                throw new UnknownHostException("Unable to resolve host \"" + uri.Host + "\": No address associated with hostname");
            }
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(ConnectTimeout > 0 ? ConnectTimeout : 100000) })
                {
                    request.Headers.Host = uri.Authority;
                    responseCode = (int)client.Send(request).StatusCode;
                }
            }
            catch (HttpRequestException e)
            {
                throw new Java.IO.IOException(e.Message);
            }
        }

        public int ResponseCode
        {
            get
            {
                if (responseCode < 0)
                {
                    Connect();
                }
                return responseCode;
            }
        }
    }

    public partial class UnknownHostException : Java.IO.IOException
    {
        public UnknownHostException(string message) : base(message)
        {
        }
    }
}
