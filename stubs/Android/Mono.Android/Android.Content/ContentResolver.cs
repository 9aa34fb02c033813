// Stand-in for Mono.Android: Android.Content.ContentResolver, the app's handle on system settings.
namespace Android.Content
{
    public partial class ContentResolver : Java.Lang.Object
    {
    }
}
