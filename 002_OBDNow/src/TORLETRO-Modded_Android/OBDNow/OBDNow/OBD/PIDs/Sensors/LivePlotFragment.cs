using System;
using OxyPlot;

using OxyPlot.Axes;
using OxyPlot.Series;

using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{

    internal partial class LivePlotFragment : Android.Support.V4.App.Fragment
    {

        void OnSensorValueUpdated(object sender, BarometricPressureArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Units;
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
            CurrentSeries.Title = args.Units + ResourceStrings.Lookup(12417) + args.DisplayValue;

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

        void OnSensorRangeUpdated(object sender, EvapPressureArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Units;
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
            CurrentSeries.Title = args.Units + ResourceStrings.Lookup(12417) + args.DisplayValue;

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

        void OnSensorTrendUpdated(object sender, FuelPressureArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Units;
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
            CurrentSeries.Title = args.Units + ResourceStrings.Lookup(12417) + args.DisplayValue;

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

        void OnSensorLevelUpdated(object sender, FuelChangedArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Units;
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
            CurrentSeries.Title = args.Units + ResourceStrings.Lookup(12417) + args.DisplayValue;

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

        void OnSensorSampleUpdated(object sender, IntakeChangedArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Units;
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
            CurrentSeries.Title = args.Units + ResourceStrings.Lookup(12417) + args.DisplayValue;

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

        void OnSensorStateUpdated(object sender, ReadingData57 args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Units;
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
            CurrentSeries.Title = args.Units + ResourceStrings.Lookup(12417) + args.DisplayValue;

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

        void OnSensorPeakUpdated(object sender, DistanceArgs args)
        {
            bool updateNeeded = false;
            ItemDetails details = new ItemDetails();
            details.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            details.Subtitle = args.Units;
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
            CurrentSeries.Title = args.Units + ResourceStrings.Lookup(12417) + args.DisplayValue;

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

    }
}
