/*
 * Part of the main activity: it holds configuration fields, decides what to do when the activity
 * resumes, and supplies App Center crash-reporting callbacks. On resume it first checks the scan
 * tool connection; if that passes, it marks the activity started and subscribes to interpreter
 * events. Otherwise, when the feature is available and settings hold a saved address, it loads
 * records for that address and selects a device from them. Whichever branch runs, it then opens
 * drawer item 2 when the action bar title contains a looked-up text. The crash callbacks log
 * report details and attach one text log built from a stored setting.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Bluetooth;
using Android.Net;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Views.InputMethods;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using OxyPlot;
using OxyPlot.Series;
using Xamarin.InAppBilling;
using static Android.Views.View;
using static Android.Widget.AdapterView;
using BluetoothAdapter = Android.Bluetooth.BluetoothAdapter;
using Environment = Android.OS.Environment;
using Exception = System.Exception;
using Math = System.Math;
using Object = Java.Lang.Object;
using String = System.String;
using Uri = Android.Net.Uri;
using vi = Android.Views.View;

namespace com.cynotec.OBDNow
{
    partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Tag for every Log.Debug call in OnResume. This and the other looked-up strings are
        /// resolved once, when the activity instance is constructed.
        /// </summary>
        internal readonly string LogTag = ResourceStrings.Lookup(31547);
        internal int CurrentPosition = -1;
        internal string AdapterName = String.Empty;
        internal int BackPressIntervalMs = 3500;
        internal bool IsAutoConnect = true;
        internal bool IsLoggingEnabled = true;
        internal string DeviceName = String.Empty;
        internal bool AnalyticsEnabled = true;
        internal string ProtocolName = String.Empty;
        internal string ErrorMessage = String.Empty;
        internal string DeviceId = String.Empty;
        internal string LastErrorText = String.Empty;
        internal string FirmwareVersion = String.Empty;
        internal string ProfileName = String.Empty;
        internal bool IsLoggingEnabled2 = true;
        internal int MaxRetries = 3;
        internal int MaxRecords = 40;
        internal string AppLabel = String.Empty;
        internal string ConnectionState2 = String.Empty;
        internal string InstallerPackage = String.Empty;
        internal string ExportPath = String.Empty;
        internal string CommandPrefix = ResourceStrings.Lookup(31496);
        internal string ResponsePrefix = ResourceStrings.Lookup(31603);
        internal string PromptText = ResourceStrings.Lookup(5232);
        internal string CommandSuffix = ResourceStrings.Lookup(31414);
        /// <summary>
        /// Starts as an empty list so it is never null before OnResume replaces it with the loaded
        /// records.
        /// </summary>
        private List<PurchaseRecord> sensors = new List<PurchaseRecord>();
        private string CurrentFragmentName = String.Empty;
        public MainActivity()
        {
        }

        /// <summary>
        /// Forwards the clicked list position to the drawer handler, with no second argument.
        /// </summary>
        void OnItemClicked(object sender, ItemClickEventArgs e)
        {
            OnDrawerItemClick(e.Position, null);
        }

        /// <summary>
        /// Because this is async void, the framework gets control back at the first await. The
        /// title check below runs only after LoadSessionsAsync completes, so a slow load delays the
        /// drawer navigation.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();

            // The feature and license path is tried only when this connection check fails.
            if (ScanToolConnectionMonitor.CheckConnection())
            {
                if (ScanToolConnectionMonitor.CheckConnection())
                {
                    Log.Debug(LogTag, ResourceStrings.Lookup(31359));
                    IsStarted = true;
                    SubscribeInterpreterEvents();
                }
            }
            else if (IsFeatureAvailable())
            {
                Log.Debug(LogTag, ResourceStrings.Lookup(31483));

                // HasStoredLicense reloads settings first, so SavedAddress on the next line reads
                // the freshly loaded value.
                if (HasStoredLicense())
                {
                    sensors = await LoadSessionsAsync(SettingsStore.SavedAddress);
                    ConfigLoaded = SelectDevice(sensors);
                }
            } else {
                Log.Debug(LogTag, ResourceStrings.Lookup(31273));
            }

            // Runs after either branch. When the title contains the looked-up text, drawer
            // position 2 is opened again.
            if (SupportActionBar.Title.Contains(ResourceStrings.Lookup(13485)))
            {
                OnDrawerItemClick(2, null);
            }
        }

        /// <summary>
        /// Reloads settings as a side effect. It returns false when the saved address is null or
        /// empty and true for any other value.
        /// </summary>
        internal bool HasStoredLicense()
        {
            SettingsStore.LoadSettings();
            if (string.IsNullOrEmpty(SettingsStore.SavedAddress))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each of the four dialog handlers below ends the activity, whichever button or dismissal
        /// triggered it.
        /// </summary>
        void OnExitPromptConfirmed(object sender, DialogClickEventArgs e)
        {
            Finish();
        }
        void OnExitPromptDeclined(object sender, DialogClickEventArgs e)
        {
            Finish();
        }

		void OnExitPromptCancelled(object sender, DialogClickEventArgs e)
        {
            Finish();
        }
        void OnExitPromptDismissed(object sender, DialogClickEventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// Logs a header line, then the exception text if the report has one. Otherwise it logs the
        /// Android thread name; when both are null, only the header is logged.
        /// </summary>
        static void OnSendingErrorReport(object sender, Microsoft.AppCenter.Crashes.SendingErrorReportEventArgs args)
        {
            Microsoft.AppCenter.AppCenterLog.Info(Microsoft.AppCenter.AppCenterLog.LogTag, ResourceStrings.Lookup(31684));

            Microsoft.AppCenter.Crashes.ErrorReport report = args.Report;

            if (report.Exception != null)
            {
                AppCenterLog.Info(AppCenterLog.LogTag, report.Exception.ToString());
            }
            else if (report.AndroidDetails != null)
            {
                Microsoft.AppCenter.AppCenterLog.Info(Microsoft.AppCenter.AppCenterLog.LogTag, report.AndroidDetails.ThreadName);
            }

        }

        static void OnFailedToSendErrorReport(object sender, Microsoft.AppCenter.Crashes.FailedToSendErrorReportEventArgs args)
        {

        }

        static void OnSentErrorReport(object sender, Microsoft.AppCenter.Crashes.SentErrorReportEventArgs args)
        {

        }

        /// <summary>
        /// Returns true for every report, so no crash report is filtered out.
        /// </summary>
        bool ShouldProcessCrashReport(Microsoft.AppCenter.Crashes.ErrorReport report)
        {

            return true;

        }

        /// <summary>
        /// Returns a single text attachment. Its content is a looked-up prefix plus SavedSecret, or
        /// the prefix plus a fallback text when that setting is null or empty. The last lookup
        /// supplies the attachment's file name.
        /// </summary>
        IEnumerable<Microsoft.AppCenter.Crashes.ErrorAttachmentLog> GetErrorAttachments(Microsoft.AppCenter.Crashes.ErrorReport report)
        {
            SettingsStore.LoadSettings();
            bool isSavedValueMissing = string.IsNullOrEmpty(SettingsStore.SavedSecret);
            String attachedValue = (isSavedValueMissing) ? ResourceStrings.Lookup(12970) : SettingsStore.SavedSecret;
            return new[] { Microsoft.AppCenter.Crashes.ErrorAttachmentLog.AttachmentWithText(ResourceStrings.Lookup(31535) + attachedValue, ResourceStrings.Lookup(31524)) };
        }
    }
}
