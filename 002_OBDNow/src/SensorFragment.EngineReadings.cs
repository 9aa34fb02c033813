/*
 * Turns sensor reading events into entries for the fragment's adapter. Each handler fills the
 * fragment's shared Display object field by field and then passes it to AddItemToAdapter, so every
 * call overwrites what the previous handler wrote. Title is a looked-up resource string followed
 * by the event's sensor value, Subtitle the name, Summary the unit, and Detail a formatted value
 * taken from the event itself. For most argument types, Unit, Code and Note get max, min and
 * average texts read from static members of that type; the device and protocol handlers set those
 * three to empty strings instead.
 */
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Android.OS;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Unit, Code and Note are read from static members of ReadingData07, not from args, so
        /// they show whatever that type holds at the moment of the call rather than values carried
        /// by this event; Detail is the event's own PercentText.
        /// </summary>
        internal void OnVehicleInfoChanged(object sender, ReadingData07 args)
        {
            string unit = ReadingData07.MaxText.ToString();
            string code = ReadingData07.MinText.ToString();
            string note = ReadingData07.AverageText.ToString();
            // Title joins the resource text for id 9414 with the sensor's ToString; every handler
            // here builds Title the same way.
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PercentText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            // Display is handed over only after all seven fields are set; because the same object
            // is reused by every handler, a field left unset would keep the previous event's
            // value.
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Same mapping as OnVehicleInfoChanged, but it uses the Long variants of the ReadingData08
        /// statistics and LongPercentText as Detail.
        /// </summary>
        internal void OnStatusChanged(object sender, ReadingData08 args)
        {
            string unit = ReadingData08.LongMaxText.ToString();
            string code = ReadingData08.LongMinText.ToString();
            string note = ReadingData08.LongAverageText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.LongPercentText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Pressure statistics come from static members of DiagnosticArgs; Detail is the event's
        /// LocalizedPressureText.
        /// </summary>
        internal void OnDiagnosticChanged(object sender, DiagnosticArgs args)
        {
            string unit = DiagnosticArgs.MaxPressureText.ToString();
            string code = DiagnosticArgs.MinPressureText.ToString();
            string note = DiagnosticArgs.AveragePressureText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.LocalizedPressureText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Mirrors OnDiagnosticChanged field for field, reading the members with the same names
        /// from BoostPressureEventArgs instead.
        /// </summary>
        internal void OnFaultChanged(object sender, BoostPressureEventArgs args)
        {
            string unit = BoostPressureEventArgs.MaxPressureText.ToString();
            string code = BoostPressureEventArgs.MinPressureText.ToString();
            string note = BoostPressureEventArgs.AveragePressureText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.LocalizedPressureText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// RPM max, min and average texts fill Unit, Code and Note; Detail shows the event's
        /// RpmUnitText.
        /// </summary>
        internal void OnLinkChanged(object sender, RpmEventArgs args)
        {
            string unit = RpmEventArgs.MaxRpmText.ToString();
            string code = RpmEventArgs.MinRpmText.ToString();
            string note = RpmEventArgs.AverageRpmText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.RpmUnitText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Speed statistics come from SpeedEventArgs; Detail takes the event's PreferredSpeedText.
        /// </summary>
        internal void OnSensorChanged(object sender, SpeedEventArgs args)
        {
            string unit = SpeedEventArgs.MaxSpeedText.ToString();
            string code = SpeedEventArgs.MinSpeedText.ToString();
            string note = SpeedEventArgs.AverageSpeedText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PreferredSpeedText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Advance statistics from IgnitionTimingArgs fill the three statistic fields; Detail is
        /// the event's AdvanceDisplay.
        /// </summary>
        internal void OnReadingChanged(object sender, IgnitionTimingArgs args)
        {
            string unit = IgnitionTimingArgs.MaxAdvanceText.ToString();
            string code = IgnitionTimingArgs.MinAdvanceText.ToString();
            string note = IgnitionTimingArgs.AverageAdvanceText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.AdvanceDisplay;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Temperature statistics from AirIntakeEventArgs fill the three statistic fields; Detail
        /// is the event's TemperatureDisplay.
        /// </summary>
        internal void OnAlarmChanged(object sender, AirIntakeEventArgs args)
        {
            string unit = AirIntakeEventArgs.MaxTemperatureText.ToString();
            string code = AirIntakeEventArgs.MinTemperatureText.ToString();
            string note = AirIntakeEventArgs.AverageTemperatureText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.TemperatureDisplay;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Pressure statistics are read from AirFlowEventArgs; Detail is the event's
        /// PressureDisplay.
        /// </summary>
        internal void OnSettingChanged(object sender, AirFlowEventArgs args)
        {
            string unit = AirFlowEventArgs.MaxPressureText.ToString();
            string code = AirFlowEventArgs.MinPressureText.ToString();
            string note = AirFlowEventArgs.AveragePressureText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PressureDisplay;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Percent statistics from FifthReadingArgs fill the three statistic fields; Detail is the
        /// event's PercentLabel.
        /// </summary>
        internal void OnUnitChanged(object sender, FifthReadingArgs args)
        {
            string unit = FifthReadingArgs.MaxPercentText.ToString();
            string code = FifthReadingArgs.MinPercentText.ToString();
            string note = FifthReadingArgs.AveragePercentText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PercentLabel;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// No max, min or average text is read for DeviceArgs, so the three statistic fields are
        /// cleared; without this the shared Display would still carry the statistics of the last
        /// event handled, such as a speed handler's values.
        /// </summary>
        internal void OnDeviceChanged(object sender, DeviceArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            // Detail shows the event's FlagsText in place of a formatted measurement.
            Display.Detail = args.FlagsText;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Handled like OnDeviceChanged, with DisplayText as Detail and the three statistic fields
        /// cleared for the same reason.
        /// </summary>
        internal void OnProtocolChanged(object sender, ProtocolArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.DisplayText;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }
        internal void OnSessionClosed(object sender, ReadingData19 args)
        {
        }
    }
}
