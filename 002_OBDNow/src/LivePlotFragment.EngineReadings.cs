/*
 * Six event handlers feed live sensor readings into the OxyPlot model Plot2, one handler per
 * event-argument type, and all of them follow the same steps. Each builds an ItemDetails key from
 * resource string 9414, the sensor id and the reading name. FindAxisIndex uses that key to find an
 * axis, which ApplyAxisRange then updates, and FindSeriesIndex uses it to find the line series.
 * The reading is added with the current time as X, the series title gets a display string, and
 * TrimOldPoints receives the series and that time. The shared X axis at index 0 is then moved to
 * start at the series' first point and span IntervalSeconds, and a redraw is requested only for
 * series on the Y axis keyed by resource string 12200.
 */
using System;
using Android.Support.V4.App;
using com.cynotec.OBDIIAndroid;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;

namespace com.cynotec.OBDNow
{
    partial class LivePlotFragment : Fragment
    {
        /// <summary>
        /// Plots e.PreferredSpeed and puts e.PreferredSpeedText in the series title. The other five
        /// handlers repeat these exact steps for their own argument types, so a change to the steps
        /// belongs in all six.
        /// </summary>
        void HandleFirstReading(object sender, SpeedEventArgs e)
        {
            // Becomes true only when the series is bound to the Y axis keyed by resource string
            // 12200; for other series the point is stored but no redraw is requested here.
            bool bDataAdded = false;
            // Both find helpers receive this key together with e.Sensor to match an axis and a
            // series for this reading.
            ItemDetails ds = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            int idx = FindAxisIndex(Plot2.Axes, ds, e.Sensor);
            // A result of -1 means no matching axis; the range step is skipped, but the series
            // lookup still runs.
            if (idx != -1) { ApplyAxisRange(idx, e); }
            idx = FindSeriesIndex(Plot2.Series, ds, e.Sensor);
            if (idx != -1) {
                // One timestamp serves as both the new point's X and the TrimOldPoints argument,
                // so the two agree.
                DateTime m_pidMeasDate = DateTime.Now;
                // The as cast yields null if the series at idx is not a LineSeries, and the next
                // line would then throw.
                LineSeries lineSeries = Plot2.Series[idx] as LineSeries; // fetch the line series
                lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.PreferredSpeedText;
                lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(m_pidMeasDate), e.PreferredSpeed));
                if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    bDataAdded = true;
                // This runs before Points[0] is read, so the window starts at the first point left
                // after TrimOldPoints; an empty list at that point would make Points[0] throw.
                TrimOldPoints(lineSeries, m_pidMeasDate);
                // Axis update
                var xa = Plot2.Axes[0];
                // Axis 0 is treated as the shared time axis, and whichever handler fires last sets
                // its window.
                DataPoint f = lineSeries.Points[0];
                xa.Minimum = f.X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                // For example, with a first point at 10:00:00 and IntervalSeconds of 60, Minimum
                // is 10:00:00 and Maximum is 10:01:00, both converted back to axis doubles.
                DateTime g = DateTimeAxis.ToDateTime(f.X);
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(g.AddSeconds(IntervalSeconds));
            }
            // InvalidatePlot(true) asks OxyPlot to refresh series data before redrawing, so points
            // added to other series appear on the next such call.
            if (bDataAdded)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Ignition timing: plots e.AdvanceDegrees and shows e.AdvanceDisplay in the title,
        /// following HandleFirstReading step for step.
        /// </summary>
        void HandleSecondReading(object sender, IgnitionTimingArgs e)
        {
            bool bDataAdded = false;
            ItemDetails ds = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            int idx = FindAxisIndex(Plot2.Axes, ds, e.Sensor);
            if (idx != -1) { ApplyAxisRange(idx, e); }
            idx = FindSeriesIndex(Plot2.Series, ds, e.Sensor);
            if (idx != -1) {
                DateTime m_pidMeasDate = DateTime.Now;
                LineSeries lineSeries = Plot2.Series[idx] as LineSeries; // fetch the line series
                lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.AdvanceDisplay;
                // The numeric value goes on the Y axis, while the display string appears only in
                // the legend title.
                lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(m_pidMeasDate), e.AdvanceDegrees));
                if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    bDataAdded = true;
                TrimOldPoints(lineSeries, m_pidMeasDate);
                // Axis update
                var xc = Plot2.Axes[0];
                DataPoint f = lineSeries.Points[0];
                xc.Minimum = f.X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                DateTime g = DateTimeAxis.ToDateTime(f.X);
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(g.AddSeconds(IntervalSeconds));
            }
            if (bDataAdded)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Air intake: plots e.PreferredTemperature and shows e.TemperatureDisplay in the title.
        /// </summary>
        void HandleThirdReading(object sender, AirIntakeEventArgs e)
        {
            bool bDataAdded = false;
            ItemDetails ds = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            int idx = FindAxisIndex(Plot2.Axes, ds, e.Sensor);
            if (idx != -1) { ApplyAxisRange(idx, e); }
            idx = FindSeriesIndex(Plot2.Series, ds, e.Sensor);
            if (idx != -1) {
                DateTime m_pidMeasDate = DateTime.Now;
                LineSeries lineSeries = Plot2.Series[idx] as LineSeries; // fetch the line series
                lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.TemperatureDisplay;
                lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(m_pidMeasDate), e.PreferredTemperature));
                if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    bDataAdded = true;
                // Same trimming order as the other handlers, since the axis window below depends
                // on the first surviving point.
                TrimOldPoints(lineSeries, m_pidMeasDate);
                // Axis update
                var xc = Plot2.Axes[0];
                DataPoint f = lineSeries.Points[0];
                xc.Minimum = f.X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                DateTime g = DateTimeAxis.ToDateTime(f.X);
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(g.AddSeconds(IntervalSeconds));
            }
            if (bDataAdded)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Air flow: plots e.PreferredPressure and shows e.PressureDisplay in the title.
        /// </summary>
        void HandleFourthReading(object sender, AirFlowEventArgs e)
        {
            bool bDataAdded = false;
            ItemDetails ds = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            int idx = FindAxisIndex(Plot2.Axes, ds, e.Sensor);
            if (idx != -1) { ApplyAxisRange(idx, e); }
            idx = FindSeriesIndex(Plot2.Series, ds, e.Sensor);
            if (idx != -1) {
                DateTime m_pidMeasDate = DateTime.Now;
                LineSeries lineSeries = Plot2.Series[idx] as LineSeries; // fetch the line series
                lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.PressureDisplay;
                // Current time on X, reading on Y, as in every handler.
                lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(m_pidMeasDate), e.PreferredPressure));
                if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    bDataAdded = true;
                TrimOldPoints(lineSeries, m_pidMeasDate);
                // Axis update
                var xc = Plot2.Axes[0];
                DataPoint f = lineSeries.Points[0];
                xc.Minimum = f.X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                DateTime g = DateTimeAxis.ToDateTime(f.X);
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(g.AddSeconds(IntervalSeconds));
            }
            if (bDataAdded)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Plots e.Percent and shows e.PercentLabel in the title.
        /// </summary>
        void HandleFifthReading(object sender, FifthReadingArgs e)
        {
            bool bDataAdded = false;
            ItemDetails ds = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            int idx = FindAxisIndex(Plot2.Axes, ds, e.Sensor);
            if (idx != -1) { ApplyAxisRange(idx, e); }
            idx = FindSeriesIndex(Plot2.Series, ds, e.Sensor);
            if (idx != -1) {
                DateTime m_pidMeasDate = DateTime.Now;
                LineSeries lineSeries = Plot2.Series[idx] as LineSeries; // fetch the line series
                lineSeries.Title = e.Name + ResourceStrings.Lookup(12417) + e.PercentLabel;
                lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(m_pidMeasDate), e.Percent));
                if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    bDataAdded = true;
                TrimOldPoints(lineSeries, m_pidMeasDate);
                // Axis update
                var xc = Plot2.Axes[0];
                DataPoint f = lineSeries.Points[0];
                xc.Minimum = f.X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                DateTime g = DateTimeAxis.ToDateTime(f.X);
                // The window width comes from IntervalSeconds, not from the newest point, so it
                // stays fixed as points arrive.
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(g.AddSeconds(IntervalSeconds));
            }
            if (bDataAdded)
                Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// Plots ptost.Voltage and shows ptost.DisplayText in the title; only the argument name
        /// differs from the other handlers.
        /// </summary>
        void HandleSixthReading(object sender, ProtocolArgs ptost)
        {
            bool bDataAdded = false;
            ItemDetails ds = new ItemDetails() {
                Title = ResourceStrings.Lookup(9414) + ptost.Sensor.ToString(),
                Subtitle = ptost.Name
            };
            int idx = FindAxisIndex(Plot2.Axes, ds, ptost.Sensor);
            // ApplyAxisRange receives the whole argument object here as in every handler, so it
            // works with each of the six argument types.
            if (idx != -1) { ApplyAxisRange(idx, ptost); }
            idx = FindSeriesIndex(Plot2.Series, ds, ptost.Sensor);
            if (idx != -1) {
                DateTime m_pidMeasDate = DateTime.Now;
                LineSeries lineSeries = Plot2.Series[idx] as LineSeries; // fetch the line series
                lineSeries.Title = ptost.Name + ResourceStrings.Lookup(12417) + ptost.DisplayText;
                lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(m_pidMeasDate), ptost.Voltage));
                if (lineSeries.YAxisKey == ResourceStrings.Lookup(12200))
                    bDataAdded = true;
                TrimOldPoints(lineSeries, m_pidMeasDate);
                // Axis update
                var xc = Plot2.Axes[0];
                DataPoint f = lineSeries.Points[0];
                xc.Minimum = f.X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                DateTime g = DateTimeAxis.ToDateTime(f.X);
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(g.AddSeconds(IntervalSeconds));
            }
            // Only a series on the 12200-keyed axis triggers the redraw from this handler.
            if (bDataAdded)
                Plot2.InvalidatePlot(true);
        }
    }
}
