/*
 * Six event handlers each take one kind of sensor reading and add it, stamped with the current
 * time, to a matching line series on the Plot2 chart. Each builds an ItemDetails key from a
 * looked-up title prefix, the sensor and the reading's name. It uses that key to find the
 * reading's Y axis and rescale it, then to find its series. After the new point is added and old
 * points are trimmed, the time axis at Axes[0] slides to start at that series' first remaining
 * point and span IntervalSeconds. The chart redraws only when the series is keyed to one
 * particular looked-up Y axis.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace com.cynotec.OBDNow
{
	internal partial class LivePlotFragment : Android.Support.V4.App.Fragment
	{
        /// <summary>
        /// Plots the PercentValue of an AbsoluteLoadEventArgs reading; the five handlers below
        /// repeat these steps and differ only in argument type and the value property plotted.
        /// </summary>
        private void PlotSensorOne(object sender, AbsoluteLoadEventArgs e)
        {
            // Stays false unless a series is found and it sits on the looked-up axis key, so an
            // unmatched reading never causes a redraw.
            bool update = false;

            // The key exists only for the two lookups below, so the axis and the series are both
            // matched against the same title and subtitle.
            var newSeries = new ItemDetails();
            newSeries.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            newSeries.Subtitle = e.Name;

            var index = FindAxisIndex(Plot2.Axes, newSeries, e.Sensor);

            // A -1 result means no axis matched; the range step is skipped but the series lookup
            // still runs.
            if (index != -1)
                ApplyAxisRange(index, e);

            index = FindSeriesIndex(Plot2.Series, newSeries, e.Sensor);
            // With no matching series the reading is dropped and the time axis is left unchanged.
            if (index != -1)
            {
                // One timestamp serves both the new point and the trim, so the trim compares
                // against the exact X value just added.
                var time = DateTime.Now;

                var myLineSeries = Plot2.Series[index] as LineSeries;

                // The title is rewritten on every reading, so the series label follows the latest
                // name and unit.
                myLineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                myLineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.PercentValue));

                // Readings on any other axis are still stored, but they show up only when a later
                // redraw happens.
                if (myLineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    update = true;

                // Points[0] is read right after this call, so whichever point the trim leaves
                // first becomes the window's start.
                TrimOldPoints(myLineSeries, time);

                // Axes[0] is the time axis shared by all series, so whichever handler runs last
                // sets the window from its own series.
                Plot2.Axes[0].Minimum = myLineSeries.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                // The value is turned back into a DateTime to add seconds because the raw double
                // is in days; a first point at 12:00:00 with IntervalSeconds 60 gives a Maximum of
                // 12:01:00.
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(myLineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }

            // Passing true makes OxyPlot re-read the series data as well as repaint, which picks
            // up the added and trimmed points.
            if (update)
				Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow as PlotSensorOne, plotting the PressureValue of a ReadingData38 reading.
        /// </summary>
        private void PlotSensorTwo(object sender, ReadingData38 e)
        {
            bool update = false;

            var newSeries = new ItemDetails();
            newSeries.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            newSeries.Subtitle = e.Name;

            var index = FindAxisIndex(Plot2.Axes, newSeries, e.Sensor);

            if (index != -1)
                ApplyAxisRange(index, e);

            index = FindSeriesIndex(Plot2.Series, newSeries, e.Sensor);
            if (index != -1)
            {
                var time = DateTime.Now;

                var myLineSeries = Plot2.Series[index] as LineSeries;

                myLineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                // PressureValue is plotted as given, on whatever Y axis the series is bound to.
                myLineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.PressureValue));

                if (myLineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    update = true;

                TrimOldPoints(myLineSeries, time);

                Plot2.Axes[0].Minimum = myLineSeries.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(myLineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (update)
				Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow as PlotSensorOne, plotting the ThrottleValue of an EmissionStateArgs reading.
        /// </summary>
        private void PlotSensorThree(object sender, EmissionStateArgs e)
        {
            bool update = false;

            var newSeries = new ItemDetails();
            newSeries.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            newSeries.Subtitle = e.Name;

            var index = FindAxisIndex(Plot2.Axes, newSeries, e.Sensor);

            if (index != -1)
                ApplyAxisRange(index, e);

            index = FindSeriesIndex(Plot2.Series, newSeries, e.Sensor);
            if (index != -1)
            {
                var time = DateTime.Now;

                var myLineSeries = Plot2.Series[index] as LineSeries;

                myLineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                myLineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.ThrottleValue));

                if (myLineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    update = true;

                // The trim runs before the axis is reset, so the window never starts before the
                // oldest point that remains.
                TrimOldPoints(myLineSeries, time);

                Plot2.Axes[0].Minimum = myLineSeries.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(myLineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (update)
				Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow as PlotSensorOne, plotting the DisplayValue of an AmbientAirTemperatureArgs
        /// reading.
        /// </summary>
        private void PlotSensorFour(object sender, AmbientAirTemperatureArgs e)
        {
            bool update = false;

            var newSeries = new ItemDetails();
            newSeries.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            newSeries.Subtitle = e.Name;

            var index = FindAxisIndex(Plot2.Axes, newSeries, e.Sensor);

            if (index != -1)
                ApplyAxisRange(index, e);

            index = FindSeriesIndex(Plot2.Series, newSeries, e.Sensor);
            if (index != -1)
            {
                var time = DateTime.Now;

                var myLineSeries = Plot2.Series[index] as LineSeries;

                myLineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                myLineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.DisplayValue));

                if (myLineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    update = true;

                TrimOldPoints(myLineSeries, time);

                Plot2.Axes[0].Minimum = myLineSeries.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(myLineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (update)
				Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow as PlotSensorOne, plotting the PercentNumber of an IntakeTempArgs reading.
        /// </summary>
        private void PlotSensorFive(object sender, IntakeTempArgs e)
        {
            bool update = false;

            var newSeries = new ItemDetails();
            newSeries.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            newSeries.Subtitle = e.Name;

            var index = FindAxisIndex(Plot2.Axes, newSeries, e.Sensor);

            if (index != -1)
                ApplyAxisRange(index, e);

            index = FindSeriesIndex(Plot2.Series, newSeries, e.Sensor);
            if (index != -1)
            {
                var time = DateTime.Now;

                var myLineSeries = Plot2.Series[index] as LineSeries;

                myLineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                myLineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.PercentNumber));

                if (myLineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    update = true;

                TrimOldPoints(myLineSeries, time);

                Plot2.Axes[0].Minimum = myLineSeries.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(myLineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (update)
				Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow as PlotSensorOne, plotting the ScaledPercentNumber of a PressureStateArgs
        /// reading.
        /// </summary>
        private void PlotSensorSix(object sender, PressureStateArgs e)
        {
            bool update = false;

            var newSeries = new ItemDetails();
            newSeries.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            newSeries.Subtitle = e.Name;

            var index = FindAxisIndex(Plot2.Axes, newSeries, e.Sensor);

            if (index != -1)
                ApplyAxisRange(index, e);

            index = FindSeriesIndex(Plot2.Series, newSeries, e.Sensor);
            if (index != -1)
            {
                var time = DateTime.Now;

                var myLineSeries = Plot2.Series[index] as LineSeries;

                myLineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                myLineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.ScaledPercentNumber));

                if (myLineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    update = true;

                TrimOldPoints(myLineSeries, time);

                Plot2.Axes[0].Minimum = myLineSeries.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(myLineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }

            // A redraw here also shows points that other handlers stored without redrawing.
            if (update)
				Plot2.InvalidatePlot(true);
        }
    }
}
