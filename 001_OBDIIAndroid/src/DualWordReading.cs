/*
 * Decodes a four-byte reading into two 16-bit words and scales each one: the high word by 3.05E-05
 * and the low word by 0.000122. The results are formatted as text through StringTable entries.
 * Either constructor picks a display-name suffix from the sensor id, using one mapping when
 * definitions entry 19 is present and another when only entry 29 is. Each constructor also records
 * its raw value in the static LastRawValue. Because LastRawValue and pidDefinitions are static,
 * each new instance overwrites them, so StaticHighWordValue reflects whichever instance was built
 * last.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
	public class DualWordReading : SensorReading
	{
		internal double HighWordValue
		{
			get
			{
				// Shifts the upper 16 bits down and masks with 65535, which clears the sign bits
				// an arithmetic shift brings in for a negative rawValue. For rawValue 0x80004000
				// the word is 32768, which gives about 0.9994.
				return (double)((this.rawValue >> 16 & 65535) * 3.05E-05f);
			}
		}

		internal double LowWordValue
		{
			get
			{
				// Only the lower 16 bits count. 0x4000 gives 16384 × 0.000122 ≈ 1.9988, and the
				// largest word, 65535, gives about 7.995, just under the 7.999 scale maximum set
				// in the constructors.
				return (double)((this.rawValue & 65535) * 0.000122f);
			}
		}

		public string WordsText
		{
			get
			{
				return string.Format(StringTable.GetString(3331), this.LowWordValue, this.HighWordValue);
			}
		}

		public double LowWordNumeric
		{
			get
			{
				return this.LowWordValue;
			}
		}

		public string WordsSummary
		{
			get
			{
				return string.Format(StringTable.GetString(3364), this.LowWordValue, this.HighWordValue);
			}
		}

		public static double StaticHighWordValue
		{
			get
			{
				// Decodes the high word the same way as HighWordValue, but from the static
				// LastRawValue, so it needs no instance. It returns 0 until some constructor has
				// stored a value.
				return (double)((DualWordReading.LastRawValue >> 16 & 65535) * 3.05E-05f);
			}
		}

		private const double HighWordScale = 3.05E-05;

		private const double LowWordScale = 0.000122;

		/// <summary>
		/// Shared by every instance; each constructor overwrites it with its own raw value.
		/// </summary>
		internal static int LastRawValue;

		internal string LabelText;

		private static PidDefinitionCollection pidDefinitions;

		public DualWordReading(Sensor sensorId, int value, PidDefinitionCollection definitions) : base(sensorId, value)
		{
			// Stays empty when definitions is null, when neither entry 19 nor entry 29 is present,
			// or when the sensor is outside x24 to x2B. In those cases the display name is the
			// base string alone.
			var empty = string.Empty;
			if (definitions != null)
			{
				// Entry 19 is checked first, so when both entries exist the first mapping wins.
				// The two mappings agree for x24 and x25 but give different suffixes for x26 to
				// x2B.
				if (definitions[19] != null)
				{
					if (sensorId == Sensor.x24)
					{
						empty = StringTable.GetString(4102);
					}
					else if (sensorId == Sensor.x25)
					{
						empty = StringTable.GetString(4099);
					}
					else if (sensorId == Sensor.x26)
					{
						empty = StringTable.GetString(4124);
					}
					else if (sensorId == Sensor.x27)
					{
						empty = StringTable.GetString(4121);
					}
					else if (sensorId == Sensor.x28)
					{
						empty = StringTable.GetString(4114);
					}
					else if (sensorId == Sensor.x29)
					{
						empty = StringTable.GetString(4143);
					}
					else if (sensorId == Sensor.x2A)
					{
						empty = StringTable.GetString(4136);
					}
					else if (sensorId == Sensor.x2B)
					{
						empty = StringTable.GetString(4133);
					}
				}
				else if (definitions[29] != null)
				{
					if (sensorId == Sensor.x24)
					{
						empty = StringTable.GetString(4102);
					}
					else if (sensorId == Sensor.x25)
					{
						empty = StringTable.GetString(4099);
					}
					else if (sensorId == Sensor.x26)
					{
						empty = StringTable.GetString(4114);
					}
					else if (sensorId == Sensor.x27)
					{
						empty = StringTable.GetString(4143);
					}
					else if (sensorId == Sensor.x28)
					{
						empty = StringTable.GetString(4158);
					}
					else if (sensorId == Sensor.x29)
					{
						empty = StringTable.GetString(4155);
					}
					else if (sensorId == Sensor.x2A)
					{
						empty = StringTable.GetString(4148);
					}
					else if (sensorId == Sensor.x2B)
					{
						empty = StringTable.GetString(4145);
					}
				}
			}
			DualWordReading.pidDefinitions = definitions;
			this.displayName = StringTable.GetString(3780) + empty;
			DualWordReading.LastRawValue = value;
			this.description = StringTable.GetString(4591);
			this.scaleMaximum = 7.999f;
			this.unitSymbol = StringTable.GetString(3818);
			this.scaleMinimum = 0f;
			this.scaleStep = 1f;
		}

		public DualWordReading(byte[] data, PidDefinitionCollection definitions) : base(data)
		{
			// Byte 0 minus one becomes the sensor, and bytes 1 to 4 are read below, so data must
			// hold at least five bytes.
			this.sensor = (Sensor)(data[0] - 1);
			var empty = string.Empty;
			if (definitions != null)
			{
				if (definitions[19] != null)
				{
					if (this.sensor == Sensor.x24)
					{
						empty = StringTable.GetString(4102);
					}
					else if (this.sensor == Sensor.x25)
					{
						empty = StringTable.GetString(4099);
					}
					else if (this.sensor == Sensor.x26)
					{
						empty = StringTable.GetString(4124);
					}
					else if (this.sensor == Sensor.x27)
					{
						empty = StringTable.GetString(4121);
					}
					else if (this.sensor == Sensor.x28)
					{
						empty = StringTable.GetString(4114);
					}
					else if (this.sensor == Sensor.x29)
					{
						empty = StringTable.GetString(4143);
					}
					else if (this.sensor == Sensor.x2A)
					{
						empty = StringTable.GetString(4136);
					}
					else if (this.sensor == Sensor.x2B)
					{
						empty = StringTable.GetString(4133);
					}
				}
				else if (definitions[29] != null)
				{
					if (this.sensor == Sensor.x24)
					{
						empty = StringTable.GetString(4102);
					}
					else if (this.sensor == Sensor.x25)
					{
						empty = StringTable.GetString(4099);
					}
					else if (this.sensor == Sensor.x26)
					{
						empty = StringTable.GetString(4114);
					}
					else if (this.sensor == Sensor.x27)
					{
						empty = StringTable.GetString(4143);
					}
					else if (this.sensor == Sensor.x28)
					{
						empty = StringTable.GetString(4158);
					}
					else if (this.sensor == Sensor.x29)
					{
						empty = StringTable.GetString(4155);
					}
					else if (this.sensor == Sensor.x2A)
					{
						empty = StringTable.GetString(4148);
					}
					else if (this.sensor == Sensor.x2B)
					{
						empty = StringTable.GetString(4145);
					}
				}
			}
			this.displayName = StringTable.GetString(3780) + empty;
			DualWordReading.pidDefinitions = definitions;
			this.dataByteA = data[1];
			this.dataByteB = data[2];
			this.dataByteC = data[3];
			this.dataByteD = data[4];
			// Assembles bytes 1 to 4 big-endian. For example, 0x80, 0x00, 0x40, 0x00 gives
			// 0x80004000, which is negative as an int but still decodes as intended because both
			// word getters mask after shifting.
			this.rawValue = (int)this.dataByteA << 24 | (int)this.dataByteB << 16 | (int)this.dataByteC << 8 | (int)this.dataByteD;
			this.description = StringTable.GetString(4591);
			this.scaleMaximum = 7.999f;
			this.unitSymbol = StringTable.GetString(3818);
			this.scaleMinimum = 0f;
			this.scaleStep = 1f;
			// Assigned after rawValue is assembled, so the static copy matches this instance.
			DualWordReading.LastRawValue = this.rawValue;
		}
	}
}
