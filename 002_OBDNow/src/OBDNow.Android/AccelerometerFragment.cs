using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Xamarin.Android;
using System;
using System.Globalization;

namespace com.cynotec.OBDNow
{
    internal class ObdGraphFragment : Fragment
    {
        PlotView plot;
        PlotModel model;
        bool ShowMarkers = false;

        internal static ObdGraphFragment CreateInstance()
        {
            var frag4 = new ObdGraphFragment { RetainInstance = true };
            return frag4;
        }

        public override Android.Views.View OnCreateView (LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.plot_view, container, false);
            plot = view.FindViewById<PlotView>(Resource.Id.plotView);

            HasOptionsMenu = true;

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            plot.Model = GetModel();
        }

        public override void OnResume()
        {
            base.OnResume();

            SubscribeToSensors();
        }

        public override void OnPause()
        {
            base.OnPause();

            UnsubscribeFromSensors();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.history_menu, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_use_mph:
                    ShowMarkers = !ShowMarkers;
                    break;
                default:
                    return base.OnOptionsItemSelected(item);
            }
            return true;
        }

        internal void SubscribeToSensors()
        {
            App.Current.OBDService.OBDInterpreter.EngineLoadChanged += new EngineLoadHandler(OnEngineLoadChanged);
            App.Current.OBDService.OBDInterpreter.CoolantTemperatureChanged += new CoolantTemperatureHandler(OnCoolantTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.Reading05Changed += new EventHandler13(OnReading05Changed);
            App.Current.OBDService.OBDInterpreter.FaultChanged += new EventHandler70(OnFaultChanged);
            App.Current.OBDService.OBDInterpreter.Reading07Changed += new EventHandler71(OnReading07Changed);
            App.Current.OBDService.OBDInterpreter.Reading08Changed += new EventHandler72(OnReading08Changed);
            App.Current.OBDService.OBDInterpreter.FuelPressureChanged += new FuelPressureHandler(OnFuelPressureChanged);
            App.Current.OBDService.OBDInterpreter.IntakeManifoldPressureChanged += new IntakeManifoldPressureHandler(OnIntakeManifoldPressureChanged);
            App.Current.OBDService.OBDInterpreter.RpmChanged += new EventHandler80(OnRpmChanged);
            App.Current.OBDService.OBDInterpreter.SpeedChanged += new EventHandler81(OnSpeedChanged);
            App.Current.OBDService.OBDInterpreter.IgnitionTimingChanged += new IgnitionTimingHandler(OnIgnitionTimingChanged);
            App.Current.OBDService.OBDInterpreter.AirIntakeTemperatureChanged += new AirIntakeTemperatureHandler(OnAirIntakeTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.AirFlowChanged += new AirFlowHandler(OnAirFlowChanged);
            App.Current.OBDService.OBDInterpreter.ThrottlePositionChanged += new ThrottlePositionHandler(OnThrottlePositionChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged += new EventHandler46(OnProtocolChanged);
            App.Current.OBDService.OBDInterpreter.ErrorChanged += new EventHandler39(OnErrorChanged);
            App.Current.OBDService.OBDInterpreter.FuelRailPressureChanged += new EventHandler40(OnFuelRailPressureChanged);
            App.Current.OBDService.OBDInterpreter.Reading25Changed += new EventHandler41(OnReading25Changed);
            App.Current.OBDService.OBDInterpreter.ReadingChanged += new EventHandler18(OnReadingChanged);
            App.Current.OBDService.OBDInterpreter.LoadChanged += new EventHandler19(OnLoadChanged);
            App.Current.OBDService.OBDInterpreter.BatteryChanged += new EventHandler20(OnBatteryChanged);
            App.Current.OBDService.OBDInterpreter.FuelLevelChanged += new FuelLevelHandler(OnFuelLevelChanged);
            App.Current.OBDService.OBDInterpreter.OxygenChanged += new EventHandler32(OnOxygenChanged);
            App.Current.OBDService.OBDInterpreter.BarometricPressureChanged += new BarometricPressureHandler(OnBarometricPressureChanged);
            App.Current.OBDService.OBDInterpreter.FuelStateChanged += new EventHandler54(OnFuelStateChanged);
            App.Current.OBDService.OBDInterpreter.SensorDataChanged += new SensorDataHandler(OnSensorDataChanged);
            App.Current.OBDService.OBDInterpreter.ControlModuleVoltageChanged += new ControlModuleVoltageHandler(OnControlModuleVoltageChanged);
            App.Current.OBDService.OBDInterpreter.AbsoluteLoadChanged += new AbsoluteLoadHandler(OnAbsoluteLoadChanged);
            App.Current.OBDService.OBDInterpreter.Reading38Changed += new EventHandler66(OnReading38Changed);
            App.Current.OBDService.OBDInterpreter.EmissionStateChanged += new EventHandler67(OnEmissionStateChanged);
            App.Current.OBDService.OBDInterpreter.AmbientAirTemperatureChanged += new AmbientAirTemperatureHandler(OnAmbientAirTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.IntakeTempChanged += new EventHandler68(OnIntakeTempChanged);
            App.Current.OBDService.OBDInterpreter.PressureStateChanged += new EventHandler34(OnPressureStateChanged);
            App.Current.OBDService.OBDInterpreter.FirstReadingChanged += new EventHandler35(OnFirstReadingChanged);
            App.Current.OBDService.OBDInterpreter.LoadStateChanged += new EventHandler36(OnLoadStateChanged);
            App.Current.OBDService.OBDInterpreter.MafChanged += new EventHandler37(OnMafChanged);
            App.Current.OBDService.OBDInterpreter.FourthReadingChanged += new EventHandler14(OnFourthReadingChanged);
            App.Current.OBDService.OBDInterpreter.FifthReading2Changed += new EventHandler58(OnFifthReading2Changed);
            App.Current.OBDService.OBDInterpreter.AmbientTempChanged += new EventHandler59(OnAmbientTempChanged);
            App.Current.OBDService.OBDInterpreter.BarometricReadingChanged += new EventHandler60(OnBarometricReadingChanged);
            App.Current.OBDService.OBDInterpreter.EvapPressureChanged += new EventHandler61(OnEvapPressureChanged);
            App.Current.OBDService.OBDInterpreter.FuelChanged += new EventHandler62(OnFuelChanged);
            App.Current.OBDService.OBDInterpreter.FuelPressureReadingChanged += new EventHandler63(OnFuelPressureReadingChanged);
            App.Current.OBDService.OBDInterpreter.IntakeChanged += new EventHandler64(OnIntakeChanged);
            App.Current.OBDService.OBDInterpreter.Reading57Changed += new EventHandler65(OnReading57Changed);
            App.Current.OBDService.OBDInterpreter.DistanceChanged += new EventHandler02(OnDistanceChanged);
            App.Current.OBDService.OBDInterpreter.ObdValueChanged += new EventHandler03(OnObdValueChanged);
            App.Current.OBDService.OBDInterpreter.EngineOilTemperatureChanged += new EngineOilTemperatureHandler(OnEngineOilTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.FuelValueChanged += new EventHandler05(OnFuelValueChanged);
            App.Current.OBDService.OBDInterpreter.EngineRpmChanged += new EventHandler50(OnEngineRpmChanged);
            App.Current.OBDService.OBDInterpreter.DemandedTorqueChanged += new DemandedTorqueHandler(OnDemandedTorqueChanged);
            App.Current.OBDService.OBDInterpreter.ActualTorqueChanged += new ActualTorqueHandler(OnActualTorqueChanged);
        }

        internal void UnsubscribeFromSensors()
        {
            App.Current.OBDService.OBDInterpreter.EngineLoadChanged -= new EngineLoadHandler(OnEngineLoadChanged);
            App.Current.OBDService.OBDInterpreter.CoolantTemperatureChanged -= new CoolantTemperatureHandler(OnCoolantTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.Reading05Changed -= new EventHandler13(OnReading05Changed);
            App.Current.OBDService.OBDInterpreter.FaultChanged -= new EventHandler70(OnFaultChanged);
            App.Current.OBDService.OBDInterpreter.Reading07Changed -= new EventHandler71(OnReading07Changed);
            App.Current.OBDService.OBDInterpreter.Reading08Changed -= new EventHandler72(OnReading08Changed);
            App.Current.OBDService.OBDInterpreter.FuelPressureChanged -= new FuelPressureHandler(OnFuelPressureChanged);
            App.Current.OBDService.OBDInterpreter.IntakeManifoldPressureChanged -= new IntakeManifoldPressureHandler(OnIntakeManifoldPressureChanged);
            App.Current.OBDService.OBDInterpreter.RpmChanged -= new EventHandler80(OnRpmChanged);
            App.Current.OBDService.OBDInterpreter.SpeedChanged -= new EventHandler81(OnSpeedChanged);
            App.Current.OBDService.OBDInterpreter.IgnitionTimingChanged -= new IgnitionTimingHandler(OnIgnitionTimingChanged);
            App.Current.OBDService.OBDInterpreter.AirIntakeTemperatureChanged -= new AirIntakeTemperatureHandler(OnAirIntakeTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.AirFlowChanged -= new AirFlowHandler(OnAirFlowChanged);
            App.Current.OBDService.OBDInterpreter.ThrottlePositionChanged -= new ThrottlePositionHandler(OnThrottlePositionChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged -= new EventHandler46(OnProtocolChanged);
            App.Current.OBDService.OBDInterpreter.ErrorChanged -= new EventHandler39(OnErrorChanged);
            App.Current.OBDService.OBDInterpreter.FuelRailPressureChanged -= new EventHandler40(OnFuelRailPressureChanged);
            App.Current.OBDService.OBDInterpreter.Reading25Changed -= new EventHandler41(OnReading25Changed);
            App.Current.OBDService.OBDInterpreter.ReadingChanged -= new EventHandler18(OnReadingChanged);
            App.Current.OBDService.OBDInterpreter.LoadChanged -= new EventHandler19(OnLoadChanged);
            App.Current.OBDService.OBDInterpreter.BatteryChanged -= new EventHandler20(OnBatteryChanged);
            App.Current.OBDService.OBDInterpreter.FuelLevelChanged -= new FuelLevelHandler(OnFuelLevelChanged);
            App.Current.OBDService.OBDInterpreter.OxygenChanged -= new EventHandler32(OnOxygenChanged);
            App.Current.OBDService.OBDInterpreter.BarometricPressureChanged -= new BarometricPressureHandler(OnBarometricPressureChanged);
            App.Current.OBDService.OBDInterpreter.FuelStateChanged -= new EventHandler54(OnFuelStateChanged);
            App.Current.OBDService.OBDInterpreter.SensorDataChanged -= new SensorDataHandler(OnSensorDataChanged);
            App.Current.OBDService.OBDInterpreter.ControlModuleVoltageChanged -= new ControlModuleVoltageHandler(OnControlModuleVoltageChanged);
            App.Current.OBDService.OBDInterpreter.AbsoluteLoadChanged -= new AbsoluteLoadHandler(OnAbsoluteLoadChanged);
            App.Current.OBDService.OBDInterpreter.Reading38Changed -= new EventHandler66(OnReading38Changed);
            App.Current.OBDService.OBDInterpreter.EmissionStateChanged -= new EventHandler67(OnEmissionStateChanged);
            App.Current.OBDService.OBDInterpreter.AmbientAirTemperatureChanged -= new AmbientAirTemperatureHandler(OnAmbientAirTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.IntakeTempChanged -= new EventHandler68(OnIntakeTempChanged);
            App.Current.OBDService.OBDInterpreter.PressureStateChanged -= new EventHandler34(OnPressureStateChanged);
            App.Current.OBDService.OBDInterpreter.FirstReadingChanged -= new EventHandler35(OnFirstReadingChanged);
            App.Current.OBDService.OBDInterpreter.LoadStateChanged -= new EventHandler36(OnLoadStateChanged);
            App.Current.OBDService.OBDInterpreter.MafChanged -= new EventHandler37(OnMafChanged);
            App.Current.OBDService.OBDInterpreter.FourthReadingChanged -= new EventHandler14(OnFourthReadingChanged);
            App.Current.OBDService.OBDInterpreter.FifthReading2Changed -= new EventHandler58(OnFifthReading2Changed);
            App.Current.OBDService.OBDInterpreter.AmbientTempChanged -= new EventHandler59(OnAmbientTempChanged);
            App.Current.OBDService.OBDInterpreter.BarometricReadingChanged -= new EventHandler60(OnBarometricReadingChanged);
            App.Current.OBDService.OBDInterpreter.EvapPressureChanged -= new EventHandler61(OnEvapPressureChanged);
            App.Current.OBDService.OBDInterpreter.FuelChanged -= new EventHandler62(OnFuelChanged);
            App.Current.OBDService.OBDInterpreter.FuelPressureReadingChanged -= new EventHandler63(OnFuelPressureReadingChanged);
            App.Current.OBDService.OBDInterpreter.IntakeChanged -= new EventHandler64(OnIntakeChanged);
            App.Current.OBDService.OBDInterpreter.Reading57Changed -= new EventHandler65(OnReading57Changed);
            App.Current.OBDService.OBDInterpreter.DistanceChanged -= new EventHandler02(OnDistanceChanged);
            App.Current.OBDService.OBDInterpreter.ObdValueChanged -= new EventHandler03(OnObdValueChanged);
            App.Current.OBDService.OBDInterpreter.EngineOilTemperatureChanged -= new EngineOilTemperatureHandler(OnEngineOilTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.FuelValueChanged -= new EventHandler05(OnFuelValueChanged);
            App.Current.OBDService.OBDInterpreter.EngineRpmChanged -= new EventHandler50(OnEngineRpmChanged);
            App.Current.OBDService.OBDInterpreter.DemandedTorqueChanged -= new DemandedTorqueHandler(OnDemandedTorqueChanged);
            App.Current.OBDService.OBDInterpreter.ActualTorqueChanged -= new ActualTorqueHandler(OnActualTorqueChanged);
        }
        readonly string logTag = "OxyTest";
        readonly double targetTime = 10;
        PlotModel GetModel ()
        {
            model = new PlotModel
            {
                Title = string.Empty,
                LegendOrientation = LegendOrientation.Horizontal,
                TitleFontSize = 14
            };

            var yAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IsZoomEnabled = true,
                IsPanEnabled = false
            };

            var timeAxisx = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Solid,
                Title = ResourceStrings.Lookup(11479),
                IntervalType = DateTimeIntervalType.Seconds,
                StringFormat = "hh:mm:ss",
                IsZoomEnabled = false,
                IsPanEnabled = false
            };

            model.TouchCompleted += OnModelTouchCompleted;

            var line = new LineSeries
            {
                StrokeThickness = 2,
                MarkerStroke = OxyColor.Parse("Black"),
                MarkerFill = OxyColor.Parse("Black"),
                Color = OxyColor.Parse("Black"),
            };

            model.Axes.Add(timeAxisx);
            model.Axes.Add(yAxis);

            model.Series.Add(line);

            return model;
        }

        void adjustValueAxis(SensorReading reading)
        {
            var yAxis = model.Axes[1];
            yAxis.Title = string.Empty;
            yAxis.Maximum = reading.MaxValue;
            yAxis.Minimum = reading.MinValue;
            yAxis.AbsoluteMaximum = reading.MaxValue;
            yAxis.AbsoluteMinimum = reading.MinValue;
        }

        void trimDataPoints(LineSeries line, DateTime datetime)
        {
            if (ShowMarkers)
            {
                line.MarkerType = MarkerType.Circle;
                line.Smooth = false;
            }
            else
            {
                line.MarkerType = MarkerType.None;
                line.Smooth = true;
            }

            var lower = DateTimeAxis.ToDouble(datetime.AddSeconds(targetTime * -1));
            int count = 0;

            while (line.Points[0].X < lower)
            {
                line.Points.RemoveAt(0);
                count++;
                Android.Util.Log.Verbose(logTag, "Got Count: " + count.ToString());
            }
        }

        void adjustAxesBT(LineSeries line)
        {
            var xAxis = model.Axes[0];
            xAxis.Minimum = line.Points[0].X;

            double timespan = targetTime;

            xAxis.IntervalLength = timespan;
            xAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(line.Points[0].X).AddSeconds(timespan));
        }

        void OnModelTouchCompleted(object sender, OxyTouchEventArgs args)
        {

            model.InvalidatePlot(true);
        }

        void plotValue(SensorReading reading, double value)
        {
            model.Title = ResourceStrings.Lookup(11319) + reading.SensorType.ToString() + ResourceStrings.Lookup(11313) + reading.Name + ResourceStrings.Lookup(11313) + reading.Units;

            adjustValueAxis(reading);

            var line = model.Series[0] as LineSeries;

            DateTime dt = DateTime.Now;

            line.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dt), value));
            trimDataPoints(line, dt);
            adjustAxesBT(line);

            model.InvalidatePlot(true);
        }

        private void OnEngineLoadChanged(object sender, EngineLoadEventArgs e)
        {
            plotValue(e, (double)e.Value);
        }

        private void OnCoolantTemperatureChanged(object sender, AlarmKind e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnReading05Changed(object sender, ReadingData05 e)
        {
            plotValue(e, e.Value);
        }

        private void OnFaultChanged(object sender, FaultEventArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnReading07Changed(object sender, ReadingData07 e)
        {
            plotValue(e, e.Value);
        }

        private void OnReading08Changed(object sender, ReadingData08 e)
        {
            plotValue(e, e.Value);
        }

        private void OnFuelPressureChanged(object sender, DiagnosticArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnIntakeManifoldPressureChanged(object sender, BoostPressureEventArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnRpmChanged(object sender, RpmEventArgs e)
        {
            plotValue(e, (double)e.Value);
        }

        private void OnSpeedChanged(object sender, SpeedEventArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnIgnitionTimingChanged(object sender, IgnitionTimingArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnAirIntakeTemperatureChanged(object sender, AirIntakeEventArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? e.MetricValue : e.ImperialValue);
        }

        private void OnAirFlowChanged(object sender, AirFlowEventArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnThrottlePositionChanged(object sender, FifthReadingArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnProtocolChanged(object sender, ProtocolArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnErrorChanged(object sender, ErrorArgs2 e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnFuelRailPressureChanged(object sender, FuelRailPressureData e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnReading25Changed(object sender, ReadingData25 e)
        {
            plotValue(e, e.Value);
        }

        private void OnReadingChanged(object sender, ReadingChangedArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnLoadChanged(object sender, LoadArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnBatteryChanged(object sender, BatteryArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnFuelLevelChanged(object sender, FuelLevelData e)
        {
            plotValue(e, e.Value);
        }

        private void OnOxygenChanged(object sender, OxygenArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnBarometricPressureChanged(object sender, AlertArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnFuelStateChanged(object sender, FuelStateArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnSensorDataChanged(object sender, SensorEventArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnControlModuleVoltageChanged(object sender, ControlModuleVoltageData e)
        {
            plotValue(e, e.Value);
        }

        private void OnAbsoluteLoadChanged(object sender, AbsoluteLoadEventArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnReading38Changed(object sender, ReadingData38 e)
        {
            plotValue(e, e.Value);
        }

        private void OnEmissionStateChanged(object sender, EmissionStateArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnAmbientAirTemperatureChanged(object sender, AmbientAirTemperatureArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnIntakeTempChanged(object sender, IntakeTempArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnPressureStateChanged(object sender, PressureStateArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnFirstReadingChanged(object sender, FirstReadingArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnLoadStateChanged(object sender, LoadStateArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnMafChanged(object sender, MafArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnFourthReadingChanged(object sender, FourthReadingArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnFifthReading2Changed(object sender, FifthReadingArgs2 e)
        {
            plotValue(e, e.Value);
        }

        private void OnAmbientTempChanged(object sender, AmbientTempArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricValue : (double)e.ImperialValue);
        }

        private void OnBarometricReadingChanged(object sender, BarometricPressureArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? e.MetricValue : e.ImperialValue);
        }

        private void OnEvapPressureChanged(object sender, EvapPressureArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnFuelChanged(object sender, FuelChangedArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnFuelPressureReadingChanged(object sender, FuelPressureArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnIntakeChanged(object sender, IntakeChangedArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnReading57Changed(object sender, ReadingData57 e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? e.MetricValue : e.ImperialValue);
        }

        private void OnDistanceChanged(object sender, DistanceArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnObdValueChanged(object sender, ObdEventArgs e)
        {
            plotValue(e, e.Value);
        }

        private void OnEngineOilTemperatureChanged(object sender, EngineOilTemperatureData e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? e.MetricValue : e.ImperialValue);
        }

        private void OnFuelValueChanged(object sender, FuelEventArgs e)
        {
            double value;

            if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
                value = e.UsValue;
            else
                value = RegionInfo.CurrentRegion.IsMetric ? e.MetricValue : e.ImperialValue;

            plotValue(e, value);
        }

        private void OnEngineRpmChanged(object sender, EngineRpmKeys e)
        {
            plotValue(e, e.Value);
        }

        private void OnDemandedTorqueChanged(object sender, CoolantKeys e)
        {
            plotValue(e, e.Value);
        }

        private void OnActualTorqueChanged(object sender, ActualTorqueData e)
        {
            plotValue(e, e.Value);
        }
    }
}
