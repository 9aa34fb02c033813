/*
 * Builds and feeds a live OxyPlot chart that plots two chosen sensors against wall-clock time, one
 * on a left value axis and one on a right value axis. BuildPlotModel creates the model, and the
 * positions it uses are relied on elsewhere: axis 0 is time, axes 1 and 2 are the value axes, and
 * series 0 and 1 are the two lines. HandleSensorValues records the chosen pair and tags the axes
 * and series with their ItemDetails. The three UpdateChartWith handlers then use those tags to
 * route each incoming reading to its axis and series, keeping a sliding time window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;

using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using OxyPlot.Annotations;
using OxyPlot.Legends;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Media;

using com.cynotec.OBDIIAndroid;
using Microsoft.AppCenter.Analytics;


namespace com.cynotec.OBDNow
{
    internal partial class LivePlotFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Assigns Plot2 as well as returning it, because every other method in this class reads
        /// Plot2. The order of the Add calls fixes the indices that TagAxesAndSeries and the update
        /// handlers depend on.
        /// </summary>
        PlotModel BuildPlotModel()
        {
            Plot2 = new PlotModel
            {
                Legends = { new Legend { LegendTitle = string.Empty,
                LegendOrientation = LegendOrientation.Horizontal,
                LegendPlacement = LegendPlacement.Inside,
                LegendPosition = LegendPosition.LeftTop,
                LegendFontSize = 14.0, } },
            };

            // Each line series is tied to its value axis by YAxisKey, which must equal that axis's
            // Key. The first series and the left axis share one key; the second series and the
            // right axis share the other.
            var primaryMap = new LineSeries
            {
                StrokeThickness = 2,
                Color = OxyColor.Parse(ResourceStrings.Lookup(11311)),
                MarkerStroke = OxyColor.Parse(ResourceStrings.Lookup(11311)),
                YAxisKey = ResourceStrings.Lookup(12205),
            };

            var primaryAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                IsZoomEnabled = true,
                IsPanEnabled = false,
                TextColor = OxyColor.Parse(ResourceStrings.Lookup(11311)),
                Key = ResourceStrings.Lookup(12205),
            };

            var secondaryMap = new LineSeries
            {
                StrokeThickness = 2,
                Color = OxyColors.Blue,
                MarkerStroke = OxyColors.Blue,
                YAxisKey = ResourceStrings.Lookup(12200),
            };

            var secondaryAxis = new LinearAxis
            {
                Position = AxisPosition.Right,
                IsZoomEnabled = true,
                IsPanEnabled = false,
                TextColor = OxyColors.Blue,
                Key = ResourceStrings.Lookup(12200),
            };

            // Zoom and pan are turned off on the time axis because the update handlers overwrite
            // its Minimum and Maximum on every reading.
            var timespanAxis = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Solid,
                Title = ResourceStrings.Lookup(11479),
                IntervalType = DateTimeIntervalType.Seconds,
                StringFormat = ResourceStrings.Lookup(11474),
                IsZoomEnabled = false,
                IsPanEnabled = false,
                Key = ResourceStrings.Lookup(11479),
            };

            Plot2.Series.Add(primaryMap);
            Plot2.Series.Add(secondaryMap);

            Plot2.Axes.Add(timespanAxis);
            Plot2.Axes.Add(primaryAxis);
            Plot2.Axes.Add(secondaryAxis);
            Plot2.TouchCompleted += OnPlotTouchCompleted;

            return Plot2;
        }

        /// <summary>
        /// Redraws once a touch gesture ends, passing true so the plot also refreshes its data.
        /// </summary>
        void OnPlotTouchCompleted(object sender, OxyTouchEventArgs e)
        {
            Plot2.InvalidatePlot(true);
        }

        /// <summary>
        /// The dialog has Cancelable set to false, so the user cannot dismiss it with Back or by
        /// tapping outside.
        /// </summary>
        void ShowProgressDialog()
        {
            var dialog = EcuSelectionDialog.Create();
            dialog.Cancelable = false;
            dialog.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(12194));
        }

        /// <summary>
        /// Each title has its first two characters dropped, and the rest is parsed as a hexadecimal
        /// byte. For example, if "0C" remains, the result is 12. Text that is not hex, or a value
        /// above FF, makes byte.Parse throw before anything is tagged.
        /// </summary>
        public void HandleSensorValues(ItemDetails first, ItemDetails second)
        {
            Frame = new byte[2];
            Frame[0] = byte.Parse(first.Title.Substring(2), NumberStyles.AllowHexSpecifier);
            Frame[1] = byte.Parse(second.Title.Substring(2), NumberStyles.AllowHexSpecifier);

            TagAxesAndSeries(first, second);

            if (((MainActivity)Activity).AnalyticsEnabled)
            {
                // Reloads the settings so the stored value is current. If that value is null or
                // empty, a fixed lookup string is sent as the user entry instead.
                SettingsStore.LoadSettings();
                var user = !string.IsNullOrEmpty(SettingsStore.SavedSecret)
                    ? SettingsStore.SavedSecret
                    : ResourceStrings.Lookup(12970);

                var label1 = first.Subtitle;
                var label2 = second.Subtitle;

                var sensors = new Dictionary<string, string>
                {
                    { ResourceStrings.Lookup(12986), user },
                    { ResourceStrings.Lookup(12175), label1 },
                    { ResourceStrings.Lookup(12165), label2 },
                };
                Analytics.TrackEvent(ResourceStrings.Lookup(12186), sensors);
            }
        }

        /// <summary>
        /// The first sensor goes on the left axis and series 0, and the second on the right axis
        /// and series 1. This matches the keys set in BuildPlotModel.
        /// </summary>
        void TagAxesAndSeries(ItemDetails first, ItemDetails second)
        {
            Plot2.Axes[1].Tag = first;
            Plot2.Series[0].Tag = first;
            Plot2.Axes[2].Tag = second;
            Plot2.Series[1].Tag = second;
        }

        /// <summary>
        /// The match uses the sensor only, comparing the tag's Title with the same
        /// prefix-plus-sensor string the handlers build. The time axis carries no tag and is
        /// skipped by the null check. The result is -1 until tags are set or when neither value
        /// axis holds this sensor.
        /// </summary>
        int FindAxisIndex(OxyPlot.ElementCollection<Axis> axes, ItemDetails details, Sensor sensor)
        {
            int index;
            for (index = 0; index < axes.Count; index++)
            {
                {
                    var axisModel = axes[index] as Axis;
                    
                    if (axisModel.Tag != null)
                    {
                        var axisSensor = axisModel.Tag as ItemDetails;
                        if (axisSensor.Title == ResourceStrings.Lookup(9414) + sensor.ToString())
                        {
                            return index;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Both the absolute and the current limits are set to the reading's scale. This resets any
        /// zoom and stops the user from zooming past the sensor's range.
        /// </summary>
        void ApplyAxisRange(int axisIndex, SensorReading reading)
        {
            Plot2.Axes[axisIndex].Title = string.Empty;
            Plot2.Axes[axisIndex].AbsoluteMaximum = reading.scaleMaximum;
            Plot2.Axes[axisIndex].AbsoluteMinimum = reading.scaleMinimum;
            Plot2.Axes[axisIndex].Maximum = reading.scaleMaximum;
            Plot2.Axes[axisIndex].Minimum = reading.scaleMinimum;
        }

        /// <summary>
        /// Returns the first series whose tag has a matching Title, or -1 if none matches.
        /// </summary>
        int FindSeriesIndex(OxyPlot.ElementCollection<Series> seriesList, ItemDetails details, Sensor sensor)
        {
            int index;
            for (index = 0; index < seriesList.Count; index++)
            {
                var primaryLineModel = seriesList[index] as LineSeries;
                var currentSensor = primaryLineModel.Tag as ItemDetails;
                if (currentSensor.Title == ResourceStrings.Lookup(9414) + sensor.ToString())
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Points are appended in time order, so the oldest ones sit at the front. Removal stops at
        /// the first point inside the window. For example, with IntervalSeconds at 30 and now at
        /// 12:00:30, a point at 11:59:59 is removed and one at 12:00:00 is kept. The point just
        /// added at now is never older than the cutoff when IntervalSeconds is not negative, so the
        /// list does not empty.
        /// </summary>
        void TrimOldPoints(LineSeries series, DateTime now)
        {
            var oldest = DateTimeAxis.ToDouble(now.AddSeconds(IntervalSeconds * (-1)));
            while (series.Points[0].X < oldest)
            {
                series.Points.RemoveAt(0);
            }
        }

        /// <summary>
        /// Every event, for either sensor, lands here. Updating the axis range and adding the point
        /// happen separately, so a reading for an unknown sensor changes neither.
        /// </summary>
        void UpdateChartWithJct(object sender, EngineLoadEventArgs e)
        {
            var updateGraph = false;

            ItemDetails details = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            // The event argument is passed to ApplyAxisRange, which takes a SensorReading, so its
            // scaleMinimum and scaleMaximum set the value axis.
            var axisIndex = FindAxisIndex(Plot2.Axes, details, e.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, e);
            }

            var timestamp = DateTime.Now;

            var seriesIndex = FindSeriesIndex(Plot2.Series, details, e.Sensor);
            if (seriesIndex != -1)
            {
                var series = Plot2.Series[seriesIndex] as LineSeries;
                series.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                var tmp = (double)e.PercentValue;
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(timestamp), tmp));
                // A redraw happens only when the reading belongs to the series on the right axis.
                // Points added to the left series become visible at the next such redraw, or after
                // a touch.
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    updateGraph = true;
                }
                TrimOldPoints(series, timestamp);

                // The time axis window runs from the oldest retained point to that point plus
                // IntervalSeconds. For example, with the oldest point at 12:00:05 and
                // IntervalSeconds at 30, the axis shows 12:00:05 to 12:00:35.
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (updateGraph)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Follows the same steps as UpdateChartWithJct, but the plotted value is the event's
        /// Temperature.
        /// </summary>
        void UpdateChartWithJcu(object sender, AlarmKind e)
        {
            var updateGraph = false;

            ItemDetails details = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            var axisIndex = FindAxisIndex(Plot2.Axes, details, e.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, e);
            }

            var timestamp = DateTime.Now;

            var seriesIndex = FindSeriesIndex(Plot2.Series, details, e.Sensor);
            if (seriesIndex != -1)
            {
                var series = Plot2.Series[seriesIndex] as LineSeries;
                series.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(timestamp), e.Temperature));
                // As in UpdateChartWithJct, only a reading on the right axis's series triggers a
                // redraw.
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    updateGraph = true;
                }
                TrimOldPoints(series, timestamp);

                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (updateGraph)
            {
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Follows the same steps as UpdateChartWithJct, but the plotted value is the event's
        /// ShortTermTrim.
        /// </summary>
        void UpdateChartWithJcv(object sender, ReadingData05 e)
        {
            var updateGraph = false;

            ItemDetails details = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString(),
                Subtitle = e.Name
            };

            var axisIndex = FindAxisIndex(Plot2.Axes, details, e.Sensor);
            if (axisIndex != -1)
            {
                ApplyAxisRange(axisIndex, e);
            }

            var timestamp = DateTime.Now;

            var seriesIndex = FindSeriesIndex(Plot2.Series, details, e.Sensor);
            if (seriesIndex != -1)
            {
                var series = Plot2.Series[seriesIndex] as LineSeries;
                series.Title = e.Name + ResourceStrings.Lookup(12417) + e.Unit;
                series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(timestamp), e.ShortTermTrim));
                if (series.YAxisKey == ResourceStrings.Lookup(12200))
                {
                    updateGraph = true;
                }
                TrimOldPoints(series, timestamp);

                // The time window is recomputed from whichever series was just updated. With both
                // sensors live, it follows the oldest point of the series updated most recently.
                Plot2.Axes[0].IntervalLength = IntervalSeconds;
                Plot2.Axes[0].Minimum = series.Points[0].X;
                Plot2.Axes[0].Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));
            }

            if (updateGraph)
            {
                Plot2.InvalidatePlot(true);
            }
        }
    }
}
