using Android.App;
using Android.OS;
using Android.Net;
using Android.Content.PM;
using Xamarin.Auth;
using Android.Content;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// the CustomUrlSchemeInterceptorActivity is what handles the callback from the external service with the
    /// browser.
    /// </summary>
    [Activity(Label = "CustomUrlSchemeInterceptorActivity", NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataSchemes = new[] {
            "com.googleusercontent.apps.your-client-id", // first part of the rev client Id from console.developers.google.com redirect urls
        }, DataPath = "/oauth2redirect")]
    public class CustomUrlSchemeInterceptorActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var uri = new System.Uri(Intent.Data.ToString());
            ((WebAuthenticator)AuthenticationState.Authenticator).OnPageLoading(uri);

            this.Finish();
        }
    }
}
