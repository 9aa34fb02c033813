/*
 * Turns OBD interpreter status changes into labelled status records for the data fragment, and
 * gathers the smaller helpers the activity uses around that. Each status event looks up the
 * fragment by tag and is dropped if the fragment is not present. Several helpers share activity
 * state: LastSeenTime, MaxRetries, ConnectionRetries and MaxRecords drive both the session check
 * and the refresh decision. IncrementLaunchCount also saves ConnectionRetries to the default
 * shared preferences. The other helpers parse an address-and-port string, read big-endian
 * integers, and query the status bar height, the installer name and network reachability.
 */
namespace com.cynotec.OBDNow
{
    using System;
    using System.Net;
    using Android.Content;
    using Android.Preferences;
    using Android.Support.V7.App;
    using Android.Widget;
    using com.cynotec.OBDIIAndroid;

    internal partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Each handled mode builds a RequestRecord from Device2.Status, a label chosen for that
        /// mode and the raw response, then hands it to the fragment; a mode not named in any case
        /// produces no record.
        /// </summary>
        internal void OnObdStatusChanged(object sender, ObdStatusChangedEventArgs e) {
            ObdDataFragment3 fragment = (ObdDataFragment3)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(14162));

            // The fragment lookup can return null, and in that case the event is ignored rather
            // than acted on.
            if (fragment == null) {
                return;
            }

            RequestRecord record;

            OBDMode mode = e.Mode;

            // READ_STOP is handled before the switch and returns at once, so none of the switch
            // cases run for it.
            if (mode == OBDMode.READ_STOP) {
                record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31170), e.Response);
                fragment.ApplySecondaryData(record);
                return;
            }

            switch (mode) {
                case OBDMode.READ_PIDS_0x20:
                case OBDMode.READ_WAKEUP:
                case OBDMode.READ_DTCSMIL_WHILEINITIALIZING:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31157), e.Response);
                    fragment.ApplySecondaryData(record);
                    // In this shared group only READ_PIDS_0x20 also closes the details dialog; the
                    // wakeup and DTC modes just update the status.
                    if (e.Mode == OBDMode.READ_PIDS_0x20) {
                        DismissDetailsDialog();
                    }
                    break;

                case OBDMode.WAIT_FOR_IDENTITY_STRING:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31110), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.KEEP_ALIVE:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31124), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.ATTEMPT_BAUDCHANGE:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31225), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.DESCRIBE_PROTOCOL_BYNUMBER:
                case OBDMode.SET_PROTOCOL:
                case OBDMode.DESCRIBE_PROTOCOL:
                case OBDMode.AUTODISCOVERY:
                case OBDMode.AUTODISCOVERY_FOUND:
                case OBDMode.SET_CANRECEIVEADDRESS:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31189), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.AUTODISCOVERY_NOTFOUND:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31027), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.SET_NON_CANRECEIVEADDRESS:
                case OBDMode.SET_CANRECEIVEADDRESS_NULL:
                case OBDMode.SET_NON_CANRECEIVEADDRESS_NULL:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31005), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.RESET:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31073), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.READ_PIDS_0x40:
                case OBDMode.READ_PIDS_0x60:
                case OBDMode.READ_OBDREQUIREMENTS:
                    record = new RequestRecord(Device2.Status, ResourceStrings.Lookup(31052), e.Response);
                    fragment.ApplySecondaryData(record);
                    break;

                case OBDMode.READ_PIDS_0x80:
                case OBDMode.READ_PIDS_0xA0:
                case OBDMode.READ_CANCEL:
                case OBDMode.READ_SENSORS:
                case OBDMode.PIDS_HAVEBEENREAD:
                case OBDMode.END_KEEP_ALIVE:
                    // These modes still pass the response to the fragment, but with an empty
                    // label.
                    record = new RequestRecord(Device2.Status, string.Empty, e.Response);
                    fragment.ApplySecondaryData(record);
                    break;
            }
        }

        internal void OnToastRequested(object sender, ToastRequestedEventArgs e) {
            // The looked-up resource string is added after the message text, and the toast uses
            // the long duration.
            Toast.MakeText(this, e.Message + ResourceStrings.Lookup(31060), ToastLength.Long).Show();
        }

        internal void OnServiceConnected(object sender, ServiceConnectedEventArgs e) {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30898));
            // The interpreter is created only after the service reports that it is connected.
            App.Current.OBDService.InstantiateOBDInterpreter();
        }

        /// <summary>
        /// Pair each call with UnsubscribeCrashEvents; these are static events, so subscribing
        /// twice adds each handler twice, and one unsubscribe removes only one copy.
        /// </summary>
        internal void SubscribeCrashEvents() {
            Microsoft.AppCenter.Crashes.Crashes.SendingErrorReport += OnSendingErrorReport;
            Microsoft.AppCenter.Crashes.Crashes.SentErrorReport += OnSentErrorReport;
            Microsoft.AppCenter.Crashes.Crashes.FailedToSendErrorReport += OnFailedToSendErrorReport;
        }

        internal void UnsubscribeCrashEvents() {
            Microsoft.AppCenter.Crashes.Crashes.SendingErrorReport -= OnSendingErrorReport;
            Microsoft.AppCenter.Crashes.Crashes.SentErrorReport -= OnSentErrorReport;
            Microsoft.AppCenter.Crashes.Crashes.FailedToSendErrorReport -= OnFailedToSendErrorReport;
        }

        /// <summary>
        /// A default ServerEndpoint is returned when the separator is missing or the host is not a
        /// valid IP address; otherwise the address is set, and the port falls back to 0 when the
        /// text after the separator is not an integer.
        /// </summary>
        internal ServerEndpoint ParseEndpoint(string text) {
            ServerEndpoint endpoint = new ServerEndpoint();

            int separatorIndex = text.IndexOf(ResourceStrings.Lookup(15740));

            if (separatorIndex == -1) {
                return endpoint;
            }

            string host = text.Substring(0, separatorIndex).TrimEnd();
            // The port text starts two characters after the separator's index, and the host is
            // trimmed of trailing whitespace only. For example, with the separator at index 9 of a
            // 14-character string, the host is characters 0–8 and the port is characters 11–13.
            string portText = text.Substring(separatorIndex + 2);

            if (!IPAddress.TryParse(host, out IPAddress address)) {
                return endpoint;
            }

            endpoint.Address = address;

            if (int.TryParse(portText, out int port)) {
                endpoint.Port = port;
            }
            else {
                endpoint.Port = 0;
            }

            return endpoint;
        }

        internal bool HasEndpoint() {
            bool result = true;

            // The address counts as missing when it is null or when it renders as an empty string.
            if ((ProtocolData.Address == null) || string.IsNullOrEmpty(ProtocolData.Address.ToString())) {
                result = false;
            }

            return result;
        }

        internal int GetStatusBarHeight() {
            int height = 0;

            // GetIdentifier returns 0 when no matching resource exists, which leaves the height at
            // 0.
            int resourceId = Resources.GetIdentifier(ResourceStrings.Lookup(30957), ResourceStrings.Lookup(30971), ResourceStrings.Lookup(30965));

            if (resourceId > 0) {
                height = Resources.GetDimensionPixelSize(resourceId);
            }

            return height;
        }

        internal void OnSessionChecked(object sender, TimeFetchedEventArgs e) {
            // On error the method only logs the error and the reported time, and IsLogging keeps
            // its current value.
            if (e.Error != null) {
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30823) + e.Error.ToString() + ResourceStrings.Lookup(30795) + e.Time.ToString());
                return;
            }

            if (LastSeenTime != DateTime.MinValue) {
                TimeSpan elapsed = e.Time.Subtract(LastSeenTime);

                // Days counts whole days only, so 2 days 23 hours gives 2. IsLogging turns on once
                // that count reaches MaxRetries and otherwise keeps its earlier value.
                if (elapsed.Days >= MaxRetries) {
                    IsLogging = true;
                    Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30925));
                }
            }
            else {
                // When no earlier time has been recorded, logging is switched off.
                IsLogging = false;
            }

            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30772) + IsLogging.ToString());
        }

        internal bool ShouldRefresh() {
            bool isDue;

            if (LastSeenTime != DateTime.MinValue) {
                DateTime now = DateTime.UtcNow;
                TimeSpan elapsed = now.Subtract(LastSeenTime);
                // This uses the same whole-day comparison as the session check, but measured
                // against the device clock in UTC rather than a fetched time.
                isDue = elapsed.Days >= MaxRetries;
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(30788) + isDue.ToString());
            }
            else {
                isDue = false;
                Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(31670) + isDue.ToString());
            }

            bool limitReached = ConnectionRetries >= MaxRecords;

            // The single | is an OR that evaluates both sides. The result is true if enough days
            // have passed or ConnectionRetries has reached MaxRecords; with MaxRecords 5 and
            // ConnectionRetries 5, it returns true even with no LastSeenTime.
            return isDue | limitReached;
        }

        internal bool IsCacheExpired() {
            // When a session exists, its CreatedAt is compared; otherwise StartedAt is used.
            if (ActiveSession != null) {
                return DateTime.UtcNow > ActiveSession.CreatedAt;
            }

            return DateTime.UtcNow > StartedAt;
        }

        internal void IncrementLaunchCount() {
            // The count is raised in memory first, then written synchronously with Commit, so the
            // stored value matches the field once this returns.
            ConnectionRetries++;

            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(31726) + ConnectionRetries.ToString());

            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
            editor.PutInt(ResourceStrings.Lookup(31732), ConnectionRetries);
            editor.Commit();
        }

        /// <summary>
        /// Reads four bytes starting at offset, most significant first; data must hold at least
        /// offset + 4 bytes. For example, bytes 00 00 01 02 are reversed into 02 01 00 00 for the
        /// little-endian ToUInt32, which gives 258.
        /// </summary>
        internal uint ReadUInt32BigEndian(byte[] data, int offset) {
            if (BitConverter.IsLittleEndian) {
                byte[] buffer = new byte[4];
                buffer[3] = data[offset];
                buffer[2] = data[offset + 1];
                buffer[1] = data[offset + 2];
                buffer[0] = data[offset + 3];
                return BitConverter.ToUInt32(buffer, 0);
            }

            // On a big-endian host the bytes are already in the order ToUInt32 expects, so they
            // are read in place.
            return BitConverter.ToUInt32(data, offset);
        }

        internal string GetInstallerName(Context context) {
            string installer = context.PackageManager.GetInstallerPackageName(context.PackageName);

            // A null or empty installer name is replaced with a fallback resource string.
            installer = !string.IsNullOrEmpty(installer) ? installer : ResourceStrings.Lookup(2367);

            return installer;
        }

        internal bool IsFeatureAvailable() {
            bool result = false;

            // A connected Wi-Fi state returns true at once. Mobile data is checked only when Wi-Fi
            // is disconnected, unavailable or disabled, so any other Wi-Fi state returns false
            // without looking at mobile.
            ConnectionState wifiState = ConnectivityChecker.GetWifiConnectionState();

            if (wifiState == ConnectionState.Connected) {
                result = true;
            }
            else if ((wifiState == ConnectionState.Disconnected) || (wifiState == ConnectionState.Unavailable) || (wifiState == ConnectionState.Disabled)) {
                if (ConnectivityChecker.GetMobileConnectionState() == ConnectionState.Connected) {
                    result = true;
                }
            }

            return result;
        }
    }
}
