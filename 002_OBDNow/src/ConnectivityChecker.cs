/*
 * Reports whether Wi-Fi or cellular connectivity exists and whether it actually reaches the
 * internet. GetWifiConnectionState and GetMobileConnectionState choose a path by Android API
 * level. From level 21 they go through FindActiveNetworkByTransport, which scans Network objects
 * and their capabilities. Below it they go through FindActiveNetworkByType, which scans legacy
 * NetworkInfo entries. Each candidate is graded by ClassifyNetwork or ClassifyLegacyConnection;
 * for connected Wi-Fi and cellular networks, unless ExtraInfo contains the marker string, that
 * grade comes from IsUrlReachable probing DefaultProbeUrl over HTTP. Both finders start from
 * ConnectionState.Default and return it unchanged when no matching network is seen, and each probe
 * can block the calling thread for about three seconds.
 */
using System;
using Microsoft.AppCenter.Crashes;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Java.Net;
using Android.Net;
using Android.Net.Http;
using System.Net;
using Java.Lang;
using System.Threading.Tasks;

namespace com.cynotec.OBDNow
{
    class ConnectivityChecker
    {
        /// <summary>
        /// Resolved once, when the class is first used; every reachability probe in this class
        /// targets this address.
        /// </summary>
        internal static string DefaultProbeUrl = ResourceStrings.Lookup(14100);
        /// <summary>
        /// Determine if we have WIFI enabled
        /// </summary>
        /// <returns></returns>
        internal static ConnectionState GetWifiConnectionState()
        {
            ConnectionState h = ConnectionState.Default;
            //if we're on android 21 and greater we can use more extensive checks that will if the wifi without internet access still counts as having WIFI connection
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                h = FindActiveNetworkByTransport(Android.Net.TransportType.Wifi);
            }
            else
            {
                //we're stuck with primitive checks
                h = FindActiveNetworkByType(Android.Net.ConnectivityType.Wifi);
            }
            return h;
        }
        /// <summary>
        /// Determine if we have Mobile enabled
        /// </summary>
        /// <returns></returns>
        internal static ConnectionState GetMobileConnectionState()
        {
            ConnectionState h = ConnectionState.Default;
            //if we're on android 21 and greater we can use more extensive checks that will if the wifi without internet access still counts as having WIFI connection
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                h = FindActiveNetworkByTransport(Android.Net.TransportType.Cellular);
            }
            else
            {
                //we're stuck with primitive checks
                h = FindActiveNetworkByType(Android.Net.ConnectivityType.Mobile);
            }
            return h;
        }

        internal static string GetDefaultProbeUrl()
        {
            return ResourceStrings.Lookup(14137);
        }

        /// <summary>
        /// Checks if the device has Ethernet connection through the TransportType given
        /// </summary>
        /// <param name="transportType"></param>
        /// <returns></returns>
        internal static ConnectionState FindActiveNetworkByTransport(Android.Net.TransportType transportType)
        {
            // Returned as is when the service cannot be obtained, when the API level is below 21,
            // or when no connected network has the requested transport.
            ConnectionState h = ConnectionState.Default;

            Android.Net.ConnectivityManager connManager = (Android.Net.ConnectivityManager)Android.App.Application.Context.GetSystemService(ResourceStrings.Lookup(14093));

            // The level check is repeated here, so a direct call on older Android returns Default
            // instead of calling GetAllNetworks, which those versions lack.
            if (connManager != null && (int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                Android.Net.NetworkInfo netInfo = null;
                Android.Net.NetworkCapabilities netCap = null;
                Android.Net.Network[] nw = connManager.GetAllNetworks();

                if (nw != null && nw.Length > 0)
                {
                    for (int ind = 0; ind < nw.Length; ind++)
                    {
                        Android.Net.Network net = nw[ind];

                        // Disconnected networks are skipped without touching h, so they never
                        // overwrite a state found earlier in the loop.
                        netInfo = connManager.GetNetworkInfo(net);
                        if (netInfo != null && netInfo.IsConnected)
                        {
                            netCap = connManager.GetNetworkCapabilities(net);
                            if (netCap != null)
                            {
                                if (transportType == Android.Net.TransportType.Wifi)
                                {
                                    // For Wi-Fi the scan stops on WITH_INTERNET or NO_INTERNET,
                                    // while LIMITED or FAIL_TO_CONNECT stand only until the next
                                    // Wi-Fi network overwrites them. Example: networks [Wi-Fi with
                                    // marker, Wi-Fi whose probe succeeds] give LIMITED, then
                                    // WITH_INTERNET, and the loop breaks with WITH_INTERNET.
                                    if (netCap.HasTransport(Android.Net.TransportType.Wifi))
                                    {
                                        h = ClassifyNetwork(netInfo, netCap);

                                        //if we have what we wish it's time to leave.
                                        if (h == ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET || h == ConnectionState.HAS_CONNECTION_WITH_INTERNET)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (transportType == Android.Net.TransportType.Cellular)
                                {
                                    // Cellular stops only on WITH_INTERNET, so NO_INTERNET is
                                    // returned only when the last connected cellular network
                                    // checked gives it. A transport other than Wi-Fi or cellular
                                    // matches no branch and returns Default.
                                    if (netCap.HasTransport(Android.Net.TransportType.Cellular))
                                    {
                                        h = ClassifyNetwork(netInfo, netCap);

                                        //if we have what we wish it's time to leave.
                                        if (h == ConnectionState.HAS_CONNECTION_WITH_INTERNET)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return h;
        }

        /// <summary>
        /// Checks the networks of the given type through the ConnectivityManager
        /// </summary>
        /// <returns>the state of the first network with internet, otherwise the state of the last network checked</returns>
        internal static ConnectionState FindActiveNetworkByType(Android.Net.ConnectivityType connectivityType)
        {
            ConnectionState h = ConnectionState.Default;
            Android.Net.ConnectivityManager connManager = (Android.Net.ConnectivityManager)Android.App.Application.Context.GetSystemService(ResourceStrings.Lookup(14093));

            if (connManager != null)
            {
                // GetAllNetworkInfo is the pre-21 way to enumerate networks; null entries and
                // entries of other types are skipped.
                Android.Net.NetworkInfo[] ne = connManager.GetAllNetworkInfo();
                if (ne != null && ne.Length > 0)
                {
                    for (int ind = 0; ind < ne.Length; ind++)
                    {
                        if (ne[ind] != null)
                        {
                            if (ne[ind].Type == connectivityType)
                            {
                                // Example: two Wi-Fi entries, the first not connected
                                // (FAIL_TO_CONNECT) and the second reachable, return
                                // WITH_INTERNET. In the reverse order the first entry breaks the
                                // loop at once.
                                h = ClassifyLegacyConnection(ne[ind]);

                                if (h == ConnectionState.HAS_CONNECTION_WITH_INTERNET)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return h;
        }
        /// <summary>
        /// Checks if the network has internet.
        /// </summary>
        /// <param name="networkInfo"></param>
        /// <param name="capabilities"></param>
        /// <returns></returns>
        private static ConnectionState ClassifyNetwork(Android.Net.NetworkInfo networkInfo, Android.Net.NetworkCapabilities capabilities)
        {

            // Both arguments must be non-null; FindActiveNetworkByTransport checks them before
            // calling.
            ConnectionState h = ConnectionState.Default;

            if (capabilities.HasTransport(Android.Net.TransportType.Wifi) && string.IsNullOrEmpty(networkInfo.ExtraInfo) == false)
            {
                // A Wi-Fi network whose ExtraInfo contains the marker string is graded LIMITED
                // without any HTTP request being made.
                if (networkInfo.ExtraInfo.Contains(ResourceStrings.Lookup(14080)))
                {
                    h = ConnectionState.HAS_CONNECTION_WITH_LIMITED_INTERNET;
                }
                else
                {
                    h = (IsUrlReachable(DefaultProbeUrl)) ? ConnectionState.HAS_CONNECTION_WITH_INTERNET : ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET;
                }
            }
            else
            {
                // Wi-Fi with no ExtraInfo is graded like Wi-Fi without the marker: by a single
                // probe.
                if (capabilities.HasTransport(Android.Net.TransportType.Wifi) && string.IsNullOrEmpty(networkInfo.ExtraInfo))
                {
                    h = (IsUrlReachable(DefaultProbeUrl)) ? ConnectionState.HAS_CONNECTION_WITH_INTERNET : ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET;
                }
                else
                {
                    // Cellular is also graded by a probe; any network with neither Wi-Fi nor
                    // cellular transport becomes FAIL_TO_CONNECT.
                    if (capabilities.HasTransport(Android.Net.TransportType.Cellular))
                    {
                        h = (IsUrlReachable(DefaultProbeUrl)) ? ConnectionState.HAS_CONNECTION_WITH_INTERNET : ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET;
                    }
                    else
                    {
                        h = ConnectionState.FAIL_TO_CONNECT;

                    }
                }

            }

            return h;
        }

        /// <summary>
        /// returns if a network has internet
        /// </summary>
        /// <param name="networkInfo"></param>
        /// <returns></returns>
        internal static ConnectionState ClassifyLegacyConnection(Android.Net.NetworkInfo networkInfo)
        {
            // A null entry returns Default; an entry that is not both available and connected
            // returns FAIL_TO_CONNECT without probing.
            ConnectionState h = ConnectionState.Default;
            if (networkInfo != null)
            {
                if (networkInfo.IsAvailable && networkInfo.IsConnected)
                {
                    if (networkInfo.Type == Android.Net.ConnectivityType.Wifi && string.IsNullOrEmpty(networkInfo.ExtraInfo) == false)
                    {
                        // Unlike ClassifyNetwork, the marker here maps to NO_INTERNET rather than
                        // LIMITED.
                        if (networkInfo.ExtraInfo.Contains(ResourceStrings.Lookup(14080)))
                        {
                            h = ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET;
                        }
                        else
                        {
                            h = (IsUrlReachable(DefaultProbeUrl)) ? ConnectionState.HAS_CONNECTION_WITH_INTERNET : ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET;
                        }
                    }
                    else
                    {
                        if (networkInfo.Type == Android.Net.ConnectivityType.Wifi && string.IsNullOrEmpty(networkInfo.ExtraInfo))
                        {
                            h = (IsUrlReachable(DefaultProbeUrl)) ? ConnectionState.HAS_CONNECTION_WITH_INTERNET : ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET;
                        }
                        else
                        {
                            // Connected entries that are neither Wi-Fi nor mobile leave h at
                            // Default.
                            if (networkInfo.Type == Android.Net.ConnectivityType.Mobile)
                            {
                                h = (IsUrlReachable(DefaultProbeUrl)) ? ConnectionState.HAS_CONNECTION_WITH_INTERNET : ConnectionState.HAS_CONNECTION_WITH_NO_INTERNET;
                            }
                        }

                    }
                }
                else
                {
                    h = ConnectionState.FAIL_TO_CONNECT;
                }
            }
            return h;
        }

        /// <summary>
        /// Tries opening a internet connection to the web address.
        /// </summary>
        /// <param name="urlString"></param>
        /// <returns></returns>
        private static bool IsUrlReachable(string urlString)
        {
            string i = null;
            Dictionary<string, string> d = null;

            // Captured by the task and set true only on a 200 or 403 response, so timeouts, any
            // other status code and swallowed exceptions all yield false.
            bool j = false;
            try
            {
                // The request runs in a separate task while the caller blocks in Wait(3000). If
                // the task is still running after 3 seconds, Wait returns false and j is returned
                // as it stands at that moment. ConnectTimeout limits only the connect phase, and
                // the outer Wait caps the total blocking time.
                Task.Factory.StartNew(() =>
                {

                    Java.Net.HttpURLConnection urlConnection = (Java.Net.HttpURLConnection)(new Java.Net.URL(urlString)).OpenConnection();

                    urlConnection.SetRequestProperty(ResourceStrings.Lookup(14193), ResourceStrings.Lookup(14150));
                    urlConnection.SetRequestProperty(ResourceStrings.Lookup(14162), ResourceStrings.Lookup(13991));
                    urlConnection.ConnectTimeout = 3000;
                    urlConnection.Connect();

                    // Both 200 and 403 count as reachable; any other code, such as 404 or a
                    // redirect status, leaves j false.
                    if ((int)urlConnection.ResponseCode == 200 || (int)urlConnection.ResponseCode == 403)
                    {
                        j = true;
                        return;
                    }
                }).Wait(3000);
            }
            catch (System.AggregateException e)
            {
                // An exception thrown inside the task reaches here wrapped by Wait. The first
                // inner message is attached to the App Center error report as a property.
                ReadOnlyCollection<System.Exception> reads = e.InnerExceptions;

                if (reads.Count > 0)
                {
                    i = reads[0].Message;
                    d = new Dictionary<string, string>
                    {
                        { ResourceStrings.Lookup(14108), i }
                    };
                    Crashes.TrackError(e, d);
                }
                // UnknownHostException and IOException are swallowed and the method returns false.
                // If any inner exception is of another type, Handle throws a new
                // AggregateException containing it, and that exception propagates to the caller.
                e.Handle((x) =>
                {
                    if (x is UnknownHostException || // This is a network error
                          x is Java.IO.IOException) // This is also a network error
                        return true;

                    return false;
                });
            }
            return j;
        }
    }
}
