/*
 * Charts live sensor readings on Plot2, with one event handler per reading type; the handlers
 * differ only in which value they plot. Each handler builds an ItemDetails key from a localized
 * prefix plus the sensor, finds the sensor's axis and applies its range, then finds the sensor's
 * line series. It appends a point stamped with the current time and trims the series. The shared
 * time axis, Plot2.Axes[0], then gets a window that starts at the series' oldest remaining point
 * and spans IntervalSeconds. A redraw is requested only when the series is bound to one particular
 * Y-axis key.
 */
using System;
using OxyPlot.Series;
using Android.Support.V4.App;
using OxyPlot;
using OxyPlot.Axes;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class LivePlotFragment : Fragment
    {
        /// <summary>
        /// Plots the long-term trim from a FaultEventArgs reading.
        /// </summary>
        private void OnPrimaryReadingChanged(object sender, FaultEventArgs reading)
        {
            bool invalidate = false;
            ItemDetails details = new ItemDetails();
            // The same details object, built from prefix plus sensor text and the reading name,
            // drives both the axis search and the series search, so an axis and a series are
            // matched by the same identity.
            details.Title = ResourceStrings.Lookup(9414) + reading.Sensor.ToString();
            details.Subtitle = reading.Name;

            // A missing axis (-1) is not fatal: the range update is skipped, but the point can
            // still go to a matching series.
            int index = FindAxisIndex(Plot2.Axes, details, reading.Sensor);
            if (index != -1)
                ApplyAxisRange(index, reading);

            index = FindSeriesIndex(Plot2.Series, details, reading.Sensor);
            // With no matching series the handler returns before touching the time axis, so a
            // reading for an unplotted sensor leaves the chart unchanged.
            if (index == -1)
                return;

            DateTime now = DateTime.Now;
            LineSeries series = Plot2.Series[index] as LineSeries;
            // The title is rebuilt on every reading, so the legend follows any change in the
            // reading's name or unit.
            series.Title = reading.Name + ResourceStrings.Lookup(12417) + reading.Unit;
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(now), reading.LongTermTrim));
            // Only series on this Y-axis key set the flag. Points added to other series stay in
            // memory and appear at the next redraw that some matching series triggers.
            if (series.YAxisKey == ResourceStrings.Lookup(12200))
                invalidate = true;
            // Trimming runs before Points[0] is read below, so the window starts at the oldest
            // point that survives trimming rather than at one just removed.
            TrimOldPoints(series, now);

            Axis timeAxis = Plot2.Axes[0];
            timeAxis.Minimum = series.Points[0].X;
            timeAxis.IntervalLength = IntervalSeconds;
            // The value goes through DateTime so seconds can be added without converting them to
            // OxyPlot's date doubles by hand. For example, an oldest point at 10:00:00 with
            // IntervalSeconds of 30 gives a Maximum of 10:00:30.
            timeAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            // Passing true makes OxyPlot refresh its data from the series before rendering, so the
            // new point is picked up.
            if (invalidate)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow as the fault handler, but plots the reading's Value.
        /// </summary>
        private void OnSecondaryReadingChanged(object sender, ReadingData07 reading)
        {
            bool invalidate = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + reading.Sensor.ToString();
            details.Subtitle = reading.Name;

            int index = FindAxisIndex(Plot2.Axes, details, reading.Sensor);
            if (index != -1)
                ApplyAxisRange(index, reading);

            index = FindSeriesIndex(Plot2.Series, details, reading.Sensor);
            if (index == -1)
                return;

            DateTime now = DateTime.Now;
            LineSeries series = Plot2.Series[index] as LineSeries;
            series.Title = reading.Name + ResourceStrings.Lookup(12417) + reading.Unit;
            // Value is the Y coordinate; X is the current local time in OxyPlot's date form.
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(now), reading.Value));
            if (series.YAxisKey == ResourceStrings.Lookup(12200))
                invalidate = true;
            TrimOldPoints(series, now);

            Axis timeAxis = Plot2.Axes[0];
            timeAxis.Minimum = series.Points[0].X;
            timeAxis.IntervalLength = IntervalSeconds;
            timeAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (invalidate)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow, plotting LongValue from a ReadingData08 reading.
        /// </summary>
        private void OnTertiaryReadingChanged(object sender, ReadingData08 reading)
        {
            bool invalidate = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + reading.Sensor.ToString();
            details.Subtitle = reading.Name;

            int index = FindAxisIndex(Plot2.Axes, details, reading.Sensor);
            if (index != -1)
                ApplyAxisRange(index, reading);

            index = FindSeriesIndex(Plot2.Series, details, reading.Sensor);
            if (index == -1)
                return;

            DateTime now = DateTime.Now;
            LineSeries series = Plot2.Series[index] as LineSeries;
            series.Title = reading.Name + ResourceStrings.Lookup(12417) + reading.Unit;
            // LongValue is plotted where the other handlers use Value or a trim.
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(now), reading.LongValue));
            if (series.YAxisKey == ResourceStrings.Lookup(12200))
                invalidate = true;
            TrimOldPoints(series, now);

            Axis timeAxis = Plot2.Axes[0];
            timeAxis.Minimum = series.Points[0].X;
            timeAxis.IntervalLength = IntervalSeconds;
            timeAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (invalidate)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow, plotting the localized pressure from a DiagnosticArgs reading.
        /// </summary>
        private void OnQuaternaryReadingChanged(object sender, DiagnosticArgs reading)
        {
            bool invalidate = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + reading.Sensor.ToString();
            details.Subtitle = reading.Name;

            int index = FindAxisIndex(Plot2.Axes, details, reading.Sensor);
            if (index != -1)
                ApplyAxisRange(index, reading);

            index = FindSeriesIndex(Plot2.Series, details, reading.Sensor);
            if (index == -1)
                return;

            DateTime now = DateTime.Now;
            LineSeries series = Plot2.Series[index] as LineSeries;
            series.Title = reading.Name + ResourceStrings.Lookup(12417) + reading.Unit;
            // LocalizedPressure is the plotted value, so the axis shows pressure in the reading's
            // own unit, which also appears in the title.
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(now), reading.LocalizedPressure));
            if (series.YAxisKey == ResourceStrings.Lookup(12200))
                invalidate = true;
            TrimOldPoints(series, now);

            Axis timeAxis = Plot2.Axes[0];
            timeAxis.Minimum = series.Points[0].X;
            timeAxis.IntervalLength = IntervalSeconds;
            timeAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (invalidate)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow for boost pressure readings, which also plot LocalizedPressure.
        /// </summary>
        private void OnQuinaryReadingChanged(object sender, BoostPressureEventArgs reading)
        {
            bool invalidate = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + reading.Sensor.ToString();
            details.Subtitle = reading.Name;

            int index = FindAxisIndex(Plot2.Axes, details, reading.Sensor);
            if (index != -1)
                ApplyAxisRange(index, reading);

            index = FindSeriesIndex(Plot2.Series, details, reading.Sensor);
            if (index == -1)
                return;

            DateTime now = DateTime.Now;
            LineSeries series = Plot2.Series[index] as LineSeries;
            series.Title = reading.Name + ResourceStrings.Lookup(12417) + reading.Unit;
            // This uses the same value field as the diagnostic handler, so both pressure sources
            // plot comparable units when their Unit strings match.
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(now), reading.LocalizedPressure));
            if (series.YAxisKey == ResourceStrings.Lookup(12200))
                invalidate = true;
            TrimOldPoints(series, now);

            Axis timeAxis = Plot2.Axes[0];
            timeAxis.Minimum = series.Points[0].X;
            timeAxis.IntervalLength = IntervalSeconds;
            timeAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (invalidate)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Same flow, plotting engine speed from an RpmEventArgs reading.
        /// </summary>
        private void OnSenaryReadingChanged(object sender, RpmEventArgs reading)
        {
            bool invalidate = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + reading.Sensor.ToString();
            details.Subtitle = reading.Name;

            int index = FindAxisIndex(Plot2.Axes, details, reading.Sensor);
            if (index != -1)
                ApplyAxisRange(index, reading);

            index = FindSeriesIndex(Plot2.Series, details, reading.Sensor);
            if (index == -1)
                return;

            DateTime now = DateTime.Now;
            LineSeries series = Plot2.Series[index] as LineSeries;
            series.Title = reading.Name + ResourceStrings.Lookup(12417) + reading.Unit;
            // Rpm is cast explicitly because DataPoint takes doubles.
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(now), (double)reading.Rpm));
            if (series.YAxisKey == ResourceStrings.Lookup(12200))
                invalidate = true;
            TrimOldPoints(series, now);

            Axis timeAxis = Plot2.Axes[0];
            // The time axis is shared, so whichever handler runs last sets the visible window from
            // its own series' oldest point.
            timeAxis.Minimum = series.Points[0].X;
            timeAxis.IntervalLength = IntervalSeconds;
            timeAxis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (invalidate)
                Plot2.InvalidatePlot(true);
        }
    }
}
