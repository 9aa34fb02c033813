// Stand-in for Mono.Android: Android.Bluetooth.BluetoothManager, the "bluetooth" system service.
namespace Android.Bluetooth
{
    public partial class BluetoothManager : Java.Lang.Object
    {
        public BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;
    }
}
