// Stand-in for Mono.Android: Android.Bluetooth.BluetoothDevice, a remote device known by its address (a paired one reaches the ELM327 stand-in on its loopback port).
namespace Android.Bluetooth
{
    public partial class BluetoothDevice : Java.Lang.Object
    {
        // the serial port profile, the service a classic OBD adapter offers
        internal const string SerialPortUuid = "00001101-0000-1000-8000-00805f9b34fb";

        internal BluetoothDevice(string address, StandIn.PairedDevice paired)
        {
            Address = address;
            Paired = paired;
        }

        /// <summary>The host's setting for this device; null when it is not paired (nothing answers).</summary>
        internal StandIn.PairedDevice Paired { get; }

        public virtual string Address { get; }

        public virtual string Name => Paired?.Name;

        public virtual BluetoothDeviceType Type
        {
            get
            {
                if (Paired == null)
                {
                    return BluetoothDeviceType.Unknown;
                }
                return Paired.Kind == StandIn.BluetoothKind.Classic ? BluetoothDeviceType.Classic : BluetoothDeviceType.Le;
            }
        }

        /// <summary>The services found by service discovery: the serial port profile for a classic device; none known for the others.</summary>
        public virtual Android.OS.ParcelUuid[] GetUuids()
        {
            if (Type != BluetoothDeviceType.Classic)
            {
                return null;
            }
            return new[] { new Android.OS.ParcelUuid(Java.Util.UUID.FromString(SerialPortUuid)) };
        }

        public virtual BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid)
        {
            return new BluetoothSocket(this, uuid);
        }

        public virtual BluetoothGatt ConnectGatt(Android.Content.Context context, bool autoConnect, BluetoothGattCallback callback)
        {
            return ConnectGatt(context, autoConnect, callback, BluetoothTransports.Auto);
        }

        public virtual BluetoothGatt ConnectGatt(Android.Content.Context context, bool autoConnect, BluetoothGattCallback callback, BluetoothTransports transport)
        {
            var gatt = new BluetoothGatt(this, callback);
            gatt.Connect();
            return gatt;
        }
    }
}
