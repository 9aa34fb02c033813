using System.Linq;
using System.Timers;
using Android;
using Android.OS;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Widget;

using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;

using com.cynotec.OBDIIAndroid;

using Xamarin.Auth;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;


namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        internal void OnVoltageChanged(object sender, com.cynotec.OBDIIAndroid.ReadingData38 args) {
            var label = com.cynotec.OBDIIAndroid.ReadingData38.VoltageLabel.ToString(); var unit = com.cynotec.OBDIIAndroid.ReadingData38.VoltageUnit.ToString(); var status = com.cynotec.OBDIIAndroid.ReadingData38.VoltageStatus.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, unit, status); ReportSink.UpsertItem(item);
        }

        internal void OnEngineLoadChanged(object sender, com.cynotec.OBDIIAndroid.EmissionStateArgs args) {
            var label = com.cynotec.OBDIIAndroid.EmissionStateArgs.EngineLoadLabel.ToString(); var status = com.cynotec.OBDIIAndroid.EmissionStateArgs.EngineLoadStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.EmissionStateArgs.EngineLoadUnit.ToString(); var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnCoolantTempChanged(object sender, com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs args) {
            var label = com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs.CoolantTempLabel.ToString(); var status = com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs.CoolantTempStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs.CoolantTempUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnIntakeTempChanged(object sender, com.cynotec.OBDIIAndroid.IntakeTempArgs args) {
            var label = com.cynotec.OBDIIAndroid.IntakeTempArgs.IntakeTempLabel.ToString(); var unit = com.cynotec.OBDIIAndroid.IntakeTempArgs.IntakeTempUnit.ToString(); var status = com.cynotec.OBDIIAndroid.IntakeTempArgs.IntakeTempStatus.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, unit, status); ReportSink.UpsertItem(item);
        }

        internal void OnThrottleChanged(object sender, com.cynotec.OBDIIAndroid.PressureStateArgs args) {
            var label = com.cynotec.OBDIIAndroid.PressureStateArgs.ThrottleLabel.ToString(); var status = com.cynotec.OBDIIAndroid.PressureStateArgs.ThrottleStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.PressureStateArgs.ThrottleUnit.ToString(); var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnFuelLevelChanged(object sender, com.cynotec.OBDIIAndroid.FirstReadingArgs args) {
            var label = com.cynotec.OBDIIAndroid.FirstReadingArgs.FuelLevelLabel.ToString(); var status = com.cynotec.OBDIIAndroid.FirstReadingArgs.FuelLevelStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.FirstReadingArgs.FuelLevelUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnOxygenSensorChanged(object sender, com.cynotec.OBDIIAndroid.LoadStateArgs args) {
            var label = com.cynotec.OBDIIAndroid.LoadStateArgs.OxygenSensorLabel.ToString(); var status = com.cynotec.OBDIIAndroid.LoadStateArgs.OxygenSensorStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.LoadStateArgs.OxygenSensorUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnMafChanged(object sender, com.cynotec.OBDIIAndroid.MafArgs args) {
            var label = com.cynotec.OBDIIAndroid.MafArgs.MafLabel.ToString(); var unit = com.cynotec.OBDIIAndroid.MafArgs.MafUnit.ToString(); var status = com.cynotec.OBDIIAndroid.MafArgs.MafStatus.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, unit, status); ReportSink.UpsertItem(item);
        }

        internal void OnRpmChanged(object sender, com.cynotec.OBDIIAndroid.FourthReadingArgs args) {
            var label = com.cynotec.OBDIIAndroid.FourthReadingArgs.RpmLabel.ToString(); var status = com.cynotec.OBDIIAndroid.FourthReadingArgs.RpmStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.FourthReadingArgs.RpmUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnTimingAdvanceChanged(object sender, com.cynotec.OBDIIAndroid.ReadingData47 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnVehicleSpeedChanged(object sender, com.cynotec.OBDIIAndroid.ReadingData48 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        private void OnSensorDataLogged(object sender, com.cynotec.OBDIIAndroid.SensorDataArgs args) {
            double reading = 0; var text = string.Empty;
            if (args.Name == ResourceStrings.Lookup(10656)) {
                text = string.Format(ResourceStrings.Lookup(10663), com.cynotec.OBDIIAndroid.SensorDataArgs.NoDataMessage);
            } else if (args.Name == ResourceStrings.Lookup(10652)) {
                reading = com.cynotec.OBDIIAndroid.SensorDataArgs.DefaultReading; text = reading.ToString();
            } else if (args.Name == ResourceStrings.Lookup(10740)) {
                reading = com.cynotec.OBDIIAndroid.SensorDataArgs.HighReading; text = reading.ToString();
            } else if (args.Name == ResourceStrings.Lookup(10540)) {
                reading = com.cynotec.OBDIIAndroid.SensorDataArgs.LowReading; text = reading.ToString();
            }

            if (args.Name == ResourceStrings.Lookup(10656)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10520) + text); } else if (args.Name == ResourceStrings.Lookup(10652)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10512) + text); } else if (args.Name == ResourceStrings.Lookup(10740)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10593) + text); } else if (args.Name == ResourceStrings.Lookup(10540)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10610) + text); }

            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, text); ReportSink.UpsertItem(item);
        }

        internal void OnDtcCodeReceived(object sender, com.cynotec.OBDIIAndroid.CoolantChangedArgs args) {
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value); ReportSink.UpsertItem(item);
        }

        internal void OnFreezeFrameReceived(object sender, com.cynotec.OBDIIAndroid.FifthReadingArgs2 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnAmbientTempReceived(object sender, com.cynotec.OBDIIAndroid.AmbientTempArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnBarometricPressureReceived(object sender, com.cynotec.OBDIIAndroid.BarometricPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnEvapPressureReceived(object sender, com.cynotec.OBDIIAndroid.EvapPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnFuelPressureReceived(object sender, com.cynotec.OBDIIAndroid.FuelPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnIgnitionStatusReceived(object sender, com.cynotec.OBDIIAndroid.FuelChangedArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnMilStatusReceived(object sender, com.cynotec.OBDIIAndroid.IntakeChangedArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnRunTimeReceived(object sender, com.cynotec.OBDIIAndroid.ReadingData57 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnDistanceReceived(object sender, com.cynotec.OBDIIAndroid.DistanceArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnStatusReceived(object sender, com.cynotec.OBDIIAndroid.ObdEventArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnTroubleCodeReceived(object sender, com.cynotec.OBDIIAndroid.EngineOilTemperatureData args) {
            var label = com.cynotec.OBDIIAndroid.EngineOilTemperatureData.TroubleCodeLabel.ToString(); var status = com.cynotec.OBDIIAndroid.EngineOilTemperatureData.TroubleCodeStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.EngineOilTemperatureData.TroubleCodeUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnPendingCodeReceived(object sender, com.cynotec.OBDIIAndroid.EngineRpmKeys args) {
            var label = com.cynotec.OBDIIAndroid.EngineRpmKeys.PendingCodeLabel.ToString(); var status = com.cynotec.OBDIIAndroid.EngineRpmKeys.PendingCodeStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.EngineRpmKeys.PendingCodeUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnReadinessReceived(object sender, com.cynotec.OBDIIAndroid.FuelEventArgs args) {
            var label = com.cynotec.OBDIIAndroid.FuelEventArgs.ReadinessLabel.ToString(); var status = com.cynotec.OBDIIAndroid.FuelEventArgs.ReadinessStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.FuelEventArgs.ReadinessUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnO2TestReceived(object sender, com.cynotec.OBDIIAndroid.O2TestArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnPermanentCodeReceived(object sender, com.cynotec.OBDIIAndroid.CoolantKeys args) {
            var label = com.cynotec.OBDIIAndroid.CoolantKeys.PermanentCodeLabel.ToString(); var status = com.cynotec.OBDIIAndroid.CoolantKeys.PermanentCodeStatus.ToString(); var unit = com.cynotec.OBDIIAndroid.CoolantKeys.PermanentCodeUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }
    }
}
