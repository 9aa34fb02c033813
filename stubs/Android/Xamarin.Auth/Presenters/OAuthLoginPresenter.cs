// Stand-in for Xamarin.Auth: Presenters.OAuthLoginPresenter, which opens the sign-in page in a browser. The stand-in's browser is the
// in-process sign-in service (SignInStandIn): its redirect back to the app goes, as on Android, to the app's activity whose intent filter takes it.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Xamarin.Auth.Presenters.XamarinAndroid;

namespace Xamarin.Auth.Presenters
{
    public partial class OAuthLoginPresenter
    {
        public void Login(OAuth2Authenticator authenticator)
        {
            Activity activity = AuthenticationConfiguration.Activity;
            Android.StandIn.Host.Post(() =>
            {
                Uri redirect = Android.StandIn.SignInStandIn.Authorize(authenticator.InitialUrl);
                if (redirect == null)
                {
                    authenticator.OnCancelled();
                    return;
                }
                Type target = Android.StandIn.Host.AppAssembly?.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                    && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(Intent.ActionView) && f.DataSchemes != null && f.DataSchemes.Contains(redirect.Scheme, StringComparer.OrdinalIgnoreCase)
                    && (f.DataPath == null || f.DataPath == redirect.AbsolutePath)));
                var intent = target == null ? new Intent(Intent.ActionView) : new Intent(activity, target);
                intent.SetData(Android.Net.Uri.Parse(redirect.OriginalString));
                activity.StartActivity(intent);
            });
        }
    }
}
