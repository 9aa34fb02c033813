/*
 * Draws live OBD interpreter readings as one line chart that scrolls to show the last ten seconds.
 * OnStart builds a fresh OxyPlot model for the PlotView. OnResume attaches one handler per
 * interpreter event and OnPause detaches them all, so the model already exists when any reading
 * arrives. Each handler picks one number from its event argument, choosing metric or imperial
 * where both exist, and hands it to plotValue. plotValue retitles and rescales the chart, appends
 * a timestamped point, drops stale points, slides the time axis and redraws.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Series;
using OxyPlot.Xamarin.Android;
using System;
using System.Globalization;

namespace com.cynotec.OBDNow
{
    internal class ObdGraphFragment : Fragment
    {
        /// <summary>
        /// Looked up again in every OnCreateView, because a retained fragment keeps its fields
        /// while its view is destroyed and rebuilt.
        /// </summary>
        PlotView plot;
        /// <summary>
        /// Replaced by GetModel on each OnStart and read by plotValue and the axis helpers; Android
        /// runs OnStart before OnResume, so it is set before SubscribeToSensors lets any handler
        /// run.
        /// </summary>
        PlotModel model;
        /// <summary>
        /// True draws circle markers joined by straight segments, false draws no markers along a
        /// canonical spline; trimDataPoints reads it on every point, so a toggle shows with the
        /// next reading.
        /// </summary>
        bool ShowMarkers = false;

        /// <summary>
        /// RetainInstance keeps this object and its fields across configuration changes such as
        /// rotation, while the view is still recreated through OnCreateView.
        /// </summary>
        internal static ObdGraphFragment CreateInstance()
        {
            var frag4 = new ObdGraphFragment { RetainInstance = true };
            return frag4;
        }

        /// <summary>
        /// Only inflates the layout and finds the PlotView; the chart has no model until OnStart
        /// assigns one.
        /// </summary>
        public override Android.Views.View OnCreateView (LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself; the container only supplies layout parameters.
            var view = inflater.Inflate(Resource.Layout.plot_view, container, false);
            plot = view.FindViewById<PlotView>(Resource.Id.plotView);

            // Without this flag Android never calls OnCreateOptionsMenu, so the marker toggle
            // would not be offered.
            HasOptionsMenu = true;

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // A new model on each start discards points plotted during earlier visits; GetModel
            // also stores it in the model field the handlers use.
            plot.Model = GetModel();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Paired with the detach in OnPause so each handler is attached once per resume;
            // attaching twice would make every reading add two points.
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

            // The history_menu resource supplies the action_use_mph item that
            // OnOptionsItemSelected handles.
            inflater.Inflate(Resource.Menu.history_menu, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only action_use_mph is handled, by flipping ShowMarkers; returning true marks the
            // selection consumed, and any other item goes to the base class.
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

        /// <summary>
        /// Each line binds one interpreter event to the handler its delegate type expects; every
        /// handler ends in plotValue, so all of them write into the one series.
        /// </summary>
        internal void SubscribeToSensors()
        {
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 += new EngineLoadHandler(OnEngineLoadChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged += new CoolantTemperatureHandler(OnCoolantTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.ResponseParsed += new EventHandler13(OnReading05Changed);
            App.Current.OBDService.OBDInterpreter.PollCompleted += new EventHandler70(OnFaultChanged);
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound += new EventHandler71(OnReading07Changed);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated += new EventHandler72(OnReading08Changed);
            App.Current.OBDService.OBDInterpreter.SessionStarted += new FuelPressureHandler(OnFuelPressureChanged);
            App.Current.OBDService.OBDInterpreter.SessionEnded += new IntakeManifoldPressureHandler(OnIntakeManifoldPressureChanged);
            App.Current.OBDService.OBDInterpreter.DataReceived2 += new EventHandler80(OnRpmChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged2 += new EventHandler81(OnSpeedChanged);
            App.Current.OBDService.OBDInterpreter.ErrorOccurred += new IgnitionTimingHandler(OnIgnitionTimingChanged);
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 += new AirIntakeTemperatureHandler(OnAirIntakeTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.Connected += new AirFlowHandler(OnAirFlowChanged);
            App.Current.OBDService.OBDInterpreter.Disconnected += new ThrottlePositionHandler(OnThrottlePositionChanged);
            App.Current.OBDService.OBDInterpreter.RequestSent += new EventHandler46(OnProtocolChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived3 += new EventHandler39(OnErrorChanged);
            App.Current.OBDService.OBDInterpreter.ProgressChanged3 += new EventHandler40(OnFuelRailPressureChanged);
            App.Current.OBDService.OBDInterpreter.Completed += new EventHandler41(OnReading25Changed);
            App.Current.OBDService.OBDInterpreter.Cancelled += new EventHandler18(OnReadingChanged);
            App.Current.OBDService.OBDInterpreter.ResultReady += new EventHandler19(OnLoadChanged);
            App.Current.OBDService.OBDInterpreter.ErrorRaised3 += new EventHandler20(OnBatteryChanged);
            App.Current.OBDService.OBDInterpreter.DataReceived4 += new FuelLevelHandler(OnFuelLevelChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged4 += new EventHandler32(OnOxygenChanged);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated2 += new BarometricPressureHandler(OnBarometricPressureChanged);
            App.Current.OBDService.OBDInterpreter.CommandCompleted += new EventHandler54(OnFuelStateChanged);
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += new SensorDataHandler(OnSensorDataChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived4 += new ControlModuleVoltageHandler(OnControlModuleVoltageChanged);
            App.Current.OBDService.OBDInterpreter.AdapterChanged += new AbsoluteLoadHandler(OnAbsoluteLoadChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged2 += new EventHandler66(OnReading38Changed);
            App.Current.OBDService.OBDInterpreter.DataReceived5 += new EventHandler67(OnEmissionStateChanged);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged3 += new AmbientAirTemperatureHandler(OnAmbientAirTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.ErrorRaised5 += new EventHandler68(OnIntakeTempChanged);
            App.Current.OBDService.OBDInterpreter.ProgressChanged4 += new EventHandler34(OnPressureStateChanged);
            App.Current.OBDService.OBDInterpreter.TimedOut2 += new EventHandler35(OnFirstReadingChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived5 += new EventHandler36(OnLoadStateChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged5 += new EventHandler37(OnMafChanged);
            App.Current.OBDService.OBDInterpreter.CommandSent += new EventHandler14(OnFourthReadingChanged);
            App.Current.OBDService.OBDInterpreter.ErrorRaised6 += new EventHandler58(OnFifthReading2Changed);
            App.Current.OBDService.OBDInterpreter.DataReady += new EventHandler59(OnAmbientTempChanged);
            App.Current.OBDService.OBDInterpreter.ProgressChanged5 += new EventHandler60(OnBarometricReadingChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived6 += new EventHandler61(OnEvapPressureChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged6 += new EventHandler62(OnFuelChanged);
            App.Current.OBDService.OBDInterpreter.TimedOut3 += new EventHandler63(OnFuelPressureReadingChanged);
            App.Current.OBDService.OBDInterpreter.Completed2 += new EventHandler64(OnIntakeChanged);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged4 += new EventHandler65(OnReading57Changed);
            App.Current.OBDService.OBDInterpreter.DataReceived6 += new EventHandler02(OnDistanceChanged);
            App.Current.OBDService.OBDInterpreter.ErrorOccurred2 += new EventHandler03(OnObdValueChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged3 += new EngineOilTemperatureHandler(OnEngineOilTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived += new EventHandler05(OnFuelValueChanged);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated3 += new EventHandler50(OnEngineRpmChanged);
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 += new DemandedTorqueHandler(OnDemandedTorqueChanged);
            App.Current.OBDService.OBDInterpreter.SensorValueUpdated += new ActualTorqueHandler(OnActualTorqueChanged);
        }

        /// <summary>
        /// Removal works with freshly created delegates because C# delegate equality compares
        /// target and method, so each new delegate here matches the one added in
        /// SubscribeToSensors. This list must stay in step with that one; a pair left out here
        /// keeps delivering readings after OnPause.
        /// </summary>
        internal void UnsubscribeFromSensors()
        {
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= new EngineLoadHandler(OnEngineLoadChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged -= new CoolantTemperatureHandler(OnCoolantTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.ResponseParsed -= new EventHandler13(OnReading05Changed);
            App.Current.OBDService.OBDInterpreter.PollCompleted -= new EventHandler70(OnFaultChanged);
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound -= new EventHandler71(OnReading07Changed);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated -= new EventHandler72(OnReading08Changed);
            App.Current.OBDService.OBDInterpreter.SessionStarted -= new FuelPressureHandler(OnFuelPressureChanged);
            App.Current.OBDService.OBDInterpreter.SessionEnded -= new IntakeManifoldPressureHandler(OnIntakeManifoldPressureChanged);
            App.Current.OBDService.OBDInterpreter.DataReceived2 -= new EventHandler80(OnRpmChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged2 -= new EventHandler81(OnSpeedChanged);
            App.Current.OBDService.OBDInterpreter.ErrorOccurred -= new IgnitionTimingHandler(OnIgnitionTimingChanged);
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= new AirIntakeTemperatureHandler(OnAirIntakeTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.Connected -= new AirFlowHandler(OnAirFlowChanged);
            App.Current.OBDService.OBDInterpreter.Disconnected -= new ThrottlePositionHandler(OnThrottlePositionChanged);
            App.Current.OBDService.OBDInterpreter.RequestSent -= new EventHandler46(OnProtocolChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived3 -= new EventHandler39(OnErrorChanged);
            App.Current.OBDService.OBDInterpreter.ProgressChanged3 -= new EventHandler40(OnFuelRailPressureChanged);
            App.Current.OBDService.OBDInterpreter.Completed -= new EventHandler41(OnReading25Changed);
            App.Current.OBDService.OBDInterpreter.Cancelled -= new EventHandler18(OnReadingChanged);
            App.Current.OBDService.OBDInterpreter.ResultReady -= new EventHandler19(OnLoadChanged);
            App.Current.OBDService.OBDInterpreter.ErrorRaised3 -= new EventHandler20(OnBatteryChanged);
            App.Current.OBDService.OBDInterpreter.DataReceived4 -= new FuelLevelHandler(OnFuelLevelChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged4 -= new EventHandler32(OnOxygenChanged);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -= new BarometricPressureHandler(OnBarometricPressureChanged);
            App.Current.OBDService.OBDInterpreter.CommandCompleted -= new EventHandler54(OnFuelStateChanged);
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= new SensorDataHandler(OnSensorDataChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= new ControlModuleVoltageHandler(OnControlModuleVoltageChanged);
            App.Current.OBDService.OBDInterpreter.AdapterChanged -= new AbsoluteLoadHandler(OnAbsoluteLoadChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged2 -= new EventHandler66(OnReading38Changed);
            App.Current.OBDService.OBDInterpreter.DataReceived5 -= new EventHandler67(OnEmissionStateChanged);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -= new AmbientAirTemperatureHandler(OnAmbientAirTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.ErrorRaised5 -= new EventHandler68(OnIntakeTempChanged);
            App.Current.OBDService.OBDInterpreter.ProgressChanged4 -= new EventHandler34(OnPressureStateChanged);
            App.Current.OBDService.OBDInterpreter.TimedOut2 -= new EventHandler35(OnFirstReadingChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived5 -= new EventHandler36(OnLoadStateChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged5 -= new EventHandler37(OnMafChanged);
            App.Current.OBDService.OBDInterpreter.CommandSent -= new EventHandler14(OnFourthReadingChanged);
            App.Current.OBDService.OBDInterpreter.ErrorRaised6 -= new EventHandler58(OnFifthReading2Changed);
            App.Current.OBDService.OBDInterpreter.DataReady -= new EventHandler59(OnAmbientTempChanged);
            App.Current.OBDService.OBDInterpreter.ProgressChanged5 -= new EventHandler60(OnBarometricReadingChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived6 -= new EventHandler61(OnEvapPressureChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged6 -= new EventHandler62(OnFuelChanged);
            App.Current.OBDService.OBDInterpreter.TimedOut3 -= new EventHandler63(OnFuelPressureReadingChanged);
            App.Current.OBDService.OBDInterpreter.Completed2 -= new EventHandler64(OnIntakeChanged);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged4 -= new EventHandler65(OnReading57Changed);
            App.Current.OBDService.OBDInterpreter.DataReceived6 -= new EventHandler02(OnDistanceChanged);
            App.Current.OBDService.OBDInterpreter.ErrorOccurred2 -= new EventHandler03(OnObdValueChanged);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -= new EngineOilTemperatureHandler(OnEngineOilTemperatureChanged);
            App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived -= new EventHandler05(OnFuelValueChanged);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated3 -= new EventHandler50(OnEngineRpmChanged);
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -= new DemandedTorqueHandler(OnDemandedTorqueChanged);
            App.Current.OBDService.OBDInterpreter.SensorValueUpdated -= new ActualTorqueHandler(OnActualTorqueChanged);
        }
        /// <summary>
        /// Tag for the verbose log line written each time trimDataPoints removes a point.
        /// </summary>
        readonly string logTag = "OxyTest";
        /// <summary>
        /// Width of the visible window in seconds, used both as the cutoff for dropping old points
        /// and as the span of the time axis.
        /// </summary>
        readonly double targetTime = 10;
        /// <summary>
        /// Adds the time axis first and the value axis second; adjustAxesBT and adjustValueAxis
        /// fetch them as Axes[0] and Axes[1], so that order must be kept. The value axis gets no
        /// range here; its limits come from the first reading plotted.
        /// </summary>
        PlotModel GetModel ()
        {
            model = new PlotModel
            {
                Title = string.Empty,
                Legends = { new Legend { LegendOrientation = LegendOrientation.Horizontal } },
                TitleFontSize = 14
            };

            // Zoom is allowed here, but adjustValueAxis sets the absolute limits equal to the
            // reading's scale, so a zoom can never reach past that range.
            var yAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MinorGridlineStyle = LineStyle.Dot,
                IsZoomEnabled = true,
                IsPanEnabled = false
            };

            // Zoom and pan are off because adjustAxesBT overwrites Minimum and Maximum on every
            // point anyway; hh in the format string is the 12-hour clock.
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

            // Redraws after a touch gesture ends, such as a zoom on the value axis.
            model.TouchCompleted += OnModelTouchCompleted;

            // The single series every handler writes into, read back by plotValue as Series[0];
            // the marker colours only show once ShowMarkers gives it a marker type.
            var line = new LineSeries
            {
                StrokeThickness = 2,
                MarkerStroke = OxyColors.Black,
                MarkerFill = OxyColors.Black,
                Color = OxyColors.Black,
            };

            model.Axes.Add(timeAxisx);
            model.Axes.Add(yAxis);

            model.Series.Add(line);

            return model;
        }

        /// <summary>
        /// Sets visible and absolute limits of the value axis to the reading's scale on every
        /// point, so a reading from another sensor rescales the whole axis, including points
        /// already drawn.
        /// </summary>
        void adjustValueAxis(SensorReading reading)
        {
            // Index 1 is the value axis only because GetModel adds the time axis first.
            var yAxis = model.Axes[1];
            yAxis.Title = string.Empty;
            yAxis.Maximum = reading.scaleMaximum;
            yAxis.Minimum = reading.scaleMinimum;
            yAxis.AbsoluteMaximum = reading.scaleMaximum;
            yAxis.AbsoluteMinimum = reading.scaleMinimum;
        }

        /// <summary>
        /// Applies the current ShowMarkers style, then removes points from the front of the series
        /// that are more than targetTime seconds older than datetime; removing from the front
        /// relies on points sitting in ascending time order.
        /// </summary>
        void trimDataPoints(LineSeries line, DateTime datetime)
        {
            if (ShowMarkers)
            {
                line.MarkerType = MarkerType.Circle;
                line.InterpolationAlgorithm = null;
            }
            else
            {
                line.MarkerType = MarkerType.None;
                line.InterpolationAlgorithm = InterpolationAlgorithms.CanonicalSpline;
            }

            // Example: datetime 12:00:30 gives a cutoff of 12:00:20; points at 12:00:15, 12:00:19
            // and 12:00:21 lose the first two, and count ends at 2.
            var lower = DateTimeAxis.ToDouble(datetime.AddSeconds(targetTime * -1));
            int count = 0;

            // When called from plotValue, the point just added has X equal to datetime, which is
            // above the cutoff, so the loop stops before the list empties and Points[0] stays
            // valid.
            while (line.Points[0].X < lower)
            {
                line.Points.RemoveAt(0);
                count++;
                // Logs the running total once per removed point, not once per call.
                Android.Util.Log.Verbose(logTag, "Got Count: " + count.ToString());
            }
        }

        /// <summary>
        /// Slides the time axis to start at the oldest kept point and span targetTime seconds.
        /// After trimming, the oldest point is at most targetTime older than the newest, so the
        /// newest still fits: oldest 12:00:21 gives a window to 12:00:31, holding a newest point at
        /// 12:00:30.
        /// </summary>
        void adjustAxesBT(LineSeries line)
        {
            var xAxis = model.Axes[0];
            xAxis.Minimum = line.Points[0].X;

            double timespan = targetTime;

            // The same seconds count is also given to IntervalLength, OxyPlot's spacing setting
            // for major ticks.
            xAxis.IntervalLength = timespan;
            // Going through DateTime lets AddSeconds add exactly targetTime seconds before
            // converting back to the axis value.
            xAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(line.Points[0].X).AddSeconds(timespan));
        }

        void OnModelTouchCompleted(object sender, OxyTouchEventArgs args)
        {

            // Passing true makes OxyPlot refresh series data as well as redraw.
            model.InvalidatePlot(true);
        }

        /// <summary>
        /// Shared end point of every handler. It retitles the chart from the reading's Sensor, Name
        /// and Unit, joined by looked-up text, and rescales the value axis. It then appends the
        /// value at the current time, trims and slides the window, and redraws. Since every event
        /// takes this path, readings from different sensors land in the same line, and the latest
        /// one sets the title and scale.
        /// </summary>
        void plotValue(SensorReading reading, double value)
        {
            model.Title = ResourceStrings.Lookup(11319) + reading.Sensor.ToString() + ResourceStrings.Lookup(11313) + reading.Name + ResourceStrings.Lookup(11313) + reading.Unit;

            adjustValueAxis(reading);

            // Cast with as; GetModel only ever puts a LineSeries at index 0.
            var line = model.Series[0] as LineSeries;

            // Read once so the new point, the trim cutoff and the axis window all use the same
            // instant.
            DateTime dt = DateTime.Now;

            line.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dt), value));
            trimDataPoints(line, dt);
            adjustAxesBT(line);

            // true tells OxyPlot to pick up the changed Points before drawing.
            model.InvalidatePlot(true);
        }

        /// <summary>
        /// Each handler below passes its event argument as the SensorReading that supplies title
        /// and scale, plus one numeric property as the plotted value; the double casts widen that
        /// property's type.
        /// </summary>
        private void OnEngineLoadChanged(object sender, EngineLoadEventArgs e)
        {
            plotValue(e, (double)e.PercentValue);
        }

        /// <summary>
        /// RegionInfo.CurrentRegion.IsMetric picks Celsius in metric regions and Fahrenheit
        /// otherwise; the other two-unit handlers make the same test between their metric and
        /// imperial properties.
        /// </summary>
        private void OnCoolantTemperatureChanged(object sender, AlarmKind e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.Celsius : (double)e.Fahrenheit);
        }

        private void OnReading05Changed(object sender, ReadingData05 e)
        {
            plotValue(e, e.ShortTermTrim);
        }

        private void OnFaultChanged(object sender, FaultEventArgs e)
        {
            plotValue(e, e.LongTermTrim);
        }

        private void OnReading07Changed(object sender, ReadingData07 e)
        {
            plotValue(e, e.Value);
        }

        private void OnReading08Changed(object sender, ReadingData08 e)
        {
            plotValue(e, e.LongValue);
        }

        private void OnFuelPressureChanged(object sender, DiagnosticArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricPressure : (double)e.ImperialPressure);
        }

        private void OnIntakeManifoldPressureChanged(object sender, BoostPressureEventArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.MetricPressure : (double)e.ImperialPressure);
        }

        private void OnRpmChanged(object sender, RpmEventArgs e)
        {
            plotValue(e, (double)e.Rpm);
        }

        /// <summary>
        /// PreferredSpeed is plotted as given, with no region test in this handler.
        /// </summary>
        private void OnSpeedChanged(object sender, SpeedEventArgs e)
        {
            plotValue(e, e.PreferredSpeed);
        }

        private void OnIgnitionTimingChanged(object sender, IgnitionTimingArgs e)
        {
            plotValue(e, e.AdvanceDegrees);
        }

        private void OnAirIntakeTemperatureChanged(object sender, AirIntakeEventArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? e.Celsius : e.Fahrenheit);
        }

        private void OnAirFlowChanged(object sender, AirFlowEventArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.PressureKpa : (double)e.PressureInHg);
        }

        private void OnThrottlePositionChanged(object sender, FifthReadingArgs e)
        {
            plotValue(e, e.Percent);
        }

        private void OnProtocolChanged(object sender, ProtocolArgs e)
        {
            plotValue(e, e.Voltage);
        }

        private void OnErrorChanged(object sender, ErrorArgs2 e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.Kilopascal : (double)e.Psi);
        }

        private void OnFuelRailPressureChanged(object sender, FuelRailPressureData e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.PressureKpa : (double)e.PressurePsi);
        }

        private void OnReading25Changed(object sender, ReadingData25 e)
        {
            // Plots LowWordNumeric as given, with no unit choice.
            plotValue(e, e.LowWordNumeric);
        }

        private void OnReadingChanged(object sender, ReadingChangedArgs e)
        {
            plotValue(e, e.Percent);
        }

        private void OnLoadChanged(object sender, LoadArgs e)
        {
            plotValue(e, e.TrimValue);
        }

        private void OnBatteryChanged(object sender, BatteryArgs e)
        {
            plotValue(e, e.LoadValue);
        }

        private void OnFuelLevelChanged(object sender, FuelLevelData e)
        {
            plotValue(e, e.Percent);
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
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.CelsiusValue : (double)e.FahrenheitValue);
        }

        private void OnControlModuleVoltageChanged(object sender, ControlModuleVoltageData e)
        {
            plotValue(e, e.VoltageValue);
        }

        private void OnAbsoluteLoadChanged(object sender, AbsoluteLoadEventArgs e)
        {
            plotValue(e, e.PercentValue);
        }

        private void OnReading38Changed(object sender, ReadingData38 e)
        {
            plotValue(e, e.PressureValue);
        }

        private void OnEmissionStateChanged(object sender, EmissionStateArgs e)
        {
            plotValue(e, e.ThrottleValue);
        }

        private void OnAmbientAirTemperatureChanged(object sender, AmbientAirTemperatureArgs e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? (double)e.Celsius : (double)e.Fahrenheit);
        }

        /// <summary>
        /// This and the following handlers up to OnAmbientTempChanged plot a single property with
        /// no unit choice.
        /// </summary>
        private void OnIntakeTempChanged(object sender, IntakeTempArgs e)
        {
            plotValue(e, e.PercentNumber);
        }

        private void OnPressureStateChanged(object sender, PressureStateArgs e)
        {
            plotValue(e, e.ScaledPercentNumber);
        }

        private void OnFirstReadingChanged(object sender, FirstReadingArgs e)
        {
            plotValue(e, e.ByteRatioNumber);
        }

        private void OnLoadStateChanged(object sender, LoadStateArgs e)
        {
            plotValue(e, e.LevelPercentNumber);
        }

        private void OnMafChanged(object sender, MafArgs e)
        {
            plotValue(e, e.GaugePercentNumber);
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
            plotValue(e, e.LongTrimPercent);
        }

        private void OnFuelPressureReadingChanged(object sender, FuelPressureArgs e)
        {
            plotValue(e, e.TrimPercent);
        }

        private void OnIntakeChanged(object sender, IntakeChangedArgs e)
        {
            plotValue(e, e.ShortBank2Percent);
        }

        private void OnReading57Changed(object sender, ReadingData57 e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? e.KpaReading : e.PsiReading);
        }

        private void OnDistanceChanged(object sender, DistanceArgs e)
        {
            plotValue(e, e.ThrottleReading);
        }

        private void OnObdValueChanged(object sender, ObdEventArgs e)
        {
            plotValue(e, e.EngineLoadReading);
        }

        private void OnEngineOilTemperatureChanged(object sender, EngineOilTemperatureData e)
        {
            plotValue(e, RegionInfo.CurrentRegion.IsMetric ? e.Celsius : e.Fahrenheit);
        }

        /// <summary>
        /// Three-way unit choice. A US region gets US gallons; other regions get the base volume
        /// when metric and imperial gallons otherwise. The US test has to come before IsMetric,
        /// since the US is not metric and would otherwise fall through to imperial gallons.
        /// </summary>
        private void OnFuelValueChanged(object sender, FuelEventArgs e)
        {
            double value;

            if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
                value = e.UsGallonsVolumeValue;
            else
                value = RegionInfo.CurrentRegion.IsMetric ? e.BaseVolumeValue : e.ImperialGallonsVolumeValue;

            plotValue(e, value);
        }

        /// <summary>
        /// Plots RailPressureReading from its argument, with no region-based conversion.
        /// </summary>
        private void OnEngineRpmChanged(object sender, EngineRpmKeys e)
        {
            plotValue(e, e.RailPressureReading);
        }

        /// <summary>
        /// Plots TemperatureValue as given, with no region-based conversion.
        /// </summary>
        private void OnDemandedTorqueChanged(object sender, CoolantKeys e)
        {
            plotValue(e, e.TemperatureValue);
        }

        /// <summary>
        /// Plots IntakeTemperatureValue as given; like the two handlers above, no unit conversion
        /// happens here.
        /// </summary>
        private void OnActualTorqueChanged(object sender, ActualTorqueData e)
        {
            plotValue(e, e.IntakeTemperatureValue);
        }
    }
}
