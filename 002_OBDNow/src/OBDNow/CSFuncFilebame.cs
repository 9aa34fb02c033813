using System;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void ShowSensorDetails(object sender, com.cynotec.OBDIIAndroid.AlertArgs args)
        {
            string status, unit;
            String label;
            label = com.cynotec.OBDIIAndroid.AlertArgs.AlertLabel.ToString();
            status = com.cynotec.OBDIIAndroid.AlertArgs.AlertStatus.ToString();
            unit = com.cynotec.OBDIIAndroid.AlertArgs.AlertUnit.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }
        
        internal void ClearSensorValue(object sender, com.cynotec.OBDIIAndroid.FuelStateArgs args)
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

        internal void ShowSensorStatus(object sender, com.cynotec.OBDIIAndroid.SensorEventArgs args)
        {
            String status, label, unit;
            label = com.cynotec.OBDIIAndroid.SensorEventArgs.SensorLabel.ToString();
            unit = com.cynotec.OBDIIAndroid.SensorEventArgs.SensorUnit.ToString();
            status = com.cynotec.OBDIIAndroid.SensorEventArgs.SensorStatus.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorRange(object sender, com.cynotec.OBDIIAndroid.ControlModuleVoltageData args)
        {
            string unit, status, label;
            label = com.cynotec.OBDIIAndroid.ControlModuleVoltageData.ModuleVoltageLabel.ToString();
            unit = com.cynotec.OBDIIAndroid.ControlModuleVoltageData.ModuleVoltageUnit.ToString();
            status = com.cynotec.OBDIIAndroid.ControlModuleVoltageData.ModuleVoltageStatus.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorLimits(object sender, com.cynotec.OBDIIAndroid.AbsoluteLoadEventArgs args)
        {
            string status, unit, label;
            label = com.cynotec.OBDIIAndroid.AbsoluteLoadEventArgs.AbsoluteLoadLabel.ToString();
            unit = com.cynotec.OBDIIAndroid.AbsoluteLoadEventArgs.AbsoluteLoadUnit.ToString();
            status = com.cynotec.OBDIIAndroid.AbsoluteLoadEventArgs.AbsoluteLoadStatus.ToString();
            Display.Summary = args.Description;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = unit;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }
        internal void ShowSensorUnits(object sender, com.cynotec.OBDIIAndroid.ReadingData38 args)
        {
            String status, label, unit;
            label = com.cynotec.OBDIIAndroid.ReadingData38.VoltageLabel.ToString();
            status = com.cynotec.OBDIIAndroid.ReadingData38.VoltageStatus.ToString();
            unit = com.cynotec.OBDIIAndroid.ReadingData38.VoltageUnit.ToString();
            Display.Code = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorCode(object sender, com.cynotec.OBDIIAndroid.EmissionStateArgs args)
        {
            String unit, label, status;
            label = com.cynotec.OBDIIAndroid.EmissionStateArgs.EngineLoadLabel.ToString();
            unit = com.cynotec.OBDIIAndroid.EmissionStateArgs.EngineLoadUnit.ToString();
            status = com.cynotec.OBDIIAndroid.EmissionStateArgs.EngineLoadStatus.ToString();
            Display.Code = status;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorMetadata(object sender, com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs args)
        {
            String unit, label, status;
            label = com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs.CoolantTempLabel.ToString();
            unit = com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs.CoolantTempUnit.ToString();
            status = com.cynotec.OBDIIAndroid.AmbientAirTemperatureArgs.CoolantTempStatus.ToString();
            Display.Code = status;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorFormula(object sender, com.cynotec.OBDIIAndroid.IntakeTempArgs args)
        {
            string unit, status, label;
            label = com.cynotec.OBDIIAndroid.IntakeTempArgs.IntakeTempLabel.ToString();
            unit = com.cynotec.OBDIIAndroid.IntakeTempArgs.IntakeTempUnit.ToString();
            status = com.cynotec.OBDIIAndroid.IntakeTempArgs.IntakeTempStatus.ToString();
            Display.Code = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Note = status;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorCommand(object sender, com.cynotec.OBDIIAndroid.PressureStateArgs args)
        {
            string status, unit, label;
            status = com.cynotec.OBDIIAndroid.PressureStateArgs.ThrottleStatus.ToString();
            unit = com.cynotec.OBDIIAndroid.PressureStateArgs.ThrottleUnit.ToString();
            label = com.cynotec.OBDIIAndroid.PressureStateArgs.ThrottleLabel.ToString();
            Display.Code = status;
            Display.Unit = label;
            Display.Note = unit;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Subtitle = args.Caption;
            Display.Summary = args.Description;
            Display.Detail = args.Value;
            AddItemToAdapter(Display);

        }
        internal void ShowSensorReply(object sender, com.cynotec.OBDIIAndroid.FirstReadingArgs args)
        {
            string unit, label, status;
            label = com.cynotec.OBDIIAndroid.FirstReadingArgs.FuelLevelLabel.ToString();
            status = com.cynotec.OBDIIAndroid.FirstReadingArgs.FuelLevelStatus.ToString();
            unit = com.cynotec.OBDIIAndroid.FirstReadingArgs.FuelLevelUnit.ToString();
            Display.Unit = label;
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor;
            Display.Summary = args.Description;
            Display.Subtitle = args.Caption;
            Display.Detail = args.Value;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowSensorSource(object sender, com.cynotec.OBDIIAndroid.LoadStateArgs args)
        {
            string status, unit, label;
            label = com.cynotec.OBDIIAndroid.LoadStateArgs.OxygenSensorLabel.ToString();
            status = com.cynotec.OBDIIAndroid.LoadStateArgs.OxygenSensorStatus.ToString();
            unit = com.cynotec.OBDIIAndroid.LoadStateArgs.OxygenSensorUnit.ToString();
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
