/*
 * Turns sensor-reading events into report rows. Each handler takes the event's sensor, name, unit
 * and one display string and builds an ItemDetails. Its identifier is ResourceStrings.Lookup(9414)
 * followed by the sensor's string form, and the item goes to ReportSink.UpsertItem. Handlers for
 * some argument types also pass three strings read from static members of that type, always in
 * maximum, minimum, average order. The handlers write no field of the fragment and need no call
 * order among themselves. OnSensorDataLogged alone chooses its display text by matching the event
 * name, and it also writes a verbose log line.
 */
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
        /// <summary>
        /// The local names do not match what they hold: unit holds the minimum text and status
        /// holds the average. The arguments after PressureDisplay therefore go out as maximum,
        /// minimum, average. All three come from static members of ReadingData38, so they are the
        /// same for every event of that type and are not taken from args.
        /// </summary>
        internal void OnVoltageChanged(object sender, ReadingData38 args) {
            var label = ReadingData38.MaxPressureText.ToString(); var unit = ReadingData38.MinPressureText.ToString(); var status = ReadingData38.AveragePressureText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.PressureDisplay, label, unit, status); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Same pattern on one line: the type-wide statistics of EmissionStateArgs, ThrottleDisplay
        /// as the shown value, then the upsert.
        /// </summary>
        internal void OnEngineLoadChanged(object sender, EmissionStateArgs args) {
            var label = EmissionStateArgs.MaxThrottleText.ToString(); var status = EmissionStateArgs.MinThrottleText.ToString(); var unit = EmissionStateArgs.AverageThrottleText.ToString(); var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ThrottleDisplay, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Here status holds the minimum and unit the average, which keeps the maximum, minimum,
        /// average order used by the other handlers.
        /// </summary>
        internal void OnCoolantTempChanged(object sender, AmbientAirTemperatureArgs args) {
            var label = AmbientAirTemperatureArgs.MaxTemperatureText.ToString(); var status = AmbientAirTemperatureArgs.MinTemperatureText.ToString(); var unit = AmbientAirTemperatureArgs.AverageTemperatureText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.TemperatureText, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// As in OnVoltageChanged, unit carries the minimum and status the average. PercentText is
        /// the value shown.
        /// </summary>
        internal void OnIntakeTempChanged(object sender, IntakeTempArgs args) {
            var label = IntakeTempArgs.MaxPercentText.ToString(); var unit = IntakeTempArgs.MinPercentText.ToString(); var status = IntakeTempArgs.AveragePercentText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.PercentText, label, unit, status); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Passes PressureStateArgs' scaled-percent statistics with ScaledPercentText as the
        /// displayed value.
        /// </summary>
        internal void OnThrottleChanged(object sender, PressureStateArgs args) {
            var label = PressureStateArgs.MaxScaledPercentText.ToString(); var status = PressureStateArgs.MinScaledPercentText.ToString(); var unit = PressureStateArgs.AverageScaledPercentText.ToString(); var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ScaledPercentText, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Reports FirstReadingArgs' byte-ratio text along with that type's static maximum, minimum
        /// and average.
        /// </summary>
        internal void OnFuelLevelChanged(object sender, FirstReadingArgs args) {
            var label = FirstReadingArgs.MaxByteRatioText.ToString(); var status = FirstReadingArgs.MinByteRatioText.ToString(); var unit = FirstReadingArgs.AverageByteRatioText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ByteRatioText, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Uses LoadStateArgs' level-percent text and its static statistics.
        /// </summary>
        internal void OnOxygenSensorChanged(object sender, LoadStateArgs args) {
            var label = LoadStateArgs.MaxLevelPercentText.ToString(); var status = LoadStateArgs.MinLevelPercentText.ToString(); var unit = LoadStateArgs.AverageLevelPercentText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.LevelPercentText, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Swapped names again: unit is the minimum and status the average, so the order passed is
        /// still maximum, minimum, average.
        /// </summary>
        internal void OnMafChanged(object sender, MafArgs args) {
            var label = MafArgs.MaxGaugePercentText.ToString(); var unit = MafArgs.MinGaugePercentText.ToString(); var status = MafArgs.AverageGaugePercentText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.GaugePercentText, label, unit, status); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Statistics come from FourthReadingArgs' static members, and ValueText is the displayed
        /// value.
        /// </summary>
        internal void OnRpmChanged(object sender, FourthReadingArgs args) {
            var label = FourthReadingArgs.MaximumText.ToString(); var status = FourthReadingArgs.MinimumText.ToString(); var unit = FourthReadingArgs.AverageText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ValueText, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Four-argument form with no statistics: only LongTimeText is shown next to the name and
        /// unit.
        /// </summary>
        internal void OnTimingAdvanceChanged(object sender, ReadingData47 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.LongTimeText));
        }

        /// <summary>
        /// Four-argument form showing LongClockText.
        /// </summary>
        internal void OnVehicleSpeedChanged(object sender, ReadingData48 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.LongClockText));
        }

        /// <summary>
        /// Chooses a display text by comparing args.Name with four resource strings, logs it, then
        /// upserts a row like the other handlers do.
        /// </summary>
        private void OnSensorDataLogged(object sender, SensorDataArgs args) {
            // If args.Name matches none of the four names, text stays empty and the row is still
            // upserted with an empty value.
            double reading = 0; var text = string.Empty;
            if (args.Name == ResourceStrings.Lookup(10656)) {
                // Only this branch formats through a composite format string from resources. It
                // leaves reading at zero, which has no effect because reading is used only to
                // build text.
                text = string.Format(ResourceStrings.Lookup(10663), SensorDataArgs.FirstWordRatio);
            } else if (args.Name == ResourceStrings.Lookup(10652)) {
                // double.ToString formats with the current culture, so the decimal separator
                // follows the device locale.
                reading = SensorDataArgs.SecondWordRatio; text = reading.ToString();
            } else if (args.Name == ResourceStrings.Lookup(10740)) {
                reading = SensorDataArgs.SignedWordRatio; text = reading.ToString();
            } else if (args.Name == ResourceStrings.Lookup(10540)) {
                reading = SensorDataArgs.ByteTenthsRatio; text = reading.ToString();
            }

            // Repeats the same name match so each of the four names gets its own separator string
            // between name and value. An unmatched name logs nothing.
            if (args.Name == ResourceStrings.Lookup(10656)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10520) + text); } else if (args.Name == ResourceStrings.Lookup(10652)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10512) + text); } else if (args.Name == ResourceStrings.Lookup(10740)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10593) + text); } else if (args.Name == ResourceStrings.Lookup(10540)) { Android.Util.Log.Verbose(logTag, args.Name + ResourceStrings.Lookup(10610) + text); }

            // Built after logging, so the row carries the same text that was logged.
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, text); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Shows args.Description as the value.
        /// </summary>
        internal void OnDtcCodeReceived(object sender, CoolantChangedArgs args) {
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.Description); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Displays FifthReadingArgs2's ValueText with no statistics.
        /// </summary>
        internal void OnFreezeFrameReceived(object sender, FifthReadingArgs2 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ValueText));
        }

        /// <summary>
        /// Displays the short display text of AmbientTempArgs.
        /// </summary>
        internal void OnAmbientTempReceived(object sender, AmbientTempArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ShortDisplayText));
        }

        /// <summary>
        /// Displays BarometricPressureArgs' short display text.
        /// </summary>
        internal void OnBarometricPressureReceived(object sender, BarometricPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ShortDisplayText));
        }

        /// <summary>
        /// Displays EvapPressureArgs' ValueText.
        /// </summary>
        internal void OnEvapPressureReceived(object sender, EvapPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ValueText));
        }

        /// <summary>
        /// Displays FuelPressureArgs' TrimLabel as the value.
        /// </summary>
        internal void OnFuelPressureReceived(object sender, FuelPressureArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.TrimLabel));
        }

        /// <summary>
        /// Displays FuelChangedArgs' LongTrimLabel as the value.
        /// </summary>
        internal void OnIgnitionStatusReceived(object sender, FuelChangedArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.LongTrimLabel));
        }

        /// <summary>
        /// Displays IntakeChangedArgs' ShortBank2Label as the value.
        /// </summary>
        internal void OnMilStatusReceived(object sender, IntakeChangedArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ShortBank2Label));
        }

        /// <summary>
        /// Displays ReadingData57's PressureLabel as the value.
        /// </summary>
        internal void OnRunTimeReceived(object sender, ReadingData57 args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.PressureLabel));
        }

        /// <summary>
        /// Displays DistanceArgs' ThrottleLabel as the value.
        /// </summary>
        internal void OnDistanceReceived(object sender, DistanceArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.ThrottleLabel));
        }

        /// <summary>
        /// Displays ObdEventArgs' EngineLoadLabel as the value.
        /// </summary>
        internal void OnStatusReceived(object sender, ObdEventArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.EngineLoadLabel));
        }

        /// <summary>
        /// Seven-argument form: TemperatureCaption, then EngineOilTemperatureData's static maximum,
        /// minimum and average.
        /// </summary>
        internal void OnTroubleCodeReceived(object sender, EngineOilTemperatureData args) {
            var label = EngineOilTemperatureData.MaximumText.ToString(); var status = EngineOilTemperatureData.MinimumText.ToString(); var unit = EngineOilTemperatureData.AverageText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.TemperatureCaption, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Shows RailPressureLabel with EngineRpmKeys' static maximum, minimum and average.
        /// </summary>
        internal void OnPendingCodeReceived(object sender, EngineRpmKeys args) {
            var label = EngineRpmKeys.MaximumText.ToString(); var status = EngineRpmKeys.MinimumText.ToString(); var unit = EngineRpmKeys.AverageText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.RailPressureLabel, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Shows LocalizedVolumeText with FuelEventArgs' static volume statistics.
        /// </summary>
        internal void OnReadinessReceived(object sender, FuelEventArgs args) {
            var label = FuelEventArgs.MaximumVolumeText.ToString(); var status = FuelEventArgs.MinimumVolumeText.ToString(); var unit = FuelEventArgs.AverageVolumeText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.LocalizedVolumeText, label, status, unit); ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Displays O2TestArgs' StatusText with no statistics.
        /// </summary>
        internal void OnO2TestReceived(object sender, O2TestArgs args) {
            ReportSink.UpsertItem(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.StatusText));
        }

        /// <summary>
        /// Shows TemperatureText with CoolantKeys' static maximum, minimum and average temperature
        /// texts, in that order.
        /// </summary>
        internal void OnPermanentCodeReceived(object sender, CoolantKeys args) {
            var label = CoolantKeys.MaximumTemperatureText.ToString(); var status = CoolantKeys.MinimumTemperatureText.ToString(); var unit = CoolantKeys.AverageTemperatureText.ToString();
            var item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name, args.Unit, args.TemperatureText, label, status, unit); ReportSink.UpsertItem(item);
        }
    }
}
