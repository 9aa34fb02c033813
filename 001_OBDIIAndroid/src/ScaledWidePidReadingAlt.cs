using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	/// <summary>
	/// This uses the same ten-byte layout and scaling as ScaledWidePidReading; only the display
	/// name string (540) differs. Byte 1 flags the slots and bytes 2–9 hold four big-endian 16-bit
	/// values.
	/// </summary>
	public class ScaledWidePidReadingAlt : SensorReading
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
		internal double Scaled0Value {
			get {
				// This is (B << 8) | C because shift binds tighter than |. Raw 0x0258 = 600 gives
				// 600 * 0.1 - 40 = 20.0 °C. The result spans -40.0..6513.5.
				return (dataByteB << 8 | dataByteC) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Scaled1Value {
			get {
				// The high byte comes from data[4] (a base field) and the low byte from data[5],
				// so slot 1 is split across both field sets.
				return (dataByteD << 8 | RawByte5) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Scaled2Value {
			get {
				return (RawByte6 << 8 | RawByte7) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Scaled3Value {
			get {
				return (RawByte8 << 8 | RawByte9) * ScaleFactor - 40;
			}
		}

		/// <summary>
		/// Read on every access of the Scaled*Value properties, so a change affects all four slots
		/// immediately. The field order relative to those properties does not matter.
		/// </summary>
		internal double ScaleFactor = 0.1;

		/// <summary>
		/// Gets whether bit 0x01 of the first data byte is set.
		/// </summary>
		public bool ScaledCapability1 {
			get {
				// Bits 0x01, 0x02, 0x04 and 0x08 gate slots 0, 1, 2 and 3 respectively.
				if ((dataByteA & 0x01) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x02 of the first data byte is set.
		/// </summary>
		public bool ScaledCapability2 {
			get {
				if ((dataByteA & 0x02) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x04 of the first data byte is set.
		/// </summary>
		public bool ScaledCapability4 {
			get {
				if ((dataByteA & 0x04) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x08 of the first data byte is set.
		/// </summary>
		public bool ScaledCapability8 {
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
		public string Scaled0Display {
			get {
				// A clear flag returns string 15434 regardless of the bytes. Units are decided per
				// call from the current region: 20.0 °C becomes 20.0 * 9 / 5 + 32 = 68.0 °F.
				if (this.ScaledCapability1) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Scaled0Value);
					}
					return string.Format (StringTable.GetString (5696), Scaled0Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Scaled1Display {
			get {
				if (this.ScaledCapability2) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Scaled1Value);
					}
					return string.Format (StringTable.GetString (5696), Scaled1Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Scaled2Display {
			get {
				if (this.ScaledCapability4) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Scaled2Value);
					}
					return string.Format (StringTable.GetString (5696), Scaled2Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Scaled3Display {
			get {
				if (this.ScaledCapability8) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Scaled3Value);
					}
					return string.Format (StringTable.GetString (5696), Scaled3Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Scaled0Label {
			get {
				// Both branches share format 9822, so the label carries no unit-specific text of
				// its own; only the converted number differs.
				if (this.ScaledCapability1) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Scaled0Value);
					}
					return string.Format (StringTable.GetString (9822), Scaled0Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Scaled1Label {
			get {
				if (this.ScaledCapability2) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Scaled1Value);
					}
					return string.Format (StringTable.GetString (9822), Scaled1Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Scaled2Label {
			get {
				if (this.ScaledCapability4) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Scaled2Value);
					}
					return string.Format (StringTable.GetString (9822), Scaled2Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Scaled3Label {
			get {
				if (this.ScaledCapability8) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Scaled3Value);
					}
					return string.Format (StringTable.GetString (9822), Scaled3Value * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		public ScaledWidePidReadingAlt (byte[] data) : base(data)
		{
			// A leading byte of 0 produces -1, which C# casts to the enum without throwing even
			// when undefined.
			sensor = (Sensor)(data [0] - 0x01);
			displayName = StringTable.GetString (540);
			// The symbol is fixed at construction, whereas Display and Label re-read the region on
			// every call.
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString (5647) : StringTable.GetString (5747);
			// Ten bytes (indices 0–9) are required; a shorter array throws
			// IndexOutOfRangeException.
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
