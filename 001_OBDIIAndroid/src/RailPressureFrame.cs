/*
 * Decodes an 8-byte frame into up to three rail-pressure readings, each scaled by 0.01 and gated
 * by one bit of the first data byte. The constructor copies data[1..7] and sets the unit symbol
 * from the region once. Each text property checks its flag, then the region on that call, and
 * converts by 0.145037738 outside metric regions. A clear flag yields string 15434.
 */
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	public class RailPressureFrame : SensorReading
	{
		internal int RawByte5;

		internal int RawByte6;

		internal int RawByte7;

		/// <summary>
		/// Every RailPressure value is multiplied by this, so changing it rescales all six text
		/// properties.
		/// </summary>
		internal double ScaleFactor = 0.01;

		public bool Flag1Set
		{
			get
			{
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

		internal double RailPressure1
		{
			get
			{
				// The short cast makes only this reading signed. Bytes 0x80 0x00 give -32768 *
				// 0.01 = -327.68 here, but RailPressure2 would read them as 327.68.
				return (double)((short)((dataByteB << 8) | dataByteC) * ScaleFactor);
			}
		}

		internal double RailPressure2
		{
			get
			{
				return (double)(((dataByteD << 8) | RawByte5) * ScaleFactor);
			}
		}

		internal double RailPressure3
		{
			get
			{
				// Unsigned, so the range is 0 to 655.35 before any regional conversion.
				return (double)(((RawByte6 << 8) | RawByte7) * ScaleFactor);
			}
		}

		public string RailPressure1Text
		{
			get
			{
				if (Flag1Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						// Outside metric regions the reading is multiplied before formatting:
						// 100.0 becomes about 14.5 with format 531.
						return string.Format(StringTable.GetString(531), RailPressure1 * 0.145037738);
					}
					return string.Format(StringTable.GetString(662), RailPressure1);
				}
				return StringTable.GetString(15434);
			}
		}

		public string RailPressure2Text
		{
			get
			{
				if (Flag2Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(531), RailPressure2 * 0.145037738);
					}
					return string.Format(StringTable.GetString(662), RailPressure2);
				}
				return StringTable.GetString(15434);
			}
		}

		public string RailPressure3Text
		{
			get
			{
				if (Flag4Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(531), RailPressure3 * 0.145037738);
					}
					return string.Format(StringTable.GetString(662), RailPressure3);
				}
				return StringTable.GetString(15434);
			}
		}

		public string RailPressure1ShortText
		{
			get
			{
				if (Flag1Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						// Short text keeps the same scaling but switches to formats 4111 and 4313.
						return string.Format(StringTable.GetString(4111), RailPressure1 * 0.145037738);
					}
					return string.Format(StringTable.GetString(4313), RailPressure1);
				}
				return StringTable.GetString(15434);
			}
		}

		public string RailPressure2ShortText
		{
			get
			{
				if (Flag2Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(4111), RailPressure2 * 0.145037738);
					}
					return string.Format(StringTable.GetString(4313), RailPressure2);
				}
				return StringTable.GetString(15434);
			}
		}

		public string RailPressure3ShortText
		{
			get
			{
				if (Flag4Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(4111), RailPressure3 * 0.145037738);
					}
					return string.Format(StringTable.GetString(4313), RailPressure3);
				}
				return StringTable.GetString(15434);
			}
		}

		public RailPressureFrame(byte[] data)
			: base(data)
		{
			// The data array must hold at least 8 bytes. The first byte minus one gives the Sensor
			// value.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(572);
			unitSymbol = (RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127));
			dataByteA = data[1];
			dataByteB = data[2];
			dataByteC = data[3];
			dataByteD = data[4];
			RawByte5 = data[5];
			RawByte6 = data[6];
			RawByte7 = data[7];
		}
	}
}
