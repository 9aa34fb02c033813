/*
 * A fragment that shows one, four or six circular gauges and feeds them live readings from the OBD
 * interpreter on App.Current.OBDService. Create puts the page number in the argument bundle and
 * copies the parent's theme into a static field. OnCreateView then reads the gauge count,
 * animation speed and digital mode from the parent GaugeFragment, inflates the matching layout,
 * works out one background color, binds the gauge fields to view ids and configures each gauge.
 * OnResume hooks the interpreter events for the active layout and OnPause unhooks the same set, so
 * readings reach the gauges only while the fragment is resumed. A gauge's full-screen request
 * opens FullScreenGaugeActivity with the gauge type, background and digital mode as extras.
 */
using Android.Content;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Holds one field per possible gauge slot. Only the fields for the layout chosen in
    /// OnCreateView are bound; the others may never be assigned, which is why both destroy methods
    /// check each field for null.
    /// </summary>
    class GaugeDashboardFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Static, so every instance shares one value. Create overwrites it from
        /// GaugeFragment.ThemeType, so the most recent Create call sets the theme for all
        /// instances, including ones created earlier that later rebuild their view.
        /// </summary>
        static BackgroundType _backgroundType;
        /// <summary>
        /// A field's name does not tell what it shows; the Init and handler methods decide that. In
        /// the six-gauge layout, for example, this field is bound to the engineRPMCircularGauge
        /// view id, configured as AmbientAirTemperature, and fed by Averager_AmbientAirTempUpdated.
        /// </summary>
        CircularGauge _CollantTemperatureCircularGauge;
        CircularGauge _engineRPMCircularGauge;
        CircularGauge _intakeAirTemperatureCircularGauge;
        CircularGauge _mainVehicleSpeedCircularGauge;
        CircularGauge _manifoldPressureCircularGauge;
        CircularGauge _massAirFlowEngineRPMCircularGauge;
        CircularGauge _performanceCoveOneCircularGauge;
        CircularGauge _performanceCoveOneSixCircularGauge;
        CircularGauge _performanceCoveThreeCircularGauge;
        CircularGauge _performanceCoveTwoCircularGauge;
        /// <summary>
        /// Worked out once per OnCreateView from _backgroundType and copied into every gauge's
        /// BackgroundColor.
        /// </summary>
        SkiaSharp.SKColor _skColor;
        /// <summary>
        /// Copied into every gauge's DrawSighter during initialization.
        /// </summary>
        bool _symbolShown;
        readonly string TAG = "OBDNow:GaugeDashboardFragment";
        /// <summary>
        /// Layout selector taken from the parent's GaugeCount in OnCreateView. SubscribeToObdEvents
        /// and UnsubscribeFromObdEvents both branch on it, so it must not change between OnResume
        /// and OnPause; otherwise the -= calls would not remove the handlers the += calls added.
        /// </summary>
        GaugeNumber _tag;
        /// <summary>
        /// Given to each gauge at init, and read by every reading handler. Immediately makes a
        /// handler set GaugeValue directly; any other speed routes the value through UpdateValue.
        /// </summary>
        private GaugeAnimationSpeed _velocity;
        /// <summary>
        /// Turned into a bool for each gauge through Convert.ToBoolean, which for an enum tests the
        /// underlying value, so any member whose value is nonzero turns the readout on. The
        /// full-screen intent carries it as an int.
        /// </summary>
        private CircularGaugeDisplayDigitalValue _showDigitalValueOnGauge;

        /// <summary>
        /// Creates a view 
        /// </summary>
        /// <param name="gaugeNumber"></param>
        /// <returns></returns>
        internal static GaugeDashboardFragment Create(int gaugeNumber)
        {
            // Factory used in place of a constructor so the arguments bundle is set before the
            // fragment is attached.
            GaugeDashboardFragment view = new GaugeDashboardFragment();
            Android.OS.Bundle args = new Android.OS.Bundle();
            // Saved under "page" in the arguments bundle, which Android restores when it recreates
            // the fragment. The layout is chosen from the parent's GaugeCount, not from this
            // number.
            args.PutInt("page", gaugeNumber);
            view.Arguments = args;

            // Written to the static field, not to the new instance, so this also changes the theme
            // of every other instance of this class.
            _backgroundType = GaugeFragment.ThemeType;
            return view;
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            // Adds nothing to the base behavior; all setup happens in OnCreateView because it
            // needs the parent fragment's settings.
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            Android.Util.Log.Verbose(TAG, $"OnResume");
            // Paired with OnPause. OnCreateView has already run by this point in the fragment
            // lifecycle, so _tag and the gauge fields are set before any handler is attached.
            SubscribeToObdEvents();
        }

        public override void OnPause()
        {
            base.OnPause();
            Android.Util.Log.Verbose(TAG, $"OnPause");
            // Unhooks the handlers so a paused fragment no longer receives readings or stays
            // referenced by the interpreter's event lists.
            UnsubscribeFromObdEvents();
        }

        /// <summary>
        /// Create view - inflate layout and init gauges
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns>A view instance</returns>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Each cast assumes the parent fragment is a GaugeFragment. Any other parent throws
            // InvalidCastException, and a fragment with no parent fails with a
            // NullReferenceException on the property read.
            _showDigitalValueOnGauge = ((GaugeFragment)ParentFragment).DigitalValueMode;
            _tag = ((GaugeFragment)ParentFragment).GaugeCount;
            _velocity = ((GaugeFragment)ParentFragment).AnimationSpeed;

            Android.Util.Log.Verbose(TAG, $"OnCreateView");

            // Stays null when _tag is not Six, Four or One. The gauge section below then binds
            // nothing and null is returned, so the fragment shows no view.
            Android.Views.View view = null;

            // Select layout based on tag value
            if (_tag == GaugeNumber.Six)
            {
                // attachToRoot is false because the fragment manager adds the returned view to the
                // container itself.
                view = inflater.Inflate(Resource.Layout.gauge_layout_six, container, false);
            }
            else if (_tag == GaugeNumber.Four)
            {
                view = inflater.Inflate(Resource.Layout.gauge_layout_four, container, false);
            }
            else if (_tag == GaugeNumber.One)
            {
                view = inflater.Inflate(Resource.Layout.gauge_layout_one, container, false);
            }

            // Select here colors for the CircularGauge
            if (_backgroundType == BackgroundType.CarbonFibre)
            {
                // Any BackgroundType other than these three leaves _skColor at whatever value it
                // already had.
                _skColor = SkiaSharp.SKColors.Transparent;
            }
            else if (_backgroundType == BackgroundType.Dark)
            {
                // The dark theme uses a fixed hex color parsed by SkiaSharp.
                _skColor = SkiaSharp.SKColor.Parse("#121426");
            }
            else if (_backgroundType == BackgroundType.Default)
            {
                // Reads the color resource as a string and parses it, so the gauge color follows
                // the resource value rather than a constant in code.
                _skColor = SkiaSharp.SKColor.Parse(Resources.GetString(Resource.Color.gaugeBackground));
            }

            #region Gauges
            // Fields must be bound before the Init calls, because each Init method dereferences
            // its field. If a view id is missing from the inflated layout, FindViewById returns
            // null and the following Init throws. View ids and field names cross here: for example
            // _massAirFlowEngineRPMCircularGauge is bound to the CollantTemperatureCircularGauge
            // view.
            if (_tag == GaugeNumber.Six)
            {
                _CollantTemperatureCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.engineRPMCircularGauge);
                _intakeAirTemperatureCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.mainVehicleSpeedCircularGauge);
                _massAirFlowEngineRPMCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.CollantTemperatureCircularGauge);
                _performanceCoveOneCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.manifoldPressureCircularGauge);
                _performanceCoveTwoCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.intakeAirTemperatureCircularGauge);
                _performanceCoveThreeCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.massAirFlowEngineRPMCircularGauge);

                InitCoolantTemperatureCircularGauge();
                InitIntakeAirTemperatureCircularGauge();
                InitMassAirFlowEngineRPMCircularGauge();
                InitPerformanceCoveOne();
                InitPerformanceCoveTwo();
                InitPerformanceCoveThree();
            }
            else if (_tag == GaugeNumber.Four)
            {
                // The four-gauge layout reuses the engineRPM, mainVehicleSpeed, CollantTemperature
                // and intakeAirTemperature fields, and binds the last one to the
                // manifoldPressureCircularGauge view id.
                _engineRPMCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.engineRPMCircularGauge);
                _mainVehicleSpeedCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.mainVehicleSpeedCircularGauge);
                _CollantTemperatureCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.CollantTemperatureCircularGauge);
                _intakeAirTemperatureCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.manifoldPressureCircularGauge);

                InitEngineRPMCircularGauge();
                InitMainVehicleSpeedCircularGauge();
                InitCoolantTemperatureCircularGauge();
                InitIntakeAirTemperatureCircularGauge();
            }
            else if (_tag == GaugeNumber.One)
            {
                // The single layout binds two gauges, one for engine load and one for intake
                // manifold pressure, to the first two view ids.
                _performanceCoveOneSixCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.engineRPMCircularGauge);
                _manifoldPressureCircularGauge = view.FindViewById<OBDNow.CircularGauge>(Resource.Id.mainVehicleSpeedCircularGauge);

                InitPerformanceCoveOneSix();
                InitManifoldPressureCircularGauge();
            }
            #endregion

            return view;
        }

        public override void OnDestroyView()
        {
            // Disposes every gauge field that is not null. Fields from layouts never inflated are
            // still null and are skipped.
            base.OnDestroyView();
            Android.Util.Log.Verbose(TAG, $"OnDestroyView");

            if (_performanceCoveOneCircularGauge != null)
            {
                _performanceCoveOneCircularGauge.Dispose();

            }
            if (_performanceCoveTwoCircularGauge != null)
            {
                _performanceCoveTwoCircularGauge.Dispose();

            }
            if (_performanceCoveThreeCircularGauge != null)
            {
                _performanceCoveThreeCircularGauge.Dispose();

            }
            if (_mainVehicleSpeedCircularGauge != null)
            {
                _mainVehicleSpeedCircularGauge.Dispose();

            }
            if (_engineRPMCircularGauge != null)
            {
                _engineRPMCircularGauge.Dispose();

            }
            if (_CollantTemperatureCircularGauge != null)
            {
                _CollantTemperatureCircularGauge.Dispose();

            }
            if (_performanceCoveOneSixCircularGauge != null)
            {
                _performanceCoveOneSixCircularGauge.Dispose();

            }
            if (_intakeAirTemperatureCircularGauge != null)
            {
                _intakeAirTemperatureCircularGauge.Dispose();

            }
            if (_massAirFlowEngineRPMCircularGauge != null)
            {
                _massAirFlowEngineRPMCircularGauge.Dispose();

            }
            if (_manifoldPressureCircularGauge != null)
            {
                _manifoldPressureCircularGauge.Dispose();

            }
        }

        public override void OnDestroy()
        {
            // Runs the same null-checked disposal loop as OnDestroyView over all ten fields.
            base.OnDestroy();
            Android.Util.Log.Verbose(TAG, $"OnDestroy");

            if (_performanceCoveOneCircularGauge != null)
            {
                _performanceCoveOneCircularGauge.Dispose();

            }
            if (_performanceCoveTwoCircularGauge != null)
            {
                _performanceCoveTwoCircularGauge.Dispose();

            }
            if (_performanceCoveThreeCircularGauge != null)
            {
                _performanceCoveThreeCircularGauge.Dispose();

            }
            if (_mainVehicleSpeedCircularGauge != null)
            {
                _mainVehicleSpeedCircularGauge.Dispose();

            }
            if (_engineRPMCircularGauge != null)
            {
                _engineRPMCircularGauge.Dispose();

            }
            if (_CollantTemperatureCircularGauge != null)
            {
                _CollantTemperatureCircularGauge.Dispose();

            }
            if (_performanceCoveOneSixCircularGauge != null)
            {
                _performanceCoveOneSixCircularGauge.Dispose();

            }
            if (_intakeAirTemperatureCircularGauge != null)
            {
                _intakeAirTemperatureCircularGauge.Dispose();

            }
            if (_massAirFlowEngineRPMCircularGauge != null)
            {
                _massAirFlowEngineRPMCircularGauge.Dispose();

            }
            if (_manifoldPressureCircularGauge != null)
            {
                _manifoldPressureCircularGauge.Dispose();

            }
        }


        #region Init Gauges

        private void InitEngineRPMCircularGauge()
        {
            // Chosen from the current region's measurement system. A metric region gets nine
            // labels from -40 to 120 in steps of 20; any other region gets eight labels from -40
            // to 240 in steps of 40.
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                _engineRPMCircularGauge.Labels = new List<int> { -40, -20, 0, 20, 40, 60, 80, 100, 120 };
                _engineRPMCircularGauge.Units = "X1000";
            }
            else
            {
                _engineRPMCircularGauge.Labels = new List<int> { -40, 0, 40, 80, 120, 160, 200, 240 };
                _engineRPMCircularGauge.Units = "RPM";
            }

          
            _engineRPMCircularGauge.GaugeAnimationSpeed = _velocity;
            // This slot is configured as EngineCoolantTemperature and fed by
            // Averager_EngineCoolantTempUpdated.
            _engineRPMCircularGauge.CircularGaugeType = CircularGaugeType.EngineCoolantTemperature;
            _engineRPMCircularGauge.Description = "celsius";
            _engineRPMCircularGauge.BackgroundColor = _skColor;
            _engineRPMCircularGauge.BackgroundType = _backgroundType;
            _engineRPMCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _engineRPMCircularGauge.MinorTickCount = 1;
            _engineRPMCircularGauge.DrawSighter = _symbolShown;
            // Subscribed once per gauge object. Each new view inflation creates fresh gauge
            // objects, so handlers do not pile up on one gauge.
            _engineRPMCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            // Called last, after every property it may read has been set.
            _engineRPMCircularGauge.Init();
        }

        private void InitMainVehicleSpeedCircularGauge()
        {
            // Same label sets as the engine RPM slot: nine labels for metric regions, eight
            // otherwise.
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                _mainVehicleSpeedCircularGauge.Labels = new List<int> { -40, -20, 0, 20, 40, 60, 80, 100, 120 };
                _mainVehicleSpeedCircularGauge.Units = "X1000";
            }
            else
            {
                _mainVehicleSpeedCircularGauge.Labels = new List<int> { -40, 0, 40, 80, 120, 160, 200, 240 };
                _mainVehicleSpeedCircularGauge.Units = "RPM";
            }

           
            _mainVehicleSpeedCircularGauge.GaugeAnimationSpeed = _velocity;
            // Configured as AirIntakeTemperature and fed by Averager_IntakeAirTempUpdated from
            // e.PreferredTemperature.
            _mainVehicleSpeedCircularGauge.CircularGaugeType = CircularGaugeType.AirIntakeTemperature;
            _mainVehicleSpeedCircularGauge.Description = "celsius";
            _mainVehicleSpeedCircularGauge.BackgroundColor = _skColor;
            _mainVehicleSpeedCircularGauge.BackgroundType = _backgroundType;
            _mainVehicleSpeedCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _mainVehicleSpeedCircularGauge.MinorTickCount = 1;
            _mainVehicleSpeedCircularGauge.DrawSighter = _symbolShown;
            _mainVehicleSpeedCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _mainVehicleSpeedCircularGauge.Init();
        }

        private void InitCoolantTemperatureCircularGauge()
        {
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                // Metric regions get six labels from -40 to 60; other regions get nine labels from
                // -40 to 120, both in steps of 20.
                _CollantTemperatureCircularGauge.Labels = new List<int> { -40, -20, 0, 20, 40, 60 };
                _CollantTemperatureCircularGauge.Units = "X1000";
            }
            else
            {
                _CollantTemperatureCircularGauge.Labels = new List<int> { -40, -20, 0, 20, 40, 60, 80, 100, 120 };
                _CollantTemperatureCircularGauge.Units = "RPM";
            }

           
            _CollantTemperatureCircularGauge.GaugeAnimationSpeed = _velocity;
            // Configured as AmbientAirTemperature, with three minor ticks, and fed by
            // Averager_AmbientAirTempUpdated in both the four and six layouts.
            _CollantTemperatureCircularGauge.CircularGaugeType = CircularGaugeType.AmbientAirTemperature;
            _CollantTemperatureCircularGauge.Description = "celsius";
            _CollantTemperatureCircularGauge.BackgroundColor = _skColor;
            _CollantTemperatureCircularGauge.BackgroundType = _backgroundType;
            _CollantTemperatureCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _CollantTemperatureCircularGauge.MinorTickCount = 3;
            _CollantTemperatureCircularGauge.DrawSighter = _symbolShown;
            _CollantTemperatureCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _CollantTemperatureCircularGauge.Init();
        }

        private void InitIntakeAirTemperatureCircularGauge()
        {
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                // Metric regions get fourteen labels from 0 to 260 in steps of 20; others get nine
                // from 0 to 80 in steps of 10. "{0:##0}" prints a whole number: 101.6 shows as
                // "102", and 0.4 shows as "0" because the last placeholder always prints a digit.
                _intakeAirTemperatureCircularGauge.Labels = new List<int> { 0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260 };
                _intakeAirTemperatureCircularGauge.Units = "X1000";
                _intakeAirTemperatureCircularGauge.StringFormat = "{0:##0}";
            }
            else
            {
                _intakeAirTemperatureCircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80 };
                _intakeAirTemperatureCircularGauge.Units = "RPM";
                _intakeAirTemperatureCircularGauge.StringFormat = "{0:##0}";
            }


            _intakeAirTemperatureCircularGauge.GaugeAnimationSpeed = _velocity;
            // Configured as BarometricPressure in kPa and fed by
            // Averager_BarometricPressureUpdated in both the four and six layouts.
            _intakeAirTemperatureCircularGauge.CircularGaugeType = CircularGaugeType.BarometricPressure;
            _intakeAirTemperatureCircularGauge.Description = "kPa";
            _intakeAirTemperatureCircularGauge.BackgroundType = _backgroundType;
            _intakeAirTemperatureCircularGauge.BackgroundColor = _skColor;
            _intakeAirTemperatureCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _intakeAirTemperatureCircularGauge.MinorTickCount = 1;
            _intakeAirTemperatureCircularGauge.DrawSighter = _symbolShown;
            _intakeAirTemperatureCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _intakeAirTemperatureCircularGauge.Init();
        }

        private void InitManifoldPressureCircularGauge()
        {
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                // Uses the same label sets as the intake air slot: fourteen labels to 260 for
                // metric regions, nine labels to 80 otherwise.
                _manifoldPressureCircularGauge.Labels = new List<int> { 0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260 };
                _manifoldPressureCircularGauge.Units = "X1000";
            }
            else
            {
                _manifoldPressureCircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80 };
                _manifoldPressureCircularGauge.Units = "RPM";
            }

           
            _manifoldPressureCircularGauge.GaugeAnimationSpeed = _velocity;
            _manifoldPressureCircularGauge.StringFormat = "{0:##0}";
            // Configured as IntakeManifoldPressure, labelled mmHg, and fed by
            // Averager_IntakeManifoldPressureUpdated from e.LocalizedPressure.
            _manifoldPressureCircularGauge.CircularGaugeType = CircularGaugeType.IntakeManifoldPressure;
            _manifoldPressureCircularGauge.Description = "mmHg";
            _manifoldPressureCircularGauge.BackgroundColor = _skColor;
            _manifoldPressureCircularGauge.BackgroundType = _backgroundType;
            _manifoldPressureCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _manifoldPressureCircularGauge.MinorTickCount = 1;
            _manifoldPressureCircularGauge.DrawSighter = _symbolShown;
            _manifoldPressureCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _manifoldPressureCircularGauge.Init();
        }

        /// <summary>
        /// Hooks only the events whose handlers write to fields bound in the current layout. Event
        /// names do not match handler names; for example ReadingUpdated2 drives
        /// Averager_BarometricPressureUpdated. The six and four layouts both bind the intake air
        /// and coolant fields, so both hook ReadingUpdated2 and ConnectionChanged3.
        /// </summary>
        public void SubscribeToObdEvents()
        {
            if (_tag == GaugeNumber.Six)
            {
                App.Current.OBDService.OBDInterpreter.ReadingUpdated2 += Averager_BarometricPressureUpdated;
                App.Current.OBDService.OBDInterpreter.ConnectionChanged3 += Averager_AmbientAirTempUpdated;
                App.Current.OBDService.OBDInterpreter.Connected += Averager_MassAirFlowUpdated;
                App.Current.OBDService.OBDInterpreter.Disconnected += Averager_ThrottlePositionUpdated;
                App.Current.OBDService.OBDInterpreter.ErrorOccurred += Averager_TimingAdvanceUpdated;
                App.Current.OBDService.OBDInterpreter.ResponseReceived4 += Averager_ControlModuleVoltageUpdated;
            }
            else if (_tag == GaugeNumber.Four)
            {
                App.Current.OBDService.OBDInterpreter.ProtocolChanged += Averager_EngineCoolantTempUpdated;
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += Averager_IntakeAirTempUpdated;
                App.Current.OBDService.OBDInterpreter.ReadingUpdated2 += Averager_BarometricPressureUpdated;
                App.Current.OBDService.OBDInterpreter.ConnectionChanged3 += Averager_AmbientAirTempUpdated;
            }
            else if (_tag == GaugeNumber.One)
            {
                App.Current.OBDService.OBDInterpreter.ErrorRaised2 += Averager_EngineLoadUpdated;
                App.Current.OBDService.OBDInterpreter.SessionEnded += Averager_IntakeManifoldPressureUpdated;
            }

        }


        /// <summary>
        /// Must mirror SubscribeToObdEvents line for line. Any += left without a matching -= keeps
        /// a handler attached after pause, where it would write to gauges that OnDestroyView may
        /// have disposed.
        /// </summary>
        internal void UnsubscribeFromObdEvents()
        {
            if (_tag == GaugeNumber.Six)
            {
                App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -= Averager_BarometricPressureUpdated;
                App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -= Averager_AmbientAirTempUpdated;
                App.Current.OBDService.OBDInterpreter.Connected -= Averager_MassAirFlowUpdated;
                App.Current.OBDService.OBDInterpreter.Disconnected -= Averager_ThrottlePositionUpdated;
                App.Current.OBDService.OBDInterpreter.ErrorOccurred -= Averager_TimingAdvanceUpdated;
                App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= Averager_ControlModuleVoltageUpdated;
            }
            else if (_tag == GaugeNumber.Four)
            {
                App.Current.OBDService.OBDInterpreter.ProtocolChanged -= Averager_EngineCoolantTempUpdated;
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= Averager_IntakeAirTempUpdated;
                App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -= Averager_BarometricPressureUpdated;
                App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -= Averager_AmbientAirTempUpdated;
            }
            else if (_tag == GaugeNumber.One)
            {
                App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= Averager_EngineLoadUpdated;
                App.Current.OBDService.OBDInterpreter.SessionEnded -= Averager_IntakeManifoldPressureUpdated;
            }

        }


        /// <summary>
        /// Every handler below follows the same pattern. With Immediately it sets GaugeValue and
        /// skips animation; with any other speed it calls UpdateValue, leaving the gauge to animate
        /// at the speed it was given during init. Each one writes to a single field, which is bound
        /// only in the layouts that subscribe that handler.
        /// </summary>
        private void Averager_EngineCoolantTempUpdated(object sender, AlarmKind e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Casts the reading to float, the type the gauge takes.
                _engineRPMCircularGauge.GaugeValue = (float)e.Temperature;
            }
            else
            {
                _engineRPMCircularGauge.UpdateValue((float)e.Temperature);
            }
        }

        private void Averager_IntakeAirTempUpdated(object sender, AirIntakeEventArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the AirIntakeTemperature slot, used only by the four-gauge layout.
                _mainVehicleSpeedCircularGauge.GaugeValue = (float)e.PreferredTemperature;
            }
            else
            {
                _mainVehicleSpeedCircularGauge.UpdateValue((float)e.PreferredTemperature);
            }
        }

        private void Averager_AmbientAirTempUpdated(object sender, AmbientAirTemperatureArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the AmbientAirTemperature slot from e.DisplayValue, used by the four and
                // six layouts.
                _CollantTemperatureCircularGauge.GaugeValue = (float)e.DisplayValue;
            }
            else
            {
                _CollantTemperatureCircularGauge.UpdateValue((float)e.DisplayValue);
            }
        }

        private void Averager_BarometricPressureUpdated(object sender, AlertArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the BarometricPressure slot from e.Value, used by the four and six
                // layouts.
                _intakeAirTemperatureCircularGauge.GaugeValue = (float)e.Value;
            }
            else
            {
                _intakeAirTemperatureCircularGauge.UpdateValue((float)e.Value);
            }
        }

        private void Averager_EngineLoadUpdated(object sender, EngineLoadEventArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // PercentValue is passed without a cast, unlike the other readings.
                _performanceCoveOneSixCircularGauge.GaugeValue = e.PercentValue;
            }
            else
            {
                _performanceCoveOneSixCircularGauge.UpdateValue(e.PercentValue);
            }
        }

        private void Averager_IntakeManifoldPressureUpdated(object sender, BoostPressureEventArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the IntakeManifoldPressure slot in the single-gauge layout.
                _manifoldPressureCircularGauge.GaugeValue = (float)e.LocalizedPressure;
            }
            else
            {
                _manifoldPressureCircularGauge.UpdateValue((float)e.LocalizedPressure);
            }
        }

        private void Averager_ThrottlePositionUpdated(object sender, FifthReadingArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the AbsoluteThrottlePosition slot from e.Percent, used by the six-gauge
                // layout.
                _massAirFlowEngineRPMCircularGauge.GaugeValue = (float)e.Percent;
            }
            else
            {
                _massAirFlowEngineRPMCircularGauge.UpdateValue((float)e.Percent);
            }
        }

        private void Averager_ControlModuleVoltageUpdated(object sender, ControlModuleVoltageData e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the ControlModuleVoltage slot from e.VoltageValue, used by the six-gauge
                // layout.
                _performanceCoveOneCircularGauge.GaugeValue = (float)e.VoltageValue;
            }
            else
            {
                _performanceCoveOneCircularGauge.UpdateValue((float)e.VoltageValue);
            }
        }

        private void Averager_MassAirFlowUpdated(object sender, AirFlowEventArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the MassAirFlow slot from e.PreferredPressure, used by the six-gauge
                // layout.
                _performanceCoveTwoCircularGauge.GaugeValue = (float)e.PreferredPressure;
            }
            else
            {
                _performanceCoveTwoCircularGauge.UpdateValue((float)e.PreferredPressure);
            }
        }

        private void Averager_TimingAdvanceUpdated(object sender, IgnitionTimingArgs e)
        {

            if (_velocity == GaugeAnimationSpeed.Immediately)
            {
                // Feeds the IgnitionTiming slot from e.AdvanceDegrees, used by the six-gauge
                // layout.
                _performanceCoveThreeCircularGauge.GaugeValue = (float)e.AdvanceDegrees;
            }
            else
            {
                _performanceCoveThreeCircularGauge.UpdateValue((float)e.AdvanceDegrees);
            }
        }

        private void InitMassAirFlowEngineRPMCircularGauge()
        {
            // Same eleven labels, 0 to 100 in steps of 10, in every region, because there is no
            // IsMetric check here.
            _massAirFlowEngineRPMCircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
            _massAirFlowEngineRPMCircularGauge.Units = "percent";

            
            _massAirFlowEngineRPMCircularGauge.GaugeAnimationSpeed = _velocity;
            // Configured as AbsoluteThrottlePosition and driven by
            // Averager_ThrottlePositionUpdated.
            _massAirFlowEngineRPMCircularGauge.CircularGaugeType = CircularGaugeType.AbsoluteThrottlePosition;
            _massAirFlowEngineRPMCircularGauge.Description = "g/sec";
            _massAirFlowEngineRPMCircularGauge.BackgroundType = _backgroundType;
            _massAirFlowEngineRPMCircularGauge.BackgroundColor = _skColor;
            _massAirFlowEngineRPMCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _massAirFlowEngineRPMCircularGauge.MinorTickCount = 1;
            _massAirFlowEngineRPMCircularGauge.DrawSighter = _symbolShown;
            _massAirFlowEngineRPMCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _massAirFlowEngineRPMCircularGauge.Init();
        }
        private void InitPerformanceCoveOne()
        {
            // Seven labels from 0 to 60 in steps of 10, used in every region.
            _performanceCoveOneCircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60 };
            _performanceCoveOneCircularGauge.Units = "V";

          
            _performanceCoveOneCircularGauge.GaugeAnimationSpeed = _velocity;
            _performanceCoveOneCircularGauge.StringFormat = "{0:##0}";
            _performanceCoveOneCircularGauge.CircularGaugeType = CircularGaugeType.ControlModuleVoltage;
            _performanceCoveOneCircularGauge.Description = "volts";
            _performanceCoveOneCircularGauge.BackgroundType = _backgroundType;
            _performanceCoveOneCircularGauge.BackgroundColor = _skColor;
            _performanceCoveOneCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            // Zero minor ticks, where the other gauges use 1 or 3.
            _performanceCoveOneCircularGauge.MinorTickCount = 0;
            _performanceCoveOneCircularGauge.DrawSighter = _symbolShown;
            _performanceCoveOneCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _performanceCoveOneCircularGauge.Init();
        }

        private void InitPerformanceCoveTwo()
        {
            // MinorTickCount is set inside each branch here: 1 for metric regions with labels from
            // 0 to 300 in steps of 50, and 0 otherwise with labels from 0 to 40 in steps of 5.
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
            {
                _performanceCoveTwoCircularGauge.Labels = new List<int> { 0, 50, 100, 150, 200, 250, 300 };
                _performanceCoveTwoCircularGauge.Units = "X1000";
                _performanceCoveTwoCircularGauge.MinorTickCount = 1;
                _performanceCoveTwoCircularGauge.StringFormat = "{0:##0}";
            }
            else
            {
                _performanceCoveTwoCircularGauge.Labels = new List<int> { 0, 5, 10, 15, 20, 25, 30, 35, 40 };
                _performanceCoveTwoCircularGauge.Units = "RPM";
                _performanceCoveTwoCircularGauge.MinorTickCount = 0;
                _performanceCoveTwoCircularGauge.StringFormat = "{0:##0}";
            }

          
            _performanceCoveTwoCircularGauge.GaugeAnimationSpeed = _velocity;
            // Configured as MassAirFlow and driven by Averager_MassAirFlowUpdated.
            _performanceCoveTwoCircularGauge.CircularGaugeType = CircularGaugeType.MassAirFlow;
            _performanceCoveTwoCircularGauge.Description = "g/sec";
            _performanceCoveTwoCircularGauge.BackgroundType = _backgroundType;
            _performanceCoveTwoCircularGauge.BackgroundColor = _skColor;
            _performanceCoveTwoCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _performanceCoveTwoCircularGauge.DrawSighter = _symbolShown;
            _performanceCoveTwoCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _performanceCoveTwoCircularGauge.Init();
        }

        private void InitPerformanceCoveThree()
        {
            // Labels run symmetrically from -60 to 60 in steps of 20, so the scale covers negative
            // as well as positive readings.
            _performanceCoveThreeCircularGauge.Labels = new List<int> { -60, -40, -20, 0, 20, 40, 60 };
            _performanceCoveThreeCircularGauge.Units = "deg";

          
            _performanceCoveThreeCircularGauge.GaugeAnimationSpeed = _velocity;          
            // Configured as IgnitionTiming with three minor ticks, driven by
            // Averager_TimingAdvanceUpdated.
            _performanceCoveThreeCircularGauge.CircularGaugeType = CircularGaugeType.IgnitionTiming;
            _performanceCoveThreeCircularGauge.Description = "degrees";
            _performanceCoveThreeCircularGauge.BackgroundType = _backgroundType;
            _performanceCoveThreeCircularGauge.BackgroundColor = _skColor;
            _performanceCoveThreeCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _performanceCoveThreeCircularGauge.MinorTickCount = 3;
            _performanceCoveThreeCircularGauge.DrawSighter = _symbolShown;
            _performanceCoveThreeCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _performanceCoveThreeCircularGauge.Init();
        }

        private void InitPerformanceCoveOneSix()
        {            
            // No region check, so the labels are the same everywhere. Properties are set in a
            // different order from the other Init methods, but Init is still called last.
            _performanceCoveOneSixCircularGauge.GaugeAnimationSpeed = _velocity;
            _performanceCoveOneSixCircularGauge.CircularGaugeType = CircularGaugeType.EngineLoad;
            _performanceCoveOneSixCircularGauge.Description = "%";
            _performanceCoveOneSixCircularGauge.Units = "percent";
            _performanceCoveOneSixCircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
            _performanceCoveOneSixCircularGauge.BackgroundType = _backgroundType;
            _performanceCoveOneSixCircularGauge.BackgroundColor = _skColor;
            _performanceCoveOneSixCircularGauge.FullScreenRequestReceived += handleFullScreenRequestEvent;
            _performanceCoveOneSixCircularGauge.DrawSighter = _symbolShown;
            _performanceCoveOneSixCircularGauge.DisplayDigitalValue = Convert.ToBoolean(_showDigitalValueOnGauge);
            _performanceCoveOneSixCircularGauge.MinorTickCount = 1;
            _performanceCoveOneSixCircularGauge.Init();
        }

        #endregion

        private void handleFullScreenRequestEvent(object sender, FullScreenRequestEventArgs e)
        {
            // Shared by every gauge. The event's CircularGaugeType, not the sender, decides which
            // gauge the new activity shows.
            Intent intent = new Intent(Activity, typeof(FullScreenGaugeActivity));
            // Pack the state data into the intent
            intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
            // The enums are sent as ints, so the receiving activity must cast them back to
            // BackgroundType and CircularGaugeDisplayDigitalValue. The background value comes from
            // the static field, so it reflects the most recent Create call.
            intent.PutExtra(ResourceStrings.Lookup(13781), (int)_backgroundType);
            intent.PutExtra(ResourceStrings.Lookup(13631), (int)_showDigitalValueOnGauge);
            // Start the new activity
            StartActivity(intent);
        }
    }
}
