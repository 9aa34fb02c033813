/*
 * Gives the ObdEventHub partial class a set of small presence checks and one protected virtual
 * raiser per event. The private checks look at fixed keys in codeStore, onboardMonitorTidList and
 * freezeFramePidList, and the public queries read pidList and commandState. Two byte helpers are
 * included: one reads a big-endian 32-bit value and one builds a hex string. Each raiser passes
 * its argument to one delegate field and does nothing when that field is null; most sensor raisers
 * then write a trace line from the reading's sensor, name, display text and unit plus the current
 * time. Because the raisers are protected virtual, a derived class can override them.
 */
using System;
namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Returns true only when codeStore is non-empty, holds a non-null entry at key 32, and
        /// that entry's PidCode is 0. The stored key is 32 above the code it checks, and the next
        /// three methods follow the same pattern.
        /// </summary>
        private bool HasZeroFlagFrame()
        {
            // The Count guard answers false on an empty store before any indexing is tried, so an
            // empty store never reaches the indexer.
            if (codeStore.Count <= 0)
            {
                return false;
            }
            // The indexer can yield null, so the next check turns a missing entry into false
            // instead of a null dereference.
            ObdParameter parameter = codeStore[32];
            if (parameter == null)
            {
                return false;
            }
            // With codeStore[32] present, a PidCode of 0 gives true, while a PidCode of 32 or any
            // other value gives false.
            return parameter.PidCode == 0;
        }
        /// <summary>
        /// Same shape as HasZeroFlagFrame, but the entry at key 64 must carry PidCode 32. For
        /// example, an entry at 64 with PidCode 32 returns true, and a null entry at 64 returns
        /// false.
        /// </summary>
        private bool HasFlag32Frame()
        {
            if (codeStore.Count <= 0)
            {
                return false;
            }
            ObdParameter parameter = codeStore[64];
            if (parameter == null)
            {
                return false;
            }
            return parameter.PidCode == 32;
        }
        /// <summary>
        /// Same shape again: true only when codeStore holds a non-null entry at key 96 whose
        /// PidCode is 64.
        /// </summary>
        private bool HasFlag64Frame()
        {
            if (codeStore.Count <= 0)
            {
                return false;
            }
            ObdParameter parameter = codeStore[96];
            if (parameter == null)
            {
                return false;
            }
            return parameter.PidCode == 64;
        }
        /// <summary>
        /// Last of the four codeStore checks: true only when the entry at key 128 exists and has
        /// PidCode 96.
        /// </summary>
        private bool HasFlag96Frame()
        {
            if (codeStore.Count <= 0)
            {
                return false;
            }
            ObdParameter parameter = codeStore[128];
            if (parameter == null)
            {
                return false;
            }
            return parameter.PidCode == 96;
        }
        /// <summary>
        /// Reports whether onboardMonitorTidList holds a non-null entry at byte key 32, and answers
        /// false at once when the list is empty. Unlike the codeStore checks, it looks at no field
        /// of the entry.
        /// </summary>
        private bool HasRequestSlot32()
        {
            if (onboardMonitorTidList.Count <= 0)
            {
                return false;
            }
            // The cast to byte selects the list's byte-keyed indexer. A null result means no entry
            // for that key.
            return onboardMonitorTidList[(byte)32] != null;
        }
        /// <summary>
        /// Same presence test on onboardMonitorTidList, this time for byte key 64.
        /// </summary>
        private bool HasRequestSlot64()
        {
            if (onboardMonitorTidList.Count <= 0)
            {
                return false;
            }
            return onboardMonitorTidList[(byte)64] != null;
        }
        /// <summary>
        /// Same presence test on onboardMonitorTidList for byte key 96.
        /// </summary>
        private bool HasRequestSlot96()
        {
            if (onboardMonitorTidList.Count <= 0)
            {
                return false;
            }
            return onboardMonitorTidList[(byte)96] != null;
        }
        /// <summary>
        /// Same presence test on onboardMonitorTidList for byte key 128; the value still fits a
        /// byte.
        /// </summary>
        private bool HasRequestSlot128()
        {
            if (onboardMonitorTidList.Count <= 0)
            {
                return false;
            }
            return onboardMonitorTidList[(byte)128] != null;
        }
        /// <summary>
        /// Same presence test on onboardMonitorTidList for byte key 160, the highest key these
        /// checks use.
        /// </summary>
        private bool HasRequestSlot160()
        {
            if (onboardMonitorTidList.Count <= 0)
            {
                return false;
            }
            return onboardMonitorTidList[(byte)160] != null;
        }
        /// <summary>
        /// Reports whether freezeFramePidList holds a non-null entry at byte key 32, and gives
        /// false for an empty list.
        /// </summary>
        private bool HasResponseSlot32()
        {
            if (freezeFramePidList.Count <= 0)
            {
                return false;
            }
            return freezeFramePidList[(byte)32] != null;
        }
        /// <summary>
        /// Same presence test on freezeFramePidList for byte key 64.
        /// </summary>
        private bool HasResponseSlot64()
        {
            if (freezeFramePidList.Count <= 0)
            {
                return false;
            }
            return freezeFramePidList[(byte)64] != null;
        }
        /// <summary>
        /// Sets linkEstablished and returns whether it was forced to true. When pidList has entries
        /// at both 6 and 14, linkEstablished copies linkRequested and the method returns false. If
        /// either entry is missing, linkEstablished becomes true and the method returns true.
        /// </summary>
        public bool ApplyLinkSettings()
        {
            new PidDefinition();
            // Both entries must be non-null to take this branch. A single missing entry sends
            // control to the unconditional true path below.
            if (pidList[(byte)6] != null && pidList[(byte)14] != null)
            {
                // In this branch the result follows the caller's request instead of being set
                // outright, and the false return tells the caller nothing was forced.
                linkEstablished = linkRequested;
                return false;
            }
            linkEstablished = true;
            return true;
        }
        /// <summary>
        /// True only when pidList has non-null entries at both 19 and 29. If 19 is missing, the
        /// method returns before 29 is read.
        /// </summary>
        public bool HasPendingConnection()
        {
            if (pidList[(byte)19] == null)
            {
                return false;
            }
            return pidList[(byte)29] != null;
        }
        /// <summary>
        /// True only when commandState exists, its first element has SelectedIndex 1, and that
        /// element's BitThreeSupported equals string-table entry 15526. A null commandState gives
        /// false.
        /// </summary>
        public bool IsFirstFrameMatching()
        {
            if (commandState == null)
            {
                return false;
            }
            // Both values come from element 0 before either is tested, so element 0 must be
            // present whenever commandState is non-null.
            int num = commandState[0].SelectedIndex;
            string a = commandState[0].BitThreeSupported;
            if (num != 1)
            {
                return false;
            }
            // Uses ordinal string equality, so case or whitespace differences from the table text
            // make the result false.
            return a == StringTable.GetString(15526);
        }
        /// <summary>
        /// Reads four bytes starting at offset ks as a big-endian unsigned integer, whatever the
        /// host byte order. The range ks to ks+3 must lie inside kr. For example, the bytes 0x12
        /// 0x34 0x56 0x78 give 0x12345678.
        /// </summary>
        private uint ReadUInt32BigEndian(byte[] kr, int ks)
        {
            // BitConverter reads in host order, so on a little-endian host the four bytes are
            // copied in reverse before conversion.
            if (BitConverter.IsLittleEndian)
            {
                // The initializer places kr[ks], the most significant byte, in the last slot,
                // which a little-endian read treats as the highest byte.
                byte[] array = new byte[4]
                {
                    0,
                    0,
                    0,
                    kr[ks]
                };
                // The remaining three bytes fill slots 2, 1 and 0, so kr[ks+3] ends up in slot 0
                // and becomes the least significant byte.
                array[2] = kr[ks + 1];
                array[1] = kr[ks + 2];
                array[0] = kr[ks + 3];
                // Converts the reversed copy. For the example bytes, the copy is 0x78 0x56 0x34
                // 0x12, which reads back as 0x12345678.
                return BitConverter.ToUInt32(array, 0);
            }
            // On a big-endian host the source bytes already match host order, so the conversion
            // reads kr in place at ks.
            return BitConverter.ToUInt32(kr, ks);
        }
        /// <summary>
        /// Appends each byte's text, formatted with string-table entry 14238, in array order; an
        /// empty array gives an empty string. Each step builds a new string, so the cost grows with
        /// the square of the array length.
        /// </summary>
        public static string ToHexString(byte[] kt)
        {
            string result = string.Empty;
            for (int index = 0; index < kt.Length; index++)
            {
                result = result + kt[index].ToString(StringTable.GetString(14238));
            }
            return result;
        }
        /// <summary>
        /// Invokes bluetoothConnection with this hub as sender. It is a no-op when nobody has
        /// subscribed, and no trace line is written.
        /// </summary>
        protected virtual void OnBluetoothConnectionReceived(ResultEventArgs e)
        {
            if (bluetoothConnection != null)
            {
                bluetoothConnection(this, e);
            }
        }
        /// <summary>
        /// The null-conditional call invokes bluetoothLeConnection only when it is non-null, with
        /// the same effect as the explicit checks elsewhere.
        /// </summary>
        protected virtual void OnBluetoothLeConnectionReceived(ProfileEventArgs e)
        {
            bluetoothLeConnection?.Invoke(this, e);
        }
        /// <summary>
        /// Raises operationCompleted rather than a field named after Wi-Fi, so subscribers to
        /// operationCompleted receive these SocketEventArgs.
        /// </summary>
        protected virtual void OnWifiConnectionReceived(SocketEventArgs e)
        {
            if (operationCompleted != null)
            {
                operationCompleted(this, e);
            }
        }
        /// <summary>
        /// Passes the response arguments to errorRaised, so anyone listening on that field receives
        /// every OBD response.
        /// </summary>
        protected virtual void OnOBDResponseReceived(MessageEventArgs3 e)
        {
            if (errorRaised != null)
            {
                errorRaised(this, e);
            }
        }
        /// <summary>
        /// Forwards protocol failures to protocolFailure; nothing is logged here.
        /// </summary>
        protected virtual void OnOBDProtocolFailureReceived(StatusEventArgs e)
        {
            if (protocolFailure != null)
            {
                protocolFailure(this, e);
            }
        }
        /// <summary>
        /// Delivers TID O2 sensor failures through dataReceivedHandler, which is the field
        /// subscribers must use to see them.
        /// </summary>
        protected virtual void OnTidO2SensorResponseFailureReceived(MessageEventArgs3 e)
        {
            if (dataReceivedHandler != null)
            {
                dataReceivedHandler(this, e);
            }
        }
        /// <summary>
        /// Mode changes go out on connectionOpened, and a null field means they are dropped
        /// silently.
        /// </summary>
        protected virtual void OnOBDModeChanged(ObdModeEventArgs e)
        {
            if (connectionOpened != null)
            {
                connectionOpened(this, e);
            }
        }
        /// <summary>
        /// Raises asciiResponse with the text-response arguments.
        /// </summary>
        protected virtual void OnOBDAsciiResponseReceived(MessageEventArgs2 e)
        {
            if (asciiResponse != null)
            {
                asciiResponse(this, e);
            }
        }
        /// <summary>
        /// Raises hexResponse with the hex-response arguments.
        /// </summary>
        protected virtual void OnOBDHexResponseReceived(ResponseEventArgs e)
        {
            if (hexResponse != null)
            {
                hexResponse(this, e);
            }
        }
        /// <summary>
        /// Delivers SampleRate arguments through resetRequested.
        /// </summary>
        protected virtual void OnSensorReceived(SampleRate e)
        {
            if (resetRequested != null)
            {
                resetRequested(this, e);
            }
        }
        /// <summary>
        /// Delivers trouble-code readings through connectionChangedHandler, with no trace output.
        /// </summary>
        protected virtual void OnDTCCodeSensorReceived(TroubleCodeReading e)
        {
            if (connectionChangedHandler != null)
            {
                connectionChangedHandler(this, e);
            }
        }
        /// <summary>
        /// Sensor raisers from here on copy the delegate into a local before the null check, so an
        /// unsubscribe on another thread cannot null it between test and call. Handlers run first
        /// and the trace line second, so an exception thrown by a handler skips the trace.
        /// </summary>
        protected virtual void OnFuelSystemStatusSensorReceived(FuelSystemReading e)
        {
            // The fuel-system reading goes to dataReceivedHandler2.
            DataReceivedHandler3 eventHandler = dataReceivedHandler2;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            // Format entry 9965 takes five arguments: a prefix from entry 9977 joined to the
            // sensor, then the name, display text, unit and a time string formatted with entry
            // 9975. The line is written even when no handler is subscribed.
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.StatusSummary,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises calculatedLoadSensor and logs the reading's PercentPlain as its display text.
        /// </summary>
        protected virtual void OnCalculatedLoadSensorReceived(PercentReading e)
        {
            CalculatedLoadSensorHandler eventHandler = calculatedLoadSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.PercentPlain,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises engineTemperatureSensor and logs TemperatureDisplayValue, using the same
        /// five-part trace layout.
        /// </summary>
        protected virtual void OnEngineTemperatureSensorReceived(TemperatureReading e)
        {
            EngineTemperatureSensorHandler eventHandler = engineTemperatureSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.TemperatureDisplayValue,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Bank 1 short-term trim goes to responseParsedHandler, and ShortTermTrimDisplay is the
        /// logged value.
        /// </summary>
        protected virtual void OnShortTermFuelTrimBank1SensorReceived(ShortTermTrimReading e)
        {
            ResponseParsedHandler eventHandler = responseParsedHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ShortTermTrimDisplay,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises longTermFuelTrimBank1Sensor and logs LongTermTrimDisplay.
        /// </summary>
        protected virtual void OnLongTermFuelTrimBank1SensorReceived(LongTermTrimReading e)
        {
            LongTermFuelTrimBank1SensorHandler eventHandler = longTermFuelTrimBank1Sensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.LongTermTrimDisplay,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Bank 2 short-term trim uses its own argument type, and ValueText is the logged value.
        /// </summary>
        protected virtual void OnShortTermFuelTrimBank2SensorReceived(ShortTermFuelTrim e)
        {
            ShortTermFuelTrimBank2SensorHandler eventHandler = shortTermFuelTrimBank2Sensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ValueText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises longTermFuelTrimBank2Sensor with a LongFuelTrim reading and logs LongValueText.
        /// </summary>
        protected virtual void OnLongTermFuelTrimBank2SensorReceived(LongTermFuelTrim e)
        {
            LongTermFuelTrimBank2SensorHandler eventHandler = longTermFuelTrimBank2Sensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.LongValueText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises fuelPressureSensor and logs LocalizedValueText.
        /// </summary>
        protected virtual void OnFuelPressureSensorReceived(FuelPressure e)
        {
            FuelPressureSensorHandler eventHandler = fuelPressureSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.LocalizedValueText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises intakeManifoldPressureSensor and also logs LocalizedValueText, with the same
        /// layout as fuel pressure.
        /// </summary>
        protected virtual void OnIntakeManifoldPressureSensorReceived(ManifoldPressure e)
        {
            IntakeManifoldPressureSensorHandler eventHandler = intakeManifoldPressureSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.LocalizedValueText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Engine RPM is delivered through dataReceived, and RpmText is the logged value.
        /// </summary>
        protected virtual void OnEngineRPMSensorReceived(EngineRpm e)
        {
            DataReceivedHandler4 eventHandler = dataReceived;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.RpmText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Vehicle speed goes out on statusChanged, with SpeedDisplay written to the trace.
        /// </summary>
        protected virtual void OnVehicleSpeedSensorReceived(SpeedSensor e)
        {
            StatusChangedHandler2 eventHandler = statusChanged;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.SpeedDisplay,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Timing advance is raised on errorOccurred, so subscribers to that field receive these
        /// readings. AdvanceText is logged.
        /// </summary>
        protected virtual void OnIgnitionTimingAdvanceSensorReceived(SparkAdvanceSensor e)
        {
            ErrorHandler3 eventHandler = errorOccurred;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.AdvanceText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises airIntakeTemperatureSensor and logs TemperatureText.
        /// </summary>
        protected virtual void OnAirIntakeTemperatureSensorReceived(TemperatureSensor e)
        {
            AirIntakeTemperatureSensorHandler eventHandler = airIntakeTemperatureSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.TemperatureText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Air-flow readings go to the connected field and log PressureText.
        /// </summary>
        protected virtual void OnMAFAirFlowSensorReceived(PressureSensor e)
        {
            ConnectedHandler eventHandler = connected;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.PressureText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises absoluteThrottlePositionSensor and logs PercentText.
        /// </summary>
        protected virtual void OnAbsoluteThrottlePositionSensorReceived(PercentSensor e)
        {
            AbsoluteThrottlePositionSensorHandler eventHandler = absoluteThrottlePositionSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.PercentText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Secondary air status is raised on messageReceived, and FlagsText is logged.
        /// </summary>
        protected virtual void OnSecondaryAirStatusSensorReceived(FlagsReading e)
        {
            MessageHandler eventHandler = messageReceived;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.FlagsText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises oxygenSensorsLocation13Sensor by reading the field directly, with no local copy,
        /// and writes no trace line.
        /// </summary>
        protected virtual void OnOxygenSensorsLocation13SensorReceived(PidSupportReading e)
        {
            if (oxygenSensorsLocation13Sensor != null)
            {
                oxygenSensorsLocation13Sensor(this, e);
            }
        }
        /// <summary>
        /// Raises o2Sensor and logs VoltageText for the reading.
        /// </summary>
        protected virtual void OnO2SensorReceived(OxygenSensorReading e)
        {
            O2SensorHandler eventHandler = o2Sensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.VoltageText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Forwards the fuel-type reading to obdRequirements only, with no trace output.
        /// </summary>
        protected virtual void OnOBDRequirementsReceived(FuelTypeReading e)
        {
            if (obdRequirements != null)
            {
                obdRequirements(this, e);
            }
        }
        /// <summary>
        /// Raises oxygenSensorsLocation1DSensor with the readiness reading and writes no trace.
        /// </summary>
        protected virtual void OnOxygenSensorsLocation1DSensorReceived(ReadinessReading e)
        {
            if (oxygenSensorsLocation1DSensor != null)
            {
                oxygenSensorsLocation1DSensor(this, e);
            }
        }
        /// <summary>
        /// Raises auxiliaryInputStatus and logs StateText.
        /// </summary>
        protected virtual void OnAuxiliaryInputStatusReceived(StateReading e)
        {
            AuxiliaryInputStatusHandler eventHandler = auxiliaryInputStatus;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.StateText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Time since start goes to connectionHandler, with DurationText as the logged value.
        /// </summary>
        protected virtual void OnTimeSinceEngineStartReceived(DurationReading e)
        {
            ConnectionHandler eventHandler = connectionHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.DurationText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises distanceTravelledOnMil with a SpeedReading and logs its ValueText.
        /// </summary>
        protected virtual void OnDistanceTravelledOnMilReceived(SpeedReading e)
        {
            DistanceTravelledOnMilHandler eventHandler = distanceTravelledOnMil;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ValueText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises fuelPressureRelativeSensor and logs PressureAltText.
        /// </summary>
        protected virtual void OnFuelPressureRelativeSensorReceived(PressureReading e)
        {
            FuelPressureRelativeSensorHandler eventHandler = fuelPressureRelativeSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.PressureAltText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises fuelRailPressureWideRangeSensor and logs PressureSummary.
        /// </summary>
        protected virtual void OnFuelRailPressureWideRangeSensorReceived(PressureReading2 e)
        {
            FuelRailPressureWideRangeSensorHandler eventHandler = fuelRailPressureWideRangeSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.PressureSummary,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Wide-range O2 voltage is delivered through completeHandler, and WordsSummary is logged.
        /// </summary>
        protected virtual void OnO2SensorWideRangeVoltsSensorReceived(DualWordReading e)
        {
            CompleteHandler2 eventHandler = completeHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.WordsSummary,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Commanded EGR is raised on cancelHandler and logs PercentPlain.
        /// </summary>
        protected virtual void OnCommandedEGRSensorReceived(PercentReading2 e)
        {
            CancelHandler eventHandler = cancelHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.PercentPlain,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises egrErrorSensor and logs TrimPlain.
        /// </summary>
        protected virtual void OnEGRErrorSensorReceived(TrimReading e)
        {
            EgrErrorSensorHandler eventHandler = egrErrorSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.TrimPlain,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises commandedEvaporativePurgeSensor and logs LoadPlain.
        /// </summary>
        protected virtual void OnCommandedEvaporativePurgeSensorReceived(LoadReading e)
        {
            CommandedEvaporativePurgeSensorHandler eventHandler = commandedEvaporativePurgeSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.LoadPlain,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Fuel level goes to dataReceivedHandler3 and logs ShortText, as do the remaining raisers
        /// below.
        /// </summary>
        protected virtual void OnFuelLevelInputSensorReceived(PercentageReading e)
        {
            DataReceivedHandler5 eventHandler = dataReceivedHandler3;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ShortText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// The warm-up count is raised on connectionChangedHandler2 and logs ShortText.
        /// </summary>
        protected virtual void OnWarmupsSinceDTCsClearedSensorReceived(IntegerReading e)
        {
            ConnectionChangedHandler2 eventHandler = connectionChangedHandler2;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ShortText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises distanceSinceDtcsClearedSensor and logs ShortText.
        /// </summary>
        protected virtual void OnDistanceSinceDTCsClearedSensorReceived(DistanceReading e)
        {
            DistanceSinceDtcsClearedSensorHandler eventHandler = distanceSinceDtcsClearedSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ShortText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises evapSystemVapourPressureSensor and logs MetricText.
        /// </summary>
        protected virtual void OnEvapSystemVapourPressureSensorReceived(FuelPressureReading e)
        {
            EvapSystemVapourPressureSensorHandler eventHandler = evapSystemVapourPressureSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.MetricText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Raises barometricPressureSensor with a ManifoldPressureReading and logs ShortText.
        /// </summary>
        protected virtual void OnBarometricPressureSensorReceived(ManifoldPressureReading e)
        {
            BarometricPressureSensorHandler eventHandler = barometricPressureSensor;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ShortText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
        /// <summary>
        /// Wide-range O2 current is raised on commandCompletedHandler, then logged with ShortText
        /// like the other late raisers.
        /// </summary>
        protected virtual void OnO2SensorWideRangeAmpsSensorReceived(ExtendedReading e)
        {
            CommandCompletedHandler eventHandler = commandCompletedHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
            TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), new object[5]
            {
                StringTable.GetString(9977) + e.Sensor.ToString(),
                e.Name,
                e.ShortText,
                e.Unit,
                DateTime.Now.ToString(StringTable.GetString(9975))
            }));
        }
    }
}
