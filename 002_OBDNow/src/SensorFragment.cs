using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void ApplySensorUpdate(object sender, FuelLevelArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.vas;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorStatus(object sender, OdometerArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.oox;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorError(object sender, ReadingData22 args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.xlh;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorKind(object sender, ErrorArgs2 args)
        {
            string unit = ErrorArgs2.qby.ToString();
            string code = ErrorArgs2.qbx.ToString();
            string note = ErrorArgs2.qbz.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.qbt;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorState(object sender, FuelRailPressureData args)
        {
            string unit = FuelRailPressureData.pzh.ToString();
            string code = FuelRailPressureData.pzg.ToString();
            string note = FuelRailPressureData.pzi.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.pzc;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorValue(object sender, ReadingData25 args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.tjf;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorType(object sender, ReadingChangedArgs args)
        {
            string unit = ReadingChangedArgs.jig.ToString();
            string code = ReadingChangedArgs.jif.ToString();
            string note = ReadingChangedArgs.jih.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.jid;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorMode(object sender, LoadArgs args)
        {
            string unit = LoadArgs.isc.ToString();
            string code = LoadArgs.isb.ToString();
            string note = LoadArgs.isd.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.irz;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorRange(object sender, BatteryArgs args)
        {
            string unit = BatteryArgs.jgz.ToString();
            string code = BatteryArgs.jgy.ToString();
            string note = BatteryArgs.jha.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.jgw;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorUnit(object sender, FuelLevelData args)
        {
            string unit = FuelLevelData.gua.ToString();
            string code = FuelLevelData.gtz.ToString();
            string note = FuelLevelData.gub.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.gtx;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorLabel(object sender, CoolantArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.arr;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorCode(object sender, AirFlowArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.onf;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ApplySensorLevel(object sender, OxygenArgs args)
        {
            string unit = OxygenArgs.ajv.ToString();
            string code = OxygenArgs.aju.ToString();
            string note = OxygenArgs.ajw.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.ajs;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
    }
}
