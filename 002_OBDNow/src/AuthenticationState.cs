using Android.App;
using Android.Content.PM;
using Android.OS;
using Java.Lang;
using Xamarin.Auth;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// A single static slot, so starting another login replaces the stored authenticator.
    /// </summary>
    public class AuthenticationState
    {
        // the login process can send us into and out of our app
        // keep this authenticator around so we can complete it when we return from the login
        public static OAuth2Authenticator Authenticator;
    }
}
