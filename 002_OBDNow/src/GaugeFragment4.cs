/*
 * Shows two circular catalytic-converter temperature gauges, one for bank 2 sensor 1 and one for
 * bank 2 sensor 2, inside a parent GaugeFragment. NewInstance stores the position argument and
 * copies the parent's theme into a static field. OnCreateView then reads the gauge count,
 * animation speed and digital-value mode from the parent, picks a background colour and configures
 * both gauges. OnResume and OnPause attach and detach ECU_SensorDataReady on the interpreter's
 * TimeoutOccurred3 event, which sends each reading to one gauge chosen by sensor id. A full-screen
 * request from either gauge opens FullScreenGaugeActivity with the gauge type, theme and display
 * mode.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using com.cynotec.OBDIIAndroid;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace com.cynotec.OBDNow
{
    class GaugeFragment4 : Fragment
    {
        #region PRIVATE INSTANCE VARIABLES
        /// <summary>
        /// Static, so it is shared by every instance of this fragment; the most recent NewInstance
        /// call decides the theme for all of them.
        /// </summary>
        private static BackgroundType backgroundType;

        private CircularGauge _circularGauge1, _circularGauge2;

        private readonly string TAG = "CatalystFahrenheitB2Fragment";
        private SKColor circularGaugeBackgroundColor;
        private bool drawSighter;
        private GaugeNumber gaugeNumber;
        private GaugeAnimationSpeed gaugeAnimationSpeed;

        private CircularGaugeDisplayDigitalValue circularGaugeDisplayDigitalValue;
        #endregion

        #region CONSTRUCTOR
        public GaugeFragment4()
        {
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Puts the index under "pos" in the arguments bundle so Android can recreate the fragment
        /// with it. It also copies GaugeFragment.ThemeType into the static theme, so it must run
        /// before OnCreateView reads backgroundType.
        /// </summary>
        internal static GaugeFragment4 NewInstance(int gaugeIndex)
        {
            GaugeFragment4 fragment = new GaugeFragment4();
            Bundle args = new Bundle();
            args.PutInt("pos", gaugeIndex);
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

            Log.Verbose(TAG, "OnCreateView");

            // These casts require the fragment to be a child of a GaugeFragment; with any other
            // parent or no parent, the property read throws.
            gaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
            gaugeAnimationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
            circularGaugeDisplayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;

            // Only the GaugeNumber.One layout is inflated. For any other count the view stays
            // null, no gauges are created, null is returned, and the subscribe and unsubscribe
            // methods do nothing.
            if (gaugeNumber == GaugeNumber.One)
            {
                view = inflater.Inflate(Resource.Layout.CircularGaugePageLayout, container, false);
            }

            //// XKCD: Set Color palette
            // https://xkcd.com/color/rgb/

            if (backgroundType == BackgroundType.CarbonFibre)
            {
                // Transparent lets the carbon-fibre background show through the gauge. For a theme
                // not matched below, the colour keeps whatever value the field already held.
                circularGaugeBackgroundColor = SKColors.Transparent;
            }
            else if (backgroundType == BackgroundType.Dark)
            {
                circularGaugeBackgroundColor = SKColor.Parse("#3d1c02");
            }
            else if (backgroundType == BackgroundType.Custom)
            {
                // The custom colour is stored as a string resource and parsed as a colour string,
                // so a malformed value makes SKColor.Parse throw here.
                circularGaugeBackgroundColor = SKColor.Parse(Resources.GetString(Resource.Color.app_custom_gauge_background));
            }

            if (gaugeNumber == GaugeNumber.One)
            {
                // Both gauges come from the same inflated layout; the Init methods below
                // dereference them, so both ids must exist in it.
                _circularGauge1 = view.FindViewById<CircularGauge>(Resource.Id.circularGauge1);
                _circularGauge2 = view.FindViewById<CircularGauge>(Resource.Id.circularGauge2);

                InitThermometer1();
                InitThermometer2();
            }

            return view;
        }


        public override void OnResume()
        {
            base.OnResume();
            Log.Verbose(TAG, "OnResume");
            // Subscribing here and unsubscribing in OnPause keeps the handler attached only while
            // the fragment is resumed and stops it being added twice.
            SubscribeToSensorUpdates();
        }

        public override void OnPause()
        {
            base.OnPause();
            Log.Verbose(TAG, "OnPause");
            UnsubscribeFromSensorUpdates();
        }

        public override void OnDestroyView()
        {
            // Releases the gauge views' resources before the base class tears down the view.
            if (_circularGauge1 != null)
            {
                _circularGauge1.Dispose();
            }

            if (_circularGauge2 != null)
            { 
                _circularGauge2.Dispose();
            }

            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            if (_circularGauge1 != null)
            {
                _circularGauge1.Dispose();
            }

            if (_circularGauge2 != null)
            {
                _circularGauge2.Dispose();
            }

            base.OnDestroy();
        }

        #endregion

        
        #region PRIVATE METHODS

        private void InitThermometer1()
        {
            // The scale follows the device region: metric gives 0 to 1000 °C in steps of 100 (11
            // labels), otherwise 0 to 1800 °F in steps of 200 (10 labels).
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                List<int> labels = new List<int> { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
                _circularGauge1.Labels = labels;

                _circularGauge1.Units = "°C";
            }
            else
            {
                List<int> labels = new List<int> { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
                _circularGauge1.Labels = labels;

                _circularGauge1.Units = "°F";
            }

            _circularGauge1.MinorTickCount = 1;

            _circularGauge1.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S1;
            _circularGauge1.BackgroundColor = circularGaugeBackgroundColor;
            _circularGauge1.BackgroundType = backgroundType;
            _circularGauge1.Description = "Catalytic Converter Temperature (Bank 2 Sensor 1)\n";
            // Convert.ToBoolean on the enum yields true for any nonzero underlying value and false
            // for zero.
            _circularGauge1.DisplayDigitalValue = Convert.ToBoolean(circularGaugeDisplayDigitalValue);
            _circularGauge1.DrawSighter = drawSighter;
            // The handler is added each time this runs, once for every gauge created by
            // OnCreateView.
            _circularGauge1.FullScreenRequestReceived += FullScreenRequested;
            _circularGauge1.GaugeAnimationSpeed = gaugeAnimationSpeed;
            // Init runs last, after every property above has been set.
            _circularGauge1.Init();
        }

        private void InitThermometer2()
        {
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                List<int> labels = new List<int> { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
                _circularGauge2.Labels = labels;

                _circularGauge2.Units = "°C";
            }
            else
            {
                List<int> labels = new List<int> { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
                _circularGauge2.Labels = labels;

                _circularGauge2.Units = "°F";
            }

            _circularGauge2.MinorTickCount = 1;

            // Same setup as the first gauge, but with the sensor 2 gauge type and description.
            _circularGauge2.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB2S2;
            _circularGauge2.BackgroundColor = circularGaugeBackgroundColor;
            _circularGauge2.BackgroundType = backgroundType;
            _circularGauge2.Description = "Catalytic Converter Temperature (Bank 2 Sensor 2)\n";
            _circularGauge2.DisplayDigitalValue = Convert.ToBoolean(circularGaugeDisplayDigitalValue);
            _circularGauge2.DrawSighter = drawSighter;
            _circularGauge2.FullScreenRequestReceived += FullScreenRequested;
            _circularGauge2.GaugeAnimationSpeed = gaugeAnimationSpeed;
            _circularGauge2.Init();
        }

        private void FullScreenRequested(object sender, FullScreenRequestEventArgs e)
        {
            // Start Full Screen Digital Gauge Activity
            Intent intent = new Intent(Activity, typeof(FullScreenGaugeActivity));
            // Extra keys come from ResourceStrings by number, and the enums travel as ints, so the
            // receiving activity must read them with the same keys and cast them back.
            intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
            intent.PutExtra(ResourceStrings.Lookup(13781), (int)backgroundType);
            intent.PutExtra(ResourceStrings.Lookup(13631), (int)circularGaugeDisplayDigitalValue);
            StartActivity(intent);
        }

        /// <summary>
        /// Start Monitoring Catalyst Temperature Sensors
        /// </summary>
        internal void SubscribeToSensorUpdates()
        {
            if (gaugeNumber == GaugeNumber.One)
            {
                // Only the one-gauge layout has gauges to update, so no handler is attached for
                // other counts.
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += new SensorDataHandler(ECU_SensorDataReady);
            }
        }


        /// <summary>
        /// Stop Monitoring Catalyst Temperature Sensors
        /// </summary>
        internal void UnsubscribeFromSensorUpdates()
        {
            if (gaugeNumber == GaugeNumber.One)
            {
                // Removing a freshly built delegate works because delegate equality compares the
                // target and the method, not the delegate instance.
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= new SensorDataHandler(ECU_SensorDataReady);
            }
        }

        /// <summary>
        /// Receiving Data
        /// </summary>
        private void ECU_SensorDataReady(object sender, SensorEventArgs e)
        {
            // Casts the event args to SensorReading; args of any other type throw
            // InvalidCastException here.
            SensorReading response = (SensorReading)e;

            CircularGauge circularGauge;

            // Readings from x3C or x3E return here, so only x3D and x3F go on to reach a gauge
            // below.
            if (response.Sensor == Sensor.x3C || response.Sensor == Sensor.x3E)
            {
                return;
            }

            if (response.Sensor == Sensor.x3C)
            {
                circularGauge = _circularGauge1;
                circularGauge.Description += ResourceStrings.Lookup(8541);
            }
            else if (response.Sensor == Sensor.x3D)
            {
                circularGauge = _circularGauge1;
                // The EndsWith check appends the suffix only once, however many readings arrive
                // for this sensor.
                if (!circularGauge.Description.EndsWith(ResourceStrings.Lookup(8355)))
                    circularGauge.Description += ResourceStrings.Lookup(8355);
            }
            else if (response.Sensor == Sensor.x3E)
            {
                circularGauge = _circularGauge2;
                circularGauge.Description += ResourceStrings.Lookup(8329);
            }
            else if (response.Sensor == Sensor.x3F)
            {
                // x3F readings go to the second gauge, whose suffix is likewise appended only
                // once.
                circularGauge = _circularGauge2;
                if (!circularGauge.Description.EndsWith(ResourceStrings.Lookup(8431)))
                    circularGauge.Description += ResourceStrings.Lookup(8431);
            }
            else
            { 
                // Any other sensor id is ignored, leaving both gauges unchanged.
                return;
            }

            // With animation off, the value is written straight to GaugeValue; otherwise it goes
            // through UpdateValue, the path used when an animation speed is set.
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.Off)
            {
                circularGauge.GaugeValue = (float)e.LocalTemperature;
            }
            else
            {
                circularGauge.UpdateValue((float)e.LocalTemperature);
            }
        }
        #endregion
    }
}
