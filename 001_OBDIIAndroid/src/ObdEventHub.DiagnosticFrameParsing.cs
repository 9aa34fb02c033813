/*
 * Decodes raw diagnostic response frames held in byte buffers into typed readings and raises one
 * handler call per decoded value. Each parser checks a leading mode byte (0x42, 0x45, 0x46, 0x48
 * or 0x49) and reads an id from the next byte. It then builds a one-, two-, three- or four-byte
 * big-endian value and passes it, with a Sensor value, to an On...Received method.
 * ParseO2VoltageFrame hands unknown test ids to ParseTidFrame, and the two trouble-code parsers
 * turn two-byte codes into five-character strings. Several paths branch on the shared
 * AdapterVersion, and failures are logged through FileLogger with a timestamp format read from
 * StringTable.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		/// <summary>
		/// Expects the mode byte at offset and the PID at offset + 1, with data from offset + 3;
		/// the byte at offset + 2 is never read. Empty frames, other modes and frames too short for
		/// their PID return without raising anything.
		/// </summary>
		public void ParseLiveDataFrame(byte[] data, int offset, int length)
		{
			// Guards the read of data[offset] below.
			if (length == 0) return;

			int MODE = data[offset];
			int ERSPID;

			if (MODE != 0x42) return;

			// The && short-circuits, so data[offset + 1] is read only once length is at least 4.
			// PID 0x0C needs 5 bytes because it reads data[offset + 4], so a 4-byte 0x0C frame is
			// dropped silently.
			if (length >= 4 && length >= FrameLengthFor(data[offset + 1]))
			{
				ERSPID = data[offset + 1];
				byte B = data[offset + 3];
				// X starts as the single data byte (0 to 255); one-byte PIDs pass it on unchanged.
				int X = B;

				// PIDs with no case here, such as 0x20, 0x40, 0x41, 0x4F, 0x50 and 0x55 to 0x58,
				// raise no handler call even when the length check passes.
				switch (ERSPID)
				{
					case (int)(0x02):
						// Joins two bytes big-endian: 0x1A followed by 0xF8 gives 0x1AF8 = 6904.
						// The X * 0x100 form used in later cases computes the same value.
						X = (X << 8) + data[offset + 4];
						OnDTCCodeSensorReceived(new TroubleCodeReading(Sensor.x02, X));
						break;
					case (int)(0x03):
						X = (X * 0x100) + data[offset + 4];
						OnFuelSystemStatusSensorReceived(new FuelSystemReading(Sensor.x03, X));
						break;
					case (int)(0x04):
						OnCalculatedLoadSensorReceived(new PercentReading(Sensor.x04, X));
						break;
					case (int)(0x05):
						OnEngineTemperatureSensorReceived(new TemperatureReading(Sensor.x05, X));
						break;
					case (int)(0x06):
						OnShortTermFuelTrimBank1SensorReceived(new ShortTermTrimReading(Sensor.x06, X));
						break;
					case (int)(0x07):
						OnLongTermFuelTrimBank1SensorReceived(new LongTermTrimReading(Sensor.x07, X));
						break;
					case (int)(0x08):
						OnShortTermFuelTrimBank2SensorReceived(new ShortTermFuelTrim(Sensor.x08, X));
						break;
					case (int)(0x09):
						OnLongTermFuelTrimBank2SensorReceived(new LongTermFuelTrim(Sensor.x09, X));
						break;
					case (int)(0x0A):
						OnFuelPressureSensorReceived(new FuelPressure(Sensor.x0A, X));
						break;
					case (int)(0x0B):
						// This reading and a few others also receive pidList alongside the raw
						// value.
						OnIntakeManifoldPressureSensorReceived(new ManifoldPressure(Sensor.x0B, X, pidList));
						break;
					case (int)(0x0C):
						X = (X * 0x100) + data[offset + 4];
						OnEngineRPMSensorReceived(new EngineRpm(Sensor.x0C, X));
						break;
					case (int)(0x0D):
						OnVehicleSpeedSensorReceived(new SpeedSensor(Sensor.x0D, X));
						break;
					case (int)(0x0E):
						OnIgnitionTimingAdvanceSensorReceived(new SparkAdvanceSensor(Sensor.x0E, X));
						break;
					case (int)(0x0F):
						OnAirIntakeTemperatureSensorReceived(new TemperatureSensor(Sensor.x0F, X));
						break;
					case (int)(0x10):
						X = (X * 0x100) + data[offset + 4];
						OnMAFAirFlowSensorReceived(new PressureSensor(Sensor.x10, X));
						break;
					case (int)(0x11):
						OnAbsoluteThrottlePositionSensorReceived(new PercentSensor(Sensor.x11, X));
						break;
					case (int)(0x12):
						OnSecondaryAirStatusSensorReceived(new FlagsReading(Sensor.x12, X));
						break;
					case (int)(0x13):
						OnOxygenSensorsLocation13SensorReceived(new PidSupportReading(Sensor.x13, X));
						break;
					case (int)(0x14):
					case (int)(0x15):
					case (int)(0x16):
					case (int)(0x17):
					case (int)(0x18):
					case (int)(0x19):
					case (int)(0x1A):
					case (int)(0x1B):
						// The eight PIDs map onto consecutive Sensor values: 0x14 gives 19 and
						// 0x16 gives (0x16 - 0x14) + 19 = 21.
						Sensor j = (Sensor)((ERSPID - 0x14) + 19);
						X = X * 0x100;
						X += data[offset + 4];
						OnO2SensorReceived(new OxygenSensorReading(j, X, pidList));
						break;
					case (int)(0x1C):
						OnOBDRequirementsReceived(new FuelTypeReading(Sensor.x1C, X));
						break;
					case (int)(0x1D):
						OnOxygenSensorsLocation1DSensorReceived(new ReadinessReading(Sensor.x1D, X));
						break;
					case (int)(0x1E):
						OnAuxiliaryInputStatusReceived(new StateReading(Sensor.x1E, X));
						break;
					case (int)(0x1F):
						X = (X * 0x100) + data[offset + 4];
						OnTimeSinceEngineStartReceived(new DurationReading(Sensor.x1F, X));
						break;
					case (int)(0x21):
						X = (X * 0x100) + data[offset + 4];
						OnDistanceTravelledOnMilReceived(new SpeedReading(Sensor.x21, X));
						break;
					case (int)(0x22):
						X = (X * 0x100) + data[offset + 4];
						OnFuelPressureRelativeSensorReceived(new PressureReading(Sensor.x22, X));
						break;
					case (int)(0x23):
						X = (X * 0x100) + data[offset + 4];
						OnFuelRailPressureWideRangeSensorReceived(new PressureReading2(Sensor.x23, X));
						break;
					case (int)(0x24):
					case (int)(0x25):
					case (int)(0x26):
					case (int)(0x27):
					case (int)(0x28):
					case (int)(0x29):
					case (int)(0x2A):
					case (int)(0x2B):
						// PIDs 0x24 to 0x2B map to Sensor 35 to 42; j was declared in the 0x14
						// section and is reused here.
						j = (Sensor)((ERSPID - 0x24) + 35);
						// Reloads the first data byte, then packs four bytes big-endian: 01 02 03
						// 04 gives 0x01020304. FrameLengthFor requires 7 bytes for these PIDs so
						// offset + 6 lies in the frame.
						X = data[offset + 3];
						X <<= 8;
						X += data[offset + 4];
						X <<= 16;
						X += data[offset + 5] << 8;
						X += data[offset + 6];
						OnO2SensorWideRangeVoltsSensorReceived(new DualWordReading(j, X, pidList));
						break;
					case (int)(0x2C):
						OnCommandedEGRSensorReceived(new PercentReading2(Sensor.x2C, X));
						break;
					case (int)(0x2D):
						OnEGRErrorSensorReceived(new TrimReading(Sensor.x2D, X));
						break;
					case (int)(0x2E):
						OnCommandedEvaporativePurgeSensorReceived(new LoadReading(Sensor.x2E, X));
						break;
					case (int)(0x2F):
						OnFuelLevelInputSensorReceived(new PercentageReading(Sensor.x2F, X));
						break;
					case (int)(0x30):
						OnWarmupsSinceDTCsClearedSensorReceived(new IntegerReading(Sensor.x30, X));
						break;
					case (int)(0x31):
						X = (X * 0x100) + data[offset + 4];
						OnDistanceSinceDTCsClearedSensorReceived(new DistanceReading(Sensor.x31, X));
						break;
					case (int)(0x32):
						X = (X * 0x100) + data[offset + 4];
						OnEvapSystemVapourPressureSensorReceived(new FuelPressureReading(Sensor.x32, X));
						break;
					case (int)(0x33):
						OnBarometricPressureSensorReceived(new ManifoldPressureReading(Sensor.x33, X));
						break;
					case (int)(0x34):
					case (int)(0x35):
					case (int)(0x36):
					case (int)(0x37):
					case (int)(0x38):
					case (int)(0x39):
					case (int)(0x3A):
					case (int)(0x3B):
						// PIDs 0x34 to 0x3B map to Sensor 51 to 58.
						j = (Sensor)((ERSPID - 0x34) + 51);
						// No reload is needed here because X still holds data[offset + 3] from
						// before the switch; the packing is the same as for 0x24 to 0x2B.
						X <<= 8;
						X += data[offset + 4];
						X <<= 16;
						X += data[offset + 5] << 8;
						X += data[offset + 6];
						OnO2SensorWideRangeAmpsSensorReceived(new ExtendedReading(j, X, pidList));
						break;
					case (int)(0x3C):
					case (int)(0x3D):
					case (int)(0x3E):
					case (int)(0x3F):
						// PIDs 0x3C to 0x3F map to Sensor 59 to 62, and the value is two bytes.
						j = (Sensor)((ERSPID - 0x3C) + 59);
						X <<= 8;
						X += data[offset + 4];
						OnCatalystTemperatureSensorReceived(new TemperatureSensor2(j, X));
						break;
					case (int)(0x42):
						X = (X * 0x100) + data[offset + 4];
						OnControlModuleVoltageSensorReceived(new VoltageSensor(Sensor.x42, X));
						break;
					case (int)(0x43):
						X = (X * 0x100) + data[offset + 4];
						OnAbsoluteLoadValueSensorReceived(new PercentSensor2(Sensor.x43, X));
						break;
					case (int)(0x44):
						X = (X * 0x100);
						X += data[offset + 4];
						OnCommandedEquivalenceRatioSensorReceived(new PressureSensor2(Sensor.x44, X, pidList));
						break;
					case (int)(0x45):
						OnRelativeThrottlePositionSensorReceived(new ThrottleSensor(Sensor.x45, X));
						break;
					case (int)(0x46):
						OnAmbientAirTemperatureSensorReceived(new TemperatureReading2(Sensor.x46, X));
						break;
					case (int)(0x47):
						OnAbsoluteThrottlePositionBSensorReceived(new PercentSensorReading(Sensor.x47, X));
						break;
					case (int)(0x48):
						OnAbsoluteThrottlePositionCSensorReceived(new ScaledPercentReading(Sensor.x48, X));
						break;
					case (int)(0x49):
						OnAcceleratorPedalPositionDSensorReceived(new ByteRatioReading(Sensor.x49, X));
						break;
					case (int)(0x4A):
						OnAcceleratorPedalPositionESensorReceived(new LevelPercentReading(Sensor.x4A, X));
						break;
					case (int)(0x4B):
						OnAcceleratorPedalPositionFSensorReceived(new PercentageGauge(Sensor.x4B, X));
						break;
					case (int)(0x4C):
						OnCommandedThrottleActuatorSensorReceived(new PercentReading3(Sensor.x4C, X));
						break;
					case (int)(0x4D):
						X = (X * 0x100) + data[offset + 4];
						OnMinutesRunOnMILSensorReceived(new DurationReading2(Sensor.x4D, X));
						break;
					case (int)(0x4E):
						X = (X * 0x100) + data[offset + 4];
						OnTimeSinceDTCsClearedSensorReceived(new ClockReading(Sensor.x4E, X));
						break;
					case (int)(0x51):
						OnTypeOfFuelSensorReceived(new StatusReading(Sensor.x51, X));
						break;
					case (int)(0x52):
						OnAlcoholFuelPercentageSensorReceived(new LevelReading(Sensor.x52, X));
						break;
					case (int)(0x53):
						X = (X * 0x100) + data[offset + 4];
						OnAbsoluteEvapSystemVaporPressureSensorReceived(new PressureReading3(Sensor.x53, X));
						break;
					case (int)(0x54):
						X = (X * 0x100);
						X += data[offset + 4];
						OnEvapSystemVaporPressureWideRangeSensorReceived(new SignedReading(Sensor.x54, X));
						break;
					case (int)(0x59):
						X = (X * 0x100);
						X += data[offset + 4];
						OnAbsoluteFuelRailPressureSensorReceived(new FuelPressureSensor(Sensor.x59, X));
						break;
					case (int)(0x5A):
						OnRelativeAcceleratorPositionSensorReceived(new ThrottlePositionSensor(Sensor.x5A, X));
						break;
				}
			}
		}
		/// <summary>
		/// Gives the minimum frame length for a PID: 7 for four data bytes, 5 for two and 4 for
		/// one. Any case added to ParseLiveDataFrame that reads further bytes must also be listed
		/// here, or the length check will let it index past the frame.
		/// </summary>
		private static int FrameLengthFor(int pid)
		{
			switch (pid)
			{
				case 0x24: case 0x25: case 0x26: case 0x27: case 0x28: case 0x29: case 0x2A: case 0x2B:
				case 0x34: case 0x35: case 0x36: case 0x37: case 0x38: case 0x39: case 0x3A: case 0x3B:
					return 7;
				case 0x02: case 0x03: case 0x0C: case 0x10:
				case 0x14: case 0x15: case 0x16: case 0x17: case 0x18: case 0x19: case 0x1A: case 0x1B:
				case 0x1F: case 0x21: case 0x22: case 0x23: case 0x31: case 0x32:
				case 0x3C: case 0x3D: case 0x3E: case 0x3F:
				case 0x42: case 0x43: case 0x44: case 0x4D: case 0x4E: case 0x53: case 0x54: case 0x59:
					return 5;
				default:
					return 4;
			}
		}
		/// <summary>
		/// Expects mode 0x45 at offset, a test id at offset + 1 and the first value byte at offset
		/// + 3. Test ids 1 to 4 use that single byte. Ids 5 to 0x0A need at least 6 bytes and join
		/// three bytes: 0x00 0x12 0x34 gives 0x1234 = 4660.
		/// </summary>
		private void ParseO2VoltageFrame(byte[] data, int offset, int length)
		{
			if (length == 0) return;

			int SID = data[offset];
			int A;

			if (SID != 0x45) return;

			int TID = data[offset + 1];
			A = data[offset + 3];

			switch (TID)
			{
				case (int)(0x01):
					OnRichToLeanThresholdVoltageSensorReceived(new VoltageReading(Sensor.x01, A));
					break;
				case (int)(0x02):
					OnLeanToRichThresholdVoltageSensorReceived(new PressureReading5(Sensor.x02, A));
					break;
				case (int)(0x03):
					OnLowVoltageSwitchTimeSensorReceived(new TemperatureReading5(Sensor.x03, A));
					break;
				case (int)(0x04):
					OnHighVoltageSwitchTimeSensorReceived(new RatioReading(Sensor.x04, A));
					break;
				case (int)(0x05):
					// A shorter frame raises no handler call and only writes a log entry.
					if (length >= 6)
					{
						A = (A << 8);
						A += data[offset + 4];
						A = (A << 8);
						A += data[offset + 5];
						OnRichToLeanSwitchTimeSensorReceived(new PackedReading004(Sensor.x05, A));
					}
					else
					{
						// The message and the timestamp format both come from StringTable; the
						// same pair is repeated for each three-byte test id.
						string message = StringTable.GetString(0x2577);
						FileLogger.LogEntry(message, System.DateTime.Now.ToString(StringTable.GetString(0x37E5)));
					}
					break;
				case (int)(0x06):
					if (length >= 6)
					{
						A = (A << 8);
						A += data[offset + 4];
						A = (A << 8);
						A += data[offset + 5];
						OnLeanToRichSwitchTimeSensorReceived(new PackedReadingSecond004(Sensor.x06, A));
					}
					else
					{
						string message = StringTable.GetString(0x2577);
						FileLogger.LogEntry(message, System.DateTime.Now.ToString(StringTable.GetString(0x37E5)));
					}
					break;
				case (int)(0x07):
					if (length >= 6)
					{
						A = (A << 8);
						A += data[offset + 4];
						A = (A << 8);
						A += data[offset + 5];
						OnMinimumSensorVoltageSensorReceived(new PackedReading005(Sensor.x07, A));
					}
					else
					{
						string message = StringTable.GetString(0x2577);
						FileLogger.LogEntry(message, System.DateTime.Now.ToString(StringTable.GetString(0x37E5)));
					}
					break;
				case (int)(0x08):
					if (length >= 6)
					{
						A = (A << 8);
						A += data[offset + 4];
						A = (A << 8);
						A += data[offset + 5];
						OnMaximumSensorVoltageSensorReceived(new PackedReadingSecond005(Sensor.x08, A));
					}
					else
					{
						string message = StringTable.GetString(0x2577);
						FileLogger.LogEntry(message, System.DateTime.Now.ToString(StringTable.GetString(0x37E5)));
					}
					break;
				case (int)(0x09):
					if (length >= 6)
					{
						A = (A << 8);
						A += data[offset + 4];
						A = (A << 8);
						A += data[offset + 5];
						OnTimeBetweenSensorTransitionsSensorReceived(new PackedReading04(Sensor.x09, A));
					}
					else
					{
						string message = StringTable.GetString(0x2577);
						FileLogger.LogEntry(message, System.DateTime.Now.ToString(StringTable.GetString(0x37E5)));
					}
					break;
				case (int)(0x0A):
					if (length >= 6)
					{
						// Same three-byte result as the shift form used by ids 5 to 9.
						A = (A * 0x100) + data[offset + 4];
						A = (A * 0x100) + data[offset + 5];
						OnSensorPeriodSensorReceived(new PackedReadingSecond04(Sensor.x0A, A));
					}
					else
					{
						string message = StringTable.GetString(0x2577);
						FileLogger.LogEntry(message, System.DateTime.Now.ToString(StringTable.GetString(0x37E5)));
					}
					break;
				default:
					// Because the mode byte here is already 0x45, only ParseTidFrame's 0x45 branch
					// can run, and only for AdapterVersion below 6.
					ParseTidFrame(data, offset, length);
					break;
			}
		}
		/// <summary>
		/// Takes no offset: data[0] is a tag letter, and codes follow in one of two layouts
		/// selected by AdapterVersion.
		/// </summary>
		private void ParseDtcFrame(byte[] data, int length)
		{
			var prefix = new char[] { 'P', 'C', 'B', 'U' };
			var categories = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
			var value = string.Empty;
			int count;
			ushort code;
			DateTime TimeApplication;
			int i;

			// Version 6 and later read the code count from data[1], with codes starting at
			// data[2].
			if ((int)AdapterVersion >= 6)
			{
				count = data[1];
			}
			else if (length >= 7)
			{
				// Older adapters always carry three codes from data[1]: one tag byte plus 3 × 2
				// code bytes makes the required 7.
				count = 3;
			}
			else
			{
				string message = StringTable.GetString(0x252F);
				TimeApplication = (System.DateTime.Now);
				FileLogger.LogEntry(message, TimeApplication.ToString(StringTable.GetString(0x37E5)));
				return;
			}

			for (i = 0; i < count; i++)
			{
				if ((int)AdapterVersion < 6)
				{
					// Older layout puts code i at bytes 2i + 1 and 2i + 2; the newer layout is
					// shifted by one for the count byte.
					code = (ushort)((data[i * 2 + 1] * 0x100) + data[i * 2 + 2]);
				}
				else
				{
					code = (ushort)((data[i * 2 + 2] * 0x100) + data[i * 2 + 3]);
				}

				// Zero codes raise no handler call.
				if (code != 0)
				{
					// The top two bits pick the letter, the next two bits give a digit from 0 to 3
					// and the low three nibbles are hex digits. 0x0133 gives P0133; 0x4123 gives C
					// (bits 01), then (0x4 & 3) = 0, then 1, 2, 3, making C0123.
					string dtcCode = string.Empty + prefix[(code >> 14) & 3] +
										categories[(code >> 12) & 3] +
										categories[(code >> 8) & 15] +
										categories[(code >> 4) & 15] +
										categories[code & 15];

					// A tag other than C, G or J leaves value unchanged: empty for the first code,
					// or the text kept from an earlier code in this call.
					if (data[0] == 'C')
						value = StringTable.GetString(0x26C4);
					else if (data[0] == 'G')
						value = StringTable.GetString(0x26DF);
					else if (data[0] == 'J')
						value = StringTable.GetString(0x26D7);

					var dtc = new KeyValueRecord(dtcCode, value);
					OnDtcSensorReceived(new MessageEventArgs(dtc));
				}
			}
		}
		/// <summary>
		/// data[0] is the byte bound for the loop and data[1] is the tag. Pairs start at data[3]:
		/// with data[0] = 9, codes are read from bytes 3-4, 5-6 and 7-8.
		/// </summary>
		private void ParseStoredDtcs(byte[] data, string note)
		{
			var prefix = new char[] { 'P', 'C', 'B', 'U' };
			var categories = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
			var value = string.Empty;
			int count = data[0];
			ushort code;
			int i;
			// An exception inside the loop, such as an index past the array end, is logged and
			// stops decoding; handler calls already made remain in effect.
			try
			{
				for (i = 3; i < count; i += 2)
				{
					code = (ushort)((data[i] * 0x100) + data[i + 1]);
					if (code != 0)
					{
						string dtcCode = string.Empty + prefix[(code >> 14) & 3] +
												categories[(code >> 12) & 3] +
												categories[(code >> 8) & 15] +
												categories[(code >> 4) & 15] +
												categories[code & 15];

						if (data[1] == 'C')
							value = StringTable.GetString(0x26C4);
						else if (data[1] == 'G')
							value = StringTable.GetString(0x26DF);
						else if (data[1] == 'J')
							value = StringTable.GetString(0x26D7);

						var dtc = new KeyValueRecord(dtcCode, value);
						// An empty or null note is replaced with a default text from StringTable.
						dtc.Note = (string.IsNullOrEmpty(note)) ? StringTable.GetString(0x3C4A) : note;

						OnDtcSensorReceived(new MessageEventArgs(dtc));
					}
				}
			}
			catch (System.Exception ex)
			{
				FileLogger.LogEntry(ex.Message, System.DateTime.Now.ToString(StringTable.GetString(0x37E5)));
			}

		}
		/// <summary>
		/// Acts only for AdapterVersion below 6 and ignores mode bytes other than 0x45, 0x46 and
		/// 0x48.
		/// </summary>
		public void ParseTidFrame(byte[] data, int offset, int length)
		{
			if (length == 0) return;

			int MODE = data[offset];

			switch (MODE)
			{
				case (int)(0x45):
					if ((int)AdapterVersion < 6)
					{
						// Passes the whole array, not the offset slice, to PidDataEventArgs.
						var REQUEST = new PidDataEventArgs(data);
						OnO2TidSensorReceived(REQUEST);
					}
					break;
				case (int)(0x46):
					if ((int)AdapterVersion < 6)
					{
						int A = data[offset + 1];
						// Passes the id at offset + 1 and the five bytes offset + 2 to offset + 6
						// unchanged.
						OnTidSensorReceived(new ReadingEventArgs(A, data[offset + 2], data[offset + 3],
												data[offset + 4], data[offset + 5], data[offset + 6]));
					}
					break;
				case (int)(0x48):
					if ((int)AdapterVersion < 6)
					{
						int A = data[offset + 1];
						// The Sensor value is one less than the id: id 3 gives Sensor 2.
						int J = A - 1;
						OnTidMonitoringTestsSensorReceived(new SensorDataEventArgs((Sensor)J, data[offset + 2], data[offset + 3],
												data[offset + 4], data[offset + 5], data[offset + 6]));
					}
					break;
			}
		}
		/// <summary>
		/// Expects mode 0x49 at offset and an info type at offset + 1. Odd types carry only the
		/// byte at offset + 2. Even types also pack the four bytes offset + 3 to offset + 6 into C,
		/// and A keeps the byte at offset + 2.
		/// </summary>
		public void ParseVehicleInfoFrame(byte[] data, int offset, int length)
		{
			if (length == 0) return;

			int MODE = data[offset];
			int ERSPID;
			int A;
			int C;

			if (MODE != 0x49) return;

			ERSPID = data[offset + 1];

			switch (ERSPID)
			{
				case (int)(0x01):
					A = data[offset + 2];
					OnMessageCountVinSensorReceived(new ValueSensor(Sensor.x01, A));
					break;
				case (int)(0x02):
					A = data[offset + 2];
					C = data[offset + 3];
					// C is packed the same way as the four-byte live data values: 0x41 0x42 0x43
					// 0x44 gives 0x41424344.
					C <<= 8;
					C += data[offset + 4];
					C <<= 16;
					C += data[offset + 5] << 8;
					C += data[offset + 6];
					OnVehicleIdentificationNumberSensorReceived(new PackedSensor(Sensor.x02, C, A));
					break;
				case (int)(0x03):
					A = data[offset + 2];
					OnMessageCountCalIDSensorReceived(new IndexedSensor(Sensor.x03, A));
					break;
				case (int)(0x04):
					A = data[offset + 2];
					C = data[offset + 3];
					C <<= 8;
					C += data[offset + 4];
					C <<= 16;
					C += data[offset + 5] << 8;
					C += data[offset + 6];
					OnCalibrationIdentificationsSensorReceived(new HexDataResponse(Sensor.x04, C, A));
					break;
				case (int)(0x05):
					A = data[offset + 2];
					OnMessageCountCVNSensorReceived(new BlockCountResponse(Sensor.x05, A));
					break;
				case (int)(0x06):
					A = data[offset + 2];
					C = data[offset + 3];
					C <<= 8;
					C += data[offset + 4];
					C <<= 16;
					C += data[offset + 5] << 8;
					C += data[offset + 6];
					OnCalibrationVerificationNumberSensorReceived(new DecimalDataResponse(Sensor.x06, C, A));
					break;
				case (int)(0x07):
					A = data[offset + 2];
					OnMessageCountIPTSensorReceived(new StatusResponse(Sensor.x07, A));
					break;
				case (int)(0x08):
					A = data[offset + 2];
					C = data[offset + 3];
					C <<= 8;
					C += data[offset + 4];
					C <<= 16;
					C += data[offset + 5] << 8;
					C += data[offset + 6];
					OnInUsePerformanceTrackingSensorReceived(new DeviceInfoResponse(Sensor.x08, C, A));
					break;
			}
		}
	}
}
