// Stand-in for Mono.Android: Android.OS.IBinder, what a bound service hands to its clients.
namespace Android.OS
{
    public partial interface IBinder
    {
    }
}
