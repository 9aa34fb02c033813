// Stand-in for Mono.Android: Android.Provider.Settings, the system settings; Secure answers the device id the host names.
namespace Android.Provider
{
    public sealed partial class Settings : Java.Lang.Object
    {
        public sealed partial class Secure : Java.Lang.Object
        {
            /// <summary>"android_id": the stand-in device's id; nothing else is known.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name) => name == "android_id" ? StandIn.Host.DeviceId : null;
        }
    }
}
