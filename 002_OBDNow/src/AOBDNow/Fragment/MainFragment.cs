using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Android.OS;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void OnVehicleInfoChanged(object sender, ReadingData07 args)
        {
            string unit = ReadingData07.mil.ToString();
            string code = ReadingData07.mik.ToString();
            string note = ReadingData07.mim.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.mih;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnStatusChanged(object sender, ReadingData08 args)
        {
            string unit = ReadingData08.utt.ToString();
            string code = ReadingData08.uts.ToString();
            string note = ReadingData08.utu.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.utp;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnDiagnosticChanged(object sender, DiagnosticArgs args)
        {
            string unit = DiagnosticArgs.nga.ToString();
            string code = DiagnosticArgs.nfz.ToString();
            string note = DiagnosticArgs.ngb.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.nfv;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnFaultChanged(object sender, BoostPressureEventArgs args)
        {
            string unit = BoostPressureEventArgs.anx.ToString();
            string code = BoostPressureEventArgs.anw.ToString();
            string note = BoostPressureEventArgs.any.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.ans;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnLinkChanged(object sender, RpmEventArgs args)
        {
            string unit = RpmEventArgs.ltk.ToString();
            string code = RpmEventArgs.ltj.ToString();
            string note = RpmEventArgs.ltl.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.ltn;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnSensorChanged(object sender, SpeedEventArgs args)
        {
            string unit = SpeedEventArgs.meo.ToString();
            string code = SpeedEventArgs.men.ToString();
            string note = SpeedEventArgs.mep.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.meq;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnReadingChanged(object sender, IgnitionTimingArgs args)
        {
            string unit = IgnitionTimingArgs.umf.ToString();
            string code = IgnitionTimingArgs.ume.ToString();
            string note = IgnitionTimingArgs.umg.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.umh;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnAlarmChanged(object sender, AirIntakeEventArgs args)
        {
            string unit = AirIntakeEventArgs.kxz.ToString();
            string code = AirIntakeEventArgs.kxy.ToString();
            string note = AirIntakeEventArgs.kya.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.kyb;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnSettingChanged(object sender, AirFlowEventArgs args)
        {
            string unit = AirFlowEventArgs.lrr.ToString();
            string code = AirFlowEventArgs.lrq.ToString();
            string note = AirFlowEventArgs.lrs.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.lro;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnUnitChanged(object sender, FifthReadingArgs args)
        {
            string unit = FifthReadingArgs.phn.ToString();
            string code = FifthReadingArgs.phm.ToString();
            string note = FifthReadingArgs.pho.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.phl;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
        internal void OnDeviceChanged(object sender, DeviceArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.lnt;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }
        internal void OnProtocolChanged(object sender, ProtocolArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + ((SensorReading)args).wvq.ToString();
            Display.Subtitle = ((SensorReading)args).wvr;
            Display.Summary = ((SensorReading)args).wvs;
            Display.Detail = args.jwt;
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
