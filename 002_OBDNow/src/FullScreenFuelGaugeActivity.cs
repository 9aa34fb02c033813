/*
 * Shows one semicircular gauge full screen on a dark background with the system bars hidden. The
 * gauge type comes from an integer intent extra. OnCreate paints the window decor, hides the
 * system UI before inflating the layout, and then requests the gauge fragment. That request is
 * deferred until OnPostResume sets isResumed and replays it.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using SkiaSharp;
using SkiaSharp.Views.Android;

namespace com.cynotec.OBDNow
{
	[Activity(Label = "FullScreenFuelGaugeActivity")]
	class FullScreenFuelGaugeActivity : AppCompatActivity
	{
		bool isResumed = false;
		bool fragmentPending = false;
		SemiCircularGaugeType gaugeType;
		View decorView;
		SKColor backgroundColor;
		int savedUiVisibility = 0;

		protected override void OnCreate(Bundle bundle)
		{
			SetTheme(Resource.Style.Theme);

			base.OnCreate(bundle);

			// A missing extra returns -1, which fails the check below and leaves gaugeType at the
			// enum's default of 0. A value of 0 passed explicitly is accepted.
			var type = Intent.GetIntExtra(ResourceStrings.Lookup(13797), -1);

			if (type > -1)
			{
                gaugeType = (SemiCircularGaugeType)type;
			}

			decorView = this.Window.DecorView;

			backgroundColor = SKColor.Parse(ResourceStrings.Lookup(13819));

			decorView.SetBackgroundColor(backgroundColor.ToColor());

			HideSystemUi();

			SetContentView(Resource.Layout.fullscreengauge_activity);

            ShowFuelGaugeFragment();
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
                ShowFuelGaugeFragment();
			}
		}

        internal void ShowFuelGaugeFragment()
        {
            if (isResumed)
            {
                this.fragmentPending = false;

                var transaction = SupportFragmentManager.BeginTransaction();

                transaction.Replace(Resource.Id.frameLayoutTarget, GaugeFragment2.ForGaugeType(gaugeType), fragmentTag);

                transaction.Commit();
            }
            else
            {
                fragmentPending = true;
            }
        }

        string fragmentTag = ResourceStrings.Lookup(13809);

		void HideSystemUi()
		{
			// The visibility as it was before any change is recorded in savedUiVisibility.
			var flags = Window.DecorView.SystemUiVisibility;

			savedUiVisibility = (int)flags;

			if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean) // Jelly Bean
			{
				// XOR flips each listed flag against the current value. On a window with none of
				// them set, this turns on hidden navigation, fullscreen and the stable fullscreen
				// layout. ImmersiveSticky is flipped only when the JellyBeanMr2-or-later check
				// passes.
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
