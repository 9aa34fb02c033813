/*
 * Shows two circular gauges, engine oil temperature and boost pressure, inside a parent
 * GaugeFragment and feeds them live readings from the OBD interpreter. Create stores the theme in
 * a static field that every instance shares. OnCreateView then copies display settings from the
 * parent, inflates the layout and configures both gauges, and OnResume and OnPause attach and
 * detach the interpreter event handlers. All of this happens only when the parent's gauge count is
 * Gauge1. Scale ranges and units follow the current region's metric setting, and tapping either
 * gauge opens a full-screen activity for that gauge type.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Content;
using Android.Widget;

using SkiaSharp;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Must be hosted as a child of GaugeFragment, because OnCreateView casts ParentFragment to
    /// that type.
    /// </summary>
    internal class GaugeFragment5 : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// The tag identifying this class for Android Logging (adb logcat)
        /// </summary>
        private readonly string logTag = "GaugesFragment";
        /// <summary>
        /// Defines whether gauges with Carbon Fibre, Dark or Light background will be drawn
        /// </summary>
        private static BackgroundType backgroundType;

        /// <summary>
        /// Creates a new instance of GaugeFragment5 using the parent's theme and returns that instance
        /// </summary>
        /// <param name="position">The parameter passed to the fragment if required</param>
        /// <returns>New GaugeFragment5 instance</returns>
        internal static GaugeFragment5 Create(int position)
        {
            GaugeFragment5 gaugesFragment = new GaugeFragment5();
            Bundle arguments = new Bundle();
            // The position is stored in the arguments Bundle, which Android keeps with the
            // fragment when it is recreated.
            arguments.PutInt("position", position);
            gaugesFragment.Arguments = arguments;
            // backgroundType is static, so this call overwrites the theme for every GaugeFragment5
            // instance; the most recent Create decides the background for all of them.
            backgroundType = GaugeFragment.ThemeType;
            return gaugesFragment;
        }

        //Circular gauge instances - Oil Temperature and Boost gauge
        private CircularGauge circularGauge1, circularGauge2;
        /// <summary>
        /// Fill colour passed to both gauges, picked from backgroundType in OnCreateView; it keeps
        /// its default value if backgroundType matches none of the three branches.
        /// </summary>
        private SKColor backgroundColor;
        private bool drawSighter;
        private GaugeNumber gaugeNumber;
        private GaugeAnimationSpeed gaugeAnimationSpeed;
        /// <summary>
        /// Enum copied from the parent; the gauges receive it as a bool and the full-screen intent
        /// receives it as an int.
        /// </summary>
        private CircularGaugeDisplayDigitalValue circularGaugeDisplayDigitalValue;

        /// <summary>
        /// Method is called when the instance of this fragment is created
        /// </summary>
        /// <param name="savedInstanceState">Saved state</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Inflates the layout, sets labels, range etc
        /// then points to OBD Interpreter to get live values
        /// </summary>
        /// <param name="inflater">Use to inflate the layout</param>
        /// <param name="container">The ViewGroup that will contain the fragment/view</param>
        /// <param name="savedInstanceState">Saved state</param>
        /// <returns>The view created</returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // These settings are read from the parent on each view creation. If ParentFragment is
            // not a GaugeFragment the cast throws.
            circularGaugeDisplayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;
            gaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
            gaugeAnimationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;

            base.OnCreateView(inflater, container, savedInstanceState);

            Log.Verbose(logTag, "OnCreateView called");

            // For any gauge count other than Gauge1 nothing is inflated and null is returned, so
            // the fragment has no view and both gauge fields stay unset.
            View view = null;

            if (gaugeNumber == GaugeNumber.Gauge1)
            {
                view = inflater.Inflate(Resource.Layout.fragment_gauges, container, false);
            }

            if (backgroundType == BackgroundType.CarbonFibre)
            {
                backgroundColor = SKColors.Transparent;
            }
            else if (backgroundType == BackgroundType.Dark)
            {
                // Dark uses a fixed hex colour, while Light reads its colour string from the app
                // resources.
                backgroundColor = SKColor.Parse("#0d0e0b");
            }
            else if (backgroundType == BackgroundType.Light)
            {
                backgroundColor = SKColor.Parse(Resources.GetString(Resource.Color.lightBackground));
            }

            // The gauges are found and configured here, before OnResume subscribes the handlers
            // that write to them.
            if (gaugeNumber == GaugeNumber.Gauge1)
            {
                circularGauge1 = view.FindViewById<CircularGauge>(Resource.Id.circularGauge1);
                circularGauge2 = view.FindViewById<CircularGauge>(Resource.Id.circularGauge2);
                Gauge1Setup();
                Gauge2Setup();
            }

            return view;
        }

        /// <summary>
        /// Subscribes to the OBD Interpreter value updates
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            Log.Verbose(logTag, "OnResume called");

            // Subscribing here and unsubscribing in OnPause keeps one handler per event attached
            // while the fragment is resumed and stops updates while it is paused.
            SubscribeToInterpreter();
        }

        /// <summary>
        /// Unsubscribes to the OBD Interpreter value updates
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();

            Log.Verbose(logTag, "OnPause called");

            UnsubscribeFromInterpreter();
        }

        public override void OnDestroyView()
        {
            // The null checks cover the non-Gauge1 case, where the gauge fields were never
            // assigned.
            if (circularGauge1 != null) circularGauge1.Dispose();
            if (circularGauge2 != null) circularGauge2.Dispose();

            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            if (circularGauge1 != null) circularGauge1.Dispose();
            if (circularGauge2 != null) circularGauge2.Dispose();

            base.OnDestroy();
        }

        /// <summary>
        /// Sets up a circular gauge with Oil Temperature styling
        /// </summary>
        private void Gauge1Setup()
        {
            bool isMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
            circularGauge1.CircularGaugeType = CircularGaugeType.EngineOilTemperature;

            if (isMetric)
            {
                // Metric scale runs from -40 to 240 °C in steps of 40, giving 8 labels; the
                // imperial scale runs from -50 to 450 °F in steps of 50, giving 11.
                circularGauge1.Labels = new List<int>() { -40, 0, 40, 80, 120, 160, 200, 240 };
                circularGauge1.Units = "°C";
            }
            else
            {
                circularGauge1.Labels = new List<int>() { -50, 0, 50, 100, 150, 200, 250, 300, 350, 400, 450 };
                circularGauge1.Units = "°F";
            }

            circularGauge1.MinorTickCount = 1;
            circularGauge1.BackgroundType = backgroundType;
            circularGauge1.Description = "Oil Temp";
            circularGauge1.BackgroundColor = backgroundColor;
            // Convert.ToBoolean on an enum converts its underlying value: zero gives false and any
            // other value gives true.
            circularGauge1.DisplayDigitalValue = System.Convert.ToBoolean(circularGaugeDisplayDigitalValue);
            // The same handler serves both gauges; it reads the gauge type from the event args
            // rather than from the sender.
            circularGauge1.FullScreenRequestReceived += CircularGauge1_FullScreenRequestReceived;
            circularGauge1.GaugeAnimationSpeed = gaugeAnimationSpeed;
            circularGauge1.DrawSighter = drawSighter;
            // Init is called only after every property above has been set.
            circularGauge1.Init();
        }

        /// <summary>
        /// Sets up a circular gauge with Boost styling
        /// </summary>
        private void Gauge2Setup()
        {
            bool isMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
            circularGauge2.CircularGaugeType = CircularGaugeType.BoostPressure;

            if (isMetric)
            {
                // Metric boost scale is 0 to 200 kPa in steps of 40; imperial is 0 to 300 in steps
                // of 50, with its unit string taken from ResourceStrings and no extra description.
                circularGauge2.Labels = new List<int>() { 0, 40, 80, 120, 160, 200 };
                circularGauge2.Units = "kPa";
                circularGauge2.DescriptionExtra = ResourceStrings.Lookup(9703);
            }
            else
            {
                circularGauge2.Labels = new List<int>() { 0, 50, 100, 150, 200, 250, 300 };
                circularGauge2.Units = ResourceStrings.Lookup(9699);
                circularGauge2.DescriptionExtra = "";
            }

            // Metric gauges get a Multiplier of 10, in line with OnBoostReceived, which divides
            // metric readings by 10.
            if(isMetric)
                circularGauge2.Multiplier = 10;
            else
                circularGauge2.Multiplier = 1;

            circularGauge2.MinorTickCount = 1;

            // A composite format with no format specifier, so the value is shown with its default
            // string conversion.
            circularGauge2.StringFormat = "{0}";

            circularGauge2.BackgroundType = backgroundType;
            circularGauge2.Description = "Boost";
            circularGauge2.BackgroundColor = backgroundColor;
            circularGauge2.DisplayDigitalValue = System.Convert.ToBoolean(circularGaugeDisplayDigitalValue);
            circularGauge2.FullScreenRequestReceived += CircularGauge1_FullScreenRequestReceived;
            circularGauge2.GaugeAnimationSpeed = gaugeAnimationSpeed;
            circularGauge2.DrawSighter = drawSighter;
            circularGauge2.Init();
        }

        /// <summary>
        /// Starts intent when user clicks gauge - activity is displayed full screen
        /// </summary>
        /// <param name="sender">The gauge object</param>
        /// <param name="e">The CircularGaugeType</param>
        private void CircularGauge1_FullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
        {
            // The tapped gauge's type, the theme and the digital-value mode are passed as int
            // extras so that FullScreenGaugeActivity can build the same gauge; the extra keys are
            // looked up in ResourceStrings.
            Intent intent = new Intent(Activity, typeof(FullScreenGaugeActivity));
            intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
            intent.PutExtra(ResourceStrings.Lookup(13781), (int)backgroundType);
            intent.PutExtra(ResourceStrings.Lookup(13631), (int)circularGaugeDisplayDigitalValue);
            StartActivity(intent);
        }

        /// <summary>
        /// Subscribes to the OBD Interpreter value updates
        /// </summary>
        internal void SubscribeToInterpreter()
        {
            // Handlers are attached only for the Gauge1 layout, the only case in which the gauges
            // exist; UnsubscribeFromInterpreter applies the same check, and removing a handler
            // that was never added does nothing in C#.
            if (gaugeNumber == GaugeNumber.Gauge1)
            {
                // Oil temperature arrives through ProtocolChanged3 and boost through
                // TimeoutRaised, both events on the interpreter held by App.Current.
                App.Current.OBDService.OBDInterpreter.ProtocolChanged3 += OnEngineOilTemperatureReceived;
                App.Current.OBDService.OBDInterpreter.TimeoutRaised += OnBoostReceived;
            }
        }

        /// <summary>
        /// Unsubscribes to the OBD Interpreter value updates
        /// </summary>
        internal void UnsubscribeFromInterpreter()
        {
            if (gaugeNumber == GaugeNumber.Gauge1)
            {
                App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -= OnEngineOilTemperatureReceived;
                App.Current.OBDService.OBDInterpreter.TimeoutRaised -= OnBoostReceived;
            }
        }

        private void OnEngineOilTemperatureReceived(object sender, EngineOilTemperatureData e)
        {
            // With SlowAnimated the reading is assigned to the GaugeValue property; any other
            // speed passes it to UpdateValue. Either way the reading is narrowed to float.
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.SlowAnimated)
            {
                circularGauge1.GaugeValue = (float)e.TemperatureValue;
            }
            else
            {
                circularGauge1.UpdateValue((float)e.TemperatureValue);
            }
        }

        private void OnBoostReceived(object sender, BoostEventArgs e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.SlowAnimated)
            {
                // The region is read again on every event. For example, in a metric region a
                // PrimaryValueA of 1250 is shown as 125, while in a non-metric region it is passed
                // through unchanged.
                if(System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    circularGauge2.GaugeValue = (float)e.PrimaryValueA / 10f;
                else
                    circularGauge2.GaugeValue = (float)e.PrimaryValueA;
            }
            else
            {
                if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    circularGauge2.UpdateValue((float)e.PrimaryValueA / 10f);
                else
                    circularGauge2.UpdateValue((float)e.PrimaryValueA);
            }
        }
    }
}
