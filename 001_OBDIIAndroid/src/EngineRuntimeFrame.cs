/*
 * Decodes an 11-byte frame into four optional readings, and shows each one only when its bit in
 * the first data byte is set. The constructor copies data[1..10] into the inherited byte fields
 * and RawByte5–RawByte10. The value properties rebuild their numbers from those bytes on every
 * read. Each text property checks its flag and picks a format by the current region; with the flag
 * clear it returns string 15434. Nothing is cached, so a region change takes effect on the next
 * read.
 */
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	public class EngineRuntimeFrame : SensorReading
	{
		internal int RawByte5;

		internal int RawByte6;

		internal int RawByte7;

		internal int RawByte8;

		internal int RawByte9;

		internal int RawByte10;

		public bool Flag1Set
		{
			get
			{
				// Bit 0 of dataByteA gates Value1, and bits 1, 2 and 3 gate Value2, Percent and
				// RuntimeSeconds in the same way; higher bits are ignored.
				return (dataByteA & 1) != 0;
			}
		}

		public bool Flag2Set
		{
			get
			{
				return (dataByteA & 2) != 0;
			}
		}

		public bool Flag4Set
		{
			get
			{
				return (dataByteA & 4) != 0;
			}
		}

		public bool Flag8Set
		{
			get
			{
				return (dataByteA & 8) != 0;
			}
		}

		internal double Value1
		{
			get
			{
				// A big-endian 16-bit count times 0.005: B=0x01 and C=0x2C give 300 * 0.005 = 1.5,
				// and the maximum is 65535 * 0.005 = 327.675.
				return (double)(((dataByteB << 8) + dataByteC) * 0.005);
			}
		}

		internal double Value2
		{
			get
			{
				return (double)(((dataByteD << 8) + RawByte5) * 0.005);
			}
		}

		internal int Percent
		{
			get
			{
				// Integer division truncates: 128 gives 12800 / 255 = 50, 255 gives 100 and 0
				// gives 0.
				return RawByte6 * 100 / 255;
			}
		}

		internal uint RuntimeSeconds
		{
			get
			{
				// Four bytes are read big-endian. A RawByte7 of 128 or more lands in the int sign
				// bit, and the uint cast turns the result back into the unsigned value.
				return (uint)((RawByte7 << 24) | (RawByte8 << 16) | (RawByte9 << 8) | RawByte10);
			}
		}

		public string Value1Text
		{
			get
			{
				if (Flag1Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						// Outside metric regions the value is multiplied by 0.264172 and formatted
						// with string 1841 instead of 199.
						return string.Format(StringTable.GetString(1841), Value1 * 0.264172);
					}
					return string.Format(StringTable.GetString(199), Value1);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Value2Text
		{
			get
			{
				if (Flag2Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(1841), Value2 * 0.264172);
					}
					return string.Format(StringTable.GetString(199), Value2);
				}
				return StringTable.GetString(15434);
			}
		}

		public string PercentText
		{
			get
			{
				if (Flag4Set)
				{
					return string.Format(StringTable.GetString(5797), Percent);
				}
				return StringTable.GetString(15434);
			}
		}

		public string RuntimeText
		{
			get
			{
				if (Flag8Set)
				{
					System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(RuntimeSeconds);
					// TotalHours is fractional, while Seconds is only the seconds component: 3725
					// seconds gives about 1.0347 hours and 5.
					return string.Format(StringTable.GetString(984), timeSpan.TotalHours, timeSpan.Seconds);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Value1AltText
		{
			get
			{
				if (Flag1Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(4313), Value1 * 0.264172);
					}
					return string.Format(StringTable.GetString(4313), Value1);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Value2AltText
		{
			get
			{
				if (Flag2Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(4313), Value2 * 0.264172);
					}
					return string.Format(StringTable.GetString(4313), Value2);
				}
				return StringTable.GetString(15434);
			}
		}

		public string PercentAltText
		{
			get
			{
				if (Flag4Set)
				{
					return string.Format(StringTable.GetString(5638), Percent);
				}
				return StringTable.GetString(15434);
			}
		}

		public string RuntimeAltText
		{
			get
			{
				if (Flag8Set)
				{
					System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(RuntimeSeconds);
					return string.Format(StringTable.GetString(998), timeSpan.TotalHours, timeSpan.Seconds);
				}
				return StringTable.GetString(15434);
			}
		}

		public EngineRuntimeFrame(byte[] data)
			: base(data)
		{
			// The first byte minus one selects the Sensor. The data array must hold at least 11
			// bytes, or the indexing below throws.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(1019);
			unitSymbol = string.Empty;
			dataByteA = data[1];
			dataByteB = data[2];
			dataByteC = data[3];
			dataByteD = data[4];
			RawByte5 = data[5];
			RawByte6 = data[6];
			RawByte7 = data[7];
			RawByte8 = data[8];
			RawByte9 = data[9];
			RawByte10 = data[10];
		}
	}
}
