// Stand-in for Mono.Android: Android.Bluetooth.BluetoothDevice, a remote device known by its address.
namespace Android.Bluetooth
{
    public partial class BluetoothDevice : Java.Lang.Object
    {
        public BluetoothDevice(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public virtual string Address { get; }

        public virtual string Name { get; }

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
            return new BluetoothGatt(this, callback);
        }
    }
}
