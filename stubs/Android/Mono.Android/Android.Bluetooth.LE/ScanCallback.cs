// Stand-in for Mono.Android: Android.Bluetooth.LE (the library imports the namespace; it names no type of it).
namespace Android.Bluetooth.LE
{
    public abstract partial class ScanCallback : Java.Lang.Object
    {
    }
}
