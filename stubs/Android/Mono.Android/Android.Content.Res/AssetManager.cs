// Stand-in for Mono.Android: Android.Content.Res.AssetManager, the app's assets (only fonts are named, and not read).
namespace Android.Content.Res
{
    public partial class AssetManager : Java.Lang.Object
    {
    }
}
