using System;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Fragment = Android.Support.V4.App.Fragment;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace com.cynotec.OBDNow
{
    partial class SensorFragment:Fragment
    {
        void ReportFaults(EcuCollection ecus)
        {
            ItemDetails code;
            Ecus = ecus;
            Logger.ClearItems();
            for(int x = 0; x < Ecus.Count; x++)
            {
                if (Ecus[x].Description != String.Empty)
                {
                    if ((Ecus[x].Supported || Ecus[x].Detected) && Ecus[x].Responded)
                    {
                        code = new ItemDetails(ResourceStrings.Lookup(12481) + Ecus[x].Address.ToString(ResourceStrings.Lookup(12510)), Ecus[x].Description, String.Empty, String.Empty);
                        Logger.AddItem(code);
                    }
                }
            }
        }

        EcuCollection FilterFaults(EcuCollection ecus)
        {
            EcuCollection newCollection = new EcuCollection();

            for (int x = 0; x < ecus.Count; x++ )
            {
                if (ecus[x].Responded || ecus[x].Detected)
                {
                    newCollection.AddEcu(ecus[x]);
                }
            }
            return newCollection;
        }

        void StartSession()
        {
            Log.Debug(LogTag, ResourceStrings.Lookup(511));
            ((MainActivity)Activity).UnregisterInterpreterHandlers();
        }

        void EndSession()
        {
            Log.Debug(LogTag, ResourceStrings.Lookup(1916));
            ((MainActivity)Activity).ToggleCommandEvents();
        }

        internal void SubscribeEvents()
        {
            Log.Debug(LogTag, ResourceStrings.Lookup(3648));
            App.Current.OBDService.OBDInterpreter.DiagnosticResponse += OnMode22Response;
            App.Current.OBDService.OBDInterpreter.ObdEvent22 += OnPidResponse;
            App.Current.OBDService.OBDInterpreter.Event01 += OnNoOpEvent;
            App.Current.OBDService.OBDInterpreter.Event10 += OnSensorUpdated;
            App.Current.OBDService.OBDInterpreter.EngineLoad += OnVehicleDataUpdated;
            App.Current.OBDService.OBDInterpreter.CoolantTemperature += OnEngineDataUpdated;
            App.Current.OBDService.OBDInterpreter.Event13 += OnFuelDataUpdated;
            App.Current.OBDService.OBDInterpreter.Event70 += OnFaultDataUpdated;

            App.Current.OBDService.OBDInterpreter.Event71 += OnVehicleInfoChanged;
            App.Current.OBDService.OBDInterpreter.Event72 += OnStatusChanged;
            App.Current.OBDService.OBDInterpreter.FuelPressure += OnDiagnosticChanged;
            App.Current.OBDService.OBDInterpreter.IntakeManifoldPressure += OnFaultChanged;
            App.Current.OBDService.OBDInterpreter.Event80 += OnLinkChanged;
            App.Current.OBDService.OBDInterpreter.Event81 += OnSensorChanged;
            App.Current.OBDService.OBDInterpreter.IgnitionTiming += OnReadingChanged;
            App.Current.OBDService.OBDInterpreter.AirIntakeTemperature += OnAlarmChanged;

            App.Current.OBDService.OBDInterpreter.AirFlow += OnSettingChanged;
            App.Current.OBDService.OBDInterpreter.ThrottlePosition += OnUnitChanged;
            App.Current.OBDService.OBDInterpreter.Event09 += OnDeviceChanged;
            App.Current.OBDService.OBDInterpreter.Event46 += OnProtocolChanged;
            App.Current.OBDService.OBDInterpreter.Event47 += OnSessionClosed;
            App.Current.OBDService.OBDInterpreter.Event48 += ApplySensorUpdate;
            App.Current.OBDService.OBDInterpreter.Event49 += ApplySensorStatus;
            App.Current.OBDService.OBDInterpreter.Event38 += ApplySensorError;

            App.Current.OBDService.OBDInterpreter.Event39 += ApplySensorKind;
            App.Current.OBDService.OBDInterpreter.Event40 += ApplySensorState;
            App.Current.OBDService.OBDInterpreter.Event41 += ApplySensorValue;
            App.Current.OBDService.OBDInterpreter.Event18 += ApplySensorType;
            App.Current.OBDService.OBDInterpreter.Event19 += ApplySensorMode;
            App.Current.OBDService.OBDInterpreter.Event20 += ApplySensorRange;
            App.Current.OBDService.OBDInterpreter.FuelLevel += ApplySensorUnit;
            App.Current.OBDService.OBDInterpreter.Event30 += ApplySensorLabel;

            App.Current.OBDService.OBDInterpreter.Event31 += ApplySensorCode;
            App.Current.OBDService.OBDInterpreter.Event32 += ApplySensorLevel;
            App.Current.OBDService.OBDInterpreter.BarometricPressure += ShowSensorDetails;
            App.Current.OBDService.OBDInterpreter.Event54 += ClearSensorValue;
            App.Current.OBDService.OBDInterpreter.SensorData += ShowSensorStatus;
            App.Current.OBDService.OBDInterpreter.ControlModuleVoltage += ShowSensorRange;
            App.Current.OBDService.OBDInterpreter.AbsoluteLoad += ShowSensorLimits;
            App.Current.OBDService.OBDInterpreter.Event66 += ShowSensorUnits;

            App.Current.OBDService.OBDInterpreter.Event67 += ShowSensorCode;
            App.Current.OBDService.OBDInterpreter.AmbientAirTemperature += ShowSensorMetadata;
            App.Current.OBDService.OBDInterpreter.Event68 += ShowSensorFormula;
            App.Current.OBDService.OBDInterpreter.Event34 += ShowSensorCommand;
            App.Current.OBDService.OBDInterpreter.Event35 += ShowSensorReply;
            App.Current.OBDService.OBDInterpreter.Event36 += ShowSensorSource;
            App.Current.OBDService.OBDInterpreter.Event37 += BindModeState;
            App.Current.OBDService.OBDInterpreter.Event14 += BindPidState;

            App.Current.OBDService.OBDInterpreter.Event15 += BindSpeedState;
            App.Current.OBDService.OBDInterpreter.Event16 += BindRpmState;
            App.Current.OBDService.OBDInterpreter.Event17 += BindCoolantState;
            App.Current.OBDService.OBDInterpreter.Event58 += BindThrottleState;
            App.Current.OBDService.OBDInterpreter.Event59 += BindOxygenState;
            App.Current.OBDService.OBDInterpreter.Event60 += BindMafState;
            App.Current.OBDService.OBDInterpreter.Event61 += BindTimingState;
            App.Current.OBDService.OBDInterpreter.Event62 += BindFuelState;

            App.Current.OBDService.OBDInterpreter.Event63 += BindLoadState;
            App.Current.OBDService.OBDInterpreter.Event64 += BindIntakeState;
            App.Current.OBDService.OBDInterpreter.Event65 += BindVoltageState;
            App.Current.OBDService.OBDInterpreter.Event02 += BindEngineState;
            App.Current.OBDService.OBDInterpreter.Event03 += BindTripState;
            App.Current.OBDService.OBDInterpreter.EngineOilTemperature += ShowStatus;
            App.Current.OBDService.OBDInterpreter.Event05 += ShowValue;
            App.Current.OBDService.OBDInterpreter.Event50 += ShowInfo;

            App.Current.OBDService.OBDInterpreter.Event51 += ClearReading;
            App.Current.OBDService.OBDInterpreter.DemandedTorque += ShowFault;
            App.Current.OBDService.OBDInterpreter.ActualTorque += ShowTroubleCode;
            App.Current.OBDService.OBDInterpreter.Event42 += ShowSimple;
            App.Current.OBDService.OBDInterpreter.Event43 += IgnoreEvent;
            App.Current.OBDService.OBDInterpreter.Event44 += ShowFormatted;
            App.Current.OBDService.OBDInterpreter.ObdEvent63 += ShowPrefixed;
            App.Current.OBDService.OBDInterpreter.Event45 += ShowValueDetail;

            App.Current.OBDService.OBDInterpreter.ObdEvent33 += ShowDetail;
            App.Current.OBDService.OBDInterpreter.Event75 += ShowLabel;
            App.Current.OBDService.OBDInterpreter.Event76 += ShowDtcStatus;
            App.Current.OBDService.OBDInterpreter.ObdEvent36 += ShowLiveData;
            App.Current.OBDService.OBDInterpreter.Event77 += ShowTripInfo;
            App.Current.OBDService.OBDInterpreter.BoostEvent += ShowFreezeFrame;
            App.Current.OBDService.OBDInterpreter.Event26 += ShowPendingCodes;
            App.Current.OBDService.OBDInterpreter.ObdEvent52 += ShowMonitorValues;

            App.Current.OBDService.OBDInterpreter.Event27 += ShowMonitorStatus;
            App.Current.OBDService.OBDInterpreter.Event28 += ShowMonitorTests;
            App.Current.OBDService.OBDInterpreter.Event29 += SendDtcReport;
            App.Current.OBDService.OBDInterpreter.Event22 += SendPendingDtcReport;
            App.Current.OBDService.OBDInterpreter.Event23 += SendFreezeFrameReport;
            App.Current.OBDService.OBDInterpreter.Event24 += SendReadinessReport;
            App.Current.OBDService.OBDInterpreter.ManifoldPressure += SendVinReport;
            App.Current.OBDService.OBDInterpreter.Event25 += SendCapabilityReport;
            App.Current.OBDService.OBDInterpreter.Event74 += SendLiveDataReport;
        }
    }
}
