using System;
using System.Linq;
using System.Net.Sockets;
using Android.Content;
using Android.Preferences;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// The signed-in account and the device details sent with a purchase or a renewal.
    /// The account's e-mail is kept in the shared preferences only as its encrypted hash.
    /// </summary>
    internal static class SettingsStore
    {
        // the e-mail of the signed-in account
        internal static string SavedAddress { get; set; }

        // the encrypted e-mail as it is kept in the shared preferences
        internal static string SavedSecret { get; private set; }

        // the account holder's name
        internal static string SavedToken { get; set; }

        internal static Guid DeviceGuid { get; set; }

        internal static string AndroidId { get; set; }

        internal static string AppKey { get; set; }

        internal static string Locale { get; set; }

        internal static string ClientType { get; set; }

        internal static string Brand2 { get; set; }

        internal static string Manufacturer2 { get; set; }

        internal static string AppVersion { get; set; }

        internal static string CountryCode { get; set; }

        /// <summary>
        /// Reads the account saved at sign-in (LoginFragment) and decrypts its e-mail.
        /// </summary>
        internal static void LoadSettings()
        {
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            SavedSecret = preferences.GetString(ResourceStrings.Lookup(11775), string.Empty);

            if (string.IsNullOrEmpty(SavedSecret))
            {
                SavedAddress = string.Empty;
                return;
            }

            var cipher = new AesCipher();
            SavedAddress = cipher.Decrypt(SavedSecret, ConnectivityChecker.GetDefaultProbeUrl());
        }

        // the time servers TimeFetcher asks: "host:port" entries, comma-separated (runs and tests point it at this machine)
        internal const string TimeServersKey = "pref_time_servers";

        // the licence server's address (scheme, host and port; the code's paths stay): runs and tests point it at this machine
        internal const string LicenceServerKey = "pref_licence_server";

        /// <summary>
        /// The time servers set in the preferences, else the code's own.
        /// </summary>
        internal static string[] TimeServers(string[] servers)
        {
            string setting = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString(TimeServersKey, string.Empty);
            return string.IsNullOrEmpty(setting) ? servers : setting.Split(',').Select(server => server.Trim()).ToArray();
        }

        /// <summary>
        /// Connects to a time server given as "host:port", or as a host name on the given port.
        /// </summary>
        internal static TcpClient ConnectTimeServer(string server, int port)
        {
            int colon = server.LastIndexOf(':');
            return colon < 0 ? new TcpClient(server, port) : new TcpClient(server.Substring(0, colon), int.Parse(server.Substring(colon + 1)));
        }

        /// <summary>
        /// The licence server's address with the scheme, host and port set in the preferences, else the code's own.
        /// </summary>
        internal static string LicenceServerUrl(string url)
        {
            string setting = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetString(LicenceServerKey, string.Empty);
            return string.IsNullOrEmpty(setting) ? url : new Uri(new Uri(setting), new Uri(url).PathAndQuery).ToString();
        }
    }
}
