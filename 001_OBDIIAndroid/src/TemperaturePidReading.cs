using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	/// <summary>
	/// Byte 0 selects the sensor and byte 1 flags which of four slots are present. Bytes 2–5 each
	/// hold one single-byte temperature, unlike the 16-bit scaled readings.
	/// </summary>
	public class TemperaturePidReading : SensorReading
	{
		/// <summary>
		/// Holds data[5]. The first three slots reuse the base fields dataByteB, dataByteC and
		/// dataByteD.
		/// </summary>
		internal int Temperature3Raw;

		/// <summary>
		/// Gets whether bit 0x01 of the first data byte is set.
		/// </summary>
		public bool TempCapability1 {
			get {
				// Bit 0x01 gates slot 0, and 0x02, 0x04 and 0x08 gate slots 1–3. The flags are
				// numbered 1–4 while the slots are numbered 0–3.
				if ((dataByteA & 0x01) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x02 of the first data byte is set.
		/// </summary>
		public bool TempCapability2 {
			get {
				if ((dataByteA & 0x02) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x04 of the first data byte is set.
		/// </summary>
		public bool TempCapability3 {
			get {
				if ((dataByteA & 0x04) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets whether bit 0x08 of the first data byte is set.
		/// </summary>
		public bool TempCapability4 {
			get {
				if ((dataByteA & 0x08) == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Temperature0Celsius {
			get {
				// One byte minus 40 with no scaling gives whole degrees from -40 to 215. For
				// example, 0x5A = 90 gives 50 °C, shown as 122 °F.
				return dataByteB - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Temperature1Celsius {
			get {
				return dataByteC - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Temperature2Celsius {
			get {
				return dataByteD - 40;
			}
		}

		/// <summary>
		/// Gets the temperature in degrees Celsius.
		/// </summary>
		/// <value>The current value.</value>
		internal double Temperature3Celsius {
			get {
				// The same offset applies as for the other slots; this value is read from data[5]
				// rather than a base field.
				return Temperature3Raw - 40;
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature0Display {
			get {
				// A clear flag returns string 15434 whatever the byte holds. The region is checked
				// on each call, so Celsius or Fahrenheit follows the current setting, not the one
				// at construction.
				if (this.TempCapability1) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Temperature0Celsius);
					}
					return string.Format (StringTable.GetString (5696), Temperature0Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature1Display {
			get {
				if (this.TempCapability2) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Temperature1Celsius);
					}
					return string.Format (StringTable.GetString (5696), Temperature1Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature2Display {
			get {
				if (this.TempCapability3) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Temperature2Celsius);
					}
					return string.Format (StringTable.GetString (5696), Temperature2Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature3Display {
			get {
				if (this.TempCapability4) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (5718), Temperature3Celsius);
					}
					return string.Format (StringTable.GetString (5696), Temperature3Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature0Label {
			get {
				// Both branches format with 9822, so only the number switches between Celsius and
				// Fahrenheit.
				if (this.TempCapability1) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Temperature0Celsius);
					}
					return string.Format (StringTable.GetString (9822), Temperature0Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature1Label {
			get {
				if (this.TempCapability2) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Temperature1Celsius);
					}
					return string.Format (StringTable.GetString (9822), Temperature1Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature2Label {
			get {
				if (this.TempCapability3) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Temperature2Celsius);
					}
					return string.Format (StringTable.GetString (9822), Temperature2Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		/// <summary>
		/// Gets the test value.
		/// </summary>
		/// <value>The value of current test value.</value>
		public string Temperature3Label {
			get {
				if (this.TempCapability4) {
					if (RegionInfo.CurrentRegion.IsMetric) {
						return string.Format (StringTable.GetString (9822), Temperature3Celsius);
					}
					return string.Format (StringTable.GetString (9822), Temperature3Celsius * 9.0 / 5.0 + 32);
				}
				return StringTable.GetString (15434);
			}
		}

		public TemperaturePidReading (byte[] data) : base(data)
		{
			// data[0] = 0 yields -1, which C# accepts as an enum value without throwing.
			sensor = (Sensor)(data [0] - 0x01);
			displayName = StringTable.GetString (620);
			// Fixed once here, while the Display and Label properties re-check the region on every
			// call.
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString (5647) : StringTable.GetString (5747);
			// Indices 0–5 are read, so the array needs at least six bytes or
			// IndexOutOfRangeException is thrown. Any later bytes are ignored.
			dataByteA = data [0x01];
			dataByteB = data [0x02];
			dataByteC = data [0x03];
			dataByteD = data [0x04];
			Temperature3Raw = data [0x05];
		}
	}
}
