/*
 * Fills and labels three ListPreference controls for a settings screen. BluetoothListPreference
 * reads the saved communications mode and picks Classic or BLE filtering and matching summary
 * texts. It then turns the adapter's bonded devices into entries (device names) and entry values
 * (device addresses). The other two preferences install fixed label and value arrays, and show the
 * label for the stored value as their summary. Entries are set only by these populate and update
 * methods; the constructors just keep the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Preferences;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    // Bluetooth Device Preference Visual Control
    public class BluetoothListPreference : ListPreference
    {
        /// <summary>
        /// Summary shown when no saved device matches; set per mode in PopulateBluetoothDevices.
        /// </summary>
        internal string defaultSummary;
        /// <summary>
        /// Label for the single placeholder entry that is used when no device qualifies.
        /// </summary>
        internal string emptySummary;
        internal Context hostContext;
        /// <summary>
        /// Sized to the bonded-device count and filled from index 0; only the first i slots counted
        /// in PopulateBluetoothDevices hold matches.
        /// </summary>
        internal string[] deviceNames;
        internal string[] deviceAddresses;
        internal ConnectionState connectionType;
        public BluetoothListPreference(Context context) : base(context, null)
        {
            this.hostContext = context;
        }

        public BluetoothListPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.hostContext = context;
        }
        /// <summary>
        /// The saved mode is compared with the localized Bluetooth and BLE strings, and also with
        /// the literal "Bluetooth", so a value saved as that literal still selects Classic. Any
        /// other mode leaves connectionType and both summaries as they were before the call.
        /// </summary>
        internal void PopulateBluetoothDevices()
        {

            //creteria    
            string _prefCommsMode = PreferenceManager.GetDefaultSharedPreferences(hostContext).GetString(hostContext.GetString(Resource.String.pref_CommsMode_key), hostContext.GetString(Resource.String.Bluetooth));

            /*    Regular OBD using SPP profile, device Type = Classic
             *    Advanced modules could also use BLE Profile, device Type = Le.
             */
            if (_prefCommsMode == hostContext.GetString(Resource.String.Bluetooth) || _prefCommsMode == "Bluetooth")
            {
                this.connectionType = ConnectionState.Classic;
                defaultSummary = hostContext.Resources.GetString(Resource.String.PreferenceBluetoothOBDSummary);
                emptySummary = hostContext.Resources.GetString(Resource.String.Preference_BluetoothOBD_Default_ID); ;
            }
            else if (_prefCommsMode == hostContext.GetString(Resource.String.BluetoothLE))
            {
                this.connectionType = ConnectionState.BLE;             // Any modules that support Bluetooth Low Energy connections, BLE GATT (SPP Transparent)
                defaultSummary = hostContext.Resources.GetString(Resource.String.PreferenceBluetoothOBDSummary_BLE);
                emptySummary = hostContext.Resources.GetString(Resource.String.Preference_BluetoothOBD_BLE_Default_ID);
            }
            // Update the summaries
            base.Summary = defaultSummary;

            ICollection<BluetoothDevice> _pairedDevices = BluetoothAdapter.DefaultAdapter.BondedDevices;
            deviceNames = new string[_pairedDevices.Count];
            deviceAddresses = new string[_pairedDevices.Count];
            // The list starts as one placeholder whose value is an empty string. It stays that way
            // unless at least one paired device qualifies.
            string[] entrylist = new string[] { emptySummary };                 // values for show in preference
            string[] valueslist = new string[] { string.Empty };                // values for set
            base.SetEntries(entrylist);
            base.SetEntryValues(valueslist);

            if (_pairedDevices.Count > 0)
            {
                // Populate Dropdown
                int i = 0;
                // Classic mode keeps Classic-type devices that either list ServiceGuids.AltGuid
                // among their UUIDs or report no UUIDs at all. BLE mode keeps Le-type devices
                // whose name contains "OBD" (case-sensitive). Devices of the other type are
                // skipped in both modes.
                foreach (BluetoothDevice device in _pairedDevices)
                {
                    switch (this.connectionType)
                    {
                        case ConnectionState.Classic:
                            if (device.Type == BluetoothDeviceType.Classic)  // must be in range and support Classic Bluetooth
                            {
                                ParcelUuid[] uuids = device.GetUuids();
                                if (uuids != null)
                                {
                                    // Look for SPP devices
                                    for (int j = 0; j < uuids.Length; j++)
                                    {
                                        // UUIDs are compared as strings, and each matching UUID
                                        // entry writes a slot and advances i.
                                        if (uuids[j].Uuid.ToString() == ServiceGuids.AltGuid.ToString())    // increase probability of finding the OBD II BT module
                                        {
                                            deviceNames[i] = device.Name;
                                            deviceAddresses[i] = device.Address;
                                            i++;
                                        }
                                    }
                                }
                                else
                                {
                                    // dont know what this device is doesn't have a well supported UUID
                                    // SPP module may not expose it's uuids, add it to list anyway
                                    deviceNames[i] = device.Name;
                                    deviceAddresses[i] = device.Address;
                                    i++;
                                }
                            }
                            break;
                        case ConnectionState.BLE:
                            if (device.Type == BluetoothDeviceType.Le)
                            {
                                device.GetUuids();
                                if (device.Name != null && device.Name.Contains("OBD"))
                                {
                                    deviceNames[i] = device.Name;
                                    deviceAddresses[i] = device.Address;
                                    i++;
                                }
                            }
                            break;
                    }

                }

                // populate array for dropdown list of the available bluetooth 
                if (deviceNames.Length > 0 && !string.IsNullOrEmpty(deviceNames[0]))
                {
                    entrylist = new string[i];
                    valueslist = new string[i];
                    for (int j = 0; j < i; j++)
                    {
                        entrylist[j] = deviceNames[j];
                        valueslist[j] = deviceAddresses[j];
                    }
                }
            }

            base.SetEntries(entrylist); ;

            base.SetEntryValues(valueslist);

            // Update the summaries
            base.Summary = !string.IsNullOrEmpty(Value) && !string.IsNullOrEmpty(base.Entry) ? base.Entry : defaultSummary;
        }
    }

    // Communications Mode Preference Visual Control
    public class CommunicationTypeListPreference : ListPreference
    {
        internal Context context;
        /// <summary>
        /// Summary shown when the stored value is -1.
        /// </summary>
        internal readonly string noneSummary = "MAC AD:DR:ES:S-1";
        /// <summary>
        /// The labels are literal strings, paired by index with entryValues "1" to "3".
        /// </summary>
        internal string[] entryLabels = { "PreferenceBTLe", "PreferenceWifi", "PreferenceVirtual" };
        internal string[] entryValues = { "1", "2", "3" };
        public CommunicationTypeListPreference(Context context) : base(context, null)
        {
            this.context = context;
        }

        public CommunicationTypeListPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.context = context;
        }
        /// <summary>
        /// The stored Value is parsed as a number and used one-based: "2" selects index 1, which is
        /// "PreferenceWifi". A value of -1 shows noneSummary instead of an entry.
        /// </summary>
        internal void UpdateSummary()
        {
            string[] displaylist = entryLabels;
            base.SetEntries(displaylist);
            base.SetEntryValues(entryValues);

            // Update the summaries
            int i = Convert.ToInt16(Value.ToString());
            base.Summary = i == -1 ? noneSummary : base.GetEntries()[i - 1];
        }
    }

    // Gauge Background Preference Visual Control
    public class GaugeBackgroundListPreference : ListPreference
    {
        internal string[] entryLabels = { "SVO", "Carbon", "Linen" };
        internal string[] entryValues = { "1", "2", "3" };
        internal readonly string noneSummary = "MAC AD:DR:ES:S-1";

        public GaugeBackgroundListPreference(Context context) : base(context, null)
        {
        }

        public GaugeBackgroundListPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
        /// <summary>
        /// Works like the communications preference: "3" maps to index 2, which is "Linen", and -1
        /// shows noneSummary.
        /// </summary>
        internal void UpdateSummary()
        {
            string[] displaylist = entryLabels;
            base.SetEntries(displaylist);
            base.SetEntryValues(entryValues);

            // Update the summaries
            int i = Convert.ToInt16(Value.ToString());
            base.Summary = i == -1 ? noneSummary : base.GetEntries()[i - 1];
        }
    }
}
