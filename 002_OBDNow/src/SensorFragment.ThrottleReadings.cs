/*
 * Event handlers that turn one sensor reading from their event arguments into a list entry: each
 * fills the fragment's shared Display object and hands it to AddItemToAdapter. The statistics
 * texts are read from static members of each argument type, while the current reading, name, unit
 * and sensor come from the args instance. Every handler uses the same slots: Code gets the minimum
 * text, Unit the maximum, Note the average, Detail the current reading, and Title a looked-up
 * resource string followed by args.Sensor. ClearSensorValue follows the same pattern but blanks
 * the three statistics slots.
 */
using System;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Handles AlertArgs; Detail comes from args.DisplayText, and the three statistics come
        /// from AlertArgs itself.
        /// </summary>
        internal void ShowSensorDetails(object sender, AlertArgs args)
        {
            // The local names do not match the slots they fill: unit holds the minimum text and
            // goes to Code, and label holds the maximum and goes to Unit; the handlers below
            // shuffle the names differently but keep the same slot mapping.
            string status, unit;
            String label;
            // These statistics are reached through the type name, so they are static and shared by
            // all AlertArgs values; ToString gives the text stored in Display.
            label = AlertArgs.MaximumText.ToString();
            status = AlertArgs.AverageText.ToString();
            unit = AlertArgs.MinimumText.ToString();
            Display.Summary = args.Unit;
            // The title is the resource text for id 9414 with args.Sensor appended directly; if
            // the lookup gave P and Sensor were S, the title would be PS, since no separator is
            // added here.
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Detail = args.DisplayText;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            // All seven Display fields are assigned above, so nothing from an earlier event
            // remains in them; because Display is a single shared object, this call must come
            // after the last assignment.
            AddItemToAdapter(Display);
        }
        
        /// <summary>
        /// FuelStateArgs supplies no minimum, maximum or average texts here, so the three
        /// statistics slots are explicitly emptied; if they were left untouched, the previous
        /// handler's values would still sit on the shared Display.
        /// </summary>
        internal void ClearSensorValue(object sender, FuelStateArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Summary = args.Unit;
            Display.Detail = args.DisplayText;
            Display.Code = string.Empty;
            Display.Unit = string.Empty;
            Display.Note = string.Empty;
            Display.Subtitle = args.Name;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Same mapping for temperature readings, with Detail taken from the localized temperature
        /// text.
        /// </summary>
        internal void ShowSensorStatus(object sender, SensorEventArgs args)
        {
            String status, label, unit;
            label = SensorEventArgs.MaxTemperatureText.ToString();
            unit = SensorEventArgs.MinTemperatureText.ToString();
            status = SensorEventArgs.AverageTemperatureText.ToString();
            Display.Summary = args.Unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Detail = args.LocalizedTemperatureText;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Voltage variant: the minimum, maximum and average voltage texts fill Code, Unit and
        /// Note, and args.VoltageText fills Detail.
        /// </summary>
        internal void ShowSensorRange(object sender, ControlModuleVoltageData args)
        {
            string unit, status, label;
            label = ControlModuleVoltageData.MaxVoltageText.ToString();
            unit = ControlModuleVoltageData.MinVoltageText.ToString();
            status = ControlModuleVoltageData.AverageVoltageText.ToString();
            Display.Summary = args.Unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Detail = args.VoltageText;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Percent-load variant; Detail is args.PercentDisplay.
        /// </summary>
        internal void ShowSensorLimits(object sender, AbsoluteLoadEventArgs args)
        {
            string status, unit, label;
            label = AbsoluteLoadEventArgs.MaxPercentText.ToString();
            unit = AbsoluteLoadEventArgs.MinPercentText.ToString();
            status = AbsoluteLoadEventArgs.AveragePercentText.ToString();
            Display.Summary = args.Unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Detail = args.PercentDisplay;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }
        /// <summary>
        /// Fields are set in a different order than above; that has no effect, since Display is
        /// only read once AddItemToAdapter is called.
        /// </summary>
        internal void ShowSensorUnits(object sender, ReadingData38 args)
        {
            String status, label, unit;
            label = ReadingData38.MaxPressureText.ToString();
            status = ReadingData38.AveragePressureText.ToString();
            unit = ReadingData38.MinPressureText.ToString();
            Display.Code = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PressureDisplay;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Here unit holds the average and status the minimum, yet the result is unchanged: the
        /// minimum goes to Code, the maximum to Unit and the average to Note.
        /// </summary>
        internal void ShowSensorCode(object sender, EmissionStateArgs args)
        {
            String unit, label, status;
            label = EmissionStateArgs.MaxThrottleText.ToString();
            unit = EmissionStateArgs.AverageThrottleText.ToString();
            status = EmissionStateArgs.MinThrottleText.ToString();
            Display.Code = status;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.ThrottleDisplay;
            Display.Unit = label;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Same variable layout as ShowSensorCode, applied to ambient temperature, with Detail from
        /// args.TemperatureText.
        /// </summary>
        internal void ShowSensorMetadata(object sender, AmbientAirTemperatureArgs args)
        {
            String unit, label, status;
            label = AmbientAirTemperatureArgs.MaxTemperatureText.ToString();
            unit = AmbientAirTemperatureArgs.AverageTemperatureText.ToString();
            status = AmbientAirTemperatureArgs.MinTemperatureText.ToString();
            Display.Code = status;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.TemperatureText;
            Display.Unit = label;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Despite the argument type's name, the statistics used are its percent texts, and Detail
        /// is args.PercentText.
        /// </summary>
        internal void ShowSensorFormula(object sender, IntakeTempArgs args)
        {
            string unit, status, label;
            label = IntakeTempArgs.MaxPercentText.ToString();
            unit = IntakeTempArgs.MinPercentText.ToString();
            status = IntakeTempArgs.AveragePercentText.ToString();
            Display.Code = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PercentText;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// The statistics slots are filled before the identifying fields; the order is free as long
        /// as AddItemToAdapter stays last.
        /// </summary>
        internal void ShowSensorCommand(object sender, PressureStateArgs args)
        {
            string status, unit, label;
            status = PressureStateArgs.MinScaledPercentText.ToString();
            unit = PressureStateArgs.AverageScaledPercentText.ToString();
            label = PressureStateArgs.MaxScaledPercentText.ToString();
            Display.Code = status;
            Display.Unit = label;
            Display.Note = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.ScaledPercentText;
            AddItemToAdapter(Display);

        }
        /// <summary>
        /// Byte-ratio variant: minimum to Code, maximum to Unit, average to Note, and
        /// args.ByteRatioText to Detail.
        /// </summary>
        internal void ShowSensorReply(object sender, FirstReadingArgs args)
        {
            string unit, label, status;
            label = FirstReadingArgs.MaxByteRatioText.ToString();
            status = FirstReadingArgs.MinByteRatioText.ToString();
            unit = FirstReadingArgs.AverageByteRatioText.ToString();
            Display.Unit = label;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Summary = args.Unit;
            Display.Subtitle = args.Name;
            Display.Detail = args.ByteRatioText;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Level-percent variant with the same slot mapping; Detail is args.LevelPercentText.
        /// </summary>
        internal void ShowSensorSource(object sender, LoadStateArgs args)
        {
            string status, unit, label;
            label = LoadStateArgs.MaxLevelPercentText.ToString();
            status = LoadStateArgs.MinLevelPercentText.ToString();
            unit = LoadStateArgs.AverageLevelPercentText.ToString();
            Display.Code = status;
            Display.Unit = label;
            Display.Note = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Summary = args.Unit;
            Display.Subtitle = args.Name;
            Display.Detail = args.LevelPercentText;
            AddItemToAdapter(Display);
        }
    }
}
