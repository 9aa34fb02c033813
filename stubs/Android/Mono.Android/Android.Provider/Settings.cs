// Stand-in for Mono.Android: Android.Provider.Settings, the system settings (the library imports the namespace only).
namespace Android.Provider
{
    public sealed partial class Settings : Java.Lang.Object
    {
    }
}
