// Stand-in for Xamarin.Auth: Presenters.XamarinAndroid.AuthenticationConfiguration, which gives the presenters the activity they start the sign-in from.
using Android.App;
using Android.OS;

namespace Xamarin.Auth.Presenters.XamarinAndroid
{
    public static partial class AuthenticationConfiguration
    {
        internal static Activity Activity { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Activity = activity;
        }
    }
}
