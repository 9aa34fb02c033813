/*
 * Removes this fragment's handlers from the OBD interpreter's events, tests PID bytes against two
 * fixed lists, and turns several interpreter events into display rows. The reading handlers share
 * one pattern. Each one fills all seven fields of the shared Display object and then passes it to
 * AddItemToAdapter. Display is reused across every event, so each handler assigns every field,
 * even if only to an empty string, so that nothing from the previous event leaks into the new row.
 * The handlers do not check which thread raised the event.
 */
namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Unsubscribes every interpreter event this fragment listens to, so that after detaching,
        /// the interpreter no longer calls back into this fragment. Each line builds a new delegate
        /// from a method of this instance. Removal still finds the earlier subscription, because
        /// delegate equality compares the target object and the method rather than the delegate
        /// instance. If a handler was never subscribed, the `-=` does nothing and throws nothing.
        /// Each delegate type must match the signature of the handler it wraps, so the
        /// event-to-handler pairs are fixed by type, not by name.
        /// </summary>
        internal void DetachInterpreterHandlers()
        {
            // Logs under LogTag, using a localized message taken from the resource table rather
            // than a literal.
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(2470));
            // The pairs are listed one event at a time. Adding or removing a subscription
            // elsewhere needs the matching line here, or the interpreter keeps a reference to this
            // fragment and keeps calling it.
            App.Current.OBDService.OBDInterpreter.ConnectionOpened -= new DiagnosticResponseHandler(OnMode22Response);
            App.Current.OBDService.OBDInterpreter.ResetRequested -= new ObdEventHandler22(OnPidResponse);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged -= new EventHandler01(OnNoOpEvent);
            App.Current.OBDService.OBDInterpreter.DataReceived -= new EventHandler10(OnSensorUpdated);
            App.Current.OBDService.OBDInterpreter.ErrorRaised2 -= new EngineLoadHandler(OnVehicleDataUpdated);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged -= new CoolantTemperatureHandler(OnEngineDataUpdated);
            App.Current.OBDService.OBDInterpreter.ResponseParsed -= new EventHandler13(OnFuelDataUpdated);
            App.Current.OBDService.OBDInterpreter.PollCompleted -= new EventHandler70(OnFaultDataUpdated);
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound -= new EventHandler71(OnVehicleInfoChanged);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated -= new EventHandler72(OnStatusChanged);
            App.Current.OBDService.OBDInterpreter.SessionStarted -= new FuelPressureHandler(OnDiagnosticChanged);
            App.Current.OBDService.OBDInterpreter.SessionEnded -= new IntakeManifoldPressureHandler(OnFaultChanged);
            App.Current.OBDService.OBDInterpreter.DataReceived2 -= new EventHandler80(OnLinkChanged);
            App.Current.OBDService.OBDInterpreter.StatusChanged2 -= new EventHandler81(OnSensorChanged);
            App.Current.OBDService.OBDInterpreter.ErrorOccurred -= new IgnitionTimingHandler(OnReadingChanged);
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred2 -= new AirIntakeTemperatureHandler(OnAlarmChanged);
            App.Current.OBDService.OBDInterpreter.Connected -= new AirFlowHandler(OnSettingChanged);
            App.Current.OBDService.OBDInterpreter.Disconnected -= new ThrottlePositionHandler(OnUnitChanged);
            App.Current.OBDService.OBDInterpreter.MessageReceived -= new EventHandler09(OnDeviceChanged);
            App.Current.OBDService.OBDInterpreter.RequestSent -= new EventHandler46(OnProtocolChanged);
            App.Current.OBDService.OBDInterpreter.ResponseReceived2 -= new EventHandler47(OnSessionClosed);
            App.Current.OBDService.OBDInterpreter.DataReceived3 -= new EventHandler48(ApplySensorUpdate);
            App.Current.OBDService.OBDInterpreter.ConnectionLost -= new EventHandler49(ApplySensorStatus);
            App.Current.OBDService.OBDInterpreter.TimedOut -= new EventHandler38(ApplySensorError);
            App.Current.OBDService.OBDInterpreter.ResponseReceived3 -= new EventHandler39(ApplySensorKind);
            App.Current.OBDService.OBDInterpreter.ProgressChanged3 -= new EventHandler40(ApplySensorState);
            App.Current.OBDService.OBDInterpreter.Completed -= new EventHandler41(ApplySensorValue);
            App.Current.OBDService.OBDInterpreter.Cancelled -= new EventHandler18(ApplySensorType);
            App.Current.OBDService.OBDInterpreter.ResultReady -= new EventHandler19(ApplySensorMode);
            App.Current.OBDService.OBDInterpreter.ErrorRaised3 -= new EventHandler20(ApplySensorRange);
            App.Current.OBDService.OBDInterpreter.DataReceived4 -= new FuelLevelHandler(ApplySensorUnit);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged2 -= new EventHandler30(ApplySensorLabel);
            App.Current.OBDService.OBDInterpreter.ErrorRaised4 -= new EventHandler31(ApplySensorCode);
            App.Current.OBDService.OBDInterpreter.StatusChanged4 -= new EventHandler32(ApplySensorLevel);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated2 -= new BarometricPressureHandler(ShowSensorDetails);
            App.Current.OBDService.OBDInterpreter.CommandCompleted -= new EventHandler54(ClearSensorValue);
            App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= new SensorDataHandler(ShowSensorStatus);
            App.Current.OBDService.OBDInterpreter.ResponseReceived4 -= new ControlModuleVoltageHandler(ShowSensorRange);
            App.Current.OBDService.OBDInterpreter.AdapterChanged -= new AbsoluteLoadHandler(ShowSensorLimits);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged2 -= new EventHandler66(ShowSensorUnits);
            App.Current.OBDService.OBDInterpreter.DataReceived5 -= new EventHandler67(ShowSensorCode);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged3 -= new AmbientAirTemperatureHandler(ShowSensorMetadata);
            App.Current.OBDService.OBDInterpreter.ErrorRaised5 -= new EventHandler68(ShowSensorFormula);
            App.Current.OBDService.OBDInterpreter.ProgressChanged4 -= new EventHandler34(ShowSensorCommand);
            App.Current.OBDService.OBDInterpreter.TimedOut2 -= new EventHandler35(ShowSensorReply);
            App.Current.OBDService.OBDInterpreter.ResponseReceived5 -= new EventHandler36(ShowSensorSource);
            App.Current.OBDService.OBDInterpreter.StatusChanged5 -= new EventHandler37(BindModeState);
            App.Current.OBDService.OBDInterpreter.CommandSent -= new EventHandler14(BindPidState);
            App.Current.OBDService.OBDInterpreter.DeviceFound -= new EventHandler15(BindSpeedState);
            App.Current.OBDService.OBDInterpreter.ShutdownRequested -= new EventHandler16(BindRpmState);
            App.Current.OBDService.OBDInterpreter.Disconnected2 -= new EventHandler17(BindCoolantState);
            App.Current.OBDService.OBDInterpreter.ErrorRaised6 -= new EventHandler58(BindThrottleState);
            App.Current.OBDService.OBDInterpreter.DataReady -= new EventHandler59(BindOxygenState);
            App.Current.OBDService.OBDInterpreter.ProgressChanged5 -= new EventHandler60(BindMafState);
            App.Current.OBDService.OBDInterpreter.ResponseReceived6 -= new EventHandler61(BindTimingState);
            App.Current.OBDService.OBDInterpreter.StatusChanged6 -= new EventHandler62(BindFuelState);
            App.Current.OBDService.OBDInterpreter.TimedOut3 -= new EventHandler63(BindLoadState);
            App.Current.OBDService.OBDInterpreter.Completed2 -= new EventHandler64(BindIntakeState);
            App.Current.OBDService.OBDInterpreter.ConnectionChanged4 -= new EventHandler65(BindVoltageState);
            App.Current.OBDService.OBDInterpreter.DataReceived6 -= new EventHandler02(BindEngineState);
            App.Current.OBDService.OBDInterpreter.ErrorOccurred2 -= new EventHandler03(BindTripState);
            App.Current.OBDService.OBDInterpreter.ProtocolChanged3 -= new EngineOilTemperatureHandler(ShowStatus);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated3 -= new EventHandler50(ShowInfo);
            App.Current.OBDService.OBDInterpreter.EngineFuelRateSensorReceived -= new EventHandler05(ShowValue);
            App.Current.OBDService.OBDInterpreter.StatusChanged7 -= new EventHandler51(ClearReading);
            App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -= new DemandedTorqueHandler(ShowFault);
            App.Current.OBDService.OBDInterpreter.SensorValueUpdated -= new ActualTorqueHandler(ShowTroubleCode);
            App.Current.OBDService.OBDInterpreter.DeviceDetected -= new EventHandler42(ShowSimple);
            App.Current.OBDService.OBDInterpreter.SessionEnded2 -= new EventHandler43(IgnoreEvent);
            App.Current.OBDService.OBDInterpreter.DataReceived7 -= new EventHandler44(ShowFormatted);
            App.Current.OBDService.OBDInterpreter.StatusChanged8 -= new ObdEventHandler63(ShowPrefixed);
            App.Current.OBDService.OBDInterpreter.ErrorRaised7 -= new EventHandler45(ShowValueDetail);
            App.Current.OBDService.OBDInterpreter.ConnectionOpened2 -= new ObdEventHandler33(ShowDetail);
            App.Current.OBDService.OBDInterpreter.ConnectionClosed2 -= new EventHandler75(ShowLabel);
            App.Current.OBDService.OBDInterpreter.ReadingUpdated4 -= new EventHandler76(ShowDtcStatus);
            App.Current.OBDService.OBDInterpreter.CommandSent2 -= new ObdEventHandler36(ShowLiveData);
            App.Current.OBDService.OBDInterpreter.ResponseReceived7 -= new EventHandler77(ShowTripInfo);
            App.Current.OBDService.OBDInterpreter.TimeoutRaised -= new BoostEventHandler(ShowFreezeFrame);
            App.Current.OBDService.OBDInterpreter.DeviceFound2 -= new EventHandler26(ShowPendingCodes);
            App.Current.OBDService.OBDInterpreter.Channel1Updated -= new ObdEventHandler52(ShowMonitorValues);
            App.Current.OBDService.OBDInterpreter.Channel2Updated -= new EventHandler27(ShowMonitorStatus);
            App.Current.OBDService.OBDInterpreter.Channel3Updated -= new EventHandler28(ShowMonitorTests);
            App.Current.OBDService.OBDInterpreter.Channel4Updated -= new EventHandler29(SendDtcReport);
            App.Current.OBDService.OBDInterpreter.Channel5Updated -= new EventHandler22(SendPendingDtcReport);
            App.Current.OBDService.OBDInterpreter.Channel6Updated -= new EventHandler23(SendFreezeFrameReport);
            App.Current.OBDService.OBDInterpreter.Channel7Updated -= new EventHandler24(SendReadinessReport);
            App.Current.OBDService.OBDInterpreter.Channel8Updated -= new ManifoldPressureHandler(SendVinReport);
            App.Current.OBDService.OBDInterpreter.Channel9Updated -= new EventHandler25(SendCapabilityReport);
            App.Current.OBDService.OBDInterpreter.Channel10Updated -= new EventHandler74(SendLiveDataReport);
        }

        /// <summary>
        /// Returns false when the PID appears in a fixed set of 20 scattered values, and true
        /// otherwise. For example, pid 28 matches an entry and gives false, while pid 4 matches
        /// nothing and gives true. The array is allocated again on every call.
        /// </summary>
        private bool IsNotInLowPidList(byte pid)
        {
            byte[] pids =
                new byte[]
                    {
                        1, 2, 3, 18, 19, 28, 29, 30, 31, 33, 48, 49, 65, 77, 78, 79, 80, 81, 95, 99
                    };
            // A linear scan that stops at the first match. Because the loop returns early,
            // duplicates in the list would not change the result.
            foreach (byte listed in pids)
            {
                if (listed == pid)
                {
                    return false;
                }
            }

            // Reached only when no entry matched, including for any PID above 99 that is absent
            // from this list.
            return true;
        }

        /// <summary>
        /// Same test as IsNotInLowPidList, applied to a second list. This list covers the
        /// contiguous range 100 through 137 plus the single value 144. For example, 137 gives
        /// false, 138 gives true, 144 gives false, and 200 gives true.
        /// </summary>
        private bool IsNotInHighPidList(byte pid)
        {
            byte[] pids =
                new byte[]
                    {
                        100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118,
                        119, 120, 121, 122, 123, 124, 125, 126, 127, 128, 129, 130, 131, 132, 133, 134, 135, 136, 137,
                        144
                    };
            // Scans the list in order and returns false on the first equal byte. PIDs from 0 to 99
            // never match here, since every entry is at least 100.
            foreach (byte listed in pids)
            {
                if (listed == pid)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reacts only to the READ_STOP mode and shows the no-data text. Every other mode value is
        /// ignored, so events for other modes leave the view unchanged.
        /// </summary>
        internal void OnMode22Response(object sender, ModeEventArgs e)
        {
            if (e.Mode == com.cynotec.OBDIIAndroid.OBDMode.READ_STOP)
            {
                ShowNoDataText();
            }
        }

        /// <summary>
        /// Passes the event arguments unchanged to UpdateStatusText, which decides what status text
        /// to show.
        /// </summary>
        internal void OnPidResponse(object sender, PidEventArgs e)
        {
            UpdateStatusText(e);
        }

        /// <summary>
        /// Intentionally empty. Subscribing it lets the event fire without any effect on the view.
        /// </summary>
        internal void OnNoOpEvent(object sender, ReadingData01 e)
        {
        }

        /// <summary>
        /// Builds a row from an event that carries only a sensor, a name and a status summary.
        /// Title is a localized prefix followed by the sensor's string form. Summary, Unit, Code
        /// and Note are set to empty strings so that values from the previous row do not remain on
        /// the shared Display.
        /// </summary>
        internal void OnSensorUpdated(object sender, ErrorEventArgs2 e)
        {
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Name;
            Display.Summary = string.Empty;
            Display.Detail = e.StatusSummary;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            // Hands the shared Display instance to the adapter. Since the next event overwrites
            // the same object, any change to how AddItemToAdapter stores it affects every row
            // built here.
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Builds an engine-load row. The maximum, minimum and average texts are read from static
        /// members of EngineLoadEventArgs, not from e. They are therefore the same for every event
        /// of this type, whichever sensor raised it.
        /// </summary>
        internal void OnVehicleDataUpdated(object sender, EngineLoadEventArgs e)
        {
            string unit = EngineLoadEventArgs.PercentMaximumText.ToString();
            string code = EngineLoadEventArgs.PercentMinimumText.ToString();
            string note = EngineLoadEventArgs.PercentAverageText.ToString();
            // Title and Subtitle follow the same scheme in every reading handler: the localized
            // prefix plus the sensor, then the event's name.
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Name;
            Display.Summary = e.Unit;
            Display.Detail = e.PercentText;
            // The maximum, minimum and average texts go into the Unit, Code and Note fields, not
            // into fields named after them. Anything that reads Display must follow this mapping.
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Same row layout as the engine-load handler, using temperature values. Detail is the
        /// event's temperature display text, and the maximum, minimum and average come from static
        /// members of AlarmKind.
        /// </summary>
        internal void OnEngineDataUpdated(object sender, AlarmKind e)
        {
            string unit = AlarmKind.TemperatureMaximumText.ToString();
            string code = AlarmKind.TemperatureMinimumText.ToString();
            string note = AlarmKind.TemperatureAverageText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Name;
            Display.Summary = e.Unit;
            Display.Detail = e.TemperatureDisplayText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Builds a short-term fuel-trim row. Detail holds the short-term trim text from the event.
        /// The maximum, minimum and average texts are static on ReadingData05, so they do not vary
        /// per event.
        /// </summary>
        internal void OnFuelDataUpdated(object sender, ReadingData05 e)
        {
            string unit = ReadingData05.ShortTermTrimMaximumText.ToString();
            string code = ReadingData05.ShortTermTrimMinimumText.ToString();
            string note = ReadingData05.ShortTermTrimAverageText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Name;
            Display.Summary = e.Unit;
            Display.Detail = e.ShortTermTrimText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Builds a long-term fuel-trim row in the same layout. Detail is the event's long-term
        /// trim text, and the maximum, minimum and average texts come from static members of
        /// FaultEventArgs.
        /// </summary>
        internal void OnFaultDataUpdated(object sender, FaultEventArgs e)
        {
            string unit = FaultEventArgs.LongTermTrimMaximumText.ToString();
            string code = FaultEventArgs.LongTermTrimMinimumText.ToString();
            string note = FaultEventArgs.LongTermTrimAverageText.ToString();
            Display.Title = ResourceStrings.Lookup(9414) + e.Sensor.ToString();
            Display.Subtitle = e.Name;
            Display.Summary = e.Unit;
            Display.Detail = e.LongTermTrimText;
            Display.Unit = unit;
            Display.Code = code;
            Display.Note = note;
            // As in the other reading handlers, the row is added only after all seven fields are
            // set. Adding earlier would pass a Display that still holds part of the previous row.
            AddItemToAdapter(Display);
        }
    }
}
