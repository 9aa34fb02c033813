using System;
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
    }
}
