// Stand-in for Mono.Android: Android.Graphics.Canvas, what a list decoration draws on (views are not painted by the stand-in).
namespace Android.Graphics
{
    public partial class Canvas : Java.Lang.Object
    {
    }
}
