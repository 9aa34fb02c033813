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
        internal void OnConnectionStateChanged(object sender, BoostPressureEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = BoostPressureEventArgs.Maximum.ToString();
            str2 = BoostPressureEventArgs.Minimum.ToString();
            str3 = BoostPressureEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        private void OnDataReceived(object sender, RpmEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = RpmEventArgs.Maximum.ToString();
            str2 = RpmEventArgs.Minimum.ToString();
            str3 = RpmEventArgs.Threshold.ToString();


            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnDeviceStatusChanged(object sender, SpeedEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = SpeedEventArgs.Maximum.ToString();
            str2 = SpeedEventArgs.Minimum.ToString();
            str3 = SpeedEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnProtocolChanged(object sender, IgnitionTimingArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = IgnitionTimingArgs.Maximum.ToString();
            str2 = IgnitionTimingArgs.Minimum.ToString();
            str3 = IgnitionTimingArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnVoltageChanged(object sender, AirIntakeEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AirIntakeEventArgs.Maximum.ToString();
            str2 = AirIntakeEventArgs.Minimum.ToString();
            str3 = AirIntakeEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnTemperatureChanged(object sender, AirFlowEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AirFlowEventArgs.Maximum.ToString();
            str2 = AirFlowEventArgs.Minimum.ToString();
            str3 = AirFlowEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnPressureChanged(object sender, FifthReadingArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = FifthReadingArgs.Maximum.ToString();

            str2 = FifthReadingArgs.Minimum.ToString();
            str3 = FifthReadingArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnSpeedChanged(object sender, DeviceArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnRpmChanged(object sender, ProtocolArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);

        }
        internal void OnFuelLevelChanged(object sender, FuelLevelArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);

        }
        internal void OnOdometerChanged(object sender, OdometerArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);

        }
        internal void OnThrottleChanged(object sender, ReadingData22 e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnErrorOccurred(object sender, ErrorArgs2 e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = ErrorArgs2.Maximum.ToString();
            str2 = ErrorArgs2.Minimum.ToString();
            str3 = ErrorArgs2.Threshold.ToString();


            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnTimeoutOccurred(object sender, FuelRailPressureData e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnSessionStarted(object sender, ReadingData25 e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
            Log.Verbose(logTag,  ResourceStrings.Lookup(11865) + e.Value);
        }
        internal void OnSessionEnded(object sender, ReadingChangedArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = ReadingChangedArgs.Maximum.ToString();

            str2 = ReadingChangedArgs.Minimum.ToString();
            str3 = ReadingChangedArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnLoadChanged(object sender, LoadArgs e)
        {
            string str1;
            string str2;
            string str3;

            str1 = LoadArgs.Maximum.ToString();

            str2 = LoadArgs.Minimum.ToString();
            str3 = LoadArgs.Threshold.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3));
        }
        internal void OnBatteryChanged(object sender, BatteryArgs e)
        {

            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = BatteryArgs.Maximum.ToString();
            str2 = BatteryArgs.Minimum.ToString();
            str3 = BatteryArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnIntakeChanged(object sender, FuelLevelData e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = FuelLevelData.Maximum.ToString();

            str2 = FuelLevelData.Minimum.ToString();
            str3 = FuelLevelData.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnCoolantChanged(object sender, CoolantArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnAirFlowChanged(object sender, AirFlowArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnOxygenChanged(object sender, OxygenArgs e)
        {
            string str1;
            string str2;
            string str3;

            str1 = OxygenArgs.Maximum.ToString();

            str2 = OxygenArgs.Minimum.ToString();
            str3 = OxygenArgs.Threshold.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3));
        }
        internal void OnTimingChanged(object sender, AlertArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AlertArgs.Maximum.ToString();

            str2 = AlertArgs.Minimum.ToString();
            str3 = AlertArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnLambdaChanged(object sender, FuelStateArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnTripChanged(object sender, SensorEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = SensorEventArgs.Maximum.ToString();

            str2 = SensorEventArgs.Minimum.ToString();
            str3 = SensorEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);

        }
        internal void OnFaultCodeChanged(object sender, ControlModuleVoltageData e)
        {
            string str1;
            string str2;
            string str3;

            str1 = ControlModuleVoltageData.Maximum.ToString();

            str2 = ControlModuleVoltageData.Minimum.ToString();
            str3 = ControlModuleVoltageData.Threshold.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3));
        }
        internal void OnEmissionChanged(object sender, AbsoluteLoadEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = AbsoluteLoadEventArgs.Maximum.ToString();
            str2 = AbsoluteLoadEventArgs.Minimum.ToString();
            str3 = AbsoluteLoadEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
    }
}
