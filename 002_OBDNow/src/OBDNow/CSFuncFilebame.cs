using System;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void ShowSensorDetails(object sender, AlertArgs args)
        {
            string status, unit;
            String label;
            label = AlertArgs.AlertLabel.ToString();
            status = AlertArgs.AlertStatus.ToString();
            unit = AlertArgs.AlertUnit.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }
        
        internal void ClearSensorValue(object sender, FuelStateArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Code = string.Empty;
            Display.Unit = string.Empty;
            Display.Note = string.Empty;
            Display.Subtitle = args.Caption;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorStatus(object sender, SensorEventArgs args)
        {
            String status, label, unit;
            label = SensorEventArgs.SensorLabel.ToString();
            unit = SensorEventArgs.SensorUnit.ToString();
            status = SensorEventArgs.SensorStatus.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorRange(object sender, ControlModuleVoltageData args)
        {
            string unit, status, label;
            label = ControlModuleVoltageData.ModuleVoltageLabel.ToString();
            unit = ControlModuleVoltageData.ModuleVoltageUnit.ToString();
            status = ControlModuleVoltageData.ModuleVoltageStatus.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorLimits(object sender, AbsoluteLoadEventArgs args)
        {
            string status, unit, label;
            label = AbsoluteLoadEventArgs.AbsoluteLoadLabel.ToString();
            unit = AbsoluteLoadEventArgs.AbsoluteLoadUnit.ToString();
            status = AbsoluteLoadEventArgs.AbsoluteLoadStatus.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }
        internal void ShowSensorUnits(object sender, ReadingData38 args)
        {
            String status, label, unit;
            label = ReadingData38.VoltageLabel.ToString();
            status = ReadingData38.VoltageStatus.ToString();
            unit = ReadingData38.VoltageUnit.ToString();
            Display.Code = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorCode(object sender, EmissionStateArgs args)
        {
            String unit, label, status;
            label = EmissionStateArgs.EngineLoadLabel.ToString();
            unit = EmissionStateArgs.EngineLoadUnit.ToString();
            status = EmissionStateArgs.EngineLoadStatus.ToString();
            Display.Code = status;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorMetadata(object sender, AmbientAirTemperatureArgs args)
        {
            String unit, label, status;
            label = AmbientAirTemperatureArgs.CoolantTempLabel.ToString();
            unit = AmbientAirTemperatureArgs.CoolantTempUnit.ToString();
            status = AmbientAirTemperatureArgs.CoolantTempStatus.ToString();
            Display.Code = status;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorFormula(object sender, IntakeTempArgs args)
        {
            string unit, status, label;
            label = IntakeTempArgs.IntakeTempLabel.ToString();
            unit = IntakeTempArgs.IntakeTempUnit.ToString();
            status = IntakeTempArgs.IntakeTempStatus.ToString();
            Display.Code = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorCommand(object sender, PressureStateArgs args)
        {
            string status, unit, label;
            status = PressureStateArgs.ThrottleStatus.ToString();
            unit = PressureStateArgs.ThrottleUnit.ToString();
            label = PressureStateArgs.ThrottleLabel.ToString();
            Display.Code = status;
            Display.Unit = label;
            Display.Note = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            AddItemToAdapter(Display);

        }
        internal void ShowSensorReply(object sender, FirstReadingArgs args)
        {
            string unit, label, status;
            label = FirstReadingArgs.FuelLevelLabel.ToString();
            status = FirstReadingArgs.FuelLevelStatus.ToString();
            unit = FirstReadingArgs.FuelLevelUnit.ToString();
            Display.Unit = label;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Summary = args.Description;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorSource(object sender, LoadStateArgs args)
        {
            string status, unit, label;
            label = LoadStateArgs.OxygenSensorLabel.ToString();
            status = LoadStateArgs.OxygenSensorStatus.ToString();
            unit = LoadStateArgs.OxygenSensorUnit.ToString();
            Display.Code = status;
            Display.Unit = label;
            Display.Note = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Summary = args.Description;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            AddItemToAdapter(Display);
        }
    }
}
