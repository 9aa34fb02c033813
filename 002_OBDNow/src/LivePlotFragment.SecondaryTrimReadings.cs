/*
 * Takes sensor readings from seven event handlers and plots each reading as a time-stamped point
 * on a line series in Plot2. Every handler takes the same path. It builds an ItemDetails key from
 * a looked-up title prefix, the sensor name and the unit, and uses that key to find the matching
 * axis and series. It then updates the axis range, appends the sample, trims old points and moves
 * the first axis to a window of IntervalSeconds that starts at the oldest remaining point. The
 * handlers differ only in the event argument type and in which label and value fields they read.
 */
using System;
using OxyPlot;

using OxyPlot.Axes;
using OxyPlot.Series;

using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{

    internal partial class LivePlotFragment : Android.Support.V4.App.Fragment
    {

        /// <summary>
        /// Plots the reading's Value and uses ShortDisplayText in the series title.
        /// </summary>
        void OnSensorValueUpdated(object sender, BarometricPressureArgs args)
        {
            // Stays false unless the series sits on the axis key checked below, so only series on
            // that axis make this handler redraw the plot.
            bool updateNeeded = false;
            // The same details object goes to both FindAxisIndex and FindSeriesIndex, so the title
            // and subtitle built here must match the labels the axes and series were given when
            // they were created.
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Unit;
            int axisIndex = FindAxisIndex(Plot2.Axes, details, args.Sensor);
            // The axis range is applied before the series lookup, so an axis can be rescaled even
            // when no series exists for this sensor and the handler returns early below.
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, args);
            }
            int seriesIndex = FindSeriesIndex(Plot2.Series, details, args.Sensor);
            // -1 means no series is plotted for this sensor, so the sample is dropped and neither
            // the series nor the time axis changes.
            if (seriesIndex == -1)
            {
                return;
            }
            // One captured clock value stamps the new point and is also passed to TrimOldPoints,
            // so both steps use the same moment.
            DateTime time = DateTime.Now;
            LineSeries CurrentSeries = Plot2.Series[seriesIndex] as LineSeries;
            // The title is rebuilt on every sample, so the legend always shows the latest label
            // text after the unit.
            CurrentSeries.Title = args.Unit + ResourceStrings.Lookup(12417) + args.ShortDisplayText;

            CurrentSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), args.Value));//adds the sample to the series
            // This is an exact string match against a resource lookup, so a YAxisKey that differs
            // in any character never sets updateNeeded.
            if (CurrentSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                updateNeeded = true;
            }
            // Trimming runs after the add, so TrimOldPoints sees the sample just taken along with
            // the older points.
            TrimOldPoints(CurrentSeries, time);
            // Points[0] is the oldest point left after trimming, so the first axis starts at that
            // point.
            Plot2.Axes[0].Minimum = CurrentSeries.Points[0].X;
            Plot2.Axes[0].IntervalLength = IntervalSeconds;
            Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(CurrentSeries.Points[0].X).AddSeconds(IntervalSeconds));
            if (updateNeeded)
            {
                // Passing updateData true makes OxyPlot read the series points again, which the
                // new sample and any trimming have changed.
                Plot2.InvalidatePlot(updateData: true);
            }
        }

        /// <summary>
        /// Same steps as the handler above, but the series title uses ValueText and the point uses
        /// Value.
        /// </summary>
        void OnSensorRangeUpdated(object sender, EvapPressureArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Unit;
            int axisIndex = FindAxisIndex(Plot2.Axes, details, args.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, args);
            }
            int seriesIndex = FindSeriesIndex(Plot2.Series, details, args.Sensor);
            if (seriesIndex == -1)
            {
                return;
            }
            DateTime time = DateTime.Now;
            LineSeries CurrentSeries = Plot2.Series[seriesIndex] as LineSeries;
            CurrentSeries.Title = args.Unit + ResourceStrings.Lookup(12417) + args.ValueText;

            CurrentSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), args.Value));//adds the sample to the series
            if (CurrentSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                updateNeeded = true;
            }
            TrimOldPoints(CurrentSeries, time);
            Plot2.Axes[0].Minimum = CurrentSeries.Points[0].X;
            Plot2.Axes[0].IntervalLength = IntervalSeconds;
            Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(CurrentSeries.Points[0].X).AddSeconds(IntervalSeconds));
            if (updateNeeded)
            {
                Plot2.InvalidatePlot(updateData: true);
            }
        }

        /// <summary>
        /// Same steps, but the handler plots TrimPercent and titles the series with TrimLabel.
        /// </summary>
        void OnSensorTrendUpdated(object sender, FuelPressureArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Unit;
            int axisIndex = FindAxisIndex(Plot2.Axes, details, args.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, args);
            }
            int seriesIndex = FindSeriesIndex(Plot2.Series, details, args.Sensor);
            if (seriesIndex == -1)
            {
                return;
            }
            DateTime time = DateTime.Now;
            LineSeries CurrentSeries = Plot2.Series[seriesIndex] as LineSeries;
            CurrentSeries.Title = args.Unit + ResourceStrings.Lookup(12417) + args.TrimLabel;

            CurrentSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), args.TrimPercent));//adds the sample to the series
            if (CurrentSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                updateNeeded = true;
            }
            TrimOldPoints(CurrentSeries, time);
            Plot2.Axes[0].Minimum = CurrentSeries.Points[0].X;
            Plot2.Axes[0].IntervalLength = IntervalSeconds;
            Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(CurrentSeries.Points[0].X).AddSeconds(IntervalSeconds));
            if (updateNeeded)
            {
                Plot2.InvalidatePlot(updateData: true);
            }
        }

        /// <summary>
        /// Same steps, but the handler plots LongTrimPercent and uses LongTrimLabel as the title
        /// text.
        /// </summary>
        void OnSensorLevelUpdated(object sender, FuelChangedArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Unit;
            int axisIndex = FindAxisIndex(Plot2.Axes, details, args.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, args);
            }
            int seriesIndex = FindSeriesIndex(Plot2.Series, details, args.Sensor);
            if (seriesIndex == -1)
            {
                return;
            }
            DateTime time = DateTime.Now;
            LineSeries CurrentSeries = Plot2.Series[seriesIndex] as LineSeries;
            CurrentSeries.Title = args.Unit + ResourceStrings.Lookup(12417) + args.LongTrimLabel;

            CurrentSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), args.LongTrimPercent));//adds the sample to the series
            if (CurrentSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                updateNeeded = true;
            }
            TrimOldPoints(CurrentSeries, time);
            Plot2.Axes[0].Minimum = CurrentSeries.Points[0].X;
            Plot2.Axes[0].IntervalLength = IntervalSeconds;
            Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(CurrentSeries.Points[0].X).AddSeconds(IntervalSeconds));
            if (updateNeeded)
            {
                // When the series is on another axis key, this handler changes its points and the
                // axis limits without invalidating Plot2.
                Plot2.InvalidatePlot(updateData: true);
            }
        }

        /// <summary>
        /// Same steps, but the handler plots ShortBank2Percent and uses ShortBank2Label in the
        /// title.
        /// </summary>
        void OnSensorSampleUpdated(object sender, IntakeChangedArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Unit;
            int axisIndex = FindAxisIndex(Plot2.Axes, details, args.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, args);
            }
            int seriesIndex = FindSeriesIndex(Plot2.Series, details, args.Sensor);
            if (seriesIndex == -1)
            {
                return;
            }
            DateTime time = DateTime.Now;
            LineSeries CurrentSeries = Plot2.Series[seriesIndex] as LineSeries;
            CurrentSeries.Title = args.Unit + ResourceStrings.Lookup(12417) + args.ShortBank2Label;

            CurrentSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), args.ShortBank2Percent));//adds the sample to the series
            if (CurrentSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                updateNeeded = true;
            }
            TrimOldPoints(CurrentSeries, time);
            Plot2.Axes[0].Minimum = CurrentSeries.Points[0].X;
            Plot2.Axes[0].IntervalLength = IntervalSeconds;
            Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(CurrentSeries.Points[0].X).AddSeconds(IntervalSeconds));
            if (updateNeeded)
            {
                Plot2.InvalidatePlot(updateData: true);
            }
        }

        /// <summary>
        /// Same steps, but the handler plots PressureValue and uses PressureLabel in the title.
        /// </summary>
        void OnSensorStateUpdated(object sender, ReadingData57 args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Unit;
            int axisIndex = FindAxisIndex(Plot2.Axes, details, args.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, args);
            }
            int seriesIndex = FindSeriesIndex(Plot2.Series, details, args.Sensor);
            if (seriesIndex == -1)
            {
                return;
            }
            DateTime time = DateTime.Now;
            LineSeries CurrentSeries = Plot2.Series[seriesIndex] as LineSeries;
            CurrentSeries.Title = args.Unit + ResourceStrings.Lookup(12417) + args.PressureLabel;

            CurrentSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), args.PressureValue));//adds the sample to the series
            if (CurrentSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                updateNeeded = true;
            }
            TrimOldPoints(CurrentSeries, time);
            // Minimum, IntervalLength and Maximum are set again on every sample, so the time
            // window follows the oldest point as trimming moves it forward.
            Plot2.Axes[0].Minimum = CurrentSeries.Points[0].X;
            Plot2.Axes[0].IntervalLength = IntervalSeconds;
            Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(CurrentSeries.Points[0].X).AddSeconds(IntervalSeconds));
            if (updateNeeded)
            {
                Plot2.InvalidatePlot(updateData: true);
            }
        }

        /// <summary>
        /// Same steps, but the handler plots ThrottleReading and uses ThrottleLabel in the title.
        /// </summary>
        void OnSensorPeakUpdated(object sender, DistanceArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Unit;
            int axisIndex = FindAxisIndex(Plot2.Axes, details, args.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, args);
            }
            int seriesIndex = FindSeriesIndex(Plot2.Series, details, args.Sensor);
            if (seriesIndex == -1)
            {
                return;
            }
            DateTime time = DateTime.Now;
            LineSeries CurrentSeries = Plot2.Series[seriesIndex] as LineSeries;
            CurrentSeries.Title = args.Unit + ResourceStrings.Lookup(12417) + args.ThrottleLabel;

            CurrentSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), args.ThrottleReading));//adds the sample to the series
            if (CurrentSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                updateNeeded = true;
            }
            TrimOldPoints(CurrentSeries, time);
            Plot2.Axes[0].Minimum = CurrentSeries.Points[0].X;
            Plot2.Axes[0].IntervalLength = IntervalSeconds;
            // As in each handler, Maximum is computed from Points[0], so the visible window always
            // spans IntervalSeconds from the oldest point kept, whatever the newest point's time
            // is.
            Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(CurrentSeries.Points[0].X).AddSeconds(IntervalSeconds));
            if (updateNeeded)
            {
                Plot2.InvalidatePlot(updateData: true);
            }
        }

    }
}
