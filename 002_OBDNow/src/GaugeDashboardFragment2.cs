/*
 * Builds a dashboard of two, four or six circular gauges and feeds them live readings from the
 * app's OBD interpreter. OnCreateView reads the gauge count, animation speed and digital-value
 * mode from the parent GaugeFragment. It then inflates the matching layout, picks a background
 * colour from the shared static background type, and configures each gauge through its own init
 * method. OnResume and OnPause attach and detach one handler per gauge on interpreter events, and
 * each handler pushes the event's value into its gauge. Tapping any gauge for full screen starts
 * FullScreenGaugeActivity with that gauge's type.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using com.cynotec.OBDIIAndroid;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Holds three mutually exclusive sets of gauge fields, one set per layout; only the set
    /// matching gaugeNumber is assigned, and the others stay null for the fragment's lifetime.
    /// </summary>
    class GaugeDashboardFragment2 : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Static, so every instance shares it; it is set from GaugeFragment.ThemeType each time
        /// CreateInstance runs, and a later CreateInstance changes it for fragments that already
        /// exist.
        /// </summary>
        static BackgroundType selectedBackgroundType;
        /// <summary>
        /// The four-gauge layout uses these four fields, wired to throttle position, control module
        /// voltage, mass air flow and ignition timing by the init methods below.
        /// </summary>
        CircularGauge UpLeftGauge;
        CircularGauge UpRightGauge;
        CircularGauge DownLeftGauge;
        CircularGauge DownRightGauge;
        /// <summary>
        /// The two-gauge layout uses v1 and v2, and the six-gauge layout uses v3 to v8; their gauge
        /// types are set in initV1 to initV8.
        /// </summary>
        CircularGauge v1;
        CircularGauge v2;
        CircularGauge v3;
        CircularGauge v4;
        CircularGauge v5;
        CircularGauge v6;
        CircularGauge v7;
        CircularGauge v8;
        /// <summary>
        /// Computed once in OnCreateView from selectedBackgroundType and copied into every gauge's
        /// BackgroundColor.
        /// </summary>
        SkiaSharp.SKColor bgColor;
        bool drawSighter;
        /// <summary>
        /// These three are copied from the parent GaugeFragment in OnCreateView, so the parent must
        /// be a GaugeFragment and must have its settings ready before this view is created.
        /// </summary>
        GaugeNumber gaugeNumber;
        GaugeAnimationSpeed gaugeAnimationSpeed;
        CircularGaugeDisplayDigitalValue displayDigitalValue;
        readonly string TAG = "FourGaugesFragment";

        public GaugeDashboardFragment2()
        {
        }

        /// <summary>
        /// Factory used instead of the constructor, so that the gauge number travels in the
        /// Arguments bundle under "gaugeNum" and is kept if the fragment is recreated.
        /// </summary>
        internal static GaugeDashboardFragment2 CreateInstance(int gNum)
        {
            GaugeDashboardFragment2 fragment = new GaugeDashboardFragment2();
            Bundle args = new Bundle();
            args.PutInt("gaugeNum", gNum);
            fragment.Arguments = args;
            // Captures the current theme into the shared static field, so the theme is fixed at
            // the moment the fragment is created rather than read again when the view is built.
            selectedBackgroundType = GaugeFragment.ThemeType;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        /// <summary>
        /// The layout, background colour and gauge set all follow from gaugeNumber. Any GaugeNumber
        /// value other than Six, Four or Two leaves view null, skips all gauge setup and returns
        /// null.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            Log.Verbose(TAG, "just in OnCreateView, about to inflate appropriate gauge numbers...");

            // The cast throws if the fragment is hosted anywhere other than inside a
            // GaugeFragment.
            gaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
            gaugeAnimationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
            displayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;
            View view;

            // The same three-way test on gaugeNumber is repeated below and in SubscribeToSensors
            // and UnsubscribeFromSensors, so a new gauge count needs a branch in each of those
            // four places.
            if (gaugeNumber == GaugeNumber.Six)
                view = inflater.Inflate(Resource.Layout.six_gauges_widget_layout, container, false);
            else if (gaugeNumber == GaugeNumber.Four)
                view = inflater.Inflate(Resource.Layout.four_gauges_widget_layout, container, false);
            else if (gaugeNumber == GaugeNumber.Two)
                view = inflater.Inflate(Resource.Layout.two_gauges_widget_layout, container, false);
            else
                view = null;

            // For a background type other than these three, bgColor is not assigned here and keeps
            // its previous value, which is the default SKColor on first creation.
            if (selectedBackgroundType == BackgroundType.CarbonFibre)
                bgColor = SkiaSharp.SKColors.Transparent;
            else if (selectedBackgroundType == BackgroundType.Dark)
                bgColor = SkiaSharp.SKColor.Parse(ResourceStrings.Lookup(13819));
            else if (selectedBackgroundType == BackgroundType.None)
                bgColor = SkiaSharp.SKColor.Parse(Resources.GetString(Resource.Color.backgroundcolor_primary));

            // The six-gauge layout reuses the four corner ids for v3 to v6 and adds ids v5 and v6
            // for v7 and v8. Each field must be found before its init method runs, because every
            // init method dereferences its field.
            if (gaugeNumber == GaugeNumber.Six)
            {
                v3 = view.FindViewById<CircularGauge>(Resource.Id.upleftgauge);
                v4 = view.FindViewById<CircularGauge>(Resource.Id.uprightgauge);
                v5 = view.FindViewById<CircularGauge>(Resource.Id.downrightgauge);
                v6 = view.FindViewById<CircularGauge>(Resource.Id.downleftgauge);
                v7 = view.FindViewById<CircularGauge>(Resource.Id.v5);
                v8 = view.FindViewById<CircularGauge>(Resource.Id.v6);
                initV3();
                initV4();
                initV5();
                initV6();
                initV7();
                initV8();
            }
            else if (gaugeNumber == GaugeNumber.Four)
            {
                UpLeftGauge = view.FindViewById<CircularGauge>(Resource.Id.upleftgauge);
                UpRightGauge = view.FindViewById<CircularGauge>(Resource.Id.uprightgauge);
                DownRightGauge = view.FindViewById<CircularGauge>(Resource.Id.downrightgauge);
                DownLeftGauge = view.FindViewById<CircularGauge>(Resource.Id.downleftgauge);
                initUpLeftGauge();
                initUpRightGauge();
                initDownRightGauge();
                initDownLeftGauge();
            }
            else if (gaugeNumber == GaugeNumber.Two)
            {
                v1 = view.FindViewById<CircularGauge>(Resource.Id.upleftgauge);
                v2 = view.FindViewById<CircularGauge>(Resource.Id.uprightgauge);
                initV1();
                initV2();
            }

            return view;
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnPause means readings reach the gauges only while
        /// the fragment is visible. This relies on OnCreateView having already set gaugeNumber and
        /// the gauge fields.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            Log.Verbose(TAG, "just in OnResume");

            SubscribeToSensors();
        }

        /// <summary>
        /// Detaching uses the same gaugeNumber branch as SubscribeToSensors, so exactly the
        /// handlers added in OnResume are removed. This stops the interpreter from calling into
        /// gauges of a paused fragment.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            Log.Verbose(TAG, "just in OnPause");

            UnsubscribeFromSensors();
        }

        /// <summary>
        /// Disposes whichever gauge fields were found for the current layout; the fields of the
        /// unused layouts are null and are skipped.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Log.Verbose(TAG, "just in OnDestroyView");

            if (UpLeftGauge != null) UpLeftGauge.Dispose();

            if (UpRightGauge != null) UpRightGauge.Dispose();

            if (DownRightGauge != null) DownRightGauge.Dispose();

            if (DownLeftGauge != null) DownLeftGauge.Dispose();

            if (v1 != null)
                v1.Dispose();

            if (v2 != null)
                v2.Dispose();

            if (v3 != null)
                v3.Dispose();

            if (v4 != null)
                v4.Dispose();

            if (v5 != null)
                v5.Dispose();

            if (v6 != null)
                v6.Dispose();

            if (v7 != null)
                v7.Dispose();

            if (v8 != null)
                v8.Dispose();
        }

        /// <summary>
        /// Applies the same null-checked disposal to all twelve gauge fields when the fragment
        /// itself is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            Log.Verbose(TAG, "just in OnDestroy");

            if (UpLeftGauge != null) UpLeftGauge.Dispose();

            if (UpRightGauge != null) UpRightGauge.Dispose();

            if (DownRightGauge != null) DownRightGauge.Dispose();

            if (DownLeftGauge != null) DownLeftGauge.Dispose();

            if (v1 != null)
                v1.Dispose();

            if (v2 != null)
                v2.Dispose();

            if (v3 != null)
                v3.Dispose();

            if (v4 != null)
                v4.Dispose();

            if (v5 != null)
                v5.Dispose();

            if (v6 != null)
                v6.Dispose();

            if (v7 != null)
                v7.Dispose();

            if (v8 != null)
                v8.Dispose();
        }

        /// <summary>
        /// Every init method follows the same pattern: it sets type, colours, scale labels, tick
        /// count and text, hooks the full-screen event, and calls Init last so that Init sees all
        /// the settings.
        /// </summary>
        void initUpLeftGauge()
        {
            UpLeftGauge.CircularGaugeType = CircularGaugeType.AbsoluteThrottlePosition;
            UpLeftGauge.BackgroundColor = bgColor;
            UpLeftGauge.BackgroundType = selectedBackgroundType;
            UpLeftGauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
            UpLeftGauge.MinorTickCount = 1;
            UpLeftGauge.Units = ResourceStrings.Lookup(14927);
            UpLeftGauge.Description = ResourceStrings.Lookup(9953);
            // Convert.ToBoolean on an enum value yields false when its underlying value is zero
            // and true for any other value. So the gauge's on/off flag comes from whether the mode
            // is the zero member.
            UpLeftGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            UpLeftGauge.DrawSighter = drawSighter;
            // All gauges share one handler, which finds the requested gauge through the event's
            // CircularGaugeType rather than through the sender.
            UpLeftGauge.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            UpLeftGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            UpLeftGauge.Init();
        }

        /// <summary>
        /// The labels run from 0 to 60 in steps of 10. With MinorTickCount set to 0, only these
        /// seven labelled ticks are set up.
        /// </summary>
        void initUpRightGauge()
        {
            UpRightGauge.CircularGaugeType = CircularGaugeType.ControlModuleVoltage;
            UpRightGauge.BackgroundColor = bgColor;
            UpRightGauge.BackgroundType = selectedBackgroundType;
            UpRightGauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60 };
            UpRightGauge.MinorTickCount = 0;
            UpRightGauge.Units = ResourceStrings.Lookup(9765);
            UpRightGauge.Description = ResourceStrings.Lookup(9921);
            UpRightGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            UpRightGauge.StringFormat = ResourceStrings.Lookup(14931);
            UpRightGauge.DrawSighter = drawSighter;
            UpRightGauge.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            UpRightGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            UpRightGauge.Init();
        }

        /// <summary>
        /// The region's measurement system picks both the scale and the unit text. For example, a
        /// metric region gets the labels 0 to 300 in steps of 50 with one minor tick, and any other
        /// region gets 0 to 40 in steps of 5 with none.
        /// </summary>
        void initDownRightGauge()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                DownRightGauge.Labels = new List<int>() { 0, 50, 100, 150, 200, 250, 300 };
                DownRightGauge.Units = ResourceStrings.Lookup(9644);
                DownRightGauge.MinorTickCount = 1;
                DownRightGauge.StringFormat = ResourceStrings.Lookup(14931);
            }
            else
            {
                DownRightGauge.Labels = new List<int>() { 0, 5, 10, 15, 20, 25, 30, 35, 40 };
                DownRightGauge.Units = ResourceStrings.Lookup(9640);
                DownRightGauge.MinorTickCount = 0;
                DownRightGauge.StringFormat = ResourceStrings.Lookup(14951);
            }

            DownRightGauge.CircularGaugeType = CircularGaugeType.MassAirFlow;
            DownRightGauge.BackgroundColor = bgColor;
            DownRightGauge.BackgroundType = selectedBackgroundType;
            DownRightGauge.Description = ResourceStrings.Lookup(9633);
            DownRightGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            DownRightGauge.DrawSighter = drawSighter;
            DownRightGauge.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            DownRightGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            DownRightGauge.Init();
        }

        /// <summary>
        /// The labels are symmetric around zero, from -60 to 60, so negative readings from
        /// HandleIgnitionTimingGaugeMessage fall on the scale.
        /// </summary>
        void initDownLeftGauge()
        {
            DownLeftGauge.CircularGaugeType = CircularGaugeType.IgnitionTiming;
            DownLeftGauge.BackgroundColor = bgColor;
            DownLeftGauge.BackgroundType = selectedBackgroundType;
            DownLeftGauge.Labels = new List<int>() { -60, -40, -20, 0, 20, 40, 60 };
            DownLeftGauge.MinorTickCount = 3;
            DownLeftGauge.Units = ResourceStrings.Lookup(9791);
            DownLeftGauge.Description = ResourceStrings.Lookup(9788);
            DownLeftGauge.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            DownLeftGauge.DrawSighter = drawSighter;
            DownLeftGauge.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            DownLeftGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            DownLeftGauge.Init();
        }

        /// <summary>
        /// The region check chooses between two scales. Metric gives nine labels from -40 to 120 in
        /// steps of 20, and non-metric gives eight labels from -40 to 240 in steps of 40; the unit
        /// text changes with them.
        /// </summary>
        void initV1()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                v1.Labels = new List<int>() { -40, -20, 0, 20, 40, 60, 80, 100, 120 };
                v1.Units = ResourceStrings.Lookup(10050);
            }
            else
            {
                v1.Labels = new List<int>() { -40, 0, 40, 80, 120, 160, 200, 240 };
                v1.Units = ResourceStrings.Lookup(10078);
            }

            // These settings do not depend on the region, so they are applied after the region
            // branch.
            v1.MinorTickCount = 1;
            v1.CircularGaugeType = CircularGaugeType.EngineCoolantTemperature;
            v1.BackgroundColor = bgColor;
            v1.BackgroundType = selectedBackgroundType;
            v1.Description = ResourceStrings.Lookup(10074);
            v1.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            v1.DrawSighter = drawSighter;
            v1.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v1.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v1.Init();
        }

        /// <summary>
        /// Uses the same region-dependent scale and unit lookups as initV1, but with the intake air
        /// temperature gauge type and its own description.
        /// </summary>
        void initV2()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                v2.Labels = new List<int>() { -40, -20, 0, 20, 40, 60, 80, 100, 120 };
                v2.Units = ResourceStrings.Lookup(10050);
            }
            else
            {
                v2.Labels = new List<int>() { -40, 0, 40, 80, 120, 160, 200, 240 };
                v2.Units = ResourceStrings.Lookup(10078);
            }

            v2.MinorTickCount = 1;
            v2.CircularGaugeType = CircularGaugeType.AirIntakeTemperature;
            v2.BackgroundColor = bgColor;
            v2.BackgroundType = selectedBackgroundType;
            v2.Description = ResourceStrings.Lookup(9914);
            v2.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            v2.DrawSighter = drawSighter;
            v2.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v2.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v2.Init();
        }

        /// <summary>
        /// The region check picks the labels, the units and a string format. Metric gives 0 to 700
        /// in steps of 100, and non-metric gives 0 to 100 in steps of 10.
        /// </summary>
        void initV3()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                v3.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700 };
                v3.Units = ResourceStrings.Lookup(9614);
                v3.StringFormat = ResourceStrings.Lookup(13965);
            }
            else
            {
                v3.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
                v3.Units = ResourceStrings.Lookup(9699);
                v3.StringFormat = ResourceStrings.Lookup(14951);
            }

            v3.CircularGaugeType = CircularGaugeType.FuelPressure;
            v3.BackgroundColor = bgColor;
            v3.BackgroundType = selectedBackgroundType;
            v3.MinorTickCount = 1;
            v3.Description = ResourceStrings.Lookup(9735);
            v3.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            v3.DrawSighter = drawSighter;
            v3.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v3.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v3.Init();
        }

        /// <summary>
        /// Metric uses a much larger scale, 0 to 5000 in steps of 1000, against 0 to 800 in steps
        /// of 100. Both branches set the same string format lookup.
        /// </summary>
        void initV4()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                v4.Labels = new List<int>() { 0, 1000, 2000, 3000, 4000, 5000 };
                v4.Units = ResourceStrings.Lookup(9614);
                v4.StringFormat = ResourceStrings.Lookup(14951);
            }
            else
            {
                v4.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800 };
                v4.Units = ResourceStrings.Lookup(9699);
                v4.StringFormat = ResourceStrings.Lookup(14951);
            }

            v4.CircularGaugeType = CircularGaugeType.FuelPressureRelative;
            v4.BackgroundColor = bgColor;
            v4.BackgroundType = selectedBackgroundType;
            v4.MinorTickCount = 1;
            v4.Description = ResourceStrings.Lookup(9748);
            v4.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            v4.DrawSighter = drawSighter;
            v4.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v4.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v4.Init();
        }

        /// <summary>
        /// The region-dependent scales are the same as initV3's. The readings, however, arrive
        /// divided by 1000 in OnRailPressureReading, so the scale is read in thousands.
        /// </summary>
        void initV5()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                v5.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700 };
                v5.Units = ResourceStrings.Lookup(9614);
                v5.StringFormat = ResourceStrings.Lookup(13965);
            }
            else
            {
                v5.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
                v5.Units = ResourceStrings.Lookup(9699);
                v5.StringFormat = ResourceStrings.Lookup(14951);
            }

            v5.DescriptionExtra = ResourceStrings.Lookup(14888);
            v5.CircularGaugeType = CircularGaugeType.FuelRailPressure;
            v5.BackgroundColor = bgColor;
            v5.BackgroundType = selectedBackgroundType;
            v5.MinorTickCount = 1;
            v5.Description = ResourceStrings.Lookup(9848);
            v5.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            // The Multiplier of 1000 matches the division by 1000 in OnRailPressureReading. For
            // example, a reading of 250000 is shown on the scale at 250.
            v5.Multiplier = 1000f;
            v5.DrawSighter = drawSighter;
            v5.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v5.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v5.Init();
        }

        /// <summary>
        /// Fuel level uses a fixed 0 to 100 scale with the same unit lookup as the throttle gauge,
        /// so there is no region branch.
        /// </summary>
        void initV6()
        {
            v6.CircularGaugeType = CircularGaugeType.FuelLevel;
            v6.BackgroundColor = bgColor;
            v6.BackgroundType = selectedBackgroundType;
            v6.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
            v6.MinorTickCount = 1;
            v6.Units = ResourceStrings.Lookup(14927);
            v6.Description = ResourceStrings.Lookup(9813);
            v6.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            v6.DrawSighter = drawSighter;
            v6.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v6.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v6.Init();
        }

        /// <summary>
        /// v7 and v8 both take their values from one event; HandleCatalystTempGaugeMessage routes
        /// each reading to one of them by its sensor.
        /// </summary>
        void initV7()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                v7.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
                v7.Units = ResourceStrings.Lookup(10050);
            }
            else
            {
                v7.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
                v7.Units = ResourceStrings.Lookup(10078);
            }

            v7.MinorTickCount = 1;
            v7.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S1;
            v7.BackgroundColor = bgColor;
            v7.BackgroundType = selectedBackgroundType;
            v7.Description = ResourceStrings.Lookup(8274);
            v7.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            v7.DrawSighter = drawSighter;
            v7.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v7.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v7.Init();
        }

        /// <summary>
        /// This method mirrors initV7, with the other catalyst sensor type and its own description.
        /// </summary>
        void initV8()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if (isMetric)
            {
                v8.Labels = new List<int>() { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
                v8.Units = ResourceStrings.Lookup(10050);
            }
            else
            {
                v8.Labels = new List<int>() { 0, 200, 400, 600, 800, 1000, 1200, 1400, 1600, 1800 };
                v8.Units = ResourceStrings.Lookup(10078);
            }

            v8.MinorTickCount = 1;
            v8.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S2;
            v8.BackgroundColor = bgColor;
            v8.BackgroundType = selectedBackgroundType;
            v8.Description = ResourceStrings.Lookup(8588);
            v8.DisplayDigitalValue = Convert.ToBoolean(displayDigitalValue);
            v8.DrawSighter = drawSighter;
            v8.FullScreenRequestReceived += HandleFullScreenRequestReceived;
            v8.GaugeAnimationSpeed = gaugeAnimationSpeed;
            v8.Init();
        }

        /// <summary>
        /// Passes the enums as int extras, so the receiving activity has to cast them back to the
        /// same enum types.
        /// </summary>
        void HandleFullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
        {
            var intent = new Intent(Activity, typeof(FullScreenGaugeActivity));
            intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
            intent.PutExtra(ResourceStrings.Lookup(13781), (int)selectedBackgroundType);
            intent.PutExtra(ResourceStrings.Lookup(13631), (int)displayDigitalValue);
            StartActivity(intent);
        }

        /// <summary>
        /// Each handler writes to a gauge field without a null check, so a handler is attached only
        /// in the branch whose layout assigned that gauge. The interpreter events are matched to
        /// handlers by the argument types the handlers accept.
        /// </summary>
        internal void SubscribeToSensors()
        {
            if (gaugeNumber == GaugeNumber.Six)
            {
                // In the six-gauge layout, one event drives both v7 and v8, so five subscriptions
                // serve six gauges. Nothing is subscribed for v6's sibling beyond these five.
                App.Current.OBDService.OBDInterpreter.SessionStarted += HandleFuelPressureGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ResponseReceived3 += HandleFuelPressureRelativeGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ProgressChanged3 += OnRailPressureReading;
                App.Current.OBDService.OBDInterpreter.DataReceived4 += HandleFuelLevelGaugeMessage;
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += HandleCatalystTempGaugeMessage;
            }
            else if (gaugeNumber == GaugeNumber.Four)
            {
                // In the four-gauge layout, each event feeds exactly one of the corner gauges.
                App.Current.OBDService.OBDInterpreter.Connected += HandleMafGaugeMessage;
                App.Current.OBDService.OBDInterpreter.Disconnected += HandleThrottleAbsoluteGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ErrorOccurred += HandleIgnitionTimingGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ResponseReceived4 += HandleControlModuleVoltageGaugeMessage;
            }
            else if (gaugeNumber == GaugeNumber.Two)
            {
                // In the two-gauge layout, one event feeds the coolant gauge v1 and the other
                // feeds the intake gauge v2.
                App.Current.OBDService.OBDInterpreter.ProtocolChanged += HandleCoolantTempGaugeMessage;
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += HandleIntakeAirTempGaugeMessage;
            }
        }

        /// <summary>
        /// The removals must match the additions in SubscribeToSensors one for one. A handler left
        /// attached would keep this fragment reachable from the interpreter and keep updating its
        /// gauges.
        /// </summary>
        internal void UnsubscribeFromSensors()
        {
            if (gaugeNumber == GaugeNumber.Six)
            {
                App.Current.OBDService.OBDInterpreter.SessionStarted -= HandleFuelPressureGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ResponseReceived3 -= HandleFuelPressureRelativeGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ProgressChanged3 -= OnRailPressureReading;
                App.Current.OBDService.OBDInterpreter.DataReceived4 -= HandleFuelLevelGaugeMessage;
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= HandleCatalystTempGaugeMessage;
            }
            else if (gaugeNumber == GaugeNumber.Four)
            {
                App.Current.OBDService.OBDInterpreter.Connected -= HandleMafGaugeMessage;
                App.Current.OBDService.OBDInterpreter.Disconnected -= HandleThrottleAbsoluteGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ErrorOccurred -= HandleIgnitionTimingGaugeMessage;
                App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= HandleControlModuleVoltageGaugeMessage;
            }
            else if (gaugeNumber == GaugeNumber.Two)
            {
                App.Current.OBDService.OBDInterpreter.ProtocolChanged -= HandleCoolantTempGaugeMessage;
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= HandleIntakeAirTempGaugeMessage;
            }
        }

        /// <summary>
        /// Every value handler follows the same rule: with no animation, the value is assigned
        /// directly to GaugeValue; otherwise it goes through UpdateValue, and the gauge already
        /// holds the animation speed set before Init.
        /// </summary>
        void HandleThrottleAbsoluteGaugeMessage(object sender, FifthReadingArgs e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
            {
                UpLeftGauge.GaugeValue = (float)e.Percent;
            }
            else
            {
                UpLeftGauge.UpdateValue((float)e.Percent);
            }
        }

        /// <summary>
        /// The voltage is cast to float before it is passed to the gauge, whose labels cover 0 to
        /// 60.
        /// </summary>
        void HandleControlModuleVoltageGaugeMessage(object sender, ControlModuleVoltageData e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                UpRightGauge.GaugeValue = (float)e.VoltageValue;
            else
                UpRightGauge.UpdateValue((float)e.VoltageValue);
        }

        /// <summary>
        /// The same PreferredPressure value is shown on either the metric or the non-metric scale
        /// chosen in initDownRightGauge.
        /// </summary>
        void HandleMafGaugeMessage(object sender, AirFlowEventArgs e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                DownRightGauge.GaugeValue = (float)e.PreferredPressure;
            else
                DownRightGauge.UpdateValue((float)e.PreferredPressure);
        }

        /// <summary>
        /// AdvanceDegrees may be negative, and the gauge's labels run from -60 to 60 to cover that.
        /// </summary>
        void HandleIgnitionTimingGaugeMessage(object sender, IgnitionTimingArgs e)
        {

            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                DownLeftGauge.GaugeValue = (float)e.AdvanceDegrees;
            else
                DownLeftGauge.UpdateValue((float)e.AdvanceDegrees);

        }

        /// <summary>
        /// LocalizedPressure is drawn against the region-dependent scale set up in initV3.
        /// </summary>
        void HandleFuelPressureGaugeMessage(object sender, DiagnosticArgs e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                v3.GaugeValue = (float)e.LocalizedPressure;
            else
                v3.UpdateValue((float)e.LocalizedPressure);
        }

        /// <summary>
        /// PressureValue feeds v4, whose metric scale reaches 5000.
        /// </summary>
        void HandleFuelPressureRelativeGaugeMessage(object sender, ErrorArgs2 e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                v4.GaugeValue = (float)e.PressureValue;
            else
                v4.UpdateValue((float)e.PressureValue);
        }

        /// <summary>
        /// This handler is public, unlike the others; it is still attached and detached only
        /// through the subscription methods.
        /// </summary>
        public void OnRailPressureReading(object sender, FuelRailPressureData e)
        {
            // The reading is scaled down by 1000 before it is drawn. For example, 4000 becomes 4,
            // matching the Multiplier of 1000 set in initV5.
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                v5.GaugeValue = (float)e.PressureForRegion / 1000;
            else
                v5.UpdateValue((float)e.PressureForRegion / 1000);
        }

        /// <summary>
        /// The percentage is drawn directly on the 0 to 100 scale set in initV6.
        /// </summary>
        void HandleFuelLevelGaugeMessage(object sender, FuelLevelData e)
        {

            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                v6.GaugeValue = (float)e.Percent;
            else
                v6.UpdateValue((float)e.Percent);

        }

        /// <summary>
        /// The event's Sensor value picks the target gauge, and readings from any other sensor are
        /// ignored.
        /// </summary>
        void HandleCatalystTempGaugeMessage(object sender, SensorEventArgs e)
        {
            if (e.Sensor == Sensor.x3C)
            {
                // The description is rewritten on every matching reading, which replaces the
                // description set in initV7.
                v7.Description = ResourceStrings.Lookup(9146);

                if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                    v7.GaugeValue = (float)e.LocalTemperature;
                else
                    v7.UpdateValue((float)e.LocalTemperature);
            }
            else if (e.Sensor == Sensor.x3E)
            {
                // The same applies to v8, whose description is replaced by a different lookup than
                // the one initV8 set.
                v8.Description = ResourceStrings.Lookup(9115);

                if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                    v8.GaugeValue = (float)e.LocalTemperature;
                else
                    v8.UpdateValue((float)e.LocalTemperature);
            }
        }

        /// <summary>
        /// The argument's Temperature is drawn on v1, whose scale depends on the region.
        /// </summary>
        void HandleCoolantTempGaugeMessage(object sender, AlarmKind e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                v1.GaugeValue = (float)e.Temperature;
            else
                v1.UpdateValue((float)e.Temperature);

        }

        /// <summary>
        /// PreferredTemperature feeds v2 on the same region-dependent scale that initV1 uses.
        /// </summary>
        void HandleIntakeAirTempGaugeMessage(object sender, AirIntakeEventArgs e)
        {
            if (gaugeAnimationSpeed == GaugeAnimationSpeed.None)
                v2.GaugeValue = (float)e.PreferredTemperature;
            else
                v2.UpdateValue((float)e.PreferredTemperature);

        }
    }
}
