// Stand-in for Android Support v4: Android.Support.V4.Content.ContextCompat; permissions are granted unless the host denies them (Android.StandIn.Permissions).
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;

namespace Android.Support.V4.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Android.StandIn.Permissions.Check(permission);

        public static Drawable GetDrawable(Context context, int id) => new Drawable(id);
    }
}
