// Stand-in for Mono.Android: Android.Content.Context, the app's handle on the host.
namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string BluetoothService = "bluetooth";
    }
}
