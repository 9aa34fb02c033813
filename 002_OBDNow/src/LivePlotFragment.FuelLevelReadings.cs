using System;

using com.cynotec.OBDIIAndroid;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace com.cynotec.OBDNow
{
    internal partial class LivePlotFragment : Android.Support.V4.App.Fragment
    {
        #region Obd Event Handlers

        /// <summary>
        /// Plot a fuel level reading
        /// </summary>
        private void PlotSensorValueUpdate(object sender, FuelLevelData e)
        {
            Sensor key = e.Sensor;
            var update = false;

            var id = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + key.ToString(),
                Subtitle = e.Name
            };

            var index = FindAxisIndex(Plot2.Axes, id, key);
            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            // Get the index number containing our DataPoint's
            index = FindSeriesIndex(Plot2.Series, id, key);

            // Execute remaining code ASAP
            if (index == -1) return;

            var time = DateTime.Now;

            // Ensure we're using the correct series
            var series = Plot2.Series[index] as LineSeries;

            // Show the sensor name and the current value
            series.Title = e.Name + ResourceStrings.Lookup(12417) + e.PercentDisplay;

            // Add the data point, graph it
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.Percent));

            if (series.YAxisKey == ResourceStrings.Lookup(12200))
            {
                update = true;
            }

            TrimOldPoints(series, time);

            var axis = Plot2.Axes[0];
            axis.Minimum = series.Points[0].X;
            axis.IntervalLength = IntervalSeconds;
            axis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (update)
            {
                // Redraw the graph
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Plot an oxygen sensor reading
        /// </summary>
        private void PlotSensorStateChange(object sender, OxygenArgs e)
        {
            Sensor key = e.Sensor;
            var update = false;

            var id = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + key.ToString(),
                Subtitle = e.Name
            };

            var index = FindAxisIndex(Plot2.Axes, id, key);
            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            // Get the index number containing our DataPoint's
            index = FindSeriesIndex(Plot2.Series, id, key);

            // Execute remaining code ASAP
            if (index == -1) return;

            var time = DateTime.Now;

            // Ensure we're using the correct series
            var series = Plot2.Series[index] as LineSeries;

            // Show the sensor name and the current value
            series.Title = e.Name + ResourceStrings.Lookup(12417) + e.DisplayText;

            // Add the data point, graph it
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.Value));

            if (series.YAxisKey == ResourceStrings.Lookup(12200))
            {
                update = true;
            }

            TrimOldPoints(series, time);

            var axis = Plot2.Axes[0];
            axis.Minimum = series.Points[0].X;
            axis.IntervalLength = IntervalSeconds;
            axis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (update)
            {
                // Redraw the graph
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Plot an alert reading
        /// </summary>
        private void PlotSensorAlert(object sender, AlertArgs e)
        {
            Sensor key = e.Sensor;
            var update = false;

            var id = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + key.ToString(),
                Subtitle = e.Name
            };

            var index = FindAxisIndex(Plot2.Axes, id, key);
            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            // Get the index number containing our DataPoint's
            index = FindSeriesIndex(Plot2.Series, id, key);

            // Execute remaining code ASAP
            if (index == -1) return;

            var time = DateTime.Now;

            // Ensure we're using the correct series
            var series = Plot2.Series[index] as LineSeries;

            // Show the sensor name and the current value
            series.Title = e.Name + ResourceStrings.Lookup(12417) + e.DisplayText;

            // Add the data point, graph it
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.Value));

            if (series.YAxisKey == ResourceStrings.Lookup(12200))
            {
                update = true;
            }

            TrimOldPoints(series, time);

            var axis = Plot2.Axes[0];
            axis.Minimum = series.Points[0].X;
            axis.IntervalLength = IntervalSeconds;
            axis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (update)
            {
                // Redraw the graph
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Plot a fuel state reading
        /// </summary>
        private void PlotSensorSeriesAdded(object sender, FuelStateArgs e)
        {
            Sensor key = e.Sensor;
            var update = false;

            var id = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + key.ToString(),
                Subtitle = e.Name
            };

            var index = FindAxisIndex(Plot2.Axes, id, key);
            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            // Get the index number containing our DataPoint's
            index = FindSeriesIndex(Plot2.Series, id, key);

            // Execute remaining code ASAP
            if (index == -1) return;

            var time = DateTime.Now;

            // Ensure we're using the correct series
            var series = Plot2.Series[index] as LineSeries;

            // Show the sensor name and the current value
            series.Title = e.Name + ResourceStrings.Lookup(12417) + e.DisplayText;

            // Add the data point, graph it
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.Value));

            if (series.YAxisKey == ResourceStrings.Lookup(12200))
            {
                update = true;
            }

            TrimOldPoints(series, time);

            var axis = Plot2.Axes[0];
            axis.Minimum = series.Points[0].X;
            axis.IntervalLength = IntervalSeconds;
            axis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (update)
            {
                // Redraw the graph
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Plot a sensor reading
        /// </summary>
        private void PlotSensorReadingCleared(object sender, SensorEventArgs e)
        {
            Sensor key = e.Sensor;
            var update = false;

            var id = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + key.ToString(),
                Subtitle = e.Name
            };

            var index = FindAxisIndex(Plot2.Axes, id, key);
            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            // Get the index number containing our DataPoint's
            index = FindSeriesIndex(Plot2.Series, id, key);

            // Execute remaining code ASAP
            if (index == -1) return;

            var time = DateTime.Now;

            // Ensure we're using the correct series
            var series = Plot2.Series[index] as LineSeries;

            // Show the sensor name and the current value
            series.Title = e.Name + ResourceStrings.Lookup(12417) + e.LocalizedTemperatureText;

            // Add the data point, graph it
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.LocalTemperature));

            if (series.YAxisKey == ResourceStrings.Lookup(12200))
            {
                update = true;
            }

            TrimOldPoints(series, time);

            var axis = Plot2.Axes[0];
            axis.Minimum = series.Points[0].X;
            axis.IntervalLength = IntervalSeconds;
            axis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (update)
            {
                // Redraw the graph
                Plot2.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Plot a control module voltage reading
        /// </summary>
        private void PlotSensorTimeout(object sender, ControlModuleVoltageData e)
        {
            Sensor key = e.Sensor;
            var update = false;

            var id = new ItemDetails
            {
                Title = ResourceStrings.Lookup(9414) + key.ToString(),
                Subtitle = e.Name
            };

            var index = FindAxisIndex(Plot2.Axes, id, key);
            if (index != -1)
            {
                ApplyAxisRange(index, e);
            }

            // Get the index number containing our DataPoint's
            index = FindSeriesIndex(Plot2.Series, id, key);

            // Execute remaining code ASAP
            if (index == -1) return;

            var time = DateTime.Now;

            // Ensure we're using the correct series
            var series = Plot2.Series[index] as LineSeries;

            // Show the sensor name and the current value
            series.Title = e.Name + ResourceStrings.Lookup(12417) + e.VoltageText;

            // Add the data point, graph it
            series.Points.Add(new DataPoint(DateTimeAxis.ToDouble(time), e.VoltageValue));

            if (series.YAxisKey == ResourceStrings.Lookup(12200))
            {
                update = true;
            }

            TrimOldPoints(series, time);

            var axis = Plot2.Axes[0];
            axis.Minimum = series.Points[0].X;
            axis.IntervalLength = IntervalSeconds;
            axis.Maximum = DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(series.Points[0].X).AddSeconds(IntervalSeconds));

            if (update)
            {
                // Redraw the graph
                Plot2.InvalidatePlot(true);
            }
        }
        #endregion
    }
}
