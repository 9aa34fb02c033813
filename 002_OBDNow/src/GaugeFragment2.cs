/*
 * Shows one semicircular fuel-economy gauge whose units, scale and incoming readings follow the
 * device's current region. OnCreate reads the keep-screen-on preference and sets the window flag.
 * OnCreateView then inflates the layout, finds the gauge and configures it. While the fragment is
 * resumed, four OBD interpreter events are handled. Each handler repeats the same region test as
 * SetGaugePreferences, so the value pushed matches the gauge's labels. The flag is cleared in
 * OnDestroy and the gauge is disposed in OnDestroyView.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using System.Globalization;
using Android.Preferences;

using com.cynotec.OBDIIAndroid;
using SkiaSharp.Views.Android;
using SkiaSharp;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    class GaugeFragment2 : Fragment
    {
        /// <summary>
        /// Static, so the value written by ForGaugeType is shared by every instance of this
        /// fragment and the most recent call wins.
        /// </summary>
        static SemiCircularGaugeType _GaugeType;

        /// <summary>
        /// Assigned in OnCreateView and disposed in OnDestroyView; the event handlers write to it,
        /// so they must be detached (OnPause) before the view is torn down.
        /// </summary>
        SemiCircularGauge _Gauge;
        SKColor _BackgroundColour;
        /// <summary>
        /// Cached from preferences so OnDestroy clears the window flag only when OnCreate added it.
        /// </summary>
        bool _KeepScreenOn;

        static internal GaugeFragment2 ForGaugeType(SemiCircularGaugeType gaugeType)
        {
            var gaugeFragment = new GaugeFragment2();
            _GaugeType = gaugeType;
            return gaugeFragment;
        }
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Android.Content.ISharedPreferences sharedPreferences;
            sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(Activity);
            // Defaults to true when the preference has never been saved.
            _KeepScreenOn = sharedPreferences.GetBoolean("pref_keep_screen_on", true);

            if (_KeepScreenOn == true)
            {
                Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn); //keep screen on
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View overallView = inflater.Inflate(Resource.Layout.Single_Gauge_Fragment, container, false);

            _Gauge = overallView.FindViewById<SemiCircularGauge>(Resource.Id.SingleGauge);

            SetGaugePreferences(_Gauge);

            _BackgroundColour = SKColor.Parse("#223E4D");
            overallView.SetBackgroundColor(_BackgroundColour.ToColor());

            return overallView;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Pairing this with the unsubscribe in OnPause keeps the handlers attached only while
            // resumed. Each resume/pause cycle adds and removes exactly one handler per event, so
            // duplicates do not build up.
            SubscribeToObd();
        }
        public override void OnPause()
        {
            base.OnPause();

            UnsubscribeFromObd();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();

            // Only undo the flag if this fragment set it.
            if (_KeepScreenOn == true)
            {
                Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn); //allow screen to power off now
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _Gauge.Dispose();
        }

        void SetGaugePreferences(SemiCircularGauge semiCircularGauge)
        {
            // The US test wins first, so a US region gets US mpg whatever IsMetric says. A metric
            // region gets labels 0–30 with 4 minor ticks between labels. Every other region gets
            // 0–60 mpg with 1 minor tick.
            bool IsInAmerica = RegionInfo.CurrentRegion.TwoLetterISORegionName == "US";

            if (IsInAmerica == true)
            {
                semiCircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60 };
                semiCircularGauge.Units = "MPG";
                semiCircularGauge.GaugeType = SemiCircularGaugeType.FuelEconomyImperialUS;
                semiCircularGauge.MinorTickCount = 1;
            }
            else
            {
                if (RegionInfo.CurrentRegion.IsMetric == true)
                {
                    semiCircularGauge.Labels = new List<int> { 0, 10, 20, 30};
                    semiCircularGauge.Units = "l/100km";
                    semiCircularGauge.GaugeType = SemiCircularGaugeType.FuelEconomyMetric;
                    semiCircularGauge.MinorTickCount = 4;
                }
                else
                {
                    semiCircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60 };
                    semiCircularGauge.Units = "MPG";
                    semiCircularGauge.GaugeType = SemiCircularGaugeType.FuelEconomyImperialUS;
                    semiCircularGauge.MinorTickCount = 1;
                }
            }

            semiCircularGauge.GaugePosition = SemiCircularGaugePosition.Centred;
            semiCircularGauge.DisplayDigitalValue = true;
            // Pads to two integer digits and one decimal, e.g. 7.45 is shown as "07.5" (7.45
            // rounds half away from zero).
            semiCircularGauge.StringFormat = "{0:00.0}";

            semiCircularGauge.Description = "Fuel Economy";

            semiCircularGauge.DrawSighter = false;
        }
        internal void SubscribeToObd()
        {
            // Each event is bound to one handler; the handler's parameter type fixes which event
            // args it reads.
            App.Current.OBDService.OBDInterpreter.AlertRaised += On_OBDIntepreter_FuelRateMafChanged;
            App.Current.OBDService.OBDInterpreter.Closed += On_OBDIntepreter_FuelRateMapChanged;
            App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived += On_OBDIntepreter_FuelChanged;
            App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived += On_OBDIntepreter_FuelRate5EChanged;
        }

        internal void UnsubscribeFromObd()
        {
            App.Current.OBDService.OBDInterpreter.AlertRaised -= On_OBDIntepreter_FuelRateMafChanged;
            App.Current.OBDService.OBDInterpreter.Closed -= On_OBDIntepreter_FuelRateMapChanged;
            App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived -= On_OBDIntepreter_FuelChanged;
            App.Current.OBDService.OBDInterpreter.FuelConsumption5eEngineRateReceived -= On_OBDIntepreter_FuelRate5EChanged;
        }
        /// <summary>
        /// Chooses the reading whose units match the scale set in SetGaugePreferences. The region
        /// is re-read on every event rather than cached, using the same order: US first, then
        /// IsMetric.
        /// </summary>
        void On_OBDIntepreter_FuelRateMafChanged(object sender, FuelRateMafEventArgs args)
        {
            bool IsInAmerica = RegionInfo.CurrentRegion.TwoLetterISORegionName == "US";

            if (IsInAmerica == true)
            {
                _Gauge.UpdateValue((float)args.InstantMpgUs);
                return;
            }
            if (RegionInfo.CurrentRegion.IsMetric == true)
            {
                _Gauge.UpdateValue((float)args.InstantLitresPer100Km);
            }
            else
            {
                _Gauge.UpdateValue((float)args.InstantMpgUk);
            }
        }

        /// <summary>
        /// Same region selection as the other handlers, taking the flow-based values from
        /// AdapterVersionArgs.
        /// </summary>
        void On_OBDIntepreter_FuelRateMapChanged(object sender, AdapterVersionArgs args)
        {
            bool IsInAmerica = RegionInfo.CurrentRegion.TwoLetterISORegionName == "US";

            if (IsInAmerica == true)
            {
                _Gauge.UpdateValue((float)args.InstantUsMpgFlow);
                return;
            }
            if (RegionInfo.CurrentRegion.IsMetric == true)
            {
                _Gauge.UpdateValue((float)args.InstantPer100Flow);
            }
            else
            {
                _Gauge.UpdateValue((float)args.InstantImperialMpgFlow);
            }
        }

        /// <summary>
        /// Same region selection, reading the instantaneous values carried by FuelRate5EEventArgs.
        /// </summary>
        void On_OBDIntepreter_FuelRate5EChanged(object sender, FuelRate5EEventArgs args)
        {
            bool IsInAmerica = RegionInfo.CurrentRegion.TwoLetterISORegionName == "US";

            if (IsInAmerica == true)
            {
                _Gauge.UpdateValue((float)args.InstantUsMpg);
                return;
            }
            if (RegionInfo.CurrentRegion.IsMetric == true)
            {
                _Gauge.UpdateValue((float)args.InstantPer100);
            }
            else
            {
                _Gauge.UpdateValue((float)args.InstantImperialMpg);
            }
        }

        /// <summary>
        /// The value comes from static members of FuelRate5EEventArgs, not from args. The gauge
        /// therefore shows whatever those averages hold at the moment this event fires.
        /// </summary>
        void On_OBDIntepreter_FuelChanged(object sender, FuelEventArgs args)
        {
            bool IsInAmerica = RegionInfo.CurrentRegion.TwoLetterISORegionName == "US";

            if (IsInAmerica == true)
            {
                _Gauge.UpdateValue((float)FuelRate5EEventArgs.AverageMpgUs);
                return;
            }
            if (RegionInfo.CurrentRegion.IsMetric == true)
            {
                _Gauge.UpdateValue((float)FuelRate5EEventArgs.AverageRateValue);
            }
            else
            {
                _Gauge.UpdateValue((float)FuelRate5EEventArgs.AverageMpgImperial);
            }
        }
    }
}
