using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void ApplySensorUpdate(object sender, FuelLevelArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.StateText;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorStatus(object sender, OdometerArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.DurationTimeText;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorError(object sender, ReadingData22 args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.DistanceText;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorKind(object sender, ErrorArgs2 args)
        {
            string unit = ErrorArgs2.MaximumText.ToString();
            string code = ErrorArgs2.MinimumText.ToString();
            string note = ErrorArgs2.AverageText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PressureText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorState(object sender, FuelRailPressureData args)
        {
            string unit = FuelRailPressureData.MaxPressureText.ToString();
            string code = FuelRailPressureData.MinPressureText.ToString();
            string note = FuelRailPressureData.AveragePressureText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PressureReadout;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorValue(object sender, ReadingData25 args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.WordsText;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorType(object sender, ReadingChangedArgs args)
        {
            string unit = ReadingChangedArgs.MaxPercentText.ToString();
            string code = ReadingChangedArgs.MinPercentText.ToString();
            string note = ReadingChangedArgs.AveragePercentText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PercentFormatted;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorMode(object sender, LoadArgs args)
        {
            string unit = LoadArgs.MaxTrimText.ToString();
            string code = LoadArgs.MinTrimText.ToString();
            string note = LoadArgs.AverageTrimText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.TrimFormatted;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorRange(object sender, BatteryArgs args)
        {
            string unit = BatteryArgs.MaxLoadText.ToString();
            string code = BatteryArgs.MinLoadText.ToString();
            string note = BatteryArgs.AverageLoadText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.LoadFormatted;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorUnit(object sender, FuelLevelData args)
        {
            string unit = FuelLevelData.MaximumText.ToString();
            string code = FuelLevelData.MinimumText.ToString();
            string note = FuelLevelData.AverageText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.PercentDisplay;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorLabel(object sender, CoolantArgs args)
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

        internal void ApplySensorCode(object sender, AirFlowArgs args)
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

        internal void ApplySensorLevel(object sender, OxygenArgs args)
        {
            string unit = OxygenArgs.MaximumText.ToString();
            string code = OxygenArgs.MinimumText.ToString();
            string note = OxygenArgs.AverageText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.DisplayText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
    }
}
