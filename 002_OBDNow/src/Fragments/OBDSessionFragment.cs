namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void DetachInterpreterHandlers()
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(2470));
            App.Current.OBDService.OBDInterpreter.DiagnosticResponse -= new com.cynotec.OBDIIAndroid.DiagnosticResponseHandler(OnMode22Response);
            App.Current.OBDService.OBDInterpreter.ObdEvent22 -= new com.cynotec.OBDIIAndroid.ObdEventHandler22(OnPidResponse);
            App.Current.OBDService.OBDInterpreter.Event01 -= new com.cynotec.OBDIIAndroid.EventHandler01(OnNoOpEvent);
            App.Current.OBDService.OBDInterpreter.Event10 -= new com.cynotec.OBDIIAndroid.EventHandler10(OnSensorUpdated);
            App.Current.OBDService.OBDInterpreter.EngineLoad -= new com.cynotec.OBDIIAndroid.EngineLoadHandler(OnVehicleDataUpdated);
            App.Current.OBDService.OBDInterpreter.CoolantTemperature -= new com.cynotec.OBDIIAndroid.CoolantTemperatureHandler(OnEngineDataUpdated);
            App.Current.OBDService.OBDInterpreter.Event13 -= new com.cynotec.OBDIIAndroid.EventHandler13(OnFuelDataUpdated);
            App.Current.OBDService.OBDInterpreter.Event70 -= new com.cynotec.OBDIIAndroid.EventHandler70(OnFaultDataUpdated);
            App.Current.OBDService.OBDInterpreter.Event71 -= new com.cynotec.OBDIIAndroid.EventHandler71(OnVehicleInfoChanged);
            App.Current.OBDService.OBDInterpreter.Event72 -= new com.cynotec.OBDIIAndroid.EventHandler72(OnStatusChanged);
            App.Current.OBDService.OBDInterpreter.FuelPressure -= new com.cynotec.OBDIIAndroid.FuelPressureHandler(OnDiagnosticChanged);
            App.Current.OBDService.OBDInterpreter.IntakeManifoldPressure -= new com.cynotec.OBDIIAndroid.IntakeManifoldPressureHandler(OnFaultChanged);
            App.Current.OBDService.OBDInterpreter.Event80 -= new com.cynotec.OBDIIAndroid.EventHandler80(OnLinkChanged);
            App.Current.OBDService.OBDInterpreter.Event81 -= new com.cynotec.OBDIIAndroid.EventHandler81(OnSensorChanged);
            App.Current.OBDService.OBDInterpreter.IgnitionTiming -= new com.cynotec.OBDIIAndroid.IgnitionTimingHandler(OnReadingChanged);
            App.Current.OBDService.OBDInterpreter.AirIntakeTemperature -= new com.cynotec.OBDIIAndroid.AirIntakeTemperatureHandler(OnAlarmChanged);
            App.Current.OBDService.OBDInterpreter.AirFlow -= new com.cynotec.OBDIIAndroid.AirFlowHandler(OnSettingChanged);
            App.Current.OBDService.OBDInterpreter.ThrottlePosition -= new com.cynotec.OBDIIAndroid.ThrottlePositionHandler(OnUnitChanged);
            App.Current.OBDService.OBDInterpreter.Event09 -= new com.cynotec.OBDIIAndroid.EventHandler09(OnDeviceChanged);
            App.Current.OBDService.OBDInterpreter.Event46 -= new com.cynotec.OBDIIAndroid.EventHandler46(OnProtocolChanged);
            App.Current.OBDService.OBDInterpreter.Event47 -= new com.cynotec.OBDIIAndroid.EventHandler47(OnSessionClosed);
            App.Current.OBDService.OBDInterpreter.Event48 -= new com.cynotec.OBDIIAndroid.EventHandler48(ApplySensorUpdate);
            App.Current.OBDService.OBDInterpreter.Event49 -= new com.cynotec.OBDIIAndroid.EventHandler49(ApplySensorStatus);
            App.Current.OBDService.OBDInterpreter.Event38 -= new com.cynotec.OBDIIAndroid.EventHandler38(ApplySensorError);
            App.Current.OBDService.OBDInterpreter.Event39 -= new com.cynotec.OBDIIAndroid.EventHandler39(ApplySensorKind);
            App.Current.OBDService.OBDInterpreter.Event40 -= new com.cynotec.OBDIIAndroid.EventHandler40(ApplySensorState);
            App.Current.OBDService.OBDInterpreter.Event41 -= new com.cynotec.OBDIIAndroid.EventHandler41(ApplySensorValue);
            App.Current.OBDService.OBDInterpreter.Event18 -= new com.cynotec.OBDIIAndroid.EventHandler18(ApplySensorType);
            App.Current.OBDService.OBDInterpreter.Event19 -= new com.cynotec.OBDIIAndroid.EventHandler19(ApplySensorMode);
            App.Current.OBDService.OBDInterpreter.Event20 -= new com.cynotec.OBDIIAndroid.EventHandler20(ApplySensorRange);
            App.Current.OBDService.OBDInterpreter.FuelLevel -= new com.cynotec.OBDIIAndroid.FuelLevelHandler(ApplySensorUnit);
            App.Current.OBDService.OBDInterpreter.Event30 -= new com.cynotec.OBDIIAndroid.EventHandler30(ApplySensorLabel);
            App.Current.OBDService.OBDInterpreter.Event31 -= new com.cynotec.OBDIIAndroid.EventHandler31(ApplySensorCode);
            App.Current.OBDService.OBDInterpreter.Event32 -= new com.cynotec.OBDIIAndroid.EventHandler32(ApplySensorLevel);
            App.Current.OBDService.OBDInterpreter.BarometricPressure -= new com.cynotec.OBDIIAndroid.BarometricPressureHandler(ShowSensorDetails);
            App.Current.OBDService.OBDInterpreter.Event54 -= new com.cynotec.OBDIIAndroid.EventHandler54(ClearSensorValue);
            App.Current.OBDService.OBDInterpreter.SensorData -= new com.cynotec.OBDIIAndroid.SensorDataHandler(ShowSensorStatus);
            App.Current.OBDService.OBDInterpreter.ControlModuleVoltage -= new com.cynotec.OBDIIAndroid.ControlModuleVoltageHandler(ShowSensorRange);
            App.Current.OBDService.OBDInterpreter.AbsoluteLoad -= new com.cynotec.OBDIIAndroid.AbsoluteLoadHandler(ShowSensorLimits);
            App.Current.OBDService.OBDInterpreter.Event66 -= new com.cynotec.OBDIIAndroid.EventHandler66(ShowSensorUnits);
            App.Current.OBDService.OBDInterpreter.Event67 -= new com.cynotec.OBDIIAndroid.EventHandler67(ShowSensorCode);
            App.Current.OBDService.OBDInterpreter.AmbientAirTemperature -= new com.cynotec.OBDIIAndroid.AmbientAirTemperatureHandler(ShowSensorMetadata);
            App.Current.OBDService.OBDInterpreter.Event68 -= new com.cynotec.OBDIIAndroid.EventHandler68(ShowSensorFormula);
            App.Current.OBDService.OBDInterpreter.Event34 -= new com.cynotec.OBDIIAndroid.EventHandler34(ShowSensorCommand);
            App.Current.OBDService.OBDInterpreter.Event35 -= new com.cynotec.OBDIIAndroid.EventHandler35(ShowSensorReply);
            App.Current.OBDService.OBDInterpreter.Event36 -= new com.cynotec.OBDIIAndroid.EventHandler36(ShowSensorSource);
            App.Current.OBDService.OBDInterpreter.Event37 -= new com.cynotec.OBDIIAndroid.EventHandler37(BindModeState);
            App.Current.OBDService.OBDInterpreter.Event14 -= new com.cynotec.OBDIIAndroid.EventHandler14(BindPidState);
            App.Current.OBDService.OBDInterpreter.Event15 -= new com.cynotec.OBDIIAndroid.EventHandler15(BindSpeedState);
            App.Current.OBDService.OBDInterpreter.Event16 -= new com.cynotec.OBDIIAndroid.EventHandler16(BindRpmState);
            App.Current.OBDService.OBDInterpreter.Event17 -= new com.cynotec.OBDIIAndroid.EventHandler17(BindCoolantState);
            App.Current.OBDService.OBDInterpreter.Event58 -= new com.cynotec.OBDIIAndroid.EventHandler58(BindThrottleState);
            App.Current.OBDService.OBDInterpreter.Event59 -= new com.cynotec.OBDIIAndroid.EventHandler59(BindOxygenState);
            App.Current.OBDService.OBDInterpreter.Event60 -= new com.cynotec.OBDIIAndroid.EventHandler60(BindMafState);
            App.Current.OBDService.OBDInterpreter.Event61 -= new com.cynotec.OBDIIAndroid.EventHandler61(BindTimingState);
            App.Current.OBDService.OBDInterpreter.Event62 -= new com.cynotec.OBDIIAndroid.EventHandler62(BindFuelState);
            App.Current.OBDService.OBDInterpreter.Event63 -= new com.cynotec.OBDIIAndroid.EventHandler63(BindLoadState);
            App.Current.OBDService.OBDInterpreter.Event64 -= new com.cynotec.OBDIIAndroid.EventHandler64(BindIntakeState);
            App.Current.OBDService.OBDInterpreter.Event65 -= new com.cynotec.OBDIIAndroid.EventHandler65(BindVoltageState);
            App.Current.OBDService.OBDInterpreter.Event02 -= new com.cynotec.OBDIIAndroid.EventHandler02(BindEngineState);
            App.Current.OBDService.OBDInterpreter.Event03 -= new com.cynotec.OBDIIAndroid.EventHandler03(BindTripState);
            App.Current.OBDService.OBDInterpreter.EngineOilTemperature -= new com.cynotec.OBDIIAndroid.EngineOilTemperatureHandler(ShowStatus);
            App.Current.OBDService.OBDInterpreter.Event50 -= new com.cynotec.OBDIIAndroid.EventHandler50(ShowInfo);
            App.Current.OBDService.OBDInterpreter.Event05 -= new com.cynotec.OBDIIAndroid.EventHandler05(ShowValue);
            App.Current.OBDService.OBDInterpreter.Event51 -= new com.cynotec.OBDIIAndroid.EventHandler51(ClearReading);
            App.Current.OBDService.OBDInterpreter.DemandedTorque -= new com.cynotec.OBDIIAndroid.DemandedTorqueHandler(ShowFault);
            App.Current.OBDService.OBDInterpreter.ActualTorque -= new com.cynotec.OBDIIAndroid.ActualTorqueHandler(ShowTroubleCode);
            App.Current.OBDService.OBDInterpreter.Event42 -= new com.cynotec.OBDIIAndroid.EventHandler42(ShowSimple);
            App.Current.OBDService.OBDInterpreter.Event43 -= new com.cynotec.OBDIIAndroid.EventHandler43(IgnoreEvent);
            App.Current.OBDService.OBDInterpreter.Event44 -= new com.cynotec.OBDIIAndroid.EventHandler44(ShowFormatted);
            App.Current.OBDService.OBDInterpreter.ObdEvent63 -= new com.cynotec.OBDIIAndroid.ObdEventHandler63(ShowPrefixed);
            App.Current.OBDService.OBDInterpreter.Event45 -= new com.cynotec.OBDIIAndroid.EventHandler45(ShowValueDetail);
            App.Current.OBDService.OBDInterpreter.ObdEvent33 -= new com.cynotec.OBDIIAndroid.ObdEventHandler33(ShowDetail);
            App.Current.OBDService.OBDInterpreter.Event75 -= new com.cynotec.OBDIIAndroid.EventHandler75(ShowLabel);
            App.Current.OBDService.OBDInterpreter.Event76 -= new com.cynotec.OBDIIAndroid.EventHandler76(ShowDtcStatus);
            App.Current.OBDService.OBDInterpreter.ObdEvent36 -= new com.cynotec.OBDIIAndroid.ObdEventHandler36(ShowLiveData);
            App.Current.OBDService.OBDInterpreter.Event77 -= new com.cynotec.OBDIIAndroid.EventHandler77(ShowTripInfo);
            App.Current.OBDService.OBDInterpreter.BoostEvent -= new com.cynotec.OBDIIAndroid.BoostEventHandler(ShowFreezeFrame);
            App.Current.OBDService.OBDInterpreter.Event26 -= new com.cynotec.OBDIIAndroid.EventHandler26(ShowPendingCodes);
            App.Current.OBDService.OBDInterpreter.ObdEvent52 -= new com.cynotec.OBDIIAndroid.ObdEventHandler52(ShowMonitorValues);
            App.Current.OBDService.OBDInterpreter.Event27 -= new com.cynotec.OBDIIAndroid.EventHandler27(ShowMonitorStatus);
            App.Current.OBDService.OBDInterpreter.Event28 -= new com.cynotec.OBDIIAndroid.EventHandler28(ShowMonitorTests);
            App.Current.OBDService.OBDInterpreter.Event29 -= new com.cynotec.OBDIIAndroid.EventHandler29(SendDtcReport);
            App.Current.OBDService.OBDInterpreter.Event22 -= new com.cynotec.OBDIIAndroid.EventHandler22(SendPendingDtcReport);
            App.Current.OBDService.OBDInterpreter.Event23 -= new com.cynotec.OBDIIAndroid.EventHandler23(SendFreezeFrameReport);
            App.Current.OBDService.OBDInterpreter.Event24 -= new com.cynotec.OBDIIAndroid.EventHandler24(SendReadinessReport);
            App.Current.OBDService.OBDInterpreter.ManifoldPressure -= new com.cynotec.OBDIIAndroid.ManifoldPressureHandler(SendVinReport);
            App.Current.OBDService.OBDInterpreter.Event25 -= new com.cynotec.OBDIIAndroid.EventHandler25(SendCapabilityReport);
            App.Current.OBDService.OBDInterpreter.Event74 -= new com.cynotec.OBDIIAndroid.EventHandler74(SendLiveDataReport);
        }

        private bool IsNotInLowPidList(byte pid)
        {
            byte[] pids =
                new byte[]
                    {
                        1, 2, 3, 18, 19, 28, 29, 30, 31, 33, 48, 49, 65, 77, 78, 79, 80, 81, 95, 99
                    };
            foreach (byte listed in pids)
            {
                if (listed == pid)
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsNotInHighPidList(byte pid)
        {
            byte[] pids =
                new byte[]
                    {
                        100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118,
                        119, 120, 121, 122, 123, 124, 125, 126, 127, 128, 129, 130, 131, 132, 133, 134, 135, 136, 137,
                        144
                    };
            foreach (byte listed in pids)
            {
                if (listed == pid)
                {
                    return false;
                }
            }

            return true;
        }

        internal void OnMode22Response(object sender, ModeEventArgs e)
        {
            if (e.Mode == com.cynotec.OBDIIAndroid.OBDMode.Mode22)
            {
                ShowNoDataText();
            }
        }

        internal void OnPidResponse(object sender, PidEventArgs e)
        {
            UpdateStatusText(e);
        }

        internal void OnNoOpEvent(object sender, ReadingData01 e)
        {
        }

        internal void OnSensorUpdated(object sender, ErrorEventArgs2 e)
        {
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Caption;
            Display.Summary = string.Empty;
            Display.Detail = e.Message;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void OnVehicleDataUpdated(object sender, EngineLoadEventArgs e)
        {
            string unit = EngineLoadEventArgs.UnitText.ToString();
            string code = EngineLoadEventArgs.CodeText.ToString();
            string note = EngineLoadEventArgs.NoteText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Caption;
            Display.Summary = e.Summary;
            Display.Detail = e.Description;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void OnEngineDataUpdated(object sender, AlarmKind e)
        {
            string unit = AlarmKind.UnitText.ToString();
            string code = AlarmKind.CodeText.ToString();
            string note = AlarmKind.NoteText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Caption;
            Display.Summary = e.Summary;
            Display.Detail = e.Description;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void OnFuelDataUpdated(object sender, ReadingData05 e)
        {
            string unit = ReadingData05.UnitText.ToString();
            string code = ReadingData05.CodeText.ToString();
            string note = ReadingData05.NoteText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Caption;
            Display.Summary = e.Summary;
            Display.Detail = e.Description;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        internal void OnFaultDataUpdated(object sender, FaultEventArgs e)
        {
            string unit = FaultEventArgs.UnitText.ToString();
            string code = FaultEventArgs.CodeText.ToString();
            string note = FaultEventArgs.NoteText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Caption;
            Display.Summary = e.Summary;
            Display.Detail = e.Description;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }
    }
}
