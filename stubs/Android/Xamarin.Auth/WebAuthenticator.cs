// Stand-in for Xamarin.Auth: WebAuthenticator, a sign-in through a web page: its events, and the page loads (the redirect back to the app) it is told of.
using System;

namespace Xamarin.Auth
{
    public abstract partial class WebAuthenticator
    {
        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;
        public event EventHandler<AuthenticatorErrorEventArgs> Error;
        public event EventHandler BrowsingCompleted;

        public bool AllowCancel { get; set; } = true;

        public bool ShowErrors { get; set; } = true;

        /// <summary>Called with each page the browser loads; the redirect back to the app carries the result.</summary>
        public abstract void OnPageLoading(Uri url);

        public void OnCancelled()
        {
            Android.Util.Log.Info("Xamarin.Auth", "sign-in cancelled");
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(null));
        }

        protected void OnSucceeded(Account account)
        {
            Android.Util.Log.Info("Xamarin.Auth", "signed in" + (string.IsNullOrEmpty(account.Username) ? string.Empty : " as " + account.Username));
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }

        protected void OnError(string message)
        {
            Android.Util.Log.Info("Xamarin.Auth", "sign-in error: " + message);
            Error?.Invoke(this, new AuthenticatorErrorEventArgs(message));
        }
    }
}
