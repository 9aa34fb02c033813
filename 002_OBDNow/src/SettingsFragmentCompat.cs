/*
 * Builds an Android settings screen from an XML preference resource and keeps each custom list
 * preference's stored value and visible summary in step. OnCreatePreferences finds each list
 * preference by a key from ResourceStrings, fills its entries and attaches a change handler. Each
 * handler commits the new value to shared preferences and rewrites the summary; some also enable
 * or disable related items. OnResume re-reads shared preferences to set category enablement and
 * the summaries of dialog-backed items, and OnDisplayPreferenceDialog sends three preference types
 * to their own dialog fragments. OnStart, OnRequestPermissionsResult and the dialog helpers share
 * the PermissionsRequested flag to decide when to ask for RequiredPermissions and what to show
 * after the answer.
 */
using System;
using System.Linq;
using System.Runtime.Versioning;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Preferences;
using Android.Views;
using Android.Widget;
using Android.Runtime;

namespace com.cynotec.OBDNow
{
    public class SettingsFragmentCompat : PreferenceFragmentCompat
    {
        /// <summary>
        /// These references are assigned once in OnCreatePreferences and stay null when the
        /// inflated screen has no preference under the matching key. OnResume and several handlers
        /// dereference CommunicationTypePreference, FuelConsumptionMethodsPreference and
        /// BluetoothPreference directly.
        /// </summary>
        internal CommunicationTypeListPreference CommunicationTypePreference;
        internal BluetoothListPreference BluetoothPreference;
        internal GaugeBackgroundListPreference GaugeBackgroundPreference;
        internal GaugeDisplayNumberListPreference GaugeDisplayNumberPreference;
        internal GaugeAnimationsListPreference GaugeAnimationsPreference;
        internal TachoGaugeOrientationListPreference TachoGaugeOrientationPreference;
        internal FuelConsumptionMethodsListPreference FuelConsumptionMethodsPreference;
        internal ContinuousReadFormatListPreference ContinuousReadFormatPreference;

        /// <summary>
        /// Prefix that OpenAppDetailsSettings joins with the activity's package name to form the
        /// intent's data URI.
        /// </summary>
        internal readonly string PlayStoreUrlPrefix = ResourceStrings.Lookup(7811);
        /// <summary>
        /// Single-entry array checked in OnStart and passed whole to RequestPermissions.
        /// </summary>
        internal readonly string[] RequiredPermissions = { ResourceStrings.Lookup(7834) };
        /// <summary>
        /// Request code passed to RequestPermissions; OnRequestPermissionsResult handles only this
        /// value and hands any other code to the base class.
        /// </summary>
        internal const int PermissionRequestCode = 0;
        internal PermissionChecker PermissionHelper;
        /// <summary>
        /// Gate read by OnStart: true lets the next OnStart check and possibly request permissions.
        /// False, set after a denied request, makes the next OnStart skip the request once and
        /// reset the flag to true.
        /// </summary>
        internal bool PermissionsRequested;

        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            // Built from the hosting activity and used only by OnStart to test
            // RequiredPermissions.
            PermissionHelper = new PermissionChecker(Activity);
            // Starting at true means the first OnStart after creation checks for missing
            // permissions.
            PermissionsRequested = true;

            // Inflates the hierarchy that every FindPreference call below searches, so it must
            // come first. A cast below yields null when a key is absent, but throws
            // InvalidCastException when the XML declares a different type under that key.
            AddPreferencesFromResource(Resource.Xml.preferences);
            
            // find preference and add preference changed listener for CommunicationType
            CommunicationTypePreference = (CommunicationTypeListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(7188));
            if (CommunicationTypePreference != null)
            {
                // The summary is refreshed before the handler is attached, so the screen opens
                // showing the stored choice.
                CommunicationTypePreference.UpdateSummary();
                CommunicationTypePreference.PreferenceChange += preferenceCommunication_PreferenceChange;
            }

            // find preference and add preference changed listener for Bluetooth Discovered list
            BluetoothPreference = (BluetoothListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(7266));
            if(BluetoothPreference != null)
            {
                // The device list is filled before its handler is attached, and is filled again
                // whenever the communication type or Bluetooth type changes.
                BluetoothPreference.PopulateBluetoothDevices();
                BluetoothPreference.PreferenceChange += PreferenceBluetooth_PreferenceChange;
            }

            // find preference and add preference changed listener for the Bluetooth type (Bluetooth or BluetoothLE)
            Android.Support.V7.Preferences.Preference bluetoothTypePreference = PreferenceScreen.FindPreference(Resources.GetString(Resource.String.pref_CommsMode_key));
            if (bluetoothTypePreference != null)
            {
                bluetoothTypePreference.PreferenceChange += PreferenceBluetoothType_PreferenceChange;
            }

            // find preference and add preference changed listener for Gauge Background
            GaugeBackgroundPreference = (GaugeBackgroundListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(7284));
            if (GaugeBackgroundPreference != null)
            {
                GaugeBackgroundPreference.UpdateSummary();
                GaugeBackgroundPreference.PreferenceChange += PreferenceGaugeBackground_PreferenceChange;
            }

            // find preference and add preference changed listener for Gauge Number Format 
            GaugeDisplayNumberPreference = (GaugeDisplayNumberListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(13206));
            if (GaugeDisplayNumberPreference != null)
            {
                GaugeDisplayNumberPreference.ConfigureDisplayEntries();
                GaugeDisplayNumberPreference.PreferenceChange += PreferenceGaugeNumberFormat_PreferenceChange;
            }

            // find preference and add preference changed listener for Gauge Animations
            GaugeAnimationsPreference = (GaugeAnimationsListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(13261));
            if(GaugeAnimationsPreference != null)
            {
                GaugeAnimationsPreference.ConfigureAnimationEntries();
                GaugeAnimationsPreference.PreferenceChange += PreferenceGaugeAnimations_PreferenceChange;
            }

            // find preference and add preference changed listener for Tacho Gauge Orientation
            TachoGaugeOrientationPreference = (TachoGaugeOrientationListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(10104));
            if(TachoGaugeOrientationPreference != null)
            {
                TachoGaugeOrientationPreference.InitializeEntries();
                TachoGaugeOrientationPreference.PreferenceChange += PreferenceTachoGaugeOrientation_PreferenceChange;
            }
            
            // find preference and add preference changed listener for Fuel Consumption Calculation Method
            FuelConsumptionMethodsPreference = (FuelConsumptionMethodsListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(15646));
            if(FuelConsumptionMethodsPreference != null)
            {
                FuelConsumptionMethodsPreference.ConfigureMethodEntries();
                FuelConsumptionMethodsPreference.PreferenceChange += PreferenceFuelConsumptionMethod_PreferenceChange;
            }

            // The continuous-read format handler maps values to entries with FindIndexOfValue
            // rather than treating the value as a 1-based position.
            ContinuousReadFormatPreference = (ContinuousReadFormatListPreference)PreferenceScreen.FindPreference(ResourceStrings.Lookup(7262));
            if(ContinuousReadFormatPreference != null)
            {
                ContinuousReadFormatPreference.ConfigureFormatEntries();
                ContinuousReadFormatPreference.PreferenceChange += PreferenceContinuousReadFormat_PreferenceChange;
            }
        }
                
        /// <summary>
        /// The Wifi, ELM timeout and map-method preferences each get a custom dialog fragment; any
        /// other preference falls through to the base dialog handling.
        /// </summary>
        public override void OnDisplayPreferenceDialog(Android.Support.V7.Preferences.Preference preference)
        {
            WifiPreferenceDialogFragmentCompat wifiDialogFragment = null;
            MapMethodsPreferenceDialogFragmentCompat mapMethodsDialogFragment = null;

            // The Wifi and map-method branches overwrite the preference's Key with a fixed
            // looked-up key before creating the fragment. The dialog then works on the same
            // shared-preference key (Lookup(8105) or Lookup(15809)) that OnResume reads to build
            // the summary.
            if(preference is WifiDialogPreference)
            {
                preference.Key = ResourceStrings.Lookup(8105);
                wifiDialogFragment = WifiPreferenceDialogFragmentCompat.NewInstance(preference.Key);

                if (wifiDialogFragment != null)
                {
                    // Request code 0 and this fragment as target link the dialog back here; all
                    // three dialogs are shown under the same tag.
                    wifiDialogFragment.SetTargetFragment(this, 0);
                    wifiDialogFragment.Show(FragmentManager, ResourceStrings.Lookup(8117));
                }
            }
            else if(preference is ElmTimeoutListPreference)
            {
                // Unlike the other two branches, this one uses whatever key the preference already
                // carries.
                ElmTimeoutPreferenceDialogFragmentCompat dialogFragment = ElmTimeoutPreferenceDialogFragmentCompat.NewInstance(preference.Key);
                if(dialogFragment != null)
                {
                    dialogFragment.SetTargetFragment(this, 0);
                    dialogFragment.Show(FragmentManager, ResourceStrings.Lookup(8117));
                }
            }
            else if(preference is MapMethodsDialogPreference)
            {
                preference.Key = ResourceStrings.Lookup(15809);
                mapMethodsDialogFragment = MapMethodsPreferenceDialogFragmentCompat.NewInstance(preference.Key);

                if (mapMethodsDialogFragment != null)
                {
                    mapMethodsDialogFragment.SetTargetFragment(this, 0);
                    mapMethodsDialogFragment.Show(FragmentManager, ResourceStrings.Lookup(8117));
                }
            }
            else
            {
                base.OnDisplayPreferenceDialog(preference);
            }
        }

        /// <summary>
        /// Example trace: after creation the flag is true, so a missing permission triggers a
        /// request. If any permission is refused, OnRequestPermissionsResult sets the flag to
        /// false. The next OnStart then only resets it to true without asking, and the OnStart
        /// after that may ask again.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            if (PermissionsRequested == false)
            {
                PermissionsRequested = true;
            }
            else if (PermissionHelper.HasMissingPermission(RequiredPermissions))
            {
                RequestPermissions(RequiredPermissions, PermissionRequestCode);
            }
        }

        /// <summary>
        /// Recomputes state from stored values each time the fragment resumes: category enablement
        /// from the current communication entry, and summaries for the Wifi address and map-method
        /// items. base.OnResume runs only after these updates.
        /// </summary>
        public override void OnResume()
        {
            String preferenceWifiIPValue;
            String preferenceMapMethodValue1, preferenceMapMethodValue2;

            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(Activity);

            PreferenceCategory mPreferenceCategoryBluetooth = (PreferenceCategory)FindPreference(ResourceStrings.Lookup(8183));
            PreferenceCategory mPreferenceCategoryWifi = (PreferenceCategory)FindPreference(ResourceStrings.Lookup(8141));

            // The Wifi test runs first, so an entry containing both looked-up strings counts as
            // Wifi. An empty entry, or one containing neither string, disables both categories.
            if (!string.IsNullOrEmpty(CommunicationTypePreference.Entry) &&
                CommunicationTypePreference.Entry.Contains(ResourceStrings.Lookup(8189)))
            {
                mPreferenceCategoryWifi.Enabled = true;
                mPreferenceCategoryBluetooth.Enabled = false;
            }
            else if (!string.IsNullOrEmpty(CommunicationTypePreference.Entry) &&
                CommunicationTypePreference.Entry.Contains(ResourceStrings.Lookup(8183)))
            {
                mPreferenceCategoryBluetooth.Enabled = true;
                mPreferenceCategoryWifi.Enabled = false;
            }
            else
            {
                mPreferenceCategoryBluetooth.Enabled = false;
                mPreferenceCategoryWifi.Enabled = false;
            }

            Android.Support.V7.Preferences.Preference preferenceWifiIP = FindPreference(ResourceStrings.Lookup(8105));
            if (preferenceWifiIP != null)
            {
                // The empty-string default means an address that was never saved shows the generic
                // summary resource instead of a blank.
                preferenceWifiIPValue = preferences.GetString(ResourceStrings.Lookup(8105), string.Empty);
                if (string.IsNullOrEmpty(preferenceWifiIPValue))
                {
                    preferenceWifiIP.Summary = Resources.GetString(Resource.String.app_preferences_wifi_address_summary);
                }
                else
                {
                    preferenceWifiIP.Summary = preferenceWifiIPValue;
                }
            }

            // set map preferences
            Android.Support.V7.Preferences.Preference preferenceMapMethod = FindPreference(ResourceStrings.Lookup(15809));
            if(preferenceMapMethod != null)
            {
                String preferenceMapMethodValue = preferences.GetString(ResourceStrings.Lookup(15809), string.Empty);
                if (!string.IsNullOrEmpty(preferenceMapMethodValue))
                {
                    // The stored value is split at its first comma; the code expects one to be
                    // present. For "a,b" the two parts are "a" and "b", and for "a,b,c" they are
                    // "a" and "b,c". The parts are joined into the summary between three looked-up
                    // strings.
                    int instanceOf = preferenceMapMethodValue.IndexOf(",");
                    preferenceMapMethodValue1 = preferenceMapMethodValue.Substring(0, instanceOf);
                    preferenceMapMethodValue2 = preferenceMapMethodValue.Substring(instanceOf + 1);

                    preferenceMapMethod.Summary = ResourceStrings.Lookup(8128) + preferenceMapMethodValue1 + ResourceStrings.Lookup(7982) + preferenceMapMethodValue2 + ResourceStrings.Lookup(14927);
                }
                else
                {
                    preferenceMapMethod.Summary = Resources.GetString(Resource.String.none);
                }
                // The map-method item is enabled only when the fuel method value equals one of two
                // looked-up values. PreferenceFuelConsumptionMethod_PreferenceChange applies the
                // same two values, so both places must change together.
                if (FuelConsumptionMethodsPreference.Value == ResourceStrings.Lookup(13263) || FuelConsumptionMethodsPreference.Value == ResourceStrings.Lookup(15712))
                {
                    preferenceMapMethod.Enabled = true;
                }
                else
                {
                    preferenceMapMethod.Enabled = false;
                }
            }
            base.OnResume();
        }

        /// <summary>
        /// The new value is committed synchronously, then parsed as a 1-based position in the
        /// entries: value "2" selects entries[1], the second entry. That entry's text drives both
        /// the summary and which connection category is enabled.
        /// </summary>
        private void preferenceCommunication_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            CommunicationTypeListPreference listPreferenceCommunication = ((CommunicationTypeListPreference)e.Preference);
            listPreferenceCommunication.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(7188), e.NewValue.ToString()).Commit();
            short selectedIndex = Convert.ToInt16(e.NewValue.ToString());
            
            var entries = listPreferenceCommunication.GetEntries();
            var entry = entries[selectedIndex - 1];
            // set the summary to reflect the new value
            listPreferenceCommunication.Summary = selectedIndex != -1 ? entry : listPreferenceCommunication.noneSummary;
           
            PreferenceCategory mPreferenceCategoryBluetooth = (PreferenceCategory)PreferenceManager.FindPreference(ResourceStrings.Lookup(8183));
            PreferenceCategory mPreferenceCategoryWifi = (PreferenceCategory)PreferenceManager.FindPreference(ResourceStrings.Lookup(8141));

            // These are the same text tests as in OnResume. Here, when neither string matches,
            // both categories keep their current enabled state rather than both being disabled.
            if (entry.Contains(ResourceStrings.Lookup(8189)))
            {
                mPreferenceCategoryWifi.Enabled = true;
                mPreferenceCategoryBluetooth.Enabled = false;
            }
            else if (entry.Contains(ResourceStrings.Lookup(8183)))
            {
                mPreferenceCategoryBluetooth.Enabled = true;
                mPreferenceCategoryWifi.Enabled = false;

                // refresh list when switching to bluetooth
                BluetoothPreference.PopulateBluetoothDevices();
            }
        }

        /// <summary>
        /// Device values are not positions, so the entry is located with FindIndexOfValue. An entry
        /// equal to emptySummary is displayed as defaultSummary instead.
        /// </summary>
        private void PreferenceBluetooth_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            BluetoothListPreference listPreferenceBluetooth = ((BluetoothListPreference)e.Preference);
            listPreferenceBluetooth.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(7266), e.NewValue.ToString()).Commit();

            int selectedIndex = listPreferenceBluetooth.FindIndexOfValue(e.NewValue.ToString());
            var entries = listPreferenceBluetooth.GetEntries();
            var entry = entries[selectedIndex];
            // set the summary to reflect the new value
            listPreferenceBluetooth.Summary = entry == listPreferenceBluetooth.emptySummary ? listPreferenceBluetooth.defaultSummary : entry;
        }

        /// <summary>
        /// The value is saved under the preference's own key, then BluetoothPreference is
        /// repopulated so its list matches the chosen Bluetooth type.
        /// </summary>
        private void PreferenceBluetoothType_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            e.Preference.SharedPreferences.Edit().PutString(e.Preference.Key, e.NewValue.ToString()).Commit();

            // refresh list when switching between Bluetooth and Bluetooth LE
            BluetoothPreference.PopulateBluetoothDevices();
        }

        /// <summary>
        /// Uses the same 1-based scheme as the communication handler: value "1" shows entries[0].
        /// noneSummary is the fallback in the conditional.
        /// </summary>
        private void PreferenceGaugeBackground_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            GaugeBackgroundListPreference listPreferenceGaugeBackground = ((GaugeBackgroundListPreference)e.Preference);
            listPreferenceGaugeBackground.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(7284), e.NewValue.ToString()).Commit();

            // get the index of the value to display as its summary
            short selectedIndex = Convert.ToInt16(e.NewValue.ToString());
            var entries = listPreferenceGaugeBackground.GetEntries();
            var entry = entries[selectedIndex - 1];
            // set the summary to reflect the new value
            listPreferenceGaugeBackground.Summary = selectedIndex != -1 ? entry : listPreferenceGaugeBackground.noneSummary;
        }

        /// <summary>
        /// Uses the same commit-then-1-based-lookup pattern, with DisplayDefaultSummary as the
        /// fallback in the conditional.
        /// </summary>
        private void PreferenceGaugeNumberFormat_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            GaugeDisplayNumberListPreference listPreferenceGaugeNumberFormat = ((GaugeDisplayNumberListPreference)e.Preference);
            listPreferenceGaugeNumberFormat.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(13206), e.NewValue.ToString()).Commit();

            // get the index of the value to display as its summary
            short selectedIndex = Convert.ToInt16(e.NewValue.ToString());
            var entries = listPreferenceGaugeNumberFormat.GetEntries();
            var entry = entries[selectedIndex - 1];
            // set the summary to reflect the new value
            listPreferenceGaugeNumberFormat.Summary = selectedIndex != -1 ? entry : listPreferenceGaugeNumberFormat.DisplayDefaultSummary;
        }

        /// <summary>
        /// Uses the same commit-then-1-based-lookup pattern, with AnimationDefaultSummary as the
        /// fallback in the conditional.
        /// </summary>
        private void PreferenceGaugeAnimations_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            GaugeAnimationsListPreference listPreferenceGaugeAnimations = ((GaugeAnimationsListPreference)e.Preference);
            listPreferenceGaugeAnimations.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(13261), e.NewValue.ToString()).Commit();

            // get the index of the value to display as its summary
            short selectedIndex = Convert.ToInt16(e.NewValue.ToString());
            var entries = listPreferenceGaugeAnimations.GetEntries();
            var entry = entries[selectedIndex - 1];
            // set the summary to reflect the new value
            listPreferenceGaugeAnimations.Summary = selectedIndex != -1 ? entry : listPreferenceGaugeAnimations.AnimationDefaultSummary;
        }

        /// <summary>
        /// Uses the same commit-then-1-based-lookup pattern, with EmptySummary as the fallback in
        /// the conditional.
        /// </summary>
        private void PreferenceTachoGaugeOrientation_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            TachoGaugeOrientationListPreference listPreferenceTachoGaugeOrientation = ((TachoGaugeOrientationListPreference)e.Preference);
            listPreferenceTachoGaugeOrientation.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(10104), e.NewValue.ToString()).Commit();

            // get the index of the value to display as its summary
            short selectedIndex = Convert.ToInt16(e.NewValue.ToString());
            var entries = listPreferenceTachoGaugeOrientation.GetEntries();
            var entry = entries[selectedIndex - 1];
            // set the summary to reflect the new value
            listPreferenceTachoGaugeOrientation.Summary = selectedIndex != -1 ? entry : listPreferenceTachoGaugeOrientation.EmptySummary;
        }

        /// <summary>
        /// Besides committing the value and updating the summary, this handler toggles the
        /// map-method item whenever it exists on the screen. It uses the raw new value, not the
        /// entry text.
        /// </summary>
        private void PreferenceFuelConsumptionMethod_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            FuelConsumptionMethodsListPreference listPreferenceFuelConsumptionMethod = ((FuelConsumptionMethodsListPreference)e.Preference);
            listPreferenceFuelConsumptionMethod.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(15646), e.NewValue.ToString()).Commit();

            short selectedIndex = Convert.ToInt16(e.NewValue.ToString());
            var entries = listPreferenceFuelConsumptionMethod.GetEntries();
            var entry = entries[selectedIndex - 1];

            Android.Support.V7.Preferences.Preference preferenceMapMethod = FindPreference(ResourceStrings.Lookup(15809));
            // set the summary to reflect the new value
            listPreferenceFuelConsumptionMethod.Summary = selectedIndex != -1 ? entry : listPreferenceFuelConsumptionMethod.FuelDefaultSummary;
            if (preferenceMapMethod != null)
            {
                // The non-short-circuit | evaluates both comparisons every time, giving the same
                // result as the || test in OnResume.
                if(e.NewValue.ToString() == ResourceStrings.Lookup(13263) | e.NewValue.ToString() == ResourceStrings.Lookup(15712))
                {
                    preferenceMapMethod.Enabled = true;
                }
                else
                {
                    preferenceMapMethod.Enabled = false;
                }
            }
        }

        /// <summary>
        /// A value absent from the list gives index -1, and the summary then falls back to
        /// DefaultSummary.
        /// </summary>
        private void PreferenceContinuousReadFormat_PreferenceChange(object sender, Android.Support.V7.Preferences.Preference.PreferenceChangeEventArgs e)
        {
            ContinuousReadFormatListPreference listPreferenceContinuousReadFormat = ((ContinuousReadFormatListPreference)e.Preference);
            listPreferenceContinuousReadFormat.SharedPreferences.Edit().PutString(ResourceStrings.Lookup(7262), e.NewValue.ToString()).Commit();
            int selectedIndex = listPreferenceContinuousReadFormat.FindIndexOfValue(e.NewValue.ToString());
            var entries = listPreferenceContinuousReadFormat.GetEntries();
            // set the summary to reflect the new value
            listPreferenceContinuousReadFormat.Summary = selectedIndex != -1 ? entries[selectedIndex] : listPreferenceContinuousReadFormat.DefaultSummary;
        }

        /// <summary>
        /// Only the result of OnStart's request is handled here. When every result is granted, the
        /// flag stays true and ShowPermissionDeniedMessage shows its toast. When any result is
        /// denied, the flag becomes false, which suppresses the next OnStart request, and the
        /// rationale dialog opens.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            
            if (requestCode == PermissionRequestCode)
            {
                if (AllPermissionsGranted(grantResults))
                {
                    PermissionsRequested = true;
                    ShowPermissionDeniedMessage();
                }
                else
                {
                    PermissionsRequested = false;
                    ShowPermissionRationaleDialog();
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Returns false at the first Denied result; an empty array yields true.
        /// </summary>
        internal bool AllPermissionsGranted(Android.Content.PM.Permission[] grantResults)
        {
            foreach (Android.Content.PM.Permission result in grantResults)
            {
                if (result == Android.Content.PM.Permission.Denied)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Short toast with a looked-up message, shown in the hosting activity.
        /// </summary>
        internal void ShowPermissionDeniedMessage()
        {
            Toast.MakeText(Activity, ResourceStrings.Lookup(7948), ToastLength.Short).Show();
        }

        /// <summary>
        /// Dialog titled with a looked-up string and worded by the permissionStorage resource. The
        /// negative button closes the hosting activity through ReturnPermissionResult, and the
        /// positive button calls OpenAppDetailsSettings.
        /// </summary>
        internal void ShowPermissionRationaleDialog()
        {
          
            Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(Activity);
            builder.SetTitle(ResourceStrings.Lookup(7953));
            builder.SetMessage(Resource.String.permissionStorage);
            builder.SetNegativeButton(ResourceStrings.Lookup(8052), OnNegativeButtonClick);
            builder.SetPositiveButton(ResourceStrings.Lookup(8012), OnPositiveButtonClick);
            
            // Create the AlertDialog object and display it
            builder.Show();
        }

        private void OnNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            ReturnPermissionResult();
        }

        private void OnPositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            OpenAppDetailsSettings();
        }

        /// <summary>
        /// Starts an activity for an intent whose action is a looked-up string and whose data URI
        /// is PlayStoreUrlPrefix followed directly by the package name, with no separator added.
        /// </summary>
        internal void OpenAppDetailsSettings()
        {
            Intent intent = new Intent(ResourceStrings.Lookup(8003));
            intent.SetData(Android.Net.Uri.Parse(PlayStoreUrlPrefix + Activity.PackageName));
            StartActivity(intent);
        }

        /// <summary>
        /// Sends Result.Ok with a boolean extra set to true to the caller of the hosting activity,
        /// then finishes that activity. The whole settings screen therefore closes, not just this
        /// fragment.
        /// </summary>
        internal void ReturnPermissionResult()
        {
            Intent intent = new Intent();
            intent.PutExtra(ResourceStrings.Lookup(7861), true);
            Activity.SetResult(Result.Ok, intent);
            Activity.Finish();
        }
    }
}
