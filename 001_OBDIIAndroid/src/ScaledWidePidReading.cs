using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	/// <summary>
	/// Parses a frame of at least ten bytes. Byte 0 selects the sensor and byte 1 flags which of
	/// four slots are present. Bytes 2–9 carry four big-endian 16-bit raw values, one per slot.
	/// </summary>
	public class ScaledWidePidReading : SensorReading
	{
		internal int RawByte5;
		internal int RawByte6;
		internal int RawByte7;
		internal int RawByte8;
		internal int RawByte9;

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Wide0Value {
			get {
				// Shift binds tighter than |, so this is (B << 8) | C. Raw 0x01F4 = 500 gives 500
				// * 0.1 - 40 = 10.0. The full range 0..65535 maps to -40.0..6513.5.
				return (dataByteB << 8 | dataByteC) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Wide1Value {
			get {
				// Slot 1 straddles the base fields and the extra ones: its high byte is data[4]
				// and its low byte is data[5].
				return (dataByteD << 8 | RawByte5) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Wide2Value {
			get {
				return (RawByte6 << 8 | RawByte7) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Wide3Value {
			get {
				return (RawByte8 << 8 | RawByte9) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Gets whether bit 0x01 of the first data byte is set.
		/// </summary>
		public bool WideCapability1 {
			get {
				// Bit 0x01 gates slot 0 (Wide0Display and Wide0Label). Bits 0x02, 0x04 and 0x08
				// gate slots 1–3 in that order.
				if ((dataByteA & 0x01) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x02 of the first data byte is set.
		/// </summary>
		public bool WideCapability2 {
			get {
				if ((dataByteA & 0x02) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x04 of the first data byte is set.
		/// </summary>
		public bool WideCapability4 {
			get {
				if ((dataByteA & 0x04) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x08 of the first data byte is set.
		/// </summary>
		public bool WideCapability8 {
			get {
				if ((dataByteA & 0x08) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide0Display {
			get {
				// When the slot's flag is clear, string 15434 is returned whatever the raw bytes
				// hold. The region is read on every call, so the unit follows the current region
				// rather than the one at construction. For example, 10.0 °C * 9 / 5 + 32 = 50.0
				// °F.
				if (this.WideCapability1) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Wide0Value);
					}
					return string.Format (StringTable.GetString (5696), Wide0Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide1Display {
			get {
				if (this.WideCapability2) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Wide1Value);
					}
					return string.Format (StringTable.GetString (5696), Wide1Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide2Display {
			get {
				if (this.WideCapability4) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Wide2Value);
					}
					return string.Format (StringTable.GetString (5696), Wide2Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide3Display {
			get {
				if (this.WideCapability8) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Wide3Value);
					}
					return string.Format (StringTable.GetString (5696), Wide3Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide0Label {
			get {
				// Unlike the Display properties, both branches use format 9822, so only the number
				// changes between Celsius and Fahrenheit.
				if (this.WideCapability1) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Wide0Value);
					}
					return string.Format (StringTable.GetString (9822), Wide0Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide1Label {
			get {
				if (this.WideCapability2) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Wide1Value);
					}
					return string.Format (StringTable.GetString (9822), Wide1Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide2Label {
			get {
				if (this.WideCapability4) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Wide2Value);
					}
					return string.Format (StringTable.GetString (9822), Wide2Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Wide3Label {
			get {
				if (this.WideCapability8) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Wide3Value);
					}
					return string.Format (StringTable.GetString (9822), Wide3Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Values are computed on each read, so changing this rescales all four slots at once. The
		/// -40 offset is applied after scaling.
		/// </summary>
		internal double ScaleFactor = 0.1;

		public ScaledWidePidReading (byte[] data) : base(data)
		{
			// data[0] = 0 yields -1, and C# allows the cast to an undefined enum value without
			// throwing.
			sensor = (Sensor)(data [0] - 0x01);
			displayName = StringTable.GetString (521);
			// This is chosen once here, while the Display and Label properties re-check the region
			// on every call.
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString (5647) : StringTable.GetString (5747);
			// Indices 0–9 are read, so an array shorter than ten bytes throws
			// IndexOutOfRangeException. Bytes past index 9 are ignored.
			dataByteA = data [0x01];
			dataByteB = data [0x02];
			dataByteC = data [0x03];
			dataByteD = data [0x04];
			RawByte5 = data [0x05];
			RawByte6 = data [0x06];
			RawByte7 = data [0x07];
			RawByte8 = data [0x08];
			RawByte9 = data [0x09];
		}
	}
}
