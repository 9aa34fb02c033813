// Stand-in for Android Support: the namespace Android.Support.V4.Graphics.Drawable, which the code imports without naming a type of it.
namespace Android.Support.V4.Graphics.Drawable
{
    public partial class DrawableCompat
    {
    }
}
