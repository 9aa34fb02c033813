// Stand-in for Mono.Android: Android.Preferences.PreferenceManager, the app's default settings store.
using Android.Content;

namespace Android.Preferences
{
    public partial class PreferenceManager : Java.Lang.Object
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => StandIn.SharedPreferences.Default;
    }
}
