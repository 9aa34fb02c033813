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
        internal void OnConnectionStateChanged(object sender, OBDIIAndroid.BoostPressureEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.BoostPressureEventArgs.Maximum.ToString();
            str2 = OBDIIAndroid.BoostPressureEventArgs.Minimum.ToString();
            str3 = OBDIIAndroid.BoostPressureEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        private void OnDataReceived(object sender, OBDIIAndroid.RpmEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.RpmEventArgs.Maximum.ToString();
            str2 = OBDIIAndroid.RpmEventArgs.Minimum.ToString();
            str3 = OBDIIAndroid.RpmEventArgs.Threshold.ToString();


            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnDeviceStatusChanged(object sender, OBDIIAndroid.SpeedEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.SpeedEventArgs.Maximum.ToString();
            str2 = OBDIIAndroid.SpeedEventArgs.Minimum.ToString();
            str3 = OBDIIAndroid.SpeedEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnProtocolChanged(object sender, OBDIIAndroid.IgnitionTimingArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.IgnitionTimingArgs.Maximum.ToString();
            str2 = OBDIIAndroid.IgnitionTimingArgs.Minimum.ToString();
            str3 = OBDIIAndroid.IgnitionTimingArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnVoltageChanged(object sender, OBDIIAndroid.AirIntakeEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.AirIntakeEventArgs.Maximum.ToString();
            str2 = OBDIIAndroid.AirIntakeEventArgs.Minimum.ToString();
            str3 = OBDIIAndroid.AirIntakeEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnTemperatureChanged(object sender, OBDIIAndroid.AirFlowEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.AirFlowEventArgs.Maximum.ToString();
            str2 = OBDIIAndroid.AirFlowEventArgs.Minimum.ToString();
            str3 = OBDIIAndroid.AirFlowEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnPressureChanged(object sender, OBDIIAndroid.FifthReadingArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.FifthReadingArgs.Maximum.ToString();

            str2 = OBDIIAndroid.FifthReadingArgs.Minimum.ToString();
            str3 = OBDIIAndroid.FifthReadingArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnSpeedChanged(object sender, OBDIIAndroid.DeviceArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnRpmChanged(object sender, OBDIIAndroid.ProtocolArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);

        }
        internal void OnFuelLevelChanged(object sender, OBDIIAndroid.FuelLevelArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);

        }
        internal void OnOdometerChanged(object sender, OBDIIAndroid.OdometerArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);

        }
        internal void OnThrottleChanged(object sender, OBDIIAndroid.ReadingData22 e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnErrorOccurred(object sender, OBDIIAndroid.ErrorArgs2 e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.ErrorArgs2.Maximum.ToString();
            str2 = OBDIIAndroid.ErrorArgs2.Minimum.ToString();
            str3 = OBDIIAndroid.ErrorArgs2.Threshold.ToString();


            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnTimeoutOccurred(object sender, OBDIIAndroid.FuelRailPressureData e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnSessionStarted(object sender, OBDIIAndroid.ReadingData25 e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
            Log.Verbose(logTag,  ResourceStrings.Lookup(11865) + e.Value);
        }
        internal void OnSessionEnded(object sender, OBDIIAndroid.ReadingChangedArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.ReadingChangedArgs.Maximum.ToString();

            str2 = OBDIIAndroid.ReadingChangedArgs.Minimum.ToString();
            str3 = OBDIIAndroid.ReadingChangedArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnLoadChanged(object sender, OBDIIAndroid.LoadArgs e)
        {
            string str1;
            string str2;
            string str3;

            str1 = OBDIIAndroid.LoadArgs.Maximum.ToString();

            str2 = OBDIIAndroid.LoadArgs.Minimum.ToString();
            str3 = OBDIIAndroid.LoadArgs.Threshold.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3));
        }
        internal void OnBatteryChanged(object sender, OBDIIAndroid.BatteryArgs e)
        {

            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.BatteryArgs.Maximum.ToString();
            str2 = OBDIIAndroid.BatteryArgs.Minimum.ToString();
            str3 = OBDIIAndroid.BatteryArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnIntakeChanged(object sender, OBDIIAndroid.FuelLevelData e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.FuelLevelData.Maximum.ToString();

            str2 = OBDIIAndroid.FuelLevelData.Minimum.ToString();
            str3 = OBDIIAndroid.FuelLevelData.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnCoolantChanged(object sender, OBDIIAndroid.CoolantArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnAirFlowChanged(object sender, OBDIIAndroid.AirFlowArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnOxygenChanged(object sender, OBDIIAndroid.OxygenArgs e)
        {
            string str1;
            string str2;
            string str3;

            str1 = OBDIIAndroid.OxygenArgs.Maximum.ToString();

            str2 = OBDIIAndroid.OxygenArgs.Minimum.ToString();
            str3 = OBDIIAndroid.OxygenArgs.Threshold.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3));
        }
        internal void OnTimingChanged(object sender, OBDIIAndroid.AlertArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.AlertArgs.Maximum.ToString();

            str2 = OBDIIAndroid.AlertArgs.Minimum.ToString();
            str3 = OBDIIAndroid.AlertArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
        internal void OnLambdaChanged(object sender, OBDIIAndroid.FuelStateArgs e)
        {
            ItemDetails ych;

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value);
            ReportSink.UpsertItem(ych);
        }
        internal void OnTripChanged(object sender, OBDIIAndroid.SensorEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.SensorEventArgs.Maximum.ToString();

            str2 = OBDIIAndroid.SensorEventArgs.Minimum.ToString();
            str3 = OBDIIAndroid.SensorEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);

        }
        internal void OnFaultCodeChanged(object sender, OBDIIAndroid.ControlModuleVoltageData e)
        {
            string str1;
            string str2;
            string str3;

            str1 = OBDIIAndroid.ControlModuleVoltageData.Maximum.ToString();

            str2 = OBDIIAndroid.ControlModuleVoltageData.Minimum.ToString();
            str3 = OBDIIAndroid.ControlModuleVoltageData.Threshold.ToString();

            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3));
        }
        internal void OnEmissionChanged(object sender, OBDIIAndroid.AbsoluteLoadEventArgs e)
        {
            string str1;
            string str2;
            string str3;
            ItemDetails ych;

            str1 = OBDIIAndroid.AbsoluteLoadEventArgs.Maximum.ToString();
            str2 = OBDIIAndroid.AbsoluteLoadEventArgs.Minimum.ToString();
            str3 = OBDIIAndroid.AbsoluteLoadEventArgs.Threshold.ToString();

            ych = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Description, e.Value, str1, str2, str3);
            ReportSink.UpsertItem(ych);
        }
    }
}
