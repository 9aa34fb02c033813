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
        internal void OnVoltageChanged(object sender, ReadingData38 args) {
            var label = ReadingData38.VoltageLabel.ToString(); var unit = ReadingData38.VoltageUnit.ToString(); var status = ReadingData38.VoltageStatus.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, unit, status); ReportSink.UpsertItem(item);
        }

        internal void OnEngineLoadChanged(object sender, EmissionStateArgs args) {
            var label = EmissionStateArgs.EngineLoadLabel.ToString(); var status = EmissionStateArgs.EngineLoadStatus.ToString(); var unit = EmissionStateArgs.EngineLoadUnit.ToString(); var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnCoolantTempChanged(object sender, AmbientAirTemperatureArgs args) {
            var label = AmbientAirTemperatureArgs.CoolantTempLabel.ToString(); var status = AmbientAirTemperatureArgs.CoolantTempStatus.ToString(); var unit = AmbientAirTemperatureArgs.CoolantTempUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnIntakeTempChanged(object sender, IntakeTempArgs args) {
            var label = IntakeTempArgs.IntakeTempLabel.ToString(); var unit = IntakeTempArgs.IntakeTempUnit.ToString(); var status = IntakeTempArgs.IntakeTempStatus.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, unit, status); ReportSink.UpsertItem(item);
        }

        internal void OnThrottleChanged(object sender, PressureStateArgs args) {
            var label = PressureStateArgs.ThrottleLabel.ToString(); var status = PressureStateArgs.ThrottleStatus.ToString(); var unit = PressureStateArgs.ThrottleUnit.ToString(); var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnFuelLevelChanged(object sender, FirstReadingArgs args) {
            var label = FirstReadingArgs.FuelLevelLabel.ToString(); var status = FirstReadingArgs.FuelLevelStatus.ToString(); var unit = FirstReadingArgs.FuelLevelUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnOxygenSensorChanged(object sender, LoadStateArgs args) {
            var label = LoadStateArgs.OxygenSensorLabel.ToString(); var status = LoadStateArgs.OxygenSensorStatus.ToString(); var unit = LoadStateArgs.OxygenSensorUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnMafChanged(object sender, MafArgs args) {
            var label = MafArgs.MafLabel.ToString(); var unit = MafArgs.MafUnit.ToString(); var status = MafArgs.MafStatus.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, unit, status); ReportSink.UpsertItem(item);
        }

        internal void OnRpmChanged(object sender, FourthReadingArgs args) {
            var label = FourthReadingArgs.RpmLabel.ToString(); var status = FourthReadingArgs.RpmStatus.ToString(); var unit = FourthReadingArgs.RpmUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnTimingAdvanceChanged(object sender, ReadingData47 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnVehicleSpeedChanged(object sender, ReadingData48 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        private void OnSensorDataLogged(object sender, SensorDataArgs args) {
            double reading = 0; var text = string.Empty;
            if (args.Name == ResourceStrings.Lookup(10656)) {
                text = string.Format(ResourceStrings.Lookup(10663), SensorDataArgs.NoDataMessage);
            } else if (args.Name == ResourceStrings.Lookup(10652)) {
                reading = SensorDataArgs.DefaultReading; text = reading.ToString();
            } else if (args.Name == ResourceStrings.Lookup(10740)) {
                reading = SensorDataArgs.HighReading; text = reading.ToString();
            } else if (args.Name == ResourceStrings.Lookup(10540)) {
                reading = SensorDataArgs.LowReading; text = reading.ToString();
            }

            if (args.Name == ResourceStrings.Lookup(10656)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10520) + text); } else if (args.Name == ResourceStrings.Lookup(10652)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10512) + text); } else if (args.Name == ResourceStrings.Lookup(10740)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10593) + text); } else if (args.Name == ResourceStrings.Lookup(10540)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10610) + text); }

            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, text); ReportSink.UpsertItem(item);
        }

        internal void OnDtcCodeReceived(object sender, CoolantChangedArgs args) {
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value); ReportSink.UpsertItem(item);
        }

        internal void OnFreezeFrameReceived(object sender, FifthReadingArgs2 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnAmbientTempReceived(object sender, AmbientTempArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnBarometricPressureReceived(object sender, BarometricPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnEvapPressureReceived(object sender, EvapPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnFuelPressureReceived(object sender, FuelPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnIgnitionStatusReceived(object sender, FuelChangedArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnMilStatusReceived(object sender, IntakeChangedArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnRunTimeReceived(object sender, ReadingData57 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnDistanceReceived(object sender, DistanceArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnStatusReceived(object sender, ObdEventArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnTroubleCodeReceived(object sender, EngineOilTemperatureData args) {
            var label = EngineOilTemperatureData.TroubleCodeLabel.ToString(); var status = EngineOilTemperatureData.TroubleCodeStatus.ToString(); var unit = EngineOilTemperatureData.TroubleCodeUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnPendingCodeReceived(object sender, EngineRpmKeys args) {
            var label = EngineRpmKeys.PendingCodeLabel.ToString(); var status = EngineRpmKeys.PendingCodeStatus.ToString(); var unit = EngineRpmKeys.PendingCodeUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnReadinessReceived(object sender, FuelEventArgs args) {
            var label = FuelEventArgs.ReadinessLabel.ToString(); var status = FuelEventArgs.ReadinessStatus.ToString(); var unit = FuelEventArgs.ReadinessUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }

        internal void OnO2TestReceived(object sender, O2TestArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value));
        }

        internal void OnPermanentCodeReceived(object sender, CoolantKeys args) {
            var label = CoolantKeys.PermanentCodeLabel.ToString(); var status = CoolantKeys.PermanentCodeStatus.ToString(); var unit = CoolantKeys.PermanentCodeUnit.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Description, args.Value, label, status, unit); ReportSink.UpsertItem(item);
        }
    }
}
