/*
 * Handles the OBD interpreter's events for this activity. A successful Bluetooth, BLE or Wi-Fi
 * connection is logged and moves the activity into the matching connected mode through SetMode. A
 * failed connection closes the details dialog, shows a status dialog and disconnects the service.
 * Mode-change events start the next step on the interpreter, and responses become RequestRecord
 * rows in a data fragment found by tag. LogDeviceInfo writes a session header of device and app
 * details before opening FileExporter, and UnregisterInterpreterHandlers detaches the handlers.
 */
using System;
using System.Globalization;
using Android.Bluetooth;
using Android.Provider;
using Android.Support.V7.App;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Compared with the integer value of the event's GATT status in OnGattStatusChanged; an
        /// unsuccessful event whose status is neither GattStatus.Success nor this value is ignored.
        /// </summary>
        const int GattError = 133;

        /// <summary>
        /// Each -= removes only a delegate equal to the handler passed, so these event and handler
        /// pairs have to match how the handlers were attached for the detach to take effect.
        /// </summary>
        internal void UnregisterInterpreterHandlers()
        {
            //turn off the interpreter events
            App.Current.OBDService.OBDInterpreter.ConnectionOpened -= OnModeChanged;
            App.Current.OBDService.OBDInterpreter.ResponseReceived -= OnAdapterStateChanged;
            App.Current.OBDService.OBDInterpreter.ConnectionClosed -= OnResponseReceived;
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred -= OnObdStatusChanged;
            App.Current.OBDService.OBDInterpreter.ProgressChanged -= OnToastRequested;
        } // UnregisterInterpreterHandlers

        /// <summary>
        /// Reads build fields and package details, refreshes SettingsStore, points Logger at the
        /// directory given by ConnectionState2 and writes one entry per value, each prefixed by a
        /// looked-up label; FileExporter is then opened on the same directory.
        /// </summary>
        internal void LogDeviceInfo()
        {
            string savedAddress = string.Empty;
            Settings.Secure.GetString(ContentResolver, ResourceStrings.Lookup(6140));
            string release = Android.OS.Build.VERSION.Release;
            string brand = Android.OS.Build.Brand;
            string device = Android.OS.Build.Device;
            string product = Android.OS.Build.Product;
            string buildId = Android.OS.Build.Id;
            string manufacturer = Android.OS.Build.Manufacturer;
            string model = Android.OS.Build.Model;
            // Both default to empty so their log lines are still written with blank values when
            // AppPackageInfo is null.
            string versionName = string.Empty;
            string targetSdk = string.Empty;
            if (AppPackageInfo != null)
            {
                versionName = AppPackageInfo.VersionName;
                // The target SDK is cast to int so the log shows the numeric API level rather than
                // an enum name.
                targetSdk = ((int)AppPackageInfo.ApplicationInfo.TargetSdkVersion).ToString();
            }

            // LoadSettings runs first so that SavedAddress is current; the address is logged only
            // when it contains the looked-up marker text, otherwise the entry stays empty.
            SettingsStore.LoadSettings();
            if (!string.IsNullOrEmpty(SettingsStore.SavedAddress) && SettingsStore.SavedAddress.Contains(ResourceStrings.Lookup(3410)))
            {
                savedAddress = SettingsStore.SavedAddress;
            }

            // The directory and the Enabled flag are set before the first LogEntry call below.
            Logger.SetLogDirectory(ConnectionState2);
            Logger.Enabled = IsLoggingEnabled;

            // The header entry passes an empty second argument, while every later entry passes the
            // current time formatted with the same looked-up format string.
            Logger.LogEntry(ResourceStrings.Lookup(32514) + DateTime.Now.ToLocalTime().ToLongDateString() + ResourceStrings.Lookup(12417) + DateTime.Now.ToLocalTime().ToLongTimeString(), string.Empty);
            Logger.LogEntry(AppLabel + ResourceStrings.Lookup(32566) + versionName, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32649) + release, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32757) + targetSdk, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32728) + buildId, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32696) + savedAddress, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            // DeviceId is parsed into a Guid and written back out with a looked-up format
            // specifier.
            Logger.LogEntry(ResourceStrings.Lookup(32553) + new Guid(DeviceId).ToString(ResourceStrings.Lookup(32568)), DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32740) + manufacturer, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32522) + model, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32672) + brand, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32663) + device, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            Logger.LogEntry(ResourceStrings.Lookup(32750) + product, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            // Exactly one of two fixed entries is written, chosen by whether the current region
            // uses the metric system.
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                Logger.LogEntry(ResourceStrings.Lookup(31830), DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            }
            else
            {
                Logger.LogEntry(ResourceStrings.Lookup(32533), DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
            }
            Logger.LogEntry(ResourceStrings.Lookup(32637) + RegionInfo.CurrentRegion.EnglishName, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));

            FileExporter.Open(ConnectionState2);
            // Recording to the export file follows IsRecording; the file is opened either way.
            FileExporter.IsEnabled = IsRecording;
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(32627));
        } // LogDeviceInfo

        /// <summary>
        /// Bluetooth result: on success the protocol is logged, or fallback text when ProtocolName
        /// is empty, followed by the adapter version, and the mode changes. A failure that carries
        /// an Error tears the session down. A failure without an Error only logs and shows a toast,
        /// and DisconnectService is not called on that path.
        /// </summary>
        internal void OnInterpreterError(object sender, ErrorEventArgs e)
        {
            if (e.Success)
            {
                string protocol = string.IsNullOrEmpty(App.Current.OBDService.OBDInterpreter.ProtocolName)
                    ? ResourceStrings.Lookup(2367)
                    : App.Current.OBDService.OBDInterpreter.ProtocolName;
                Logger.LogEntry(ResourceStrings.Lookup(32467) + protocol, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
                Logger.LogEntry(ResourceStrings.Lookup(32455) + App.Current.OBDService.OBDInterpreter.AdapterVersion, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
                SetMode(ConnectionState.ConnectedBluetooth);
            }
            else
            {
                Exception ex = e.Error;
                if (ex != null)
                {
                    DismissDetailsDialog();
                    ShowSessionStatus(e);
                    DisconnectService();
                }
                else
                {
                    Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(32604));
                    Toast.MakeText(this, ResourceStrings.Lookup(32388), ToastLength.Long).Show();
                }
            }
        } // OnInterpreterError

        /// <summary>
        /// BLE result, in the same pattern as OnInterpreterError. When Success is false, a
        /// GattStatus.Success status only shows a toast, while a status equal to GattError
        /// dismisses the dialog, shows the device status and disconnects.
        /// </summary>
        internal void OnGattStatusChanged(object sender, DeviceStatus e)
        {
            if (e.Success)
            {
                string protocol = string.IsNullOrEmpty(App.Current.OBDService.OBDInterpreter.ProtocolName)
                    ? ResourceStrings.Lookup(2367)
                    : App.Current.OBDService.OBDInterpreter.ProtocolName;
                Logger.LogEntry(ResourceStrings.Lookup(32467) + protocol, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
                Logger.LogEntry(ResourceStrings.Lookup(32455) + App.Current.OBDService.OBDInterpreter.AdapterVersion, DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
                SetMode(ConnectionState.ConnectedBle);
            }
            else if (e.Status == GattStatus.Success)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.ble_not_connected), ToastLength.Long).Show();
            }
            else if ((int)e.Status == GattError)
            {
                DismissDetailsDialog();
                ShowDeviceStatus(e);
                DisconnectService();
            }
        } // OnGattStatusChanged

        /// <summary>
        /// Wi-Fi result: when connected, the remote address and port are logged before switching to
        /// ConnectedWifi. A non-null Reason means failure and opens the pair dialog with
        /// ProtocolData; otherwise only a toast appears.
        /// </summary>
        internal void OnDataReceived(object sender, DataEventArgs e)
        {
            if (e.Connected)
            {
                Logger.LogEntry(ResourceStrings.Lookup(32288) + App.Current.OBDService.OBDInterpreter.RemoteAddress.ToString(), DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
                Logger.LogEntry(ResourceStrings.Lookup(32307) + App.Current.OBDService.OBDInterpreter.RemotePort.ToString(), DateTime.Now.ToString(ResourceStrings.Lookup(2137)));
                SetMode(ConnectionState.ConnectedWifi);
            }
            else if (e.Reason != null)
            {
                DismissDetailsDialog();
                ShowPairDialog(e, ProtocolData);
                DisconnectService();
            }
            else
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.wifi_not_connected), ToastLength.Long).Show();
            }
        } // OnDataReceived

        /// <summary>
        /// Moves the adapter setup forward by mode. A disabled RESET retries the connection. When
        /// the PIDs have been read, the adapter is initialized, the launch count is incremented and
        /// the rating dialog appears only if no session is active. When ECU information is
        /// complete, spaces are turned off. Other modes are ignored.
        /// </summary>
        internal void OnModeChanged(object sender, ModeEventArgs e)
        {
            if (e.Mode == OBDMode.RESET)
            {
                if (!e.Enabled)
                {
                    App.Current.OBDService.OBDInterpreter.RetryConnection();
                }
            }
            else if (e.Mode == OBDMode.PIDS_HAVEBEENREAD)
            {
                App.Current.OBDService.OBDInterpreter.InitializeAdapter();
                IncrementLaunchCount();
                if (!IsSessionActive)
                {
                    ShowRatingDialog();
                }
            }
            else if (e.Mode == OBDMode.READ_ECUINFORMATION_COMPLETED)
            {
                App.Current.OBDService.OBDInterpreter.DisableSpaces();
            }
        } // OnModeChanged

        /// <summary>
        /// The existing dialog is dismissed and the service disconnected before the new details
        /// dialog is shown with the event data.
        /// </summary>
        internal void OnAdapterStateChanged(object sender, AdapterEventArgs e)
        {
            DismissDetailsDialog();
            DisconnectService();
            ShowDetailsDialog(e);
        } // OnAdapterStateChanged

        /// <summary>
        /// Responses are dropped when no fragment with the looked-up tag is attached. Every handled
        /// mode returns after applying at most one record, so an event never produces two rows.
        /// </summary>
        internal void OnResponseReceived(object sender, ResponseEventArgs e)
        {
            ObdDataFragment3 fragment = (ObdDataFragment3)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(14162));
            if (fragment == null) return;

            string label = string.Empty;
            if (e.Mode == OBDMode.RESET)
            {
                label = ResourceStrings.Lookup(32261);
                // A reset response is shown only when its message contains one of three looked-up
                // substrings; any other reset message produces no row.
                if (e.Message.Contains(ResourceStrings.Lookup(32280)) || e.Message.Contains(ResourceStrings.Lookup(32276)) || e.Message.Contains(ResourceStrings.Lookup(32365)))
                {
                    fragment.ApplyPrimaryData(new RequestRecord(Device2.Primary, label, e.Message));
                }
                return;
            }
            if (e.Mode == OBDMode.READ_MANUFACTURER)
            {
                // Skipped while Port is empty; otherwise the value joins Port and Host with
                // looked-up separator texts, for example Port + separator + Host + suffix.
                if (string.IsNullOrEmpty(App.Current.OBDService.OBDInterpreter.Port)) return;
                label = ResourceStrings.Lookup(32360);
                RequestRecord record = new RequestRecord(Device2.Primary, label, App.Current.OBDService.OBDInterpreter.Port + ResourceStrings.Lookup(2389) + App.Current.OBDService.OBDInterpreter.Host + ResourceStrings.Lookup(2386));
                fragment.ApplyPrimaryData(record);
                return;
            }
            if (e.Mode == OBDMode.DESCRIBE_PROTOCOL)
            {
                label = ResourceStrings.Lookup(32373);
                // The row shows the interpreter's ProtocolText, not the message carried by the
                // event.
                RequestRecord record = new RequestRecord(Device2.Primary, label, App.Current.OBDService.OBDInterpreter.ProtocolText);
                fragment.ApplyPrimaryData(record);
                return;
            }
            if (e.Mode == OBDMode.DESCRIBE_PROTOCOL_BYNUMBER)
            {
                label = ResourceStrings.Lookup(32322);
                // The protocol is cast to int so the row shows its number rather than its name.
                RequestRecord record = new RequestRecord(Device2.Primary, label, ((int)App.Current.OBDService.OBDInterpreter.Protocol).ToString());
                fragment.ApplyPrimaryData(record);
                return;
            }
            if (e.Mode == OBDMode.READ_ELMVOLTAGE)
            {
                // A voltage message containing the looked-up text is discarded; any other voltage
                // message is shown as is.
                if (e.Message.Contains(ResourceStrings.Lookup(31144))) return;
                label = ResourceStrings.Lookup(31141);
                RequestRecord record = new RequestRecord(Device2.Primary, label, e.Message);
                fragment.ApplyPrimaryData(record);
                return;
            }
            if (e.Mode == OBDMode.READ_ELMVOLTAGE)
            {
                if (e.Message.Contains(ResourceStrings.Lookup(31144)) || !char.IsNumber(e.Message, 0)) return;
                label = ResourceStrings.Lookup(31141);
                RequestRecord record = new RequestRecord(Device2.Primary, label, e.Message);
                fragment.ApplyPrimaryData(record);
                return;
            }
            // These setup commands are recorded with an empty label and the raw message.
            if (e.Mode == OBDMode.SET_HEADERS_ON || e.Mode == OBDMode.SET_ELMSPACES_OFF || e.Mode == OBDMode.ECHO_OFF)
            {
                fragment.ApplyPrimaryData(new RequestRecord(Device2.Primary, string.Empty, e.Message));
                return;
            }
            // The label is still empty here because no earlier branch ran; modes not listed
            // anywhere in this method produce no row.
            if (e.Mode == OBDMode.READ_INFOTYPES || e.Mode == OBDMode.READ_INFOTYPES_0x20 || e.Mode == OBDMode.READ_INFOTYPES_0x40 || e.Mode == OBDMode.READ_ECUINFORMATION || e.Mode == OBDMode.READ_INFOTYPESCOMPLETE)
            {
                fragment.ApplyPrimaryData(new RequestRecord(Device2.Primary, label, e.Message));
            }
        } // OnResponseReceived
    } // MainActivity
} // com.cynotec.OBDNow
