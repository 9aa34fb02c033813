/*
 * Opens a Google sign-in screen. It initialises Xamarin.Auth for this activity, sets how the
 * browser custom tab used for authentication looks and behaves, and then hosts a LoginFragment in
 * FragmentContainer. The screen is held in sensor portrait, and the up button closes the activity.
 * The fragment is committed only after OnPostResume has set isResumed, so the call from OnCreate
 * is stored in fragmentPending and replayed then.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using SkiaSharp;
using SkiaSharp.Views.Android;
using Xamarin.Auth;
using Xamarin.Auth.Presenters.XamarinAndroid;

namespace com.cynotec.OBDNow
{
	[Activity(Label = "Google Sign-In")]
	class GoogleSignInActivity : AppCompatActivity
	{
		Boolean isResumed = false;
		Boolean fragmentPending = false;

		protected override void OnCreate(Bundle bundle)
		{
			SetTheme(Resource.Style.Theme);
			base.OnCreate(bundle);

			AuthenticationConfiguration.Init(this, bundle);

			CustomTabsConfiguration.Initialize(this);

			// Configure custom tab settings

			CustomTabsConfiguration.IsActionBarToolbarIconUsed = false;

			CustomTabsConfiguration.IsDefaultShareMenuItemUsed = false;

			CustomTabsConfiguration.IsActionButtonUsed = false;

			CustomTabsConfiguration.AreAnimationsUsed = true;

			CustomTabsConfiguration.IsShowTitleUsed = true;

			CustomTabsConfiguration.IsCloseButtonIconUsed = true;

			CustomTabsConfiguration.CustomTabsClosingMessage = null;

			// Before API level M, the Resources.GetColor overload is used. From M on,
			// Context.GetColor returns an int that is wrapped in a Color, so both branches yield
			// the primary colour.
			CustomTabsConfiguration.ToolbarColor = Build.VERSION.SdkInt < BuildVersionCodes.M ? Resources.GetColor(Resource.Color.Primary) : new Android.Graphics.Color(GetColor(Resource.Color.Primary));

			CustomTabsConfiguration.IsWarmUpUsed = true;

			CustomTabsConfiguration.IsUrlBarHidingUsed = true;

			CustomTabsConfiguration.ActionLabel = null;

			CustomTabsConfiguration.MenuItemTitle = null;

			CustomTabsConfiguration.IsPrefetchUsed = true;

			// These flags keep the tab out of the history stack, reuse an instance already at the
			// top, and start it in a new task.
			CustomTabsConfiguration.ActivityFlags = ActivityFlags.NoHistory | ActivityFlags.SingleTop | ActivityFlags.NewTask;

			SetContentView(Resource.Layout.LicenseEvaluationActivity);

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

			if (toolbar != null)
			{
				SetSupportActionBar(toolbar);
				SupportActionBar.Title = Title;
				SupportActionBar.SetDisplayHomeAsUpEnabled(true);
				SupportActionBar.SetHomeButtonEnabled(true);
			}

			// RequestedOrientation is assigned only when it differs, so an activity already in
			// sensor portrait is not given the same value again.
			if (RequestedOrientation != Android.Content.PM.ScreenOrientation.SensorPortrait)
			{
				this.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait;
			}

            ShowSignInFragment();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			var id = item.ItemId;

			if (id == Android.Resource.Id.Home)
			{
				Finish();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		internal string fragmentTag = ResourceStrings.Lookup(13587);

		protected override void OnPause()
		{
			base.OnPause();

			isResumed = false;
		}

		protected override void OnPostResume()
		{
			base.OnPostResume();

			isResumed = true;

			if (fragmentPending)
			{
                ShowSignInFragment();
			}
		}

        internal void ShowSignInFragment()
        {
            if (isResumed)
            {
                this.fragmentPending = false;

                var transaction = SupportFragmentManager.BeginTransaction();

                transaction.Replace(Resource.Id.FragmentContainer, LoginFragment.Create(), fragmentTag);

                transaction.Commit();
            }
            else
            {
                fragmentPending = true;
            }
        }
    }
}
