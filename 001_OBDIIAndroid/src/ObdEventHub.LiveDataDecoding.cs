using System;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        public void DecodeFrame(byte[] response, int offset, int length) {
            if (length == 0)
                return;

            byte b0 = response[offset];
            if (b0 != 65)
                return;
            if (length < 3)
                return;

            int mode = response[offset + 1];
            int b = response[offset + 2];

            OnSensorReceived(new SampleRate());

            int sensor;
            switch (mode) {
                case 0x03:
                    b *= 256;
                    if (length >= 4)
                        b += response[offset + 3];
                    OnFuelSystemStatusSensorReceived(new FuelSystemReading(Sensor.x03, b));
                    break;
                case 0x04:
                    OnCalculatedLoadSensorReceived(new PercentReading(Sensor.x04, b));
                    break;
                case 0x05:
                    OnEngineTemperatureSensorReceived(new TemperatureReading(Sensor.x05, b));
                    break;
                case 0x06:
                    OnShortTermFuelTrimBank1SensorReceived(new ShortTermTrimReading(Sensor.x06, b));
                    break;
                case 0x07:
                    OnLongTermFuelTrimBank1SensorReceived(new LongTermTrimReading(Sensor.x07, b));
                    break;
                case 0x08:
                    OnShortTermFuelTrimBank2SensorReceived(new ShortTermFuelTrim(Sensor.x08, b));
                    break;
                case 0x09:
                    OnLongTermFuelTrimBank2SensorReceived(new LongTermFuelTrim(Sensor.x09, b));
                    break;
                case 0x0A:
                    OnFuelPressureSensorReceived(new FuelPressure(Sensor.x0A, b));
                    break;
                case 0x0B:
                    OnIntakeManifoldPressureSensorReceived(new ManifoldPressure(Sensor.x0B, b, pidList));
                    switch (FuelMode) {
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(Sensor.x0B));
                            break;
                    }
                    break;
                case 0x0C:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnEngineRPMSensorReceived(new EngineRpm(Sensor.x0C, b));
                    switch (fuelMode) {
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(Sensor.x0C));
                            break;
                    }
                    break;
                case 0x0D:
                    OnVehicleSpeedSensorReceived(new SpeedSensor(Sensor.x0D, b));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(Sensor.x0D));
                            break;
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(Sensor.x0D));
                            break;
                    }
                    break;
                case 0x0E:
                    OnIgnitionTimingAdvanceSensorReceived(new SparkAdvanceSensor(Sensor.x0E, b));
                    break;
                case 0x0F:
                    OnAirIntakeTemperatureSensorReceived(new TemperatureSensor(Sensor.x0F, b));
                    switch (fuelMode) {
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(Sensor.x0F));
                            break;
                    }
                    break;
                case 0x10:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnMAFAirFlowSensorReceived(new PressureSensor(Sensor.x10, b));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(Sensor.x10));
                            break;
                    }
                    break;
                case 0x11:
                    OnAbsoluteThrottlePositionSensorReceived(new PercentSensor(Sensor.x11, b));
                    break;
                case 0x12:
                    OnSecondaryAirStatusSensorReceived(new FlagsReading(Sensor.x12, b));
                    break;
                case 0x13:
                    OnOxygenSensorsLocation13SensorReceived(new PidSupportReading(Sensor.x13, b));
                    break;
                case 0x14:
                case 0x15:
                case 0x16:
                case 0x17:
                case 0x18:
                case 0x19:
                case 0x1A:
                case 0x1B:
                    sensor = mode - 0x14 + 0x13;
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnO2SensorReceived(new OxygenSensorReading((Sensor)sensor, b, pidList));
                    break;
                case 0x1C:
                    FuelTypeReading newObject = new FuelTypeReading(Sensor.x1C, b);
                    requirementsText = newObject.FuelTypeName;
                    OnOBDRequirementsReceived(newObject);
                    break;
                case 0x1D:
                    OnOxygenSensorsLocation1DSensorReceived(new ReadinessReading(Sensor.x1D, b));
                    break;
                case 0x1E:
                    OnAuxiliaryInputStatusReceived(new StateReading(Sensor.x1E, b));
                    break;
                case 0x1F:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnTimeSinceEngineStartReceived(new DurationReading(Sensor.x1F, b));
                    break;
                case 0x21:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnDistanceTravelledOnMilReceived(new SpeedReading(Sensor.x21, b));
                    break;
                case 0x22:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnFuelPressureRelativeSensorReceived(new PressureReading(Sensor.x22, b));
                    break;
                case 0x23:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnFuelRailPressureWideRangeSensorReceived(new PressureReading2(Sensor.x23, b));
                    break;
                case 0x24:
                case 0x25:
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x29:
                case 0x2A:
                case 0x2B:
                    sensor = mode - 0x24 + 0x23;
                    if (length == 6) {
                        b = response[offset + 2];
                        b <<= 8;
                        b += response[offset + 3];
                        b <<= 16;
                        b += response[offset + 4] << 8;
                        b += response[offset + 5];
                    } else if (length == 4) {
                        b *= 256;
                        b += response[offset + 3];
                    }
                    OnO2SensorWideRangeVoltsSensorReceived(new DualWordReading((Sensor)sensor, b, pidList));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs((Sensor)sensor));
                            break;
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs((Sensor)sensor));
                            break;
                    }
                    break;
                case 0x2C:
                    OnCommandedEGRSensorReceived(new PercentReading2(Sensor.x2C, b));
                    break;
                case 0x2D:
                    OnEGRErrorSensorReceived(new TrimReading(Sensor.x2D, b));
                    break;
                case 0x2E:
                    OnCommandedEvaporativePurgeSensorReceived(new LoadReading(Sensor.x2E, b));
                    break;
                case 0x2F:
                    OnFuelLevelInputSensorReceived(new PercentageReading(Sensor.x2F, b));
                    break;
                case 0x30:
                    OnWarmupsSinceDTCsClearedSensorReceived(new IntegerReading(Sensor.x30, b));
                    break;
                case 0x31:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnDistanceSinceDTCsClearedSensorReceived(new DistanceReading(Sensor.x31, b));
                    break;
                case 0x32:
                    if (length < 4)
                        return;
                    b *= 256;
                    b += response[offset + 3];
                    OnEvapSystemVapourPressureSensorReceived(new FuelPressureReading(Sensor.x32, b));
                    break;
                case 0x33:
                    OnBarometricPressureSensorReceived(new ManifoldPressureReading(Sensor.x33, b));
                    break;
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x39:
                case 0x3A:
                case 0x3B:
                    sensor = mode - 0x34 + 0x33;
                    if (length < 6)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    b <<= 16;
                    b += response[offset + 4] << 8;
                    b += response[offset + 5];
                    OnO2SensorWideRangeAmpsSensorReceived(new ExtendedReading((Sensor)sensor, b, pidList));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs((Sensor)sensor));
                            break;
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs((Sensor)sensor));
                            break;
                    }
                    break;
                case 0x3C:
                case 0x3D:
                case 0x3E:
                case 0x3F:
                    sensor = mode - 0x3C + 0x3B;
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnCatalystTemperatureSensorReceived(new TemperatureSensor2((Sensor)sensor, b));
                    break;
                case 0x42:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnControlModuleVoltageSensorReceived(new VoltageSensor(Sensor.x42, b));
                    break;
                case 0x43:
                    if (length == 3) {
                        b <<= 8;
                    } else if (length == 4) {
                        b <<= 8;
                        b += response[offset + 3];
                    }

                    OnAbsoluteLoadValueSensorReceived(new PercentSensor2(Sensor.x43, b));
                    break;
                case 0x44:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnCommandedEquivalenceRatioSensorReceived(new PressureSensor2(Sensor.x44, b, pidList));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(Sensor.x44));
                            break;
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(Sensor.x44));
                            break;
                    }
                    break;
                case 0x45:
                    OnRelativeThrottlePositionSensorReceived(new ThrottleSensor(Sensor.x45, b));
                    break;
                case 0x46:
                    OnAmbientAirTemperatureSensorReceived(new TemperatureReading2(Sensor.x46, b));
                    break;
                case 0x47:
                    OnAbsoluteThrottlePositionBSensorReceived(new PercentSensorReading(Sensor.x47, b));
                    break;
                case 0x48:
                    OnAbsoluteThrottlePositionCSensorReceived(new ScaledPercentReading(Sensor.x48, b));
                    break;
                case 0x49:
                    OnAcceleratorPedalPositionDSensorReceived(new ByteRatioReading(Sensor.x49, b));
                    break;
                case 0x4A:
                    OnAcceleratorPedalPositionESensorReceived(new LevelPercentReading(Sensor.x4A, b));
                    break;
                case 0x4B:
                    OnAcceleratorPedalPositionFSensorReceived(new PercentageGauge(Sensor.x4B, b));
                    break;
                case 0x4C:
                    OnCommandedThrottleActuatorSensorReceived(new PercentReading3(Sensor.x4C, b));
                    break;
                case 0x4D:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnMinutesRunOnMILSensorReceived(new DurationReading2(Sensor.x4D, b));
                    break;
                case 0x4E:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnTimeSinceDTCsClearedSensorReceived(new ClockReading(Sensor.x4E, b));
                    break;
                case 0x51:
                    OnTypeOfFuelSensorReceived(new StatusReading(Sensor.x51, b));
                    break;
                case 0x52:
                    OnAlcoholFuelPercentageSensorReceived(new LevelReading(Sensor.x52, b));
                    break;
                case 0x53:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnAbsoluteEvapSystemVaporPressureSensorReceived(new PressureReading3(Sensor.x53, b));
                    break;
                case 0x54:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnEvapSystemVaporPressureWideRangeSensorReceived(new SignedReading(Sensor.x54, b));
                    break;
                case 0x55:
                    OnShortTermSecondaryFuelTrimBank1SensorReceived(new OffsetReading(Sensor.x55, b));
                    break;
                case 0x56:
                    OnLongTermSecondaryFuelTrimBank1SensorReceived(new FuelTrimShortB1(Sensor.x56, b));
                    break;
                case 0x57:
                    OnShortTermSecondaryFuelTrimBank2SensorReceived(new FuelTrimLongB1(Sensor.x57, b));
                    break;
                case 0x58:
                    OnLongTermSecondaryFuelTrimBank2SensorReceived(new FuelTrimShortB2(Sensor.x58, b));
                    break;
                case 0x59:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnAbsoluteFuelRailPressureSensorReceived(new FuelPressureSensor(Sensor.x59, b));
                    break;
                case 0x5A:
                    OnRelativeAcceleratorPositionSensorReceived(new ThrottlePositionSensor(Sensor.x5A, b));
                    break;
                case 0x5B:
                    OnHybridEVBatteryPackRemainingChargeSensorReceived(new EngineLoadSensor(Sensor.x5B, b));
                    break;
                case 0x5C:
                    OnEngineOilTemperatureSensorReceived(new AirTemperatureSensor(Sensor.x5C, b));
                    break;
                case 0x5E:
                    if (length < 4)
                        return;
                    b <<= 8;
                    b += response[offset + 3];
                    OnEngineFuelRateSensorReceived(new FuelConsumption(Sensor.x5E, b));
                    break;
                case 0x5F:
                    OnEmissionRequirementsSensorReceived(new StatusReading2(Sensor.x5F, b));
                    break;
            }
        }

        public void DecodeBuffer(byte[] reply) {
            int offset = 0;
            if (reply.Length < offset + 3 || reply[offset] == 0) {
                FileLogger.LogEntry(StringTable.GetString(9658), DateTime.Now.ToString(StringTable.GetString(14309)));
                FileLogger.LogEntry(StringTable.GetString(9643), DateTime.Now.ToString(StringTable.GetString(14309)));
                FileLogger.LogEntry(ToHexString(reply), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            byte length = reply[offset];
            int mode = reply[offset + 2];
            byte[] message = new byte[length - 1];
            try {
                Array.Copy(reply, offset + 2, message, 0, message.Length);
            } catch (ArgumentException) {
                FileLogger.LogEntry(StringTable.GetString(9658), DateTime.Now.ToString(StringTable.GetString(14309)));
                FileLogger.LogEntry(StringTable.GetString(9643), DateTime.Now.ToString(StringTable.GetString(14309)));
                FileLogger.LogEntry(ToHexString(reply), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }

            OnSensorReceived(new SampleRate());

            switch (mode) {
                case 0x03:
                    OnFuelSystemStatusSensorReceived(new FuelSystemReading(message));
                    break;
                case 0x04:
                    OnCalculatedLoadSensorReceived(new PercentReading(message));
                    break;
                case 0x05:
                    OnEngineTemperatureSensorReceived(new TemperatureReading(message));
                    break;
                case 0x06:
                    OnShortTermFuelTrimBank1SensorReceived(new ShortTermTrimReading(message));
                    break;
                case 0x07:
                    OnLongTermFuelTrimBank1SensorReceived(new LongTermTrimReading(message));
                    break;
                case 0x08:
                    OnShortTermFuelTrimBank2SensorReceived(new ShortTermFuelTrim(message));
                    break;
                case 0x09:
                    OnLongTermFuelTrimBank2SensorReceived(new LongTermFuelTrim(message));
                    break;
                case 0x0A:
                    OnFuelPressureSensorReceived(new FuelPressure(message));
                    break;
                case 0x0B:
                    OnIntakeManifoldPressureSensorReceived(new ManifoldPressure(message, pidList));
                    switch (fuelMode) {
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                    }
                    break;
                case 0x0C:
                    OnEngineRPMSensorReceived(new EngineRpm(message));
                    switch (fuelMode) {
                        case AdapterState.Connecting:
                        case AdapterState.Initializing:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                    }
                    break;
                case 0x0D:
                    OnVehicleSpeedSensorReceived(new SpeedSensor(message));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(message));
                            break;
                        case AdapterState.Connecting:
                        case AdapterState.Initializing:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                        case AdapterState.Connected:
                            OnFuelConsumption5eEngineRateReceived(new FuelEconomyArgs(message));
                            break;
                    }
                    break;
                case 0x0E:
                    OnIgnitionTimingAdvanceSensorReceived(new SparkAdvanceSensor(message));
                    break;
                case 0x0F:
                    OnAirIntakeTemperatureSensorReceived(new TemperatureSensor(message));
                    switch (fuelMode) {
                        case AdapterState.Connecting:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                    }
                    break;
                case 0x10:
                    OnMAFAirFlowSensorReceived(new PressureSensor(message));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(message));
                            break;
                    }
                    break;
                case 0x11:
                    OnAbsoluteThrottlePositionSensorReceived(new PercentSensor(message));
                    break;
                case 0x12:
                    OnSecondaryAirStatusSensorReceived(new FlagsReading(message));
                    break;
                case 0x13:
                    OnOxygenSensorsLocation13SensorReceived(new PidSupportReading(message));
                    break;
                case 0x14:
                case 0x15:
                case 0x16:
                case 0x17:
                case 0x18:
                case 0x19:
                case 0x1A:
                case 0x1B:
                    OnO2SensorReceived(new OxygenSensorReading(message, pidList));
                    break;
                case 0x1C:
                    OnOBDRequirementsReceived(new FuelTypeReading(message));
                    break;
                case 0x1D:
                    OnOxygenSensorsLocation1DSensorReceived(new ReadinessReading(message));
                    break;
                case 0x1E:
                    OnAuxiliaryInputStatusReceived(new StateReading(message));
                    break;
                case 0x1F:
                    OnTimeSinceEngineStartReceived(new DurationReading(message));
                    break;
                case 0x21:
                    OnDistanceTravelledOnMilReceived(new SpeedReading(message));
                    break;
                case 0x22:
                    OnFuelPressureRelativeSensorReceived(new PressureReading(message));
                    break;
                case 0x23:
                    OnFuelRailPressureWideRangeSensorReceived(new PressureReading2(message));
                    break;
                case 0x24:
                case 0x25:
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x29:
                case 0x2A:
                case 0x2B:
                    OnO2SensorWideRangeVoltsSensorReceived(new DualWordReading(message, pidList));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(message));
                            break;
                        case AdapterState.Connecting:
                        case AdapterState.Initializing:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                        case AdapterState.Connected:
                            OnFuelConsumption5eEngineRateReceived(new FuelEconomyArgs(message));
                            break;
                    }
                    break;
                case 0x2C:
                    OnCommandedEGRSensorReceived(new PercentReading2(message));
                    break;
                case 0x2D:
                    OnEGRErrorSensorReceived(new TrimReading(message));
                    break;
                case 0x2E:
                    OnCommandedEvaporativePurgeSensorReceived(new LoadReading(message));
                    break;
                case 0x2F:
                    OnFuelLevelInputSensorReceived(new PercentageReading(message));
                    break;
                case 0x30:
                    OnWarmupsSinceDTCsClearedSensorReceived(new IntegerReading(message));
                    break;
                case 0x31:
                    OnDistanceSinceDTCsClearedSensorReceived(new DistanceReading(message));
                    break;
                case 0x32:
                    OnEvapSystemVapourPressureSensorReceived(new FuelPressureReading(message));
                    break;
                case 0x33:
                    OnBarometricPressureSensorReceived(new ManifoldPressureReading(message));
                    break;
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x39:
                case 0x3A:
                case 0x3B:
                    OnO2SensorWideRangeAmpsSensorReceived(new ExtendedReading(message, pidList));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(message));
                            break;
                        case AdapterState.Connecting:
                        case AdapterState.Initializing:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                        case AdapterState.Connected:
                            OnFuelConsumption5eEngineRateReceived(new FuelEconomyArgs(message));
                            break;
                    }
                    break;
                case 0x3C:
                case 0x3D:
                case 0x3E:
                case 0x3F:
                    OnCatalystTemperatureSensorReceived(new TemperatureSensor2(message));
                    break;
                case 0x42:
                    OnControlModuleVoltageSensorReceived(new VoltageSensor(message));
                    break;
                case 0x43:
                    OnAbsoluteLoadValueSensorReceived(new PercentSensor2(message));
                    break;
                case 0x44:
                    OnCommandedEquivalenceRatioSensorReceived(new PressureSensor2(message, pidList));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(message));
                            break;
                        case AdapterState.Connecting:
                        case AdapterState.Initializing:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                        case AdapterState.Connected:
                            OnFuelConsumption5eEngineRateReceived(new FuelEconomyArgs(message));
                            break;
                    }
                    break;
                case 0x45:
                    OnRelativeThrottlePositionSensorReceived(new ThrottleSensor(message));
                    break;
                case 0x46:
                    OnAmbientAirTemperatureSensorReceived(new TemperatureReading2(message));
                    break;
                case 0x47:
                    OnAbsoluteThrottlePositionBSensorReceived(new PercentSensorReading(message));
                    break;
                case 0x48:
                    OnAbsoluteThrottlePositionCSensorReceived(new ScaledPercentReading(message));
                    break;
                case 0x49:
                    OnAcceleratorPedalPositionDSensorReceived(new ByteRatioReading(message));
                    break;
                case 0x4A:
                    OnAcceleratorPedalPositionESensorReceived(new LevelPercentReading(message));
                    break;
                case 0x4B:
                    OnAcceleratorPedalPositionFSensorReceived(new PercentageGauge(message));
                    break;
                case 0x4C:
                    OnCommandedThrottleActuatorSensorReceived(new PercentReading3(message));
                    break;
                case 0x4D:
                    OnMinutesRunOnMILSensorReceived(new DurationReading2(message));
                    break;
                case 0x4E:
                    OnTimeSinceDTCsClearedSensorReceived(new ClockReading(message));
                    break;
                case 0x4F:
                    OnPid0x4FSensorReceived(new ScaledReading(message));
                    break;
                case 0x50:
                    OnPid0x50SensorReceived(new WordReading(message));
                    break;
                case 0x51:
                    OnTypeOfFuelSensorReceived(new StatusReading(message));
                    break;
                case 0x52:
                    OnAlcoholFuelPercentageSensorReceived(new LevelReading(message));
                    break;
                case 0x53:
                    OnAbsoluteEvapSystemVaporPressureSensorReceived(new PressureReading3(message));
                    break;
                case 0x54:
                    OnEvapSystemVaporPressureWideRangeSensorReceived(new SignedReading(message));
                    break;
                case 0x55:
                    OnShortTermSecondaryFuelTrimBank1SensorReceived(new OffsetReading(message));
                    break;
                case 0x56:
                    OnLongTermSecondaryFuelTrimBank1SensorReceived(new FuelTrimShortB1(message));
                    break;
                case 0x57:
                    OnShortTermSecondaryFuelTrimBank2SensorReceived(new FuelTrimLongB1(message));
                    break;
                case 0x58:
                    OnLongTermSecondaryFuelTrimBank2SensorReceived(new FuelTrimShortB2(message));
                    break;
                case 0x59:
                    OnAbsoluteFuelRailPressureSensorReceived(new FuelPressureSensor(message));
                    break;
                case 0x5A:
                    OnRelativeAcceleratorPositionSensorReceived(new ThrottlePositionSensor(message));
                    break;
                case 0x5B:
                    OnHybridEVBatteryPackRemainingChargeSensorReceived(new EngineLoadSensor(message));
                    break;
                case 0x5C:
                    OnEngineOilTemperatureSensorReceived(new AirTemperatureSensor(message));
                    break;
                case 0x5D:
                    OnFuelInjectionTimingSensorReceived(new FuelRailPressureSensor(message));
                    break;
                case 0x5E:
                    OnEngineFuelRateSensorReceived(new FuelConsumption(message));
                    switch (fuelMode) {
                        case AdapterState.Connected:
                            OnFuelConsumption5eEngineRateReceived(new FuelEconomyArgs(message));
                            break;
                    }
                    break;
                case 0x5F:
                    OnEmissionRequirementsSensorReceived(new StatusReading2(message));
                    break;
                case 0x61:
                    OnDriverRequestedEngineTorqueSensorReceived(new TemperatureReading3(message));
                    break;
                case 0x62:
                    OnActualEngineTorqueSensorReceived(new IntakeTemperatureReading(message));
                    break;
                case 0x63:
                    OnEngineReferenceTorqueSensorReceived(new EngineReferenceTorqueReading(message));
                    break;
                case 0x64:
                    OnEngineTorqueDataSensorReceived(new SensorValueSet(message));
                    break;
                case 0x65:
                    OnAuxiliaryInputsOutputsSensorReceived(new FlagsStatusResponse(message));
                    break;
                case 0x66:
                    OnMassAirFlowSensorReceived(new DualUnitReadingResponse(message));
                    switch (fuelMode) {
                        case AdapterState.Disconnected:
                            OnFuelConsumptionReceived(new FuelEconomyEventArgs(message));
                            break;
                    }
                    break;
                case 0x67:
                    OnEngineCoolantTemperatureSensorReceived(new DualTemperatureResponse(message));
                    break;
                case 0x68:
                    OnIntakeAirTemperatureSensorReceived(new MultiTemperatureResponse(message));
                    switch (fuelMode) {
                        case AdapterState.Connecting:
                        case AdapterState.Initializing:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                    }
                    break;
                case 0x69:
                    OnCommandedEGRandEGRErrorSensorReceived(new PercentageFlagsResponse(message));
                    break;
                case 0x6B:
                    OnExhaustGasRecirculationTemperatureSensorReceived(new TemperatureReading4(message));
                    break;
                case 0x6C:
                    OnCommandedThrottleActuatorControlAndRelativeThrottlePositionSensorReceived(new PercentReading4(message));
                    break;
                case 0x6D:
                    OnFuelPressureControlSensorReceived(new ObdDataFrameA(message));
                    break;
                case 0x70:
                    OnBoostPressureControlSensorReceived(new ObdDataFrameB(message));
                    break;
                case 0x71:
                    OnVariableGeometryTurboControlSensorReceived(new PercentPidReading(message));
                    break;
                case 0x77:
                    OnChargeAirCoolerTemperatureSensorReceived(new TemperaturePidReading(message));
                    break;
                case 0x78:
                    OnExhaustGasTemperatureBank1SensorReceived(new ScaledWidePidReading(message));
                    break;
                case 0x79:
                    OnExhaustGasTemperatureBank2SensorReceived(new ScaledWidePidReadingAlt(message));
                    break;
                case 0x7A:
                    OnDieselParticulateFilterBank1SensorReceived(new PressureFrame(message));
                    break;
                case 0x7B:
                    OnDieselParticulateFilterBank2SensorReceived(new RailPressureFrame(message));
                    break;
                case 0x83:
                    OnNOxSensorDataSensorReceived(new QuadValueFrame(message));
                    break;
                case 0x85:
                    OnNOxControlSystemSensorReceived(new EngineRuntimeFrame(message));
                    break;
                case 0x87:
                    OnIntakeManifoldAbsolutePressureSensorReceived(new SensorReadingFrame(message));
                    switch (fuelMode) {
                        case AdapterState.Initializing:
                            OnFuelConsumptionMAPReceived(new FuelFlowArgs(message));
                            break;
                    }
                    break;
                case 0x88:
                    OnSCRInducementSystemSensorReceived(new StatusMessage(message));
                    break;
                case 0x8B:
                    OnDieselAftertreatmentStatusSensorReceived(new EngineDataMessage(message));
                    break;
            }
        }
    }
}
