/*
 * Feeds incoming sensor readings into the Plot2 chart as time-stamped points, with one event
 * handler per kind of reading argument. Every handler runs the same sequence: build an ItemDetails
 * key from the sensor and name, let a matching axis take the reading's range, find the matching
 * series or stop, and append a point at the current time while relabelling the series. It then
 * trims the series against that same timestamp and pins the first axis to a window starting at the
 * oldest remaining point. A redraw is requested only for series bound to one particular Y-axis
 * key.
 */
using System;
using com.cynotec.OBDIIAndroid;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace com.cynotec.OBDNow
{
    internal partial class LivePlotFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Handles a FirstReadingArgs event. The Y value is the byte-ratio number, and its text
        /// form goes into the legend title.
        /// </summary>
        private void PlotFirstReading(object o, FirstReadingArgs e)
        {
            var bRefresh = false;
            // The key puts a looked-up prefix plus the sensor's string form in Title and the
            // reading name in Subtitle. Axis and series are both matched against this same key, so
            // any change here must be repeated in the other five handlers.
            var sId = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            // The axis lookup is separate from the series lookup. A range can be applied even when
            // no series matches, and a missing axis (-1) does not stop the point from being
            // plotted.
            var iMetricIndex = FindAxisIndex(Plot2.Axes, sId, e.Sensor);
            if (iMetricIndex != -1)
            {
                ApplyAxisRange(iMetricIndex, e);
            }
            iMetricIndex = FindSeriesIndex(Plot2.Series, sId, e.Sensor);
            // Without a matching series there is nowhere to store the point, so the handler ends
            // after any axis update.
            if (iMetricIndex == -1)
            {
                return;
            }
            // The time is read once and shared by the new point and the trim, so the added point
            // and the trim cutoff refer to the same instant.
            var dtNow = DateTime.Now;
            var lineSeries = Plot2.Series[iMetricIndex] as LineSeries;
            // The title is rebuilt on every reading, so the legend always shows the latest text
            // value after the name.
            lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.ByteRatioText;
            lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dtNow), e.ByteRatioNumber));
            // Only a series whose YAxisKey equals this looked-up key triggers InvalidatePlot
            // below. Points are still added to every other matched series.
            if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                bRefresh = true;
            }
            // Trimming comes before the axis update, so Points[0] below is the oldest point still
            // kept.
            TrimOldPoints(lineSeries, dtNow);
            { // setup x Scale
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                // The oldest kept point sets the left edge of axis 0, and the right edge is that
                // time plus IntervalSeconds. For example, with IntervalSeconds = 30 and the oldest
                // point at time T, the axis spans T to T + 30 s. The same number is also written
                // to IntervalLength.
                Plot2.Axes[0].Minimum = lineSeries.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(lineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }
            if (bRefresh == true)
            {
                // Passing true makes OxyPlot update its data as well as re-render, which picks up
                // the new point and the changed axis limits.
                Plot2.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// Same steps as PlotFirstReading for LoadStateArgs. It plots the level percent and shows
        /// its text in the title.
        /// </summary>
        private void PlotSecondReading(object o, LoadStateArgs e)
        {
            var bRefresh = false;
            var sId = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            var iMetricIndex = FindAxisIndex(Plot2.Axes, sId, e.Sensor);
            if (iMetricIndex != -1)
            {
                ApplyAxisRange(iMetricIndex, e);
            }
            iMetricIndex = FindSeriesIndex(Plot2.Series, sId, e.Sensor);
            if (iMetricIndex == -1)
            {
                return;
            }
            var dtNow = DateTime.Now;
            var lineSeries = Plot2.Series[iMetricIndex] as LineSeries;
            lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.LevelPercentText;
            lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dtNow), e.LevelPercentNumber));
            if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                bRefresh = true;
            }
            TrimOldPoints(lineSeries, dtNow);
            { // setup x Scale
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = lineSeries.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(lineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }
            if (bRefresh == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// Same steps for MafArgs, plotting the gauge percent number with its text in the title.
        /// </summary>
        private void PlotThirdReading(object o, MafArgs e)
        {
            var bRefresh = false;
            var sId = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            var iMetricIndex = FindAxisIndex(Plot2.Axes, sId, e.Sensor);
            if (iMetricIndex != -1)
            {
                ApplyAxisRange(iMetricIndex, e);
            }
            iMetricIndex = FindSeriesIndex(Plot2.Series, sId, e.Sensor);
            if (iMetricIndex == -1)
            {
                return;
            }
            var dtNow = DateTime.Now;
            var lineSeries = Plot2.Series[iMetricIndex] as LineSeries;
            lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.GaugePercentText;
            lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dtNow), e.GaugePercentNumber));
            if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                bRefresh = true;
            }
            TrimOldPoints(lineSeries, dtNow);
            { // setup x Scale
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = lineSeries.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(lineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }
            if (bRefresh == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// Same steps for FourthReadingArgs, plotting Value with ValueText in the title.
        /// </summary>
        private void PlotFourthReading(object o, FourthReadingArgs e)
        {
            var bRefresh = false;
            var sId = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            var iMetricIndex = FindAxisIndex(Plot2.Axes, sId, e.Sensor);
            if (iMetricIndex != -1)
            {
                ApplyAxisRange(iMetricIndex, e);
            }
            iMetricIndex = FindSeriesIndex(Plot2.Series, sId, e.Sensor);
            if (iMetricIndex == -1)
            {
                return;
            }
            var dtNow = DateTime.Now;
            var lineSeries = Plot2.Series[iMetricIndex] as LineSeries;
            lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.ValueText;
            lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dtNow), e.Value));
            if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                bRefresh = true;
            }
            TrimOldPoints(lineSeries, dtNow);
            { // setup x Scale
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = lineSeries.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(lineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }
            if (bRefresh == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// Same steps for FifthReadingArgs2, which, like the previous handler, supplies Value and
        /// ValueText.
        /// </summary>
        private void PlotFifthReading(object o, FifthReadingArgs2 e)
        {
            var bRefresh = false;
            var sId = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            var iMetricIndex = FindAxisIndex(Plot2.Axes, sId, e.Sensor);
            if (iMetricIndex != -1)
            {
                ApplyAxisRange(iMetricIndex, e);
            }
            iMetricIndex = FindSeriesIndex(Plot2.Series, sId, e.Sensor);
            if (iMetricIndex == -1)
            {
                return;
            }
            var dtNow = DateTime.Now;
            var lineSeries = Plot2.Series[iMetricIndex] as LineSeries;
            lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.ValueText;
            lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dtNow), e.Value));
            if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                bRefresh = true;
            }
            TrimOldPoints(lineSeries, dtNow);
            { // setup x Scale
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = lineSeries.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(lineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }
            if (bRefresh == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// Same steps for AmbientTempArgs. Here the title uses ShortDisplayText while the point
        /// uses Value.
        /// </summary>
        private void PlotSixthReading(object o, AmbientTempArgs e)
        {
            var bRefresh = false;
            var sId = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            var iMetricIndex = FindAxisIndex(Plot2.Axes, sId, e.Sensor);
            if (iMetricIndex != -1)
            {
                ApplyAxisRange(iMetricIndex, e);
            }
            iMetricIndex = FindSeriesIndex(Plot2.Series, sId, e.Sensor);
            if (iMetricIndex == -1)
            {
                return;
            }
            var dtNow = DateTime.Now;
            var lineSeries = Plot2.Series[iMetricIndex] as LineSeries;
            lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.ShortDisplayText;
            lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dtNow), e.Value));
            if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
            {
                bRefresh = true;
            }
            // As in the other handlers, this trim must stay ahead of the axis setup so that the
            // left edge comes from the oldest point that survives.
            TrimOldPoints(lineSeries, dtNow);
            { // setup x Scale
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = lineSeries.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(lineSeries.Points[0].X).AddSeconds(IntervalSeconds));
            }
            // This handler does not redraw series on any other axis key. Their new point and the
            // shifted axis window are only stored.
            if (bRefresh == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }
    }
}
