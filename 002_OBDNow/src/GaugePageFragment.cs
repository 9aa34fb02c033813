/*
 * Shows fuel pressure and relative fuel pressure as two circular gauges inside a parent
 * GaugeFragment, and feeds them live readings from the app's OBD interpreter. Create stores the
 * dashboard type in the arguments and copies the parent's theme into a static background type that
 * every instance shares. OnCreateView reads the gauge count, animation speed and digital-value
 * mode from the parent, then inflates and configures the gauges only when the count is GaugeOne.
 * OnResume subscribes to interpreter events and OnPause unsubscribes, so readings arrive only
 * while the page is visible. A full-screen request from either gauge opens FullScreenGaugeActivity
 * with the current theme, gauge type and display mode.
 */
using System;
using System.Collections.Generic;
using PCLCrypto;
using Xamarin.Auth;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Support.V7.App;
using Java.Lang;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using Android.Preferences;
using Android.Bluetooth;
using SupportFragment = Android.Support.V4.App.Fragment;
using com.cynotec.OBDIIAndroid;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Android.Support.V7.Preferences;
using SkiaSharp;
using System.ComponentModel;

namespace com.cynotec.OBDNow
{
    class GaugePageFragment : SupportFragment
    {
        /// <summary>
        /// Static, so the last call to Create sets the theme for every instance, including ones
        /// already created.
        /// </summary>
        private static BackgroundType backgroundType;
        private CircularGauge fuelPressureGauge;
        private CircularGauge relativeFuelPressureGauge;
        private SKColor backgroundColour;
        private bool drawSighter;
        private GaugeNumber gaugeNumber;
        private GaugeAnimationSpeed animationSpeed;
        private CircularGaugeDisplayDigitalValue displayDigitalValue;
        private readonly string tag = typeof(GaugePageFragment).FullName;

        public GaugePageFragment()
        {
        }

        /// <summary>
        /// Takes the theme at creation time, not when the view is built, so a later theme change
        /// reaches pages only through a new Create call.
        /// </summary>
        internal static GaugePageFragment Create(int dashboardType)
        {
            GaugePageFragment fragment = new GaugePageFragment();
            Bundle args = new Bundle();
            args.PutInt("DashboardType", dashboardType);
            fragment.Arguments = args;
            backgroundType = GaugeFragment.ThemeType;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = null;
            base.OnCreateView(inflater, container, savedInstanceState);
            Log.Verbose(tag, "Delaying display of Fuel pressure gauge(s) by 2000 ms to allow the BackgroundType to synchronise.");
            // ParentFragment must be a GaugeFragment; the cast throws otherwise. These three
            // values decide the layout, the subscriptions and how readings are drawn.
            gaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
            animationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
            displayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;

            // For any count other than GaugeOne, view stays null, nothing is inflated and the
            // gauge fields stay null.
            if (gaugeNumber == GaugeNumber.GaugeOne)
                view = inflater.Inflate(Resource.Layout.fragment_gauges, container, false);

            // A theme not listed here leaves backgroundColour at the value it already holds.
            switch (backgroundType)
            {
                case var @case when @case == BackgroundType.CarbonFibre:
                    backgroundColour = SKColors.Transparent;
                    break;
                case var case1 when case1 == BackgroundType.Dark:
                    backgroundColour = SKColor.Parse("#232323");
                    break;
                case var case2 when case2 == BackgroundType.Black:
                    backgroundColour = SKColor.Parse(Resources.GetString(Resource.String.defaultgaugebackgroundcolour));
                    break;
                default:
                    break;
            }

            if (gaugeNumber == GaugeNumber.GaugeOne)
            {
                // Both gauges must exist in fragment_gauges; FindViewById returns null for a
                // missing id and the set-up calls below would then throw.
                fuelPressureGauge = view.FindViewById<CircularGauge>(Resource.Id.CircularGaugeOne);
                relativeFuelPressureGauge = view.FindViewById<CircularGauge>(Resource.Id.CircularGaugeTwo);
                SetUpFuelPressureGauge();
                SetUpRelativeFuelPressureGauge();
            }

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            Log.Verbose(tag, "Creating interpreter event handlers.");
            SubscribeToObdValues();
        }

        public override void OnPause()
        {
            base.OnPause();
            Log.Verbose(tag, "Removing interpreter event handlers.");
            UnsubscribeFromObdValues();
        }

        /// <summary>
        /// The null checks cover pages whose gauges were never created because the count was not
        /// GaugeOne.
        /// </summary>
        public override void OnDestroyView()
        {
            if (fuelPressureGauge != null)
                fuelPressureGauge.Dispose();

            if (relativeFuelPressureGauge != null)
                relativeFuelPressureGauge.Dispose();

            base.OnDestroyView();
        }

        /// <summary>
        /// Disposal is repeated here as well as in OnDestroyView, under the same null checks.
        /// </summary>
        public override void OnDestroy()
        {
            if (fuelPressureGauge != null)
                fuelPressureGauge.Dispose();

            if (relativeFuelPressureGauge != null)
                relativeFuelPressureGauge.Dispose();

            base.OnDestroy();
        }

        private void SetUpFuelPressureGauge()
        {
            // Scale follows the device region: metric labels run 0 to 700 in steps of 100 (eight
            // labels) in kPa, otherwise 0 to 100 in steps of 10 (eleven labels) in psi.
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                fuelPressureGauge.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700 };
                fuelPressureGauge.StringFormat = "{0:N0}";
                fuelPressureGauge.CircularGaugeType = CircularGaugeType.FuelPressure;
                fuelPressureGauge.Units = "kPa";
            }
            else
            {
                fuelPressureGauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
                fuelPressureGauge.StringFormat = "{0:N0}";
                fuelPressureGauge.CircularGaugeType = CircularGaugeType.FuelPressure;
                fuelPressureGauge.Units = "psi";
            }

            fuelPressureGauge.Description = "Fuel pressure";
            fuelPressureGauge.BackgroundType = backgroundType;
            fuelPressureGauge.BackgroundColor = backgroundColour;
            fuelPressureGauge.DrawSighter = drawSighter;
            fuelPressureGauge.GaugeAnimationSpeed = animationSpeed;
            // Convert.ToBoolean on an enum tests its underlying number: the zero member gives
            // false and any other member gives true.
            fuelPressureGauge.DisplayDigitalValue = System.Convert.ToBoolean(displayDigitalValue);
            fuelPressureGauge.MinorTickCount = 1;
            // Init comes after every property is set, so the gauge starts from the final labels,
            // units and theme.
            fuelPressureGauge.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
            fuelPressureGauge.Init();
        }

        private void SetUpRelativeFuelPressureGauge()
        {
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                // The relative gauge uses a wider scale: 0 to 5000 kPa in steps of 1000, or 0 to
                // 800 psi in steps of 100.
                relativeFuelPressureGauge.Labels = new List<int>() { 0, 1000, 2000, 3000, 4000, 5000 };
                relativeFuelPressureGauge.StringFormat = "{0:N0}";
                relativeFuelPressureGauge.CircularGaugeType = CircularGaugeType.FuelPressureRelative;
                relativeFuelPressureGauge.Units = "kPa";
            }
            else
            {
                relativeFuelPressureGauge.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800 };
                relativeFuelPressureGauge.StringFormat = "{0:N0}";
                relativeFuelPressureGauge.CircularGaugeType = CircularGaugeType.FuelPressureRelative;
                relativeFuelPressureGauge.Units = "psi";
            }

            relativeFuelPressureGauge.Description = "Relative fuel pressure";
            relativeFuelPressureGauge.BackgroundType = backgroundType;
            relativeFuelPressureGauge.BackgroundColor = backgroundColour;
            relativeFuelPressureGauge.DrawSighter = drawSighter;
            relativeFuelPressureGauge.GaugeAnimationSpeed = animationSpeed;
            relativeFuelPressureGauge.DisplayDigitalValue = System.Convert.ToBoolean(displayDigitalValue);
            relativeFuelPressureGauge.MinorTickCount = 1;
            // Both gauges share one full-screen handler, which tells them apart by the gauge type
            // carried in the event args.
            relativeFuelPressureGauge.FullScreenRequestReceived += Gauge_FullScreenRequestReceived;
            relativeFuelPressureGauge.Init();
        }

        private void Gauge_FullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
        {
            // The extras pass enums as ints, so the receiving activity must cast them back to the
            // same enum types.
            Intent intent = new Intent(this.Activity, typeof(FullScreenGaugeActivity));
            intent.PutExtra(ResourceStrings.Lookup(13781), (int)backgroundType);
            intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
            intent.PutExtra(ResourceStrings.Lookup(13631), (int)displayDigitalValue);
            StartActivity(intent);
        }

        /// <summary>
        /// Depends on gaugeNumber from OnCreateView, which runs before OnResume; with any other
        /// count nothing is subscribed and no reading reaches a null gauge.
        /// </summary>
        internal void SubscribeToObdValues()
        {
            if (gaugeNumber == GaugeNumber.GaugeOne)
            {
                App.Current.OBDService.OBDInterpreter.ResponseReceived3 += OBDInterpreter_MeasuredFuelPressureRelative;
                App.Current.OBDService.OBDInterpreter.SessionStarted += OBDInterpreter_MeasuredFuelPressure;
            }
        }

        /// <summary>
        /// Removes exactly the handlers added in SubscribeToObdValues, under the same condition, so
        /// a pause and resume never leaves duplicate handlers.
        /// </summary>
        internal void UnsubscribeFromObdValues()
        {
            if (gaugeNumber == GaugeNumber.GaugeOne)
            {
                App.Current.OBDService.OBDInterpreter.ResponseReceived3 -= OBDInterpreter_MeasuredFuelPressureRelative;
                App.Current.OBDService.OBDInterpreter.SessionStarted -= OBDInterpreter_MeasuredFuelPressure;
            }
        }

        /// <summary>
        /// With the animation speed at its zero value the reading is assigned at once; otherwise
        /// UpdateValue is called with it.
        /// </summary>
        private void OBDInterpreter_MeasuredFuelPressureRelative(object sender, ErrorArgs2 e)
        {
            if (animationSpeed == default(GaugeAnimationSpeed))
                relativeFuelPressureGauge.GaugeValue = (float)e.PressureValue;
            else
                relativeFuelPressureGauge.UpdateValue((float)e.PressureValue);
        }

        /// <summary>
        /// Follows the same rule as the relative handler, but takes LocalizedPressure from the
        /// SessionStarted event args.
        /// </summary>
        private void OBDInterpreter_MeasuredFuelPressure(object sender, DiagnosticArgs e)
        {
            if (animationSpeed == default(GaugeAnimationSpeed))
                fuelPressureGauge.GaugeValue = (float)e.LocalizedPressure;
            else
                fuelPressureGauge.UpdateValue((float)e.LocalizedPressure);
        }
    }
}
