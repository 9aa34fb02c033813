/*
 * Shows live OBD-II readings as a row of circular gauges inside a parent GaugeFragment, reading
 * the gauge count, animation speed and digital-value mode from that parent when the view is built.
 * OnCreate turns the stored gauge-style preference into a direction and start angle. OnCreateView
 * inflates the layout for two, four or six gauges and configures each with the GaugeN methods,
 * using the theme held in the static BackgroundType that NewInstance sets. OnResume attaches
 * handlers to the interpreter's events for just those gauges and OnPause detaches them, so
 * readings reach the dials only while the fragment is resumed. A gauge's full-screen request
 * launches FullScreenGaugeActivity with the theme, gauge type and display mode.
 */
using System;
using System.Globalization;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using com.cynotec.OBDIIAndroid;
using Android.Content;
using Android.Preferences;
using SkiaSharp;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Must be hosted as a child of GaugeFragment. OnCreateView, OnResume and the handlers cast
    /// ParentFragment to that type, so any other parent would throw.
    /// </summary>
    class DashboardFragment : Fragment
    {
        /// <summary>
        /// Static, so every instance shares one value. NewInstance copies GaugeFragment.ThemeType
        /// here, and a fragment created any other way uses whatever value was last stored.
        /// </summary>
        static BackgroundType BackgroundType;
        /// <summary>
        /// Read from the parent in OnCreateView. It also decides which events SubscribeObdEvents
        /// and UnsubscribeObdEvents touch, so it must not change between those two calls.
        /// </summary>
        GaugeNumber gaugeNumber;
        GaugeAnimationSpeed gaugeAnimationSpeed;

        /// <summary>
        /// Only the gauges present in the inflated layout are looked up. With four gauges,
        /// rightGauge and rightSideGauge stay null. With the Disabled count, only leftGauge and
        /// leftMidGauge are set.
        /// </summary>
        CircularGauge leftGauge;
        CircularGauge leftMidGauge;
        CircularGauge middleGauge;
        CircularGauge rightMidGauge;
        CircularGauge rightGauge;
        CircularGauge rightSideGauge;

        /// <summary>
        /// Its integer value sets DisplayDigitalValue on every gauge and is also sent as an extra
        /// to the full-screen activity.
        /// </summary>
        CircularGaugeDisplayDigitalValue displayMode;
        SKColor gaugeBackgroundColor;
        /// <summary>
        /// Copied to every gauge's DrawSighter when that gauge is configured.
        /// </summary>
        bool showSighter;
        /// <summary>
        /// Both flags are set in OnCreate from the style preference, and only Gauge1 reads them.
        /// </summary>
        bool clockwise;
        bool wideStartAngle;
        /// <summary>
        /// Raw value of the gauge-style preference, compared against resource strings in OnCreate.
        /// </summary>
        string GAUGES;
        private readonly string TAG = typeof(DashboardFragment).FullName;

        public DashboardFragment()
        {
            
        }

        /// <summary>
        /// Builds a fragment with km stored under the "progress" argument key. As a side effect, it
        /// refreshes the shared static theme from GaugeFragment.ThemeType, which affects all
        /// instances.
        /// </summary>
        internal static DashboardFragment NewInstance(int km)
        {
            DashboardFragment fragment = new DashboardFragment();

            var args = new Bundle();
            args.PutInt("progress", km);
            fragment.Arguments = args;

            BackgroundType = GaugeFragment.ThemeType;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var prefs = PreferenceManager.GetDefaultSharedPreferences(Activity);
            // Falls back to the pref_gauge_0 string when the preference is unset, so an unset
            // preference takes the first branch.
            GAUGES = prefs.GetString(Resources.GetString(Resource.String.pref_gauge_miss_key), Resources.GetString(Resource.String.pref_gauge_0));

            // Three styles are recognised. pref_gauge_0 gives clockwise from 135 degrees,
            // pref_gauge_6 gives clockwise from 225, and pref_london gives counter-clockwise from
            // 45. Any other value leaves both flags false, so Gauge1 draws counter-clockwise from
            // 45.
            if (GAUGES == Resources.GetString(Resource.String.pref_gauge_0))
            {
                clockwise = true;
                wideStartAngle = false;
                return;
            }
            else if (GAUGES == Resources.GetString(Resource.String.pref_gauge_6))
            {
                clockwise = true;
                wideStartAngle = true;
            }
            else if (GAUGES == Resources.GetString(Resource.String.pref_london))
            {
                clockwise = false;
                wideStartAngle = true;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View thisInflater = null;
            base.OnCreateView(inflater, container, savedInstanceState);

            // The parent is read here rather than in OnCreate, so these settings are taken afresh
            // each time the view is rebuilt.
            gaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
            gaugeAnimationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
            displayMode = ((GaugeFragment)ParentFragment).DigitalValueMode;
            // The layout chosen here must match the FindViewById block below: each resource id
            // looked up there has to exist in the chosen layout.
            if (gaugeNumber == GaugeNumber.Six)
                thisInflater = inflater.Inflate(Resource.Layout.gauges_6, container, false);
            else if (gaugeNumber == GaugeNumber.Four)
                thisInflater = inflater.Inflate(Resource.Layout.gauges_4, container, false);
            else if (gaugeNumber == GaugeNumber.Disabled)
                thisInflater = inflater.Inflate(Resource.Layout.gauges_disabled, container, false);

            // Carbon fibre keeps the gauge face transparent, Dark uses a fixed colour, and Silver
            // parses a colour resource. Any other theme leaves whatever colour the field already
            // held.
            if (BackgroundType == BackgroundType.CarbonFibre)
            {
                gaugeBackgroundColor = SKColors.Transparent;
            }
            else if (BackgroundType == BackgroundType.Dark)
            {
                gaugeBackgroundColor = SKColor.Parse("#725319");
            }
            else if (BackgroundType == BackgroundType.Silver)
            {
                gaugeBackgroundColor = SKColor.Parse(Resources.GetString(Resource.Color.silver));
            }

            // Gauges are configured only after the colour is chosen, because each GaugeN copies
            // gaugeBackgroundColor before calling Init.
            if (gaugeNumber == GaugeNumber.Six)
            {
                leftGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.left_gauge);
                leftMidGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.left_mid_gauge);
                middleGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.middle_gauge);
                rightMidGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.right_mid_gauge);
                rightGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.right_gauge);
                rightSideGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.right_side_gauge);
                Gauge1();
                Gauge2();
                Gauge3();
                Gauge4();
                Gauge5();
                Gauge6();
            }
            else if (gaugeNumber == GaugeNumber.Four)
            {
                leftGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.left_gauge);
                leftMidGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.left_mid_gauge);
                middleGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.middle_gauge);
                rightMidGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.right_mid_gauge);
                Gauge1();
                Gauge2();
                Gauge3();
                Gauge4();
            }
            else if (gaugeNumber == GaugeNumber.Disabled)
            {
                leftGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.left_gauge);
                leftMidGauge = thisInflater.FindViewById<CircularGauge>(Resource.Id.left_mid_gauge);
                Gauge1();
                Gauge2();
            }

            return thisInflater;
        }

        public override void OnResume()
        {
            // Subscribing here and unsubscribing in OnPause keeps the handlers balanced. Each
            // resume adds one handler per event and each pause removes it, so repeated resumes
            // never stack duplicate updates.
            base.OnResume();
            SubscribeObdEvents();
            // ECU ids are saved through the parent only when the connection monitor reports a scan
            // tool connection.
            if (ScanToolConnectionMonitor.CheckConnection())
            {
                ((GaugeFragment)ParentFragment).SaveEcuIds();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            Log.Verbose(TAG, "OnPause");
            UnsubscribeObdEvents();
        }

        /// <summary>
        /// Disposes whichever gauges were found, skipping those left null by the smaller layouts.
        /// OnDestroy runs the same checks on the same fields.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Log.Verbose(TAG, "OnDestroyView");
            if (leftGauge != null)
                leftGauge.Dispose();
            if (leftMidGauge != null)
                leftMidGauge.Dispose();
            if (middleGauge != null)
                middleGauge.Dispose();
            if (rightMidGauge != null)
                rightMidGauge.Dispose();
            if (rightGauge != null)
                rightGauge.Dispose();
            if (rightSideGauge != null)
                rightSideGauge.Dispose();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Log.Verbose(TAG, "OnDestroy");
            if (leftGauge != null)
                leftGauge.Dispose();
            if (leftMidGauge != null)
                leftMidGauge.Dispose();
            if (middleGauge != null)
                middleGauge.Dispose();
            if (rightMidGauge != null)
                rightMidGauge.Dispose();
            if (rightGauge != null)
                rightGauge.Dispose();
            if (rightSideGauge != null)
                rightSideGauge.Dispose();
        }

        /// <summary>
        /// Tachometer on leftMidGauge, configured for every gauge count. Labels 0 to 8 with
        /// Multiplier 1000 cover 0 to 8000 rpm.
        /// </summary>
        void Gauge1()
        {
            leftMidGauge.CircularGaugeType = CircularGaugeType.Tachometer;
            leftMidGauge.GaugeDirection = clockwise ? GaugeDirection.Clockwise : GaugeDirection.CounterClockwise;
            leftMidGauge.BackgroundColor = gaugeBackgroundColor;
            leftMidGauge.BackgroundType = BackgroundType;
            leftMidGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;

            // Direction decides the start angle. Counter-clockwise always starts at 45. Clockwise
            // starts at 225 when wideStartAngle is set and at 135 otherwise. For example, the
            // pref_gauge_6 style gives Clockwise and 225.
            if (leftMidGauge.GaugeDirection == GaugeDirection.CounterClockwise)
            {
                leftMidGauge.StartAngle = 45f;
            }
            else if (leftMidGauge.GaugeDirection == GaugeDirection.Clockwise)
            {
                leftMidGauge.StartAngle = wideStartAngle ? 225f : 135f;
            }

            leftMidGauge.Labels = new System.Collections.Generic.List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            leftMidGauge.MinorTickCount = 4;
            leftMidGauge.Units = ResourceStrings.Lookup(14892);
            leftMidGauge.Description = "Revolutions";
            leftMidGauge.DescriptionExtra = "Revolutions Per Minute";
            // Convert.ToBoolean maps a zero mode to false and any other value to true; every gauge
            // uses the same conversion.
            leftMidGauge.DisplayDigitalValue = Convert.ToBoolean((int)displayMode);
            leftMidGauge.Multiplier = 1000;
            leftMidGauge.RedLine = true;
            leftMidGauge.DrawSighter = showSighter;
            // Every gauge shares this one full-screen handler; the tapped gauge's type comes back
            // in the event args.
            leftMidGauge.FullScreenRequestReceived += FullScreenRequestReceived;
            leftMidGauge.Init();
        }

        /// <summary>
        /// Speedometer on leftGauge, also configured for every gauge count. Metric regions other
        /// than GB get 0 to 260 km/h in steps of 20. GB, which RegionInfo reports as metric, and
        /// all non-metric regions get 0 to 160 mph in steps of 10.
        /// </summary>
        void Gauge2()
        {
            // The region is read on each call, so the scale follows the current region at the time
            // the view is built.
            RegionInfo regionInfo = RegionInfo.CurrentRegion;
            bool isMetric = regionInfo.IsMetric;

            if (isMetric && regionInfo.TwoLetterISORegionName != "GB")
            {
                leftGauge.Labels = new System.Collections.Generic.List<int>() { 0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260 };
                leftGauge.Units = "km/h";
            }
            else
            {
                leftGauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160 };
                leftGauge.Units = "mph";
            }
            leftGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            leftGauge.Description = "Speed";
            leftGauge.DisplayDigitalValue = Convert.ToBoolean((int)displayMode);
            leftGauge.CircularGaugeType = CircularGaugeType.Speedo;
            leftGauge.BackgroundColor = gaugeBackgroundColor;
            leftGauge.BackgroundType = BackgroundType;
            leftGauge.MinorTickCount = 1;
            leftGauge.DrawSighter = showSighter;
            leftGauge.FullScreenRequestReceived += FullScreenRequestReceived;
            leftGauge.Init();
        }

        /// <summary>
        /// Engine load on middleGauge, 0 to 100 percent in tens, built only for four or six gauges.
        /// It needs no regional branch because a percentage has no unit conversion.
        /// </summary>
        void Gauge3()
        {
            middleGauge.CircularGaugeType = CircularGaugeType.EngineLoad;
            middleGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            middleGauge.BackgroundColor = gaugeBackgroundColor;
            middleGauge.BackgroundType = BackgroundType;
            middleGauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
            middleGauge.MinorTickCount = 1;
            middleGauge.Units = "%";
            middleGauge.Description = "Engine Load";
            middleGauge.DisplayDigitalValue = Convert.ToBoolean((int)displayMode);
            middleGauge.DrawSighter = showSighter;
            middleGauge.FullScreenRequestReceived += FullScreenRequestReceived;
            middleGauge.Init();
        }

        /// <summary>
        /// Manifold pressure on rightMidGauge. Unlike Gauge2, this tests IsMetric alone, so GB gets
        /// the hPa/kPa scale (0 to 260 by 20) and non-metric regions get inHg (0 to 80 by 10). The
        /// handler shows LocalizedPressure unchanged, so its units must agree with the scale chosen
        /// here.
        /// </summary>
        void Gauge4()
        {
            RegionInfo regionInfo = RegionInfo.CurrentRegion;
            bool isMetric = regionInfo.IsMetric;

            if (isMetric)
            {
                rightMidGauge.Labels = new System.Collections.Generic.List<int>() { 0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260 };
                rightMidGauge.Units = "hPa/kPa";
            }
            else
            {
                rightMidGauge.Labels = new System.Collections.Generic.List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80 };
                rightMidGauge.Units = "inHg";
            }
            rightMidGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            rightMidGauge.MinorTickCount = 1;
            rightMidGauge.CircularGaugeType = CircularGaugeType.IntakeManifoldPressure;
            rightMidGauge.BackgroundColor = gaugeBackgroundColor;
            rightMidGauge.BackgroundType = BackgroundType;
            rightMidGauge.Description = "Pressure";
            rightMidGauge.DisplayDigitalValue = Convert.ToBoolean((int)displayMode);
            // Formats the digital value with at most two decimals, followed by a second line; 98.5
            // displays as 98.5 and 100 as 100.
            rightMidGauge.StringFormat = "{0:0.##}\np/hPa";
            rightMidGauge.DrawSighter = showSighter;
            rightMidGauge.FullScreenRequestReceived += FullScreenRequestReceived;
            rightMidGauge.Init();
        }

        /// <summary>
        /// Coolant temperature on rightGauge, built only for six gauges. Metric regions use -40 to
        /// 120 by 20 and others use -40 to 240 by 40. The handler passes PreferredTemperature as
        /// is, so its units must match the region test here.
        /// </summary>
        void Gauge5()
        {
            RegionInfo regionInfo = RegionInfo.CurrentRegion;
            bool isMetric = regionInfo.IsMetric;

            if (isMetric)
            {
                rightGauge.Labels = new System.Collections.Generic.List<int>() { -40, -20, 0, 20, 40, 60, 80, 100, 120 };
                rightGauge.Units = "C/K";
            }
            else
            {
                rightGauge.Labels = new System.Collections.Generic.List<int>() { -40, 0, 40, 80, 120, 160, 200, 240 };
                rightGauge.Units = "F";
            }
            rightGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            rightGauge.MinorTickCount = 1;
            rightGauge.CircularGaugeType = CircularGaugeType.EngineCoolantTemperature;
            rightGauge.BackgroundColor = gaugeBackgroundColor;
            rightGauge.BackgroundType = BackgroundType;
            rightGauge.Description = ResourceStrings.Lookup(10074);
            rightGauge.DisplayDigitalValue = Convert.ToBoolean((int)displayMode);
            rightGauge.DrawSighter = showSighter;
            rightGauge.FullScreenRequestReceived += FullScreenRequestReceived;
            rightGauge.Init();
        }

        /// <summary>
        /// Air intake temperature on rightSideGauge, with the same region test and scales as
        /// Gauge5; it is also built only for six gauges.
        /// </summary>
        void Gauge6()
        {
            RegionInfo regionInfo = RegionInfo.CurrentRegion;
            bool isMetric = regionInfo.IsMetric;

            if (isMetric)
            {
                rightSideGauge.Labels = new System.Collections.Generic.List<int>() { -40, -20, 0, 20, 40, 60, 80, 100, 120 };
                rightSideGauge.Units = "C/K";
            }
            else
            {
                rightSideGauge.Labels = new System.Collections.Generic.List<int>() { -40, 0, 40, 80, 120, 160, 200, 240 };
                rightSideGauge.Units = "F";
            }
            rightSideGauge.GaugeAnimationSpeed = gaugeAnimationSpeed;
            rightSideGauge.MinorTickCount = 1;
            rightSideGauge.CircularGaugeType = CircularGaugeType.AirIntakeTemperature;
            rightSideGauge.BackgroundColor = gaugeBackgroundColor;
            rightSideGauge.BackgroundType = BackgroundType;
            rightSideGauge.Description = "Intake Temperature";
            rightSideGauge.DisplayDigitalValue = Convert.ToBoolean((int)displayMode);
            rightSideGauge.DrawSighter = showSighter;
            rightSideGauge.FullScreenRequestReceived += FullScreenRequestReceived;
            rightSideGauge.Init();
        }

        /// <summary>
        /// Opens the full-screen view of the tapped gauge. The theme, gauge type and display mode
        /// are all sent as their integer values, under keys obtained from ResourceStrings.Lookup.
        /// </summary>
        void FullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
        {
            var gauge = new Intent(Activity, typeof(FullScreenGaugeActivity));
            gauge.PutExtra(ResourceStrings.Lookup(13781), (int)BackgroundType);
            gauge.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
            gauge.PutExtra(ResourceStrings.Lookup(13631), (int)displayMode);
            StartActivity(gauge);
        }

        /// <summary>
        /// The handlers attached for each gauge count match the gauges OnCreateView configured, so
        /// no handler writes to a null gauge field. Six wires all six, Four wires engine load,
        /// pressure, RPM and speed, and Disabled wires only RPM and speed.
        /// </summary>
        internal void SubscribeObdEvents()
        {
            GaugeNumber gauge = gaugeNumber;
            switch (gauge)
            {
                case GaugeNumber.Six:
                    App.Current.OBDService.OBDInterpreter.ErrorRaised2 += OnEngineLoadReceived;
                    App.Current.OBDService.OBDInterpreter.SessionEnded += OnMAPReceived;
                    App.Current.OBDService.OBDInterpreter.DataReceived2 += OnRPMReceived;
                    App.Current.OBDService.OBDInterpreter.StatusChanged2 += OnSpeedReceived;
                    App.Current.OBDService.OBDInterpreter.ProtocolChanged += OnCoolantTemperatureReceived;
                    App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += OnAirIntakeTempReceived;
                    break;

                case GaugeNumber.Four:
                    App.Current.OBDService.OBDInterpreter.ErrorRaised2 += OnEngineLoadReceived;
                    App.Current.OBDService.OBDInterpreter.SessionEnded += OnMAPReceived;
                    App.Current.OBDService.OBDInterpreter.DataReceived2 += OnRPMReceived;
                    App.Current.OBDService.OBDInterpreter.StatusChanged2 += OnSpeedReceived;
                    break;

                case GaugeNumber.Disabled:
                    App.Current.OBDService.OBDInterpreter.DataReceived2 += OnRPMReceived;
                    App.Current.OBDService.OBDInterpreter.StatusChanged2 += OnSpeedReceived;
                    break;
            }
        }

        /// <summary>
        /// Must remove exactly what SubscribeObdEvents added. It switches on the same gaugeNumber,
        /// so any case added to one method needs the same case here.
        /// </summary>
        internal void UnsubscribeObdEvents()
        {
            GaugeNumber gauge = gaugeNumber;
            switch (gauge)
            {
                case GaugeNumber.Six:
                    App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= OnEngineLoadReceived;
                    App.Current.OBDService.OBDInterpreter.SessionEnded -= OnMAPReceived;
                    App.Current.OBDService.OBDInterpreter.DataReceived2 -= OnRPMReceived;
                    App.Current.OBDService.OBDInterpreter.StatusChanged2 -= OnSpeedReceived;
                    App.Current.OBDService.OBDInterpreter.ProtocolChanged -= OnCoolantTemperatureReceived;
                    App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= OnAirIntakeTempReceived;
                    break;

                case GaugeNumber.Four:
                    App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= OnEngineLoadReceived;
                    App.Current.OBDService.OBDInterpreter.SessionEnded -= OnMAPReceived;
                    App.Current.OBDService.OBDInterpreter.DataReceived2 -= OnRPMReceived;
                    App.Current.OBDService.OBDInterpreter.StatusChanged2 -= OnSpeedReceived;
                    break;

                case GaugeNumber.Disabled:
                    App.Current.OBDService.OBDInterpreter.DataReceived2 -= OnRPMReceived;
                    App.Current.OBDService.OBDInterpreter.StatusChanged2 -= OnSpeedReceived;
                    break;
            }
        }

        /// <summary>
        /// Every handler follows one pattern. When animation is enabled, the reading goes through
        /// UpdateValue and the early return skips the direct write. With GaugeAnimationSpeed.None,
        /// the reading is written straight to GaugeValue.
        /// </summary>
        void OnAirIntakeTempReceived(object sender, AirIntakeEventArgs e)
        {
            if (gaugeAnimationSpeed != GaugeAnimationSpeed.None)
            {
                rightSideGauge.UpdateValue((float)e.PreferredTemperature);
                return;
            }
            rightSideGauge.GaugeValue = (float)e.PreferredTemperature;
        }

        void OnCoolantTemperatureReceived(object sender, AlarmKind e)
        {
            if (gaugeAnimationSpeed != GaugeAnimationSpeed.None)
            {
                rightGauge.UpdateValue((float)e.Temperature);
                return;
            }
            rightGauge.GaugeValue = (float)e.Temperature;
        }

        void OnMAPReceived(object sender, BoostPressureEventArgs e)
        {
            if (gaugeAnimationSpeed != GaugeAnimationSpeed.None)
            {
                rightMidGauge.UpdateValue((float)e.LocalizedPressure);
                return;
            }
            rightMidGauge.GaugeValue = (float)e.LocalizedPressure;
        }

        void OnEngineLoadReceived(object sender, EngineLoadEventArgs e)
        {
            if (gaugeAnimationSpeed != GaugeAnimationSpeed.None)
            {
                middleGauge.UpdateValue(e.PercentValue);
                return;
            }
            middleGauge.GaugeValue = e.PercentValue;
        }

        /// <summary>
        /// Converts rpm to thousands to match Labels 0 to 8 and Multiplier 1000; for example, 6200
        /// rpm becomes 6.2, just past the 6 label.
        /// </summary>
        void OnRPMReceived(object sender, RpmEventArgs e)
        {
            if (gaugeAnimationSpeed != GaugeAnimationSpeed.None)
            {
                leftMidGauge.UpdateValue(e.Rpm / 1000f);
                return;
            }
            leftMidGauge.GaugeValue = e.Rpm / 1000f;
        }

        /// <summary>
        /// PreferredSpeed is shown unchanged against the km/h or mph scale that Gauge2 chose from
        /// the region.
        /// </summary>
        void OnSpeedReceived(object sender, SpeedEventArgs e)
        {
            if (gaugeAnimationSpeed != GaugeAnimationSpeed.None)
            {
                leftGauge.UpdateValue((float)e.PreferredSpeed);
                return;
            }
            leftGauge.GaugeValue = (float)e.PreferredSpeed;
        }
    }
}
