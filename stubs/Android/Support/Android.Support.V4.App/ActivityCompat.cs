// Stand-in for Android Support v4: Android.Support.V4.App.ActivityCompat; the stand-in grants every permission asked for that the host does not deny.
using System;
using Android.App;
using Android.Content.PM;
using Android.StandIn;

namespace Android.Support.V4.App
{
    public partial class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var granted = Array.ConvertAll(permissions, Permissions.Check);
            Host.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, granted));
        }
    }
}
