// Stand-in for Android Support v4: Android.Support.V4.Content.ContextCompat; every permission is granted on the stand-in.
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;

namespace Android.Support.V4.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;

        public static Drawable GetDrawable(Context context, int id) => new Drawable(id);
    }
}
