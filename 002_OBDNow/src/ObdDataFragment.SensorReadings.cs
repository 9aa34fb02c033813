/*
 * Turns sensor reading events into report rows: each handler takes one event-argument type, builds
 * an ItemDetails from it and passes that to ReportSink.UpsertItem. The row title joins the
 * localized string ResourceStrings.Lookup(9414) with e.Sensor, and Name and Unit are copied from
 * the event. Handlers come in two shapes: one passes only the event's formatted current value, the
 * other also passes maximum, minimum and average text read from static members of the argument
 * type, not from the event instance. The argument type, not the handler name, decides which
 * reading a handler reports.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Preference;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Android.Net;
using SkiaSharp.Views.Android;
using SkiaSharp;
using Newtonsoft.Json;
using Android.Content.Res;

namespace com.cynotec.OBDNow
{
    partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Reports a boost-pressure reading with e.LocalizedPressureText as its value. The three
        /// statistics are statics of BoostPressureEventArgs, so any event of this type shows
        /// whatever max, min and average the type holds when the handler runs.
        /// </summary>
        internal void OnConnectionStateChanged(object sender, BoostPressureEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            // The statistics are turned into text before the item is built and go to the
            // constructor in max, min, average order after the current value.
            str1 = BoostPressureEventArgs.MaxPressureText.ToString();
            str2 = BoostPressureEventArgs.MinPressureText.ToString();
            str3 = BoostPressureEventArgs.AveragePressureText.ToString();

            // Title example: with prefix P from lookup 9414 and a sensor whose text is S, the
            // title is P followed directly by S, with no separator added here.
            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.LocalizedPressureText, str1, str2, str3);
            // The finished row goes to ReportSink; nothing is returned or checked afterward.
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Private, unlike the other handlers. Reports an RPM reading with e.RpmUnitText as its
        /// value and the static RpmEventArgs statistics.
        /// </summary>
        private void OnDataReceived(object sender, RpmEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = RpmEventArgs.MaxRpmText.ToString();
            str2 = RpmEventArgs.MinRpmText.ToString();
            str3 = RpmEventArgs.AverageRpmText.ToString();


            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.RpmUnitText, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Reports a speed reading using e.PreferredSpeedText and the static SpeedEventArgs max,
        /// min and average.
        /// </summary>
        internal void OnDeviceStatusChanged(object sender, SpeedEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = SpeedEventArgs.MaxSpeedText.ToString();
            str2 = SpeedEventArgs.MinSpeedText.ToString();
            str3 = SpeedEventArgs.AverageSpeedText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PreferredSpeedText, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Reports ignition advance: e.AdvanceDisplay is the value and the statistics are
        /// IgnitionTimingArgs statics.
        /// </summary>
        internal void OnProtocolChanged(object sender, IgnitionTimingArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = IgnitionTimingArgs.MaxAdvanceText.ToString();
            str2 = IgnitionTimingArgs.MinAdvanceText.ToString();
            str3 = IgnitionTimingArgs.AverageAdvanceText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.AdvanceDisplay, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Reports an intake-air temperature from AirIntakeEventArgs, with e.TemperatureDisplay as
        /// the current value.
        /// </summary>
        internal void OnVoltageChanged(object sender, AirIntakeEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AirIntakeEventArgs.MaxTemperatureText.ToString();
            str2 = AirIntakeEventArgs.MinTemperatureText.ToString();
            str3 = AirIntakeEventArgs.AverageTemperatureText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.TemperatureDisplay, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// AirFlowEventArgs carries pressure-named text: e.PressureDisplay is the value and its
        /// Max, Min and AveragePressureText statics fill the statistics.
        /// </summary>
        internal void OnTemperatureChanged(object sender, AirFlowEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AirFlowEventArgs.MaxPressureText.ToString();
            str2 = AirFlowEventArgs.MinPressureText.ToString();
            str3 = AirFlowEventArgs.AveragePressureText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PressureDisplay, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Reports a percentage reading from FifthReadingArgs, showing e.PercentLabel.
        /// </summary>
        internal void OnPressureChanged(object sender, FifthReadingArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = FifthReadingArgs.MaxPercentText.ToString();

            str2 = FifthReadingArgs.MinPercentText.ToString();
            str3 = FifthReadingArgs.AveragePercentText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PercentLabel, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Four-argument form: DeviceArgs supplies only FlagsText, so this row carries no max, min
        /// or average.
        /// </summary>
        internal void OnSpeedChanged(object sender, DeviceArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.FlagsText);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Current-value-only row for ProtocolArgs, showing e.DisplayText.
        /// </summary>
        internal void OnRpmChanged(object sender, ProtocolArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DisplayText);
            ReportSink.UpsertItem(ych);

        }
        /// <summary>
        /// Current-value-only row for FuelLevelArgs; the value shown is e.StateText.
        /// </summary>
        internal void OnFuelLevelChanged(object sender, FuelLevelArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.StateText);
            ReportSink.UpsertItem(ych);

        }
        /// <summary>
        /// OdometerArgs contributes e.DurationTimeText as the value and no statistics.
        /// </summary>
        internal void OnOdometerChanged(object sender, OdometerArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DurationTimeText);
            ReportSink.UpsertItem(ych);

        }
        /// <summary>
        /// ReadingData22 contributes e.DistanceText as the value and no statistics.
        /// </summary>
        internal void OnThrottleChanged(object sender, ReadingData22 e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DistanceText);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Seven-argument form for ErrorArgs2: e.PressureText is the value, and the MaximumText,
        /// MinimumText and AverageText statics fill the statistics.
        /// </summary>
        internal void OnErrorOccurred(object sender, ErrorArgs2 e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = ErrorArgs2.MaximumText.ToString();
            str2 = ErrorArgs2.MinimumText.ToString();
            str3 = ErrorArgs2.AverageText.ToString();


            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PressureText, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Current-value-only row for FuelRailPressureData, using e.PressureReadout.
        /// </summary>
        internal void OnTimeoutOccurred(object sender, FuelRailPressureData e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PressureReadout);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Current-value-only row for ReadingData25 that also writes the value to the log.
        /// </summary>
        internal void OnSessionStarted(object sender, ReadingData25 e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.WordsText);
            ReportSink.UpsertItem(ych);
            // After the row is upserted, WordsText is also logged at verbose level under logTag,
            // behind the localized string from lookup 11865.
            Log.Verbose(logTag,  ResourceStrings.Lookup(11865) + e.WordsText);
        }
        /// <summary>
        /// Reports the ReadingChangedArgs percentage, e.PercentFormatted, with that type's static
        /// percent statistics.
        /// </summary>
        internal void OnSessionEnded(object sender, ReadingChangedArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = ReadingChangedArgs.MaxPercentText.ToString();

            str2 = ReadingChangedArgs.MinPercentText.ToString();
            str3 = ReadingChangedArgs.AveragePercentText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PercentFormatted, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Reports a fuel-trim reading from LoadArgs, with e.TrimFormatted as its value and the
        /// static trim statistics.
        /// </summary>
        internal void OnLoadChanged(object sender, LoadArgs e)
        {
            string str1;
            string str2;
            string str3;

            str1 = LoadArgs.MaxTrimText.ToString();

            str2 = LoadArgs.MinTrimText.ToString();
            str3 = LoadArgs.AverageTrimText.ToString();

            // Builds and upserts in one expression; it has the same effect as the local-variable
            // form used in the other handlers.
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.TrimFormatted, str1, str2, str3));
        }
        /// <summary>
        /// BatteryArgs supplies load-named text: e.LoadFormatted is the value and Max, Min and
        /// AverageLoadText are the statistics.
        /// </summary>
        internal void OnBatteryChanged(object sender, BatteryArgs e)
        {

            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = BatteryArgs.MaxLoadText.ToString();
            str2 = BatteryArgs.MinLoadText.ToString();
            str3 = BatteryArgs.AverageLoadText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.LoadFormatted, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Seven-argument row for FuelLevelData, using e.PercentDisplay and the type's MaximumText,
        /// MinimumText and AverageText statics.
        /// </summary>
        internal void OnIntakeChanged(object sender, FuelLevelData e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = FuelLevelData.MaximumText.ToString();

            str2 = FuelLevelData.MinimumText.ToString();
            str3 = FuelLevelData.AverageText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PercentDisplay, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Current-value-only row for CoolantArgs, showing e.DisplayText.
        /// </summary>
        internal void OnCoolantChanged(object sender, CoolantArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DisplayText);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Current-value-only row for AirFlowArgs, which is a separate type from AirFlowEventArgs
        /// and is reported without statistics.
        /// </summary>
        internal void OnAirFlowChanged(object sender, AirFlowArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DisplayText);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Reports an OxygenArgs reading with e.DisplayText and the static OxygenArgs statistics,
        /// built and upserted in one expression.
        /// </summary>
        internal void OnOxygenChanged(object sender, OxygenArgs e)
        {
            string str1;
            string str2;
            string str3;

            str1 = OxygenArgs.MaximumText.ToString();

            str2 = OxygenArgs.MinimumText.ToString();
            str3 = OxygenArgs.AverageText.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DisplayText, str1, str2, str3));
        }
        /// <summary>
        /// Seven-argument row for AlertArgs: e.DisplayText plus the static MaximumText, MinimumText
        /// and AverageText.
        /// </summary>
        internal void OnTimingChanged(object sender, AlertArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AlertArgs.MaximumText.ToString();

            str2 = AlertArgs.MinimumText.ToString();
            str3 = AlertArgs.AverageText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DisplayText, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Current-value-only row for FuelStateArgs, showing e.DisplayText.
        /// </summary>
        internal void OnLambdaChanged(object sender, FuelStateArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.DisplayText);
            ReportSink.UpsertItem(ych);
        }
        /// <summary>
        /// Reports a temperature from SensorEventArgs as e.LocalizedTemperatureText, with the
        /// type's static temperature statistics.
        /// </summary>
        internal void OnTripChanged(object sender, SensorEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = SensorEventArgs.MaxTemperatureText.ToString();

            str2 = SensorEventArgs.MinTemperatureText.ToString();
            str3 = SensorEventArgs.AverageTemperatureText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.LocalizedTemperatureText, str1, str2, str3);
            ReportSink.UpsertItem(ych);

        }
        /// <summary>
        /// Reports control-module voltage: e.VoltageText is the value and
        /// ControlModuleVoltageData's static voltage texts fill the statistics.
        /// </summary>
        internal void OnFaultCodeChanged(object sender, ControlModuleVoltageData e)
        {
            string str1;
            string str2;
            string str3;

            str1 = ControlModuleVoltageData.MaxVoltageText.ToString();

            str2 = ControlModuleVoltageData.MinVoltageText.ToString();
            str3 = ControlModuleVoltageData.AverageVoltageText.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.VoltageText, str1, str2, str3));
        }
        /// <summary>
        /// Reports absolute load from AbsoluteLoadEventArgs: e.PercentDisplay is the value and the
        /// static percent max, min and average fill the statistics.
        /// </summary>
        internal void OnEmissionChanged(object sender, AbsoluteLoadEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AbsoluteLoadEventArgs.MaxPercentText.ToString();
            str2 = AbsoluteLoadEventArgs.MinPercentText.ToString();
            str3 = AbsoluteLoadEventArgs.AveragePercentText.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PercentDisplay, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
    }
}
