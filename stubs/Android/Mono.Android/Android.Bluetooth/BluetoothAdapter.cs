// Stand-in for Mono.Android: Android.Bluetooth.BluetoothAdapter, the phone's Bluetooth radio (its bonded devices come from the host's Android.StandIn.Bluetooth setting).
using System.Collections.Generic;
using System.Linq;

namespace Android.Bluetooth
{
    public partial class BluetoothAdapter : Java.Lang.Object
    {
        internal BluetoothAdapter()
        {
        }

        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public virtual State State => StandIn.Bluetooth.RadioOn ? State.On : State.Off;

        /// <summary>The paired devices; empty while the radio is off, as on Android.</summary>
        public virtual ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                if (!StandIn.Bluetooth.RadioOn)
                {
                    return new List<BluetoothDevice>();
                }
                return StandIn.Bluetooth.Devices.Select(d => new BluetoothDevice(d.Address, d)).ToList();
            }
        }

        public virtual bool Enable()
        {
            StandIn.Bluetooth.RadioOn = true;
            return true;
        }

        public virtual bool Disable()
        {
            StandIn.Bluetooth.RadioOn = false;
            return true;
        }

        public virtual bool CancelDiscovery()
        {
            return StandIn.Bluetooth.RadioOn;
        }

        /// <summary>The device of that address: a paired one, else one that nothing answers.</summary>
        public virtual BluetoothDevice GetRemoteDevice(string address)
        {
            return new BluetoothDevice(address.ToUpperInvariant(), StandIn.Bluetooth.Find(address));
        }
    }
}
