/*
 * Runs an OAuth2 sign-in from a login screen, fetches the signed-in user's profile, and saves
 * details from it to settings and shared preferences. The login button builds an authenticator,
 * stores it in shared static state and hands it to a presenter. The authenticator then reports
 * back through exactly one of three handlers: completed, error or browsing completed. Each handler
 * detaches all three handlers and, on every path except a failed authentication, hides the
 * progress bar that the login click made visible.
 */
using System;
using Android.Content;
using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using Android.Graphics;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Newtonsoft.Json;

namespace com.cynotec.OBDNow {
    class LoginFragment : Android.Support.V4.App.Fragment {
        internal static LoginFragment Create() {
            // RetainInstance keeps this same fragment object across configuration changes, so its
            // fields and the handlers attached to a running authenticator stay valid.
            return new LoginFragment() { RetainInstance = true };
        }

        internal Android.Widget.ProgressBar ProgressBar;
        internal Android.Widget.Button CloseButton;
        internal Android.Widget.Button LoginButton;

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
        }
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState) {
            Android.Views.View view = null;
            base.OnCreateView(inflater, container, savedInstanceState);
            // The layout is inflated without attaching it to the container, because the fragment
            // manager adds the returned view itself.
            view = inflater.Inflate(Resource.Layout.signup, container, false);
            LoginButton = view.FindViewById<Android.Widget.Button>(Resource.Id.buttonLogin);
            LoginButton.Click += OnLoginClick;
            CloseButton = view.FindViewById<Android.Widget.Button>(Resource.Id.skipLoginButton);
            Android.Widget.Button loginButton = this.LoginButton;
            bool enabled = true;
            loginButton.Enabled = enabled;
            CloseButton.Click += OnCloseClick;
            ProgressBar = view.FindViewById<Android.Widget.ProgressBar>(Resource.Id.loginProgress);
            // The progress bar stays hidden until a login attempt starts in OnLoginClick.
            ProgressBar.Visibility = Android.Views.ViewStates.Gone;
            return view;
        }
        private void OnLoginClick(object sender, System.EventArgs e) {
            string clientId = Constants.AndroidClientId;
            string redirectUrl = Constants.AndroidRedirectUrl;
            // The arguments are client id, no client secret, scope, authorize URL, redirect URL,
            // access-token URL, no username callback, and true to use the native presenter UI
            // instead of an embedded web view.
            OAuth2Authenticator authenticator = new OAuth2Authenticator(clientId, null, Constants.Scope, new System.Uri(Constants.AuthorizeUrl), new System.Uri(redirectUrl), new System.Uri(Constants.AccessTokenUrl), null, true);

            // If the user cancels, the Authenticator fires the Cancelled event.
            authenticator.AllowCancel = true;
            authenticator.ShowErrors = true;

            // If authentication succeeds or is canceled, the authenticator fires the Completed event.
            authenticator.Completed += OnAuthCompleted;
            authenticator.Error += OnAuthError;
            authenticator.BrowsingCompleted += OnBrowsingCompleted;

            // The running authenticator is kept in static state, where code outside this fragment
            // can reach it while the presenter's UI is in front.
            AuthenticationState.Authenticator = authenticator;

            // The progress bar is shown before the presenter opens, and each outcome handler hides
            // it again.
            ProgressBar.Visibility = Android.Views.ViewStates.Visible;

            // Instantiate a presenter that shows an Android UI for OAuth login.
            OAuthLoginPresenter presenter = new OAuthLoginPresenter();
            presenter.Login(authenticator);
        }

        private async void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e) {
            // All three handlers are detached first, so a later event from the same authenticator
            // cannot run a second outcome path.
            OAuth2Authenticator authenticator = sender as OAuth2Authenticator;
            if (authenticator != null) {
                authenticator.Completed -= this.OnAuthCompleted;
                authenticator.Error -= this.OnAuthError;
                authenticator.BrowsingCompleted -= this.OnBrowsingCompleted;
            }
            User user = null;
            if (!e.IsAuthenticated) {
                Android.Widget.Toast.MakeText(this.Activity, ResourceStrings.Lookup(8718), Android.Widget.ToastLength.Long).Show();
                return;
            }
            if (e.IsAuthenticated) {
                // If the user is authenticated, request their basic user data
                var request = new OAuth2Request(ResourceStrings.Lookup(8803), new Uri(Constants.UserInfoUrl), null, e.Account);
                try {
                    var response = await request.GetResponseAsync();
                    if (response != null) {
                        string userJson = await response.GetResponseTextAsync();
                        // Any failure, such as a network error or JSON that does not match User,
                        // is caught below and leaves user null.
                        user = JsonConvert.DeserializeObject<User>(userJson);
                    }
                } catch (Exception) {
                    user = null;
                }
                // A null user ends the flow quietly, hiding the progress bar and showing no
                // message.
                if (user == null) {
                    ProgressBar.Visibility = Android.Views.ViewStates.Gone;
                    return;
                }
                // A verified email leads to saving the user's details, and an unverified one leads
                // to the wait dialog instead.
                if (user.VerifiedEmail) {
                    SettingsStore.LoadSettings();
                    // Settings are loaded first so that an address already saved is kept and the
                    // email fills it only when it is empty.
                    if (string.IsNullOrEmpty(SettingsStore.SavedAddress)) {
                        SettingsStore.SavedAddress = user.Email;
                    }
                    // SavedToken becomes the given name and family name joined by a looked-up
                    // separator string.
                    SettingsStore.SavedToken = user.GivenName + ResourceStrings.Lookup(12417) + user.FamilyName;
                    // The address can still be empty here only if the profile carried no email.
                    if (string.IsNullOrEmpty(SettingsStore.SavedAddress)) {
                        Android.Widget.Toast.MakeText(this.Activity, ResourceStrings.Lookup(8831), Android.Widget.ToastLength.Long).Show();
                    } else {
                        var cipher = new AesCipher();
                        // The saved address is encrypted with the default probe URL as the second
                        // argument, and the result is written to shared preferences.
                        var hash = cipher.Encrypt(SettingsStore.SavedAddress, ConnectivityChecker.GetDefaultProbeUrl());
                        // Save the key to SharedPrefences
                        ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(this.Activity).Edit();
                        editor.PutString(ResourceStrings.Lookup(11775), hash);
                        // Commit writes the preferences synchronously, before the confirmation
                        // dialog appears.
                        editor.Commit();
                        ShowMessageDialog(ResourceStrings.Lookup(11760), user.Email);
                    }
                } else {
                    ShowWaitDialog();
                }
            }
        }

        private void OnAuthError(object sender, AuthenticatorErrorEventArgs e) {
            OAuth2Authenticator authenticator = sender as OAuth2Authenticator;
            if (authenticator != null) {
                authenticator.Completed -= this.OnAuthCompleted;
                authenticator.Error -= this.OnAuthError;
                authenticator.BrowsingCompleted -= this.OnBrowsingCompleted;
                // OnCancelled ends the authenticator's flow after the error.
                authenticator.OnCancelled();
                Android.Widget.Toast.MakeText(this.Activity, ResourceStrings.Lookup(8850), Android.Widget.ToastLength.Long).Show();
            }
            // The progress bar is hidden even when the sender is not an OAuth2Authenticator.
            ProgressBar.Visibility = Android.Views.ViewStates.Gone;
        }

        // If browsing is completed before user canceled or completed flow,
        // assume user decided to cancel by closing the Chrome custom tab
        private void OnBrowsingCompleted(object sender, System.EventArgs e) {
            // Unlike the error path, this path only detaches the handlers and shows no toast.
            OAuth2Authenticator authenticator = sender as OAuth2Authenticator;
            if (authenticator != null) {
                authenticator.Completed -= this.OnAuthCompleted;
                authenticator.Error -= this.OnAuthError;
                authenticator.BrowsingCompleted -= this.OnBrowsingCompleted;
            }
            ProgressBar.Visibility = Android.Views.ViewStates.Gone;
        }

        internal void ShowWaitDialog() {
            InfoDialog dialog = InfoDialog.Create();
            // The dialog cannot be dismissed by back press or an outside tap. Showing it needs the
            // fragment to be attached, because Activity is used to reach the fragment manager.
            dialog.Cancelable = false;
            dialog.Show(this.Activity.SupportFragmentManager, ResourceStrings.Lookup(8920));
            ProgressBar.Visibility = Android.Views.ViewStates.Gone;
        }

        internal void ShowMessageDialog(string title, string message) {
            DiagnosisDialog dialog = DiagnosisDialog.Create(title, message);
            dialog.Cancelable = false;
            // The dialog is shown under a fixed tag through the host activity's support fragment
            // manager.
            dialog.Show(this.Activity.SupportFragmentManager, ResourceStrings.Lookup(8738));
            ProgressBar.Visibility = Android.Views.ViewStates.Gone;
        }

        private void OnCloseClick(object sender, System.EventArgs e) {
            // Finishing the host activity leaves the screen without signing in.
            this.Activity.Finish();
        }
    }
}
