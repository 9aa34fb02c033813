// Stand-in for Mono.Android: the namespace Android.Media, which the code imports without naming a type of it.
namespace Android.Media
{
    public partial class MediaPlayer : Java.Lang.Object
    {
    }
}
