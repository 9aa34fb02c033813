/*
 * Six event handlers turn readings from different event argument types into timestamped points on
 * line series in Plot2. Each one builds an ItemDetails key from a looked-up prefix, the sensor and
 * the reading name. It uses FindAxisIndex and ApplyAxisRange to adjust that sensor's value axis,
 * then FindSeriesIndex to find the series that receives the point. After old points are trimmed,
 * the first axis, Axes[0], is slid so it starts at the oldest kept point and spans
 * IntervalSeconds. All handlers share Plot2, IntervalSeconds and the helper methods, and they
 * redraw only when the series uses one particular y-axis key.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using OxyPlot.Xamarin.Android;
using Android.Support.V4.App;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Android.Content.PM;
using com.cynotec.OBDIIAndroid;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal partial class LivePlotFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Stores a pressure reading, where PressureValue is the plotted number and PressureText
        /// feeds the legend title.
        /// </summary>
        private void OnReadingAdded(object sender, ErrorArgs2 e)
        {
            bool Changed = false;
            System.DateTime LastTime;
            // The same Title and Subtitle pair is used to look up both the axis and the series, so
            // both lookups depend on this key matching how they were created.
            ItemDetails itemDetails = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            int index = FindAxisIndex(Plot2.Axes, itemDetails, e.Sensor);
            int i;
            OxyPlot.Series.LineSeries Series = null;

            // FindAxisIndex returns -1 when no axis matches, and then the axis range is left
            // unchanged while the series is still updated.
            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            // The series lookup does not depend on whether an axis was found, so a reading can be
            // plotted on a series even when no axis matched.
            i = FindSeriesIndex(Plot2.Series, itemDetails, e.Sensor);

            if (i != -1)
            {
                // The timestamp is taken once so that the new point and the trim cutoff both use
                // the same instant.
                LastTime = System.DateTime.Now;
                Series = Plot2.Series[i] as OxyPlot.Series.LineSeries;
                Series.Title = e.Name + ResourceStrings.Lookup(12417) + e.PressureText;
                Series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(LastTime), e.PressureValue));
                // Changed is set only when the series uses this one axis key, so points added to
                // series on other axes do not redraw the plot here.
                if (Series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    Changed = true;
                }
                // Trimming runs after the add, so the point just added counts toward what
                // TrimOldPoints keeps.
                TrimOldPoints(Series, LastTime);

                // The x window starts at the first point left after trimming. Points[0] is read
                // here, so at least one point must remain.
                Plot2.Axes[0].Minimum = Series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                // The maximum is the first point plus IntervalSeconds. For example, if the first
                // point is at t and IntervalSeconds is 60, the window ends at t+60s, even when
                // newer points lie beyond that.
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(Series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            // InvalidatePlot(true) makes OxyPlot reload the series data before redrawing, so the
            // new points and axis limits appear.
            if (Changed)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as OnReadingAdded, but the plotted value is PressureForRegion and the title
        /// text comes from PressureReadout.
        /// </summary>
        private void OnReadingRemoved(object sender, FuelRailPressureData e)
        {
            bool Changed = false;
            System.DateTime LastTime;
            ItemDetails itemDetails = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            int index = FindAxisIndex(Plot2.Axes, itemDetails, e.Sensor);
            int i;
            OxyPlot.Series.LineSeries Series = null;

            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            i = FindSeriesIndex(Plot2.Series, itemDetails, e.Sensor);

            if (i != -1)
            {
                // When this handler leaves Changed false, the point and axis changes are stored
                // but stay unseen until some later redraw.
                LastTime = System.DateTime.Now;
                Series = Plot2.Series[i] as OxyPlot.Series.LineSeries;
                Series.Title = e.Name + ResourceStrings.Lookup(12417) + e.PressureReadout;
                Series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(LastTime), e.PressureForRegion));
                if (Series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    Changed = true;
                }
                TrimOldPoints(Series, LastTime);

                Plot2.Axes[0].Minimum = Series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(Series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (Changed)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as the other handlers, but the plotted value is LowWordNumeric and WordsText
        /// is shown in the series title.
        /// </summary>
        private void OnSeriesCreated(object sender, ReadingData25 e)
        {
            bool Changed = false;
            System.DateTime LastTime;
            ItemDetails itemDetails = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            int index = FindAxisIndex(Plot2.Axes, itemDetails, e.Sensor);
            int i;
            OxyPlot.Series.LineSeries Series = null;

            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            i = FindSeriesIndex(Plot2.Series, itemDetails, e.Sensor);

            if (i != -1)
            {
                LastTime = System.DateTime.Now;
                Series = Plot2.Series[i] as OxyPlot.Series.LineSeries;
                Series.Title = e.Name + ResourceStrings.Lookup(12417) + e.WordsText;
                // Only the low word value is plotted. WordsText appears only in the title, not as
                // a data point.
                Series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(LastTime), e.LowWordNumeric));
                if (Series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    Changed = true;
                }
                TrimOldPoints(Series, LastTime);

                Plot2.Axes[0].Minimum = Series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(Series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (Changed)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as the other handlers, plotting Percent and showing PercentFormatted after
        /// the separator string in the title.
        /// </summary>
        private void OnReadingChanged(object sender, ReadingChangedArgs e)
        {
            bool Changed = false;
            System.DateTime LastTime;
            ItemDetails itemDetails = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            int index = FindAxisIndex(Plot2.Axes, itemDetails, e.Sensor);
            int i;
            OxyPlot.Series.LineSeries Series = null;

            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            i = FindSeriesIndex(Plot2.Series, itemDetails, e.Sensor);

            if (i != -1)
            {
                LastTime = System.DateTime.Now;
                // The cast with as gives null when the series at this index is not a LineSeries,
                // and the next line needs a non-null series.
                Series = Plot2.Series[i] as OxyPlot.Series.LineSeries;
                Series.Title = e.Name + ResourceStrings.Lookup(12417) + e.PercentFormatted;
                Series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(LastTime), e.Percent));
                if (Series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    Changed = true;
                }
                TrimOldPoints(Series, LastTime);

                Plot2.Axes[0].Minimum = Series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(Series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (Changed)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as the other handlers, but the point value is TrimValue and the title uses
        /// TrimFormatted.
        /// </summary>
        private void OnRangeReset(object sender, LoadArgs e)
        {
            bool Changed = false;
            System.DateTime LastTime;
            ItemDetails itemDetails = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            int index = FindAxisIndex(Plot2.Axes, itemDetails, e.Sensor);
            int i;
            OxyPlot.Series.LineSeries Series = null;

            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            i = FindSeriesIndex(Plot2.Series, itemDetails, e.Sensor);

            if (i != -1)
            {
                LastTime = System.DateTime.Now;
                Series = Plot2.Series[i] as OxyPlot.Series.LineSeries;
                Series.Title = e.Name + ResourceStrings.Lookup(12417) + e.TrimFormatted;
                Series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(LastTime), e.TrimValue));
                if (Series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    Changed = true;
                }
                TrimOldPoints(Series, LastTime);

                // Because every handler sets Axes[0] from its own series, the last series to
                // update decides the visible time window.
                Plot2.Axes[0].Minimum = Series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(Series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (Changed)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Same steps as the other handlers, using LoadValue for the point and LoadFormatted for
        /// the title.
        /// </summary>
        private void OnSensorStopped(object sender, BatteryArgs e)
        {
            bool Changed = false;
            System.DateTime LastTime;
            ItemDetails itemDetails = new ItemDetails() { Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(), Subtitle = e.Name };
            int index = FindAxisIndex(Plot2.Axes, itemDetails, e.Sensor);
            int i;
            OxyPlot.Series.LineSeries Series = null;

            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            i = FindSeriesIndex(Plot2.Series, itemDetails, e.Sensor);

            if (i != -1)
            {
                LastTime = System.DateTime.Now;
                Series = Plot2.Series[i] as OxyPlot.Series.LineSeries;
                Series.Title = e.Name + ResourceStrings.Lookup(12417) + e.LoadFormatted;
                Series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(LastTime), e.LoadValue));
                if (Series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    Changed = true;
                }
                TrimOldPoints(Series, LastTime);

                // The x-axis bounds are set again on every reading, so any zoom or pan applied to
                // Axes[0] in between is replaced.
                Plot2.Axes[0].Minimum = Series.Points[0].X;
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(Series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (Changed)
            {
                // Last of the identical redraw checks, reached only when this series uses the
                // shared axis key.
                Plot2.InvalidatePlot(true);
            }
        }
    }
}
