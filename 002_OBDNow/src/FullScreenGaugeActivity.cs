/*
 * Shows one circular gauge full screen, configured by three integer intent extras: gauge type,
 * background style and which digital value to display. OnCreate decodes the extras, picks the
 * window background from the background style, hides the system bars, inflates the layout and
 * requests the gauge fragment. The fragment transaction waits in fragmentPending until
 * OnPostResume marks the activity resumed. GaugeFragment3.CreateFor then receives all three
 * decoded values.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using SkiaSharp;
using SkiaSharp.Views.Android;

namespace com.cynotec.OBDNow
{
	[Activity(Label = "FullScreenGaugeActivity")]
	class FullScreenGaugeActivity : AppCompatActivity
	{
		bool isResumed = false;
		bool fragmentPending = false;
		CircularGaugeType gaugeType;
		BackgroundType backgroundType;
		CircularGaugeDisplayDigitalValue digitalValue;
		View decorView;
		SKColor backgroundColor;
		int savedUiVisibility = 0;

		protected override void OnCreate(Bundle bundle)
		{
			SetTheme(Resource.Style.Theme);

			base.OnCreate(bundle);

			var type = Intent.GetIntExtra(ResourceStrings.Lookup(13797), -1);

			if (type > -1)
			{
				gaugeType = (CircularGaugeType)type;
			}

			// Unlike the gauge type, which accepts 0, the background and digital-value extras are
			// applied only when greater than 0. A value of 0, or a missing extra read as -1,
			// leaves the field at its enum default.
			var backgroundTypeValue = Intent.GetIntExtra(ResourceStrings.Lookup(13781), -1);

			if (backgroundTypeValue > 0)
			{
				backgroundType = (BackgroundType)backgroundTypeValue;
			}

			var digitalGaugeType = Intent.GetIntExtra(ResourceStrings.Lookup(13631), -1);

			if (digitalGaugeType > 0)
			{
				digitalValue = (CircularGaugeDisplayDigitalValue)digitalGaugeType;
			}

			decorView = this.Window.DecorView;

			// Carbon fibre sets a drawable and a transparent colour, while Dark and Light paint a
			// solid colour parsed from a string. Any other background type leaves both the decor
			// view's background and backgroundColor unchanged.
			if (backgroundType == BackgroundType.CarbonFibre)
			{
				backgroundColor = SKColors.Transparent;
				decorView.Background = ContextCompat.GetDrawable(this, Resource.Drawable.Background);
			}
			else if (backgroundType == BackgroundType.Dark)
			{
				backgroundColor = SKColor.Parse(ResourceStrings.Lookup(13819));
				decorView.SetBackgroundColor(backgroundColor.ToColor());
			}
			else if (backgroundType == BackgroundType.Light)
			{
				backgroundColor = SKColor.Parse(Resources.GetString(Resource.Color.BackgroundLight));
				decorView.SetBackgroundColor(backgroundColor.ToColor());
			}

			HideSystemUi();

			SetContentView(Resource.Layout.fullscreengauge_activity);

			ShowGaugeFragment();
		}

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
                ShowGaugeFragment();
			}
		}

        internal void ShowGaugeFragment()
        {
            if (isResumed)
            {
                this.fragmentPending = false;

                var transaction = SupportFragmentManager.BeginTransaction();

                transaction.Replace(Resource.Id.frameLayoutTarget, GaugeFragment3.CreateFor(backgroundType, gaugeType, digitalValue), fragmentTag);

                transaction.Commit();
            }
            else
            {
                fragmentPending = true;
            }
        }

        String fragmentTag = ResourceStrings.Lookup(13579);

		void HideSystemUi()
		{
            var flags = Window.DecorView.SystemUiVisibility;

			savedUiVisibility = (int)flags;

            // Each XOR toggles the listed bits against the visibility captured above, in the same
            // way as the fuel gauge activity.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean) // Jelly Bean
            {
                flags ^= (StatusBarVisibility)(SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.LayoutFullscreen | SystemUiFlags.LayoutStable);
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr2) // 18 = 4.3+
            {
                flags ^= (StatusBarVisibility)SystemUiFlags.ImmersiveSticky;
            }

			decorView.SystemUiVisibility = flags;
		}
	}
}
