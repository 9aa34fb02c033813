/*
 * Hosts a fragment in a toolbar screen locked to sensor portrait. `OnCreate` sets the theme, sets
 * up Xamarin.Auth browser tabs with a fixed toolbar color and options, and inflates the layout.
 * The fragment swap is put off until `OnPostResume`, because committing a fragment transaction
 * after the activity state has been saved raises an exception. The `isPostResumed` and
 * `isFragmentPending` flags carry a request made too early over to the next post-resume.
 */
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Views;

namespace com.cynotec.OBDNow
{
    [Android.App.ActivityAttribute(Label="Evaluation License")]			
    class EvaluationLicenseActivity : AppCompatActivity
    {
        /// <summary>
        /// True only between `OnPostResume` and the next `OnPause`, the window in which commits are
        /// allowed.
        /// </summary>
        bool isPostResumed;
        /// <summary>
        /// Set when a show request arrives outside that window, so `OnPostResume` can replay it.
        /// </summary>
        bool isFragmentPending;
        internal string FragmentTag = ResourceStrings.Lookup(12352);

        protected override void OnCreate(Bundle bundle)
        {
            // Must come before `base.OnCreate` so the theme applies to everything inflated
            // afterward.
            this.SetTheme(Resource.Style.SettingsTheme_Light);

            base.OnCreate(bundle);
            // Xamarin.Auth needs this activity and its saved state before any authentication
            // screen is shown.
            Xamarin.Auth.Presenters.XamarinAndroid.AuthenticationConfiguration.Init(this, bundle);
            Xamarin.Auth.CustomTabsConfiguration.Initialize(this);

            Color toolbarColor;
            // `Context.GetColor` exists only from API 23 (M) on. Earlier versions read the color
            // through `Resources`.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                toolbarColor = new Color(GetColor(Resource.Color.obdnow_primary_dark));
            else
                toolbarColor = this.Resources.GetColor(Resource.Color.obdnow_primary_dark);
            Xamarin.Auth.CustomTabsConfiguration.ToolbarColor = toolbarColor;
            Xamarin.Auth.CustomTabsConfiguration.IsActionBarToolbarIconUsed = false;
            Xamarin.Auth.CustomTabsConfiguration.IsActionButtonUsed = false;
            Xamarin.Auth.CustomTabsConfiguration.IsDefaultShareMenuItemUsed = false;
            Xamarin.Auth.CustomTabsConfiguration.IsCloseButtonIconUsed = true;
            Xamarin.Auth.CustomTabsConfiguration.IsPrefetchUsed = true;
            Xamarin.Auth.CustomTabsConfiguration.IsShowTitleUsed = true;
            Xamarin.Auth.CustomTabsConfiguration.IsUrlBarHidingUsed = true;
            Xamarin.Auth.CustomTabsConfiguration.IsWarmUpUsed = true;
            Xamarin.Auth.CustomTabsConfiguration.AreAnimationsUsed = true;
            Xamarin.Auth.CustomTabsConfiguration.ActionLabel = null;
            Xamarin.Auth.CustomTabsConfiguration.MenuItemTitle = null;
            Xamarin.Auth.CustomTabsConfiguration.CustomTabsClosingMessage = null;
            // The browser tab opens as a new single-top task and is not kept in history.
            Xamarin.Auth.CustomTabsConfiguration.ActivityFlags = ActivityFlags.NoHistory 
                                                                | ActivityFlags.SingleTop
                                                                | ActivityFlags.NewTask;
            this.SetContentView(Resource.Layout.activity_preference);
            var toolbar = FindViewById<Toolbar>(Resource.Id.settings_toolbar);
            if (toolbar != null)
            {
                this.SetSupportActionBar(toolbar);
                // The action bar takes the activity's label as its title.
                this.SupportActionBar.Title = Title;

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
            }

            // On first creation `isPostResumed` is still false, so this only marks the fragment
            // pending, and `OnPostResume` performs the commit.
            ShowLicenseFragment();

            // Only assigned when different, so the current orientation request is not repeated.
            if (RequestedOrientation != ScreenOrientation.SensorPortrait) {
		        RequestedOrientation = ScreenOrientation.SensorPortrait;
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Cleared first, so any show request made while paused is deferred.
            isPostResumed = false;
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            isPostResumed = true;
            if (isFragmentPending)
                ShowLicenseFragment();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // The toolbar's up arrow closes the activity instead of going to a parent screen.
            if (id == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        internal void ShowLicenseFragment()
        {
            if (isPostResumed)
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                // Uses `Replace` instead of `Add`, so a repeated call swaps the fragment and does
                // not stack copies under the same tag.
                transaction.Replace(Resource.Id.licenseEvaluationlayout, DiagnosticFragment.NewInstance(), FragmentTag);
                transaction.Commit();
                isFragmentPending = false;
                return;
            }

            isFragmentPending = true;
        }
    }
}
