// Stand-in for Mono.Android: Android.Content.IServiceConnection, told when a bound service connects.
using Android.OS;

namespace Android.Content
{
    public partial interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);

        void OnServiceDisconnected(ComponentName name);
    }
}
