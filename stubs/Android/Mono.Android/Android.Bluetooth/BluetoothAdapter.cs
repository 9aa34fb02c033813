// Stand-in for Mono.Android: Android.Bluetooth.BluetoothAdapter, the phone's Bluetooth radio.
namespace Android.Bluetooth
{
    public partial class BluetoothAdapter : Java.Lang.Object
    {
        internal BluetoothAdapter()
        {
        }

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public virtual bool CancelDiscovery()
        {
            return true;
        }

        public virtual BluetoothDevice GetRemoteDevice(string address)
        {
            return new BluetoothDevice(address, null);
        }
    }
}
