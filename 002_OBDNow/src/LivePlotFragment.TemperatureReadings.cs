/*
 * Feeds live sensor readings into the Plot2 chart. Each handler builds an ItemDetails key from a
 * resource prefix plus the reading's Sensor and Name. It uses that key to find a matching axis and
 * a matching line series, adjusts the axis range, and appends a timestamped point. It then trims
 * old points and slides the first axis to span IntervalSeconds from the oldest kept point. The six
 * handlers differ only in their event type and the value they plot, and RetainedChartFragment is a
 * separate fragment created as retained.
 */
using System;

using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;

using AOrientation = Android.Widget.Orientation;
using AColor = Android.Graphics.Color;
using ApplicationInfo = Android.Content.PM.ApplicationInfo;
using AView = Android.Views.View;

using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Annotations;
using OxyPlot.Xamarin.Android;

using com.cynotec.OBDIIAndroid;
using static System.Globalization.CultureInfo;
using static System.String;

namespace com.cynotec.OBDNow
{
    partial class LivePlotFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Plots EngineLoadReading from an ObdEventArgs. The axis and series lookups are
        /// independent, so a reading with a matching series but no matching axis is still plotted,
        /// and one with neither only builds the key and returns.
        /// </summary>
        private void OnReadingReceived(object sender, ObdEventArgs e)
        {
            System.DateTime date = default;
            LineSeries series = default;
            // Stays false unless the updated series sits on the redraw axis key checked below;
            // nothing else sets it.
            bool generated = false;
            var varItem = e;
            ItemDetails nodeNatural = new ItemDetails();
            // Title and Subtitle form the key that FindAxisIndex and FindSeriesIndex match
            // against, and both calls also receive the Sensor.
            nodeNatural.Title = ResourceStrings.Lookup(9414) + varItem.Sensor.ToString();
            nodeNatural.Subtitle = varItem.Name;

            int idxAxis = FindAxisIndex(Plot2.Axes, nodeNatural, varItem.Sensor);
            // -1 means no axis matched, and the axis range is then left as it was.
            if (idxAxis != -1)
            {
                ApplyAxisRange(idxAxis, varItem);
            }

            int idxSeries = FindSeriesIndex(Plot2.Series, nodeNatural, varItem.Sensor);
            if (idxSeries != -1)
            {
                // One timestamp serves both the new point and the trim, so the point just added is
                // judged against the same instant used as the cutoff.
                date = System.DateTime.Now;
                series = Plot2.Series[idxSeries] as LineSeries;
                // The title is rewritten on every reading, so a change in Name or Unit shows up in
                // the legend at once.
                series.Title = varItem.Name + ResourceStrings.Lookup(12417) + varItem.Unit;
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(date), varItem.EngineLoadReading));
                // Only series bound to this axis key request a redraw, so points added to series
                // on other axes appear when a later reading triggers one.
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    generated = true;
                }
                // Trimming runs before the axis update so that Points[0] below is the oldest point
                // still kept.
                TrimOldPoints(series, date);

                // The first axis starts at the oldest kept point and ends IntervalSeconds later.
                // For example, with IntervalSeconds 30 and the oldest point at 12:00:00, the
                // window is 12:00:00 to 12:00:30, whatever time the newest point carries.
                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (generated)
            {
                // Passing true makes OxyPlot refresh its data from the series before repainting,
                // so the point just added is drawn.
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as OnReadingReceived, plotting TemperatureValue from
        /// EngineOilTemperatureData.
        /// </summary>
        private void OnFuelTrimReceived(object sender, EngineOilTemperatureData e)
        {
            var varItem = e;
            bool generated = false;
            var VarNamey = new ItemDetails { Title = ResourceStrings.Lookup(9414) + varItem.Sensor.ToString(), Subtitle = varItem.Name };

            int varIndex = FindAxisIndex(Plot2.Axes, VarNamey, varItem.Sensor);
            if (varIndex != -1)
            {
                ApplyAxisRange(varIndex, varItem);
            }

            int float1 = FindSeriesIndex(Plot2.Series, VarNamey, varItem.Sensor);
            if (float1 != -1)
            {
                var varDate = System.DateTime.Now;
                var series = Plot2.Series[float1] as LineSeries;
                series.Title = varItem.Name + ResourceStrings.Lookup(12417) + varItem.Unit;
                // The plotted value is TemperatureValue; the title, trim and axis window follow
                // the same rules as in OnReadingReceived.
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(varDate), varItem.TemperatureValue));
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    generated = true;
                }
                TrimOldPoints(series, varDate);

                // Reads Points[0] after trimming, so the window tracks the oldest surviving point,
                // not the one just added.
                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (generated == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as OnReadingReceived, plotting RailPressureReading from EngineRpmKeys.
        /// </summary>
        private void OnEngineRpmReceived(object sender, EngineRpmKeys e)
        {
            var varItem = e;
            bool generated = false;
            ItemDetails varName = new ItemDetails { Title = ResourceStrings.Lookup(9414) + varItem.Sensor.ToString(), Subtitle = varItem.Name };

            int dataSourcePidIndex = FindAxisIndex(Plot2.Axes, varName, varItem.Sensor);
            if (dataSourcePidIndex != -1)
            {
                ApplyAxisRange(dataSourcePidIndex, varItem);
            }

            int pidIndex = FindSeriesIndex(Plot2.Series, varName, varItem.Sensor);
            if (pidIndex != -1)
            {
                var date = System.DateTime.Now;
                var series = Plot2.Series[pidIndex] as LineSeries;
                series.Title = varItem.Name + ResourceStrings.Lookup(12417) + varItem.Unit;
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(date), varItem.RailPressureReading));
                // The redraw decision depends on the series' YAxisKey, not on which handler ran.
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    generated = true;
                }
                TrimOldPoints(series, date);

                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (generated)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as OnReadingReceived, plotting LocalizedVolume from FuelEventArgs.
        /// </summary>
        private void OnThrottleReceived(object sender, FuelEventArgs e)
        {
            var varItem = e;
            bool generated = false;
            var varNameAsNatura = new ItemDetails { Title = ResourceStrings.Lookup(9414) + varItem.Sensor.ToString(), Subtitle = varItem.Name };

            int idTest = FindAxisIndex(Plot2.Axes, varNameAsNatura, varItem.Sensor);
            if (idTest != -1)
            {
                ApplyAxisRange(idTest, varItem);
            }

            int idTest1 = FindSeriesIndex(Plot2.Series, varNameAsNatura, varItem.Sensor);
            if (idTest1 != -1)
            {
                var dateGet = System.DateTime.Now;
                var series = Plot2.Series[idTest1] as LineSeries;
                series.Title = varItem.Name + ResourceStrings.Lookup(12417) + varItem.Unit;
                // LocalizedVolume is plotted as given, with no conversion here.
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dateGet), varItem.LocalizedVolume));
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    generated = true;
                }
                TrimOldPoints(series, dateGet);

                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (generated == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as OnReadingReceived, plotting TemperatureValue from CoolantKeys.
        /// </summary>
        private void OnCoolantReceived(object sender, CoolantKeys e)
        {
            var varItem = e;
            bool generated = false;
            var naturaVarName = new ItemDetails { Title = ResourceStrings.Lookup(9414) + varItem.Sensor.ToString(), Subtitle = varItem.Name };

            int idTest = FindAxisIndex(Plot2.Axes, naturaVarName, varItem.Sensor);
            if (idTest != -1)
            {
                ApplyAxisRange(idTest, varItem);
            }

            int idTest1 = FindSeriesIndex(Plot2.Series, naturaVarName, varItem.Sensor);
            if (idTest1 != -1)
            {
                var dateGet = System.DateTime.Now;
                var series = Plot2.Series[idTest1] as LineSeries;
                series.Title = varItem.Name + ResourceStrings.Lookup(12417) + varItem.Unit;
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(dateGet), varItem.TemperatureValue));
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    generated = true;
                }
                TrimOldPoints(series, dateGet);

                // Every handler that finds a series resets this shared first axis, so the last
                // handler to run sets the visible window from its own series' oldest point.
                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (generated == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as OnReadingReceived, reading from e directly and plotting
        /// IntakeTemperatureValue from ActualTorqueData.
        /// </summary>
        private void OnBoostReceived(object sender, ActualTorqueData e)
        {
            bool generated = false;

            var varName = new ItemDetails { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };

            int iii3 = FindAxisIndex(Plot2.Axes, varName, e.Sensor);
            if (iii3 != -1)
            {
                ApplyAxisRange(iii3, e);
            }

            int iii4 = FindSeriesIndex(Plot2.Series, varName, e.Sensor);
            if (iii4 != -1)
            {
                var date = System.DateTime.Now;
                var series = Plot2.Series[iii4] as LineSeries;
                series.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(date), e.IntakeTemperatureValue));
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    generated = true;
                }
                // Trims before the axis reads Points[0], keeping the same order as the other
                // handlers.
                TrimOldPoints(series, date);

                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (generated == true)
            {
                Plot2.InvalidatePlot(true);
            }
        }
    }

    /// <summary>
    /// A fragment whose only added behavior is being created as retained with an empty argument
    /// bundle.
    /// </summary>
    class RetainedChartFragment : Android.Support.V4.App.Fragment
    {
        internal RetainedChartFragment()
        {
        }

        /// <summary>
        /// RetainInstance = true keeps the same instance across activity re-creation such as a
        /// rotation. The empty Bundle gives Arguments a non-null value from the start.
        /// </summary>
        internal static RetainedChartFragment Create()
        {
           return new RetainedChartFragment()
           {
               RetainInstance = true, Arguments = new Android.OS.Bundle()
           };
        }

        /// <summary>
        /// Delegates entirely to the base implementation and adds no layout of its own.
        /// </summary>
        public override AView OnCreateView(Android.Views.LayoutInflater inflater, ViewGroup container
                                           , Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }

}
