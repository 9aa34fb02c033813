// Stand-in for Android Support v4: Android.Support.V4.View.GravityCompat, the side a drawer opens from.
namespace Android.Support.V4.View
{
    public partial class GravityCompat : Java.Lang.Object
    {
        public const int Start = 0x00800003;
    }
}
