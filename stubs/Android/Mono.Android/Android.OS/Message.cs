// Stand-in for Mono.Android: Android.OS.Message (the code only passes null).
namespace Android.OS
{
    public sealed partial class Message : Java.Lang.Object
    {
    }
}
