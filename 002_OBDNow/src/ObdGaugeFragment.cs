/*
 * Shows live OBD readings on a dashboard of semicircular gauges and connects each gauge to events
 * from the app's shared OBD interpreter. OnCreateView reads settings from the parent
 * GaugeSettingsFragment and inflates the layout. It then sets up the speed, RPM and fuel-economy
 * gauges, and chooses which gauge type fills the fourth and fifth slots from the PIDs the
 * connected vehicle supports. OnStart checks the chosen fuel-consumption method, pushes scale and
 * offset values into the interpreter and sets fuelCalculationReady, which OnResume reads before
 * setting the interpreter's keep-alive state. Handlers are attached in OnResume and detached in
 * OnPause, and each one writes incoming values into a gauge field that OnCreateView must already
 * have set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using SkiaSharp;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Hosted as a child of GaugeSettingsFragment: the lifecycle methods cast ParentFragment to
    /// that type, so hosting it under any other parent throws InvalidCastException.
    /// </summary>
    internal class ObdGaugeFragment : Android.Support.V4.App.Fragment
    {
        #region Private Variables
        /// <summary>
        /// Static, so it is shared by every instance and holds whatever the most recent
        /// CreateInstance call copied from GaugeSettingsFragment.
        /// </summary>
        private static BackgroundType backgroundType;
        private SemiCircularGauge speedGauge;
        private SemiCircularGauge rpmGauge;
        private SemiCircularGauge fuelEconomyGauge;
        private SemiCircularGauge loadGauge;
        private SemiCircularGauge airFlowGauge;
        private SemiCircularGauge pressureGauge;
        /// <summary>
        /// Filled from a resource colour string in OnCreateView; SKColor.Parse throws if that
        /// string is not a valid colour.
        /// </summary>
        private SKColor gaugeColour;
        /// <summary>
        /// Captured in OnCreateView before any gauge is configured, because the Configure methods
        /// use it to choose each gauge's GaugePosition.
        /// </summary>
        private Orientation orientation;
        private GaugeAnimationSpeed animationSpeed;
        private FuelConsumptionCalculationMethod calculationMethod;
        /// <summary>
        /// Text from the parent's settings; for the MAP and MAP87 methods OnStart converts it into
        /// ObdInterpreter.ScaleFactor and ObdInterpreter.Offset.
        /// </summary>
        private string prefix, suffix;
        /// <summary>
        /// Set in OnStart and read in OnResume, which runs after OnStart in the fragment lifecycle.
        /// When there is no connection, OnStart returns before resetting it, so it keeps its
        /// earlier value.
        /// </summary>
        private bool fuelCalculationReady;
        #endregion

        #region Static/Construction
        /// <summary>
        /// The background value goes into the fragment's arguments under a looked-up key. The
        /// static backgroundType is taken from GaugeSettingsFragment.Background, not from this
        /// parameter.
        /// </summary>
        internal static ObdGaugeFragment CreateInstance(int background)
        {
            ObdGaugeFragment fragment = new ObdGaugeFragment();
            Bundle args = new Bundle();
            args.PutInt(ResourceStrings.Lookup(15606), background);
            fragment.Arguments = args;
            backgroundType = GaugeSettingsFragment.Background;
            return fragment;
        }
        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View InflatedView = null;

            base.OnCreateView(inflater, container, savedInstanceState);

            // These four settings must be read before the Configure calls below, since every gauge
            // copies animationSpeed and the fuel checks depend on calculationMethod.
            animationSpeed = ((GaugeSettingsFragment)ParentFragment).AnimationSpeed;
            calculationMethod = ((GaugeSettingsFragment)ParentFragment).FuelCalculationMethod;
            prefix = ((GaugeSettingsFragment)ParentFragment).Prefix;
            suffix = ((GaugeSettingsFragment)ParentFragment).Suffix;

            //Inflate the main gauges layout
            InflatedView = inflater.Inflate(Resource.Layout.gauges5_constraint, container, false);

            gaugeColour = SKColor.Parse(ResourceStrings.Lookup(13819));
            orientation = Resources.Configuration.Orientation;

            // gauge1 to gauge3 always hold the speed, RPM and fuel-economy gauges; only gauge4 and
            // gauge5 vary with what the vehicle supports.
            speedGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge1);
            rpmGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge2);
            fuelEconomyGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge3);

            ConfigureSpeedGauge(speedGauge);
            ConfigureRpmGauge(rpmGauge);
            ConfigureFuelEconomyGauge(fuelEconomyGauge);

            // Slot gauge5 is air flow unless the vehicle supports only PID 0x0B, or supports both
            // 0x10 and 0x0B and MAP is selected. Example: with both supported and the MAF method,
            // the first block sets air flow and the third branch of the next chain sets it again.
            // The single & evaluates both SupportsPid calls every time.
            if (ScanToolConnectionMonitor.CheckConnection())
            {
                if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x10) & App.Current.OBDService.OBDInterpreter.SupportsPid(0x0B))
                {
                    if (calculationMethod == FuelConsumptionCalculationMethod.MAF)
                    {
                        airFlowGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge5);
                        ConfigureMassAirFlowGauge(airFlowGauge);
                    }
                    else if (calculationMethod == FuelConsumptionCalculationMethod.MAP)
                    {
                        pressureGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge5);
                        ConfigureManifoldPressureGauge(pressureGauge);
                    }
                }

                // When neither 0x10 nor 0x0B is supported, the first two tests fail and the
                // negated test in the third branch is true, so gauge5 falls back to air flow.
                if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x10) & !App.Current.OBDService.OBDInterpreter.SupportsPid(0x0B))
                {
                    airFlowGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge5);
                    ConfigureMassAirFlowGauge(airFlowGauge);
                }
                else if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x0B) & !App.Current.OBDService.OBDInterpreter.SupportsPid(0x10))
                {
                    pressureGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge5);
                    ConfigureManifoldPressureGauge(pressureGauge);
                }
                else if (!(App.Current.OBDService.OBDInterpreter.SupportsPid(0x10) & App.Current.OBDService.OBDInterpreter.SupportsPid(0x0B) & calculationMethod == FuelConsumptionCalculationMethod.MAP))
                {
                    airFlowGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge5);
                    ConfigureMassAirFlowGauge(airFlowGauge);
                }

                // This runs after the choices above, so MAP87 with PID 0x87 reconfigures gauge5 as
                // a boost gauge. airFlowGauge may still reference the same view.
                if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x87) && calculationMethod == FuelConsumptionCalculationMethod.MAP87)
                {
                    pressureGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge5);
                    ConfigureBoostPressureGauge(pressureGauge);
                }

                // PIDs 0x04 and 0x43 pick the gauge4 type, and absolute load wins whenever 0x43 is
                // present. If neither is supported, loadGauge stays null.
                if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x04) & App.Current.OBDService.OBDInterpreter.SupportsPid(0x43))
                {
                    loadGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge4);
                    ConfigureAbsoluteLoadGauge(loadGauge);
                }
                else if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x04) & !App.Current.OBDService.OBDInterpreter.SupportsPid(0x43))
                {
                    loadGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge4);
                    ConfigureEngineLoadGauge(loadGauge);
                }
                else if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x43) & !App.Current.OBDService.OBDInterpreter.SupportsPid(0x04))
                {
                    loadGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge4);
                    ConfigureAbsoluteLoadGauge(loadGauge);
                }
            }
            else
            {
                // With no scan-tool connection, the layout still shows an air-flow gauge and an
                // engine-load gauge so the dashboard has all five slots.
                airFlowGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge5);
                ConfigureMassAirFlowGauge(airFlowGauge);

                loadGauge = InflatedView.FindViewById<SemiCircularGauge>(Resource.Id.gauge4);
                ConfigureEngineLoadGauge(loadGauge);
            }

            return InflatedView;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Without a connection nothing is checked and the earlier readiness value is kept.
            if (!ScanToolConnectionMonitor.CheckConnection())
                return;

            fuelCalculationReady = false;

            // The None method shows a message and leaves fuelCalculationReady false. The message
            // checks in the switch below then never run, and OnResume skips the interpreter setup.
            if (calculationMethod == FuelConsumptionCalculationMethod.None)
            {
                ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(15401));
            }
            else if (calculationMethod == FuelConsumptionCalculationMethod.MAP | calculationMethod == FuelConsumptionCalculationMethod.MAP87)
            {
                // MAP-based methods need both the prefix and suffix text before fuel economy can
                // be calculated.
                if (string.IsNullOrEmpty(prefix) || string.IsNullOrEmpty(suffix))
                {
                    ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(16376));
                }
                else
                {
                    ObdInterpreter.ScaleFactor = Convert.ToDouble(prefix);
                    ObdInterpreter.Offset = Convert.ToDouble(suffix);
                    fuelCalculationReady = true;
                }
            }
            else
            {
                fuelCalculationReady = true;
            }

            if (!fuelCalculationReady)
                return;

            // The checks within each case are independent, so one start can open more than one
            // dialog, one after another.
            switch (calculationMethod)
            {
                case FuelConsumptionCalculationMethod.MAF:
                    // For MAF, a notice is shown when PID 0x5E is also available alongside 0x10. A
                    // separate message appears when 0x10 is missing.
                    if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x5E) & App.Current.OBDService.OBDInterpreter.SupportsPid(0x10))
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(16202));

                    if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x10) == false)
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(15911));
                    break;

                case FuelConsumptionCalculationMethod.MAP:
                    // Both MAP methods warn only when neither PID 0x0F nor 0x68 is supported;
                    // having either one is enough.
                    if (!App.Current.OBDService.OBDInterpreter.SupportsPid(0x0F) & !App.Current.OBDService.OBDInterpreter.SupportsPid(0x68))
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(14727));

                    if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x0B) == false)
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(14711));
                    break;

                case FuelConsumptionCalculationMethod.MAP87:
                    if (!App.Current.OBDService.OBDInterpreter.SupportsPid(0x0F) & !App.Current.OBDService.OBDInterpreter.SupportsPid(0x68))
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(14727));

                    if (App.Current.OBDService.OBDInterpreter.SupportsPid(0x87) == false)
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(14551));
                    break;

                //Determine if we have the Fuel Rate Mode 1 PID
                case FuelConsumptionCalculationMethod.FuelRate0x5E:
                    // 94 is 0x5E and 157 (below) is 0x9D, written in decimal here.
                    if (App.Current.OBDService.OBDInterpreter.SupportsPid(94) == false)
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(15287));
                    break;

                case FuelConsumptionCalculationMethod.FuelRate0x9D:
                    if (App.Current.OBDService.OBDInterpreter.SupportsPid(157) == false)
                        ShowMessage(ResourceStrings.Lookup(15565), ResourceStrings.Lookup(15121));
                    break;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribes even without a connection, keeping it paired with the unconditional
            // unsubscribe in OnPause.
            SubscribeToInterpreter();

            if (ScanToolConnectionMonitor.CheckConnection())
            {
                if (fuelCalculationReady)
                {
                    // Short-circuit ||: ApplyLinkSettings runs only when IsFirstFrameMatching
                    // returns false. The keep-alive state becomes Stopped only if both return
                    // false.
                    if (App.Current.OBDService.OBDInterpreter.IsFirstFrameMatching() || App.Current.OBDService.OBDInterpreter.ApplyLinkSettings())
                    {
                        ObdInterpreter.Shared = KeepAliveState.Running;
                    }
                    else
                    {
                        ObdInterpreter.Shared = KeepAliveState.Stopped;
                    }

                    ((GaugeSettingsFragment)ParentFragment).ApplyInterpreterSettings();
                }
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            // Detaching here balances the attach in OnResume. Skipping it would leave this
            // fragment's handlers on the shared interpreter, and each later resume would add
            // another copy.
            UnsubscribeFromInterpreter();
        }

        public override void OnDestroy()
        {
            // Null checks cover gauges never assigned, such as loadGauge when neither load PID is
            // supported, or whichever of airFlowGauge and pressureGauge was not chosen.
            if (speedGauge != null)
            {
                speedGauge.Dispose();
            }

            if (rpmGauge != null)
            {
                rpmGauge.Dispose();
            }

            if (fuelEconomyGauge != null)
            {
                fuelEconomyGauge.Dispose();
            }

            if (loadGauge != null)
            {
                loadGauge.Dispose();
            }

            if (airFlowGauge != null)
            {
                airFlowGauge.Dispose();
            }

            if (pressureGauge != null)
            {
                pressureGauge.Dispose();
            }

            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            // Runs before OnDestroy in the fragment lifecycle and releases the same gauge fields
            // before the base class tears down the view.
            if (speedGauge != null)
            {
                speedGauge.Dispose();
            }

            if (rpmGauge != null)
            {
                rpmGauge.Dispose();
            }

            if (fuelEconomyGauge != null)
            {
                fuelEconomyGauge.Dispose();
            }

            if (loadGauge != null)
            {
                loadGauge.Dispose();
            }

            if (airFlowGauge != null)
            {
                airFlowGauge.Dispose();
            }

            if (pressureGauge != null)
            {
                pressureGauge.Dispose();
            }

            base.OnDestroyView();
        }

        #region Create Gauges
        //Speed
        private void ConfigureSpeedGauge(SemiCircularGauge gauge)
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            // The looked-up region code is tested before IsMetric, so that region gets the same
            // 0–160 scale and units as non-metric regions even if it reports metric.
            if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
            {
                gauge.Labels = new List<int>() { 0, 20, 40, 60, 80, 100, 120, 140, 160 };
                gauge.Units = ResourceStrings.Lookup(15048);
            }
            else if (isMetric)
            {
                gauge.Units = ResourceStrings.Lookup(15044);
                gauge.Labels = new List<int>() { 0, 40, 80, 120, 160, 200, 240 };
            }
            else
            {
                gauge.Units = ResourceStrings.Lookup(15048);
                gauge.Labels = new List<int>() { 0, 20, 40, 60, 80, 100, 120, 140, 160 };
            }

            gauge.Description = ResourceStrings.Lookup(15071);

            gauge.MinorTickCount = 1;
            gauge.GaugeType = SemiCircularGaugeType.Speedo;
            gauge.DisplayDigitalValue = true;
            gauge.DrawSighter = false;
            // Portrait places the gauge Below and any other orientation places it Left, using the
            // value captured in OnCreateView.
            gauge.GaugePosition = orientation == Orientation.Portrait ? SemiCircularGaugePosition.Below : SemiCircularGaugePosition.Left;

            gauge.GaugeAnimationSpeed = animationSpeed;
        }

        //RPM
        private void ConfigureRpmGauge(SemiCircularGauge gauge)
        {
            // The dial is labelled in thousands: OnRpmReceived passes Rpm / 1000, so 3500 rpm
            // arrives as 3.5, between labels 3 and 4.
            gauge.Labels = new List<int>() { 0,
                1,
                2,
                3,
                4,
                5,
                6,
                7,
                8
            };

            gauge.Units = ResourceStrings.Lookup(14892);
            gauge.MinorTickCount = 1;
            gauge.GaugeType = SemiCircularGaugeType.Tacho;
            gauge.Multiplier = 1000F;
            gauge.DescriptionExtra = ResourceStrings.Lookup(14888);
            gauge.Description = ResourceStrings.Lookup(14882);
            gauge.DisplayDigitalValue = true;
            gauge.DrawSighter = false;
            gauge.GaugePosition = orientation == Orientation.Portrait ? SemiCircularGaugePosition.Below : SemiCircularGaugePosition.Left;
            gauge.GaugeAnimationSpeed = animationSpeed;
        }

        //Fuel Economy
        private void ConfigureFuelEconomyGauge(SemiCircularGauge gauge)
        {
            // Same region order as the speed gauge. The metric branch uses a shorter 0–30 scale
            // with four minor ticks per interval, while the others run 0–60 with one.
            if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
            {
                gauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60 };
                gauge.Units = ResourceStrings.Lookup(14898);
                gauge.GaugeType = SemiCircularGaugeType.FuelEconomyUS;
                gauge.MinorTickCount = 1;
            }
            else if (RegionInfo.CurrentRegion.IsMetric)
            {
                gauge.Labels = new List<int>() { 0, 10, 20, 30 };
                gauge.MinorTickCount = 4;
                gauge.Units = ResourceStrings.Lookup(14859);
                gauge.GaugeType = SemiCircularGaugeType.FuelEconomyMetric;
            }
            else
            {
                gauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60 };
                gauge.Units = ResourceStrings.Lookup(14851);
                gauge.GaugeType = SemiCircularGaugeType.FuelEconomyImperialUS;
                gauge.MinorTickCount = 1;
            }

            // Centred whatever the orientation, unlike the side gauges.
            gauge.GaugePosition = SemiCircularGaugePosition.Centred;

            gauge.Description = ResourceStrings.Lookup(14876);
            gauge.DisplayDigitalValue = true;
            gauge.StringFormat = ResourceStrings.Lookup(14951);
            gauge.DrawSighter = false;
            gauge.GaugeAnimationSpeed = animationSpeed;

            // Only the fuel-economy gauge is wired for full-screen requests here.
            gauge.FullScreenRequestReceived += new FullScreenRequestEventHandler(OnFullScreenRequested);
        }

        //Engine Load
        private void ConfigureEngineLoadGauge(SemiCircularGauge gauge)
        {
            gauge.Labels = new List<int>() { 0, 20, 40, 60, 80, 100 };
            gauge.Description = ResourceStrings.Lookup(14944);
            gauge.DescriptionExtra = string.Empty;
            gauge.Units = ResourceStrings.Lookup(14927);
            gauge.DisplayDigitalValue = true;
            gauge.DrawSighter = false;
            gauge.Multiplier = 1F;
            gauge.MinorTickCount = 1;
            gauge.GaugeType = SemiCircularGaugeType.EngineLoad;
            gauge.StringFormat = ResourceStrings.Lookup(14951);
            gauge.GaugePosition = orientation == Orientation.Portrait ? SemiCircularGaugePosition.Right : SemiCircularGaugePosition.Left;
            gauge.GaugeAnimationSpeed = animationSpeed;
        }

        //Absolute Load
        private void ConfigureAbsoluteLoadGauge(SemiCircularGauge gauge)
        {
            // Labels go to 400 in steps of 50, against 0–100 on the engine-load gauge, though both
            // use the same units string.
            gauge.Labels = new List<int>() { 0, 50, 100, 150, 200, 250, 300, 350, 400 };
            gauge.Units = ResourceStrings.Lookup(14927);
            gauge.StringFormat = ResourceStrings.Lookup(14951);
            gauge.Multiplier = 1F;
            gauge.DrawSighter = false;
            gauge.Description = ResourceStrings.Lookup(14925);
            gauge.DescriptionExtra = string.Empty;
            gauge.GaugeType = SemiCircularGaugeType.EngineLoadAbsolute;
            gauge.MinorTickCount = 1;
            gauge.DisplayDigitalValue = true;
            gauge.GaugePosition = orientation == Orientation.Portrait ? SemiCircularGaugePosition.Right : SemiCircularGaugePosition.Left;
            gauge.GaugeAnimationSpeed = animationSpeed;
        }

        //MAF
        private void ConfigureMassAirFlowGauge(SemiCircularGauge gauge)
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            // Metric runs 0–300 in steps of 50 with one minor tick. Otherwise the scale is 0–40 in
            // steps of 5 with no minor ticks and a different format string.
            if (isMetric)
            {
                gauge.Labels = new List<int>() { 0, 50, 100, 150, 200, 250, 300 };
                gauge.Units = ResourceStrings.Lookup(9644);
                gauge.StringFormat = ResourceStrings.Lookup(14931);
                gauge.MinorTickCount = 1;
            }
            else
            {
                gauge.Labels = new List<int>() { 0, 5, 10, 15, 20, 25, 30, 35, 40 };
                gauge.Units = ResourceStrings.Lookup(9640);
                gauge.StringFormat = ResourceStrings.Lookup(14951);
                gauge.MinorTickCount = 0;
            }

            gauge.GaugeType = SemiCircularGaugeType.MassAirFlow;
            gauge.GaugePosition = orientation == Orientation.Portrait ? SemiCircularGaugePosition.Right : SemiCircularGaugePosition.Left;
            gauge.Description = ResourceStrings.Lookup(9633);
            gauge.DescriptionExtra = string.Empty;
            gauge.Multiplier = 1F;
            gauge.DisplayDigitalValue = true;
            gauge.DrawSighter = false;
            gauge.GaugeAnimationSpeed = animationSpeed;
        }

        //IMP
        private void ConfigureManifoldPressureGauge(SemiCircularGauge gauge)
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;
            if (isMetric)
            {
                gauge.Labels = new List<int>() { 0, 40, 80, 120, 160, 200, 240 };
                gauge.Units = ResourceStrings.Lookup(9614);
                gauge.MinorTickCount = 1;
            }
            else
            {
                gauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80 };
                gauge.Units = ResourceStrings.Lookup(9610);
                gauge.MinorTickCount = 1;
            }

            gauge.GaugeType = SemiCircularGaugeType.IntakeManifoldPressure;
            gauge.GaugePosition = orientation == Orientation.Portrait ? SemiCircularGaugePosition.Right : SemiCircularGaugePosition.Left;
            gauge.Description = ResourceStrings.Lookup(9605);
            gauge.DescriptionExtra = string.Empty;
            gauge.DrawSighter = false;
            gauge.Multiplier = 1F;
            gauge.DisplayDigitalValue = true;
            gauge.StringFormat = ResourceStrings.Lookup(14951);
            gauge.GaugeAnimationSpeed = animationSpeed;
        }

        //IMP2
        private void ConfigureBoostPressureGauge(SemiCircularGauge gauge)
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;
            if (isMetric)
            {
                // The metric branch sets Multiplier to 10, which OnManifoldPressureReceived checks
                // before dividing incoming values by 10; the non-metric branch uses 1 and its
                // values pass through unchanged.
                gauge.Labels = new List<int>() { 0, 40, 80, 120, 160, 200 };
                gauge.Units = ResourceStrings.Lookup(9614);
                gauge.MinorTickCount = 1;
                gauge.Multiplier = 10F;
                gauge.DescriptionExtra = ResourceStrings.Lookup(9703);
            }
            else
            {
                gauge.Labels = new List<int>() { 0, 50, 100, 150, 200, 250, 300 };
                gauge.Units = ResourceStrings.Lookup(9699);
                gauge.DescriptionExtra = string.Empty;
                gauge.MinorTickCount = 1;
                gauge.Multiplier = 1F;
            }

            gauge.GaugeType = SemiCircularGaugeType.IntakeManifoldPressure0x87;
            gauge.GaugePosition = orientation == Orientation.Portrait ? SemiCircularGaugePosition.Right : SemiCircularGaugePosition.Left;
            gauge.DrawSighter = false;
            gauge.DisplayDigitalValue = true;
            gauge.StringFormat = ResourceStrings.Lookup(14931);
            gauge.Description = ResourceStrings.Lookup(9727);
            gauge.GaugeAnimationSpeed = animationSpeed;
        }

        //BP
        private void ConfigureBarometricPressureGauge(SemiCircularGauge gauge)
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;
            if (isMetric)
            {
                gauge.Labels = new List<int>() { 0, 40, 80, 120, 160, 200, 240 };
                gauge.Units = ResourceStrings.Lookup(9614);
                gauge.StringFormat = ResourceStrings.Lookup(13965);
            }
            else
            {
                gauge.Labels = new List<int>() { 0, 10, 20, 30, 40, 50, 60, 70, 80 };
                gauge.Units = ResourceStrings.Lookup(9610);
                gauge.StringFormat = ResourceStrings.Lookup(14951);
            }

            gauge.MinorTickCount = 1;

            gauge.GaugeType = SemiCircularGaugeType.BarometricPressure;
            gauge.Multiplier = 1F;
            gauge.DisplayDigitalValue = true;
            gauge.DescriptionExtra = string.Empty;
            // Positioned CentredTop and wired for replace-gauge requests instead of full-screen
            // ones.
            gauge.GaugePosition = SemiCircularGaugePosition.CentredTop;
            gauge.DrawSighter = false;
            gauge.Description = ResourceStrings.Lookup(9665);

            gauge.ReplaceGaugeRequestReceived += new ReplaceGaugeRequestEventHandler(OnReplaceGaugeRequested);
        }

        private void OnReplaceGaugeRequested(object sender, ReplaceGaugeRequestEventArgs e)
        {
        }

        private void ReplaceGauge(SemiCircularGauge oldGauge, SemiCircularGauge newGauge)
        {
            // Returns quietly when the old gauge is not attached to a parent.
            ViewGroup parent = (ViewGroup)oldGauge.Parent;

            if (parent == null)
                return;

            int index = parent.IndexOfChild(oldGauge);

            // Adding the new gauge at the old index keeps its place among its siblings, and it
            // takes its own LayoutParameters.
            parent.RemoveViewAt(index);
            parent.AddView(newGauge, index, newGauge.LayoutParameters);
        }
        #endregion

        #region Subscriptions
        internal void SubscribeToInterpreter()
        {
            // The interpreter's event names do not match the data their handlers take; each
            // pairing is set by the handler and delegate type.
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 += new EngineLoadHandler(OnEngineLoadReceived);
            App.Current.OBDService.OBDInterpreter.StatusChanged2 += new EventHandler81(OnSpeedReceived);
            App.Current.OBDService.OBDInterpreter.Connected += new AirFlowHandler(OnAirFlowReceived);
            App.Current.OBDService.OBDInterpreter.Channel8Updated += new ManifoldPressureHandler(OnManifoldPressureReceived);
            App.Current.OBDService.OBDInterpreter.SessionEnded += new IntakeManifoldPressureHandler(OnBoostPressureReceived);
            App.Current.OBDService.OBDInterpreter.AlertRaised += new DataReceivedHandler(OnFuelRateMafReceived);
            App.Current.OBDService.OBDInterpreter.AdapterChanged += new AbsoluteLoadHandler(OnAbsoluteLoadReceived);
            App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived += new FuelRate5EHandler(OnFuelRate5EReceived);
            App.Current.OBDService.OBDInterpreter.DataReceived2 += new EventHandler80(OnRpmReceived);
            App.Current.OBDService.OBDInterpreter.FrameReceived += new StatusHandler(OnStatusReceived);
            App.Current.OBDService.OBDInterpreter.Closed += new FuelRateMapHandler(OnFuelRateMapReceived);
        }

        internal void UnsubscribeFromInterpreter()
        {
            // Removal with a new delegate instance works because C# matches delegates by target
            // and method. The order may differ from SubscribeToInterpreter, but every handler
            // added there is removed here.
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= new EngineLoadHandler(OnEngineLoadReceived);
            App.Current.OBDService.OBDInterpreter.AlertRaised -= new DataReceivedHandler(OnFuelRateMafReceived);
            App.Current.OBDService.OBDInterpreter.DataReceived2 -= new EventHandler80(OnRpmReceived);
            App.Current.OBDService.OBDInterpreter.Channel8Updated -= new ManifoldPressureHandler(OnManifoldPressureReceived);
            App.Current.OBDService.OBDInterpreter.SessionEnded -= new IntakeManifoldPressureHandler(OnBoostPressureReceived);
            App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived -= new FuelRate5EHandler(OnFuelRate5EReceived);
            App.Current.OBDService.OBDInterpreter.Connected -= new AirFlowHandler(OnAirFlowReceived);
            App.Current.OBDService.OBDInterpreter.FrameReceived -= new StatusHandler(OnStatusReceived);
            App.Current.OBDService.OBDInterpreter.AdapterChanged -= new AbsoluteLoadHandler(OnAbsoluteLoadReceived);
            App.Current.OBDService.OBDInterpreter.StatusChanged2 -= new EventHandler81(OnSpeedReceived);
            App.Current.OBDService.OBDInterpreter.Closed -= new FuelRateMapHandler(OnFuelRateMapReceived);
        }
        #endregion

        #region Gauge Updates
        private void OnRpmReceived(object sender, RpmEventArgs e)
        {
            // No null check: rpmGauge is always found in OnCreateView, so this relies on the view
            // having been created.
            rpmGauge.UpdateValue(e.Rpm / 1000F);
        }

        private void OnSpeedReceived(object sender, SpeedEventArgs e)
        {
            // Values go straight onto the dial with no unit conversion here, so they must already
            // match the units chosen in ConfigureSpeedGauge.
            speedGauge.UpdateValue((float)e.PreferredSpeed);
        }

        private void OnEngineLoadReceived(object sender, EngineLoadEventArgs e)
        {
            // loadGauge stays null when neither load PID is supported. This and
            // OnAbsoluteLoadReceived have no null check, unlike the air-flow and pressure
            // handlers.
            loadGauge.UpdateValue(e.PercentValue);
        }

        private void OnAirFlowReceived(object sender, AirFlowEventArgs e)
        {
            // Null-conditional, since gauge5 may have been given to pressureGauge, leaving
            // airFlowGauge unset.
            airFlowGauge?.UpdateValue((float)e.PreferredPressure);
        }

        private void OnBoostPressureReceived(object sender, BoostPressureEventArgs e)
        {
            pressureGauge?.UpdateValue((float)e.LocalizedPressure);
        }

        private void OnManifoldPressureReceived(object sender, ManifoldPressureEventArgs e)
        {
            // With ?. the whole call, including the Multiplier read in its argument, is skipped
            // when pressureGauge is null. Example: Value1Display 250 on the metric boost gauge
            // (Multiplier 10) becomes 25; on the manifold gauge (Multiplier 1) it stays 250.
            pressureGauge?.UpdateValue(pressureGauge.Multiplier == 10 ? (float)e.Value1Display / 10 : (float)e.Value1Display);
        }

        private void OnAbsoluteLoadReceived(object sender, AbsoluteLoadEventArgs e)
        {
            loadGauge.UpdateValue((float)e.PercentValue);
        }

        private void OnFuelRateMafReceived(object sender, FuelRateMafEventArgs e)
        {
            // Every fuel handler filters on calculationMethod, so only events from the selected
            // method move the gauge. Its region branches mirror ConfigureFuelEconomyGauge so the
            // value matches the dial's scale.
            if (calculationMethod == FuelConsumptionCalculationMethod.MAF)
            {
                if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantMpgUk);
                }
                else if (RegionInfo.CurrentRegion.IsMetric)
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantLitresPer100Km);
                }
                else
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantMpgUs);
                }
            }
        }

        private void OnFuelRateMapReceived(object sender, AdapterVersionArgs e)
        {
            // Serves both MAP and MAP87, which share the scale factor and offset set in OnStart.
            if (calculationMethod == FuelConsumptionCalculationMethod.MAP | calculationMethod == FuelConsumptionCalculationMethod.MAP87)
            {
                if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantImperialMpgFlow);
                }
                else if (RegionInfo.CurrentRegion.IsMetric)
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantPer100Flow);
                }
                else
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantUsMpgFlow);
                }
            }
        }

        private void OnFuelRate5EReceived(object sender, FuelRate5EEventArgs e)
        {
            if (calculationMethod == FuelConsumptionCalculationMethod.FuelRate0x5E)
            {
                if (RegionInfo.CurrentRegion.TwoLetterISORegionName == ResourceStrings.Lookup(15051))
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantImperialMpg);
                }
                else if (RegionInfo.CurrentRegion.IsMetric)
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantPer100);
                }
                else
                {
                    fuelEconomyGauge.UpdateValue((float)e.InstantUsMpg);
                }
            }
        }

        private void OnStatusReceived(object sender, SensorDataArgs e)
        {
        }

        private void OnFullScreenRequested(object sender, FullScreenRequestEventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(FullScreenFuelGaugeActivity));

            // The gauge type goes to the full-screen activity as an int extra, so the receiving
            // side has to cast it back.
            intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.SemiCircularGaugeType);

            StartActivity(intent);
        }
        #endregion

        internal void ShowMessage(string title, string message)
        {
            // Cancelable false means the user cannot dismiss the dialog with back or an outside
            // tap. Activity must be attached, since its SupportFragmentManager shows the dialog.
            DetailDialogFragment dialog = DetailDialogFragment.Create(title, message);
            dialog.Cancelable = false;
            dialog.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(9512));
        }
    }
}
