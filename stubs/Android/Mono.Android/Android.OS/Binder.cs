// Stand-in for Mono.Android: Android.OS.Binder, the base of a service's local binder.
namespace Android.OS
{
    public partial class Binder : Java.Lang.Object, IBinder
    {
    }
}
