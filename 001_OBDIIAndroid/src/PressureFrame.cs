/*
 * Decodes an 8-byte frame into up to three pressure readings, each scaled by 0.01 and shown only
 * when its bit in the first data byte is set. The constructor copies data[1..7] and sets the unit
 * symbol from the region once. Every text property checks the region again on each call and
 * multiplies by 0.145037738 outside metric regions. Short text uses strings 4111 and 4313. A clear
 * flag yields string 15434.
 */
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	public class PressureFrame : SensorReading
	{
		internal int RawByte5;

		internal int RawByte6;

		internal int RawByte7;

		/// <summary>
		/// This is the shared multiplier for all three readings, so changing it rescales every text
		/// property.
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

		internal double Pressure1
		{
			get
			{
				// Only the first reading is signed. The short cast turns 0xFF38 into -200, which
				// gives -2.0; Pressure2 reads the same bytes as 65336, which gives 653.36.
				return (double)((short)((dataByteB << 8) | dataByteC) * ScaleFactor);
			}
		}

		internal double Pressure2
		{
			get
			{
				return (double)(((dataByteD << 8) | RawByte5) * ScaleFactor);
			}
		}

		internal double Pressure3
		{
			get
			{
				return (double)(((RawByte6 << 8) | RawByte7) * ScaleFactor);
			}
		}

		public string Pressure1Text
		{
			get
			{
				if (Flag1Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(531), Pressure1 * 0.145037738);
					}
					return string.Format(StringTable.GetString(662), Pressure1);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Pressure2Text
		{
			get
			{
				if (Flag2Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(531), Pressure2 * 0.145037738);
					}
					return string.Format(StringTable.GetString(662), Pressure2);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Pressure3Text
		{
			get
			{
				if (Flag4Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(531), Pressure3 * 0.145037738);
					}
					return string.Format(StringTable.GetString(662), Pressure3);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Pressure1ShortText
		{
			get
			{
				if (Flag1Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						// Imperial short text scales the value the same way as Pressure1Text but
						// uses format 4111.
						return string.Format(StringTable.GetString(4111), Pressure1 * 0.145037738);
					}
					return string.Format(StringTable.GetString(4313), Pressure1);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Pressure2ShortText
		{
			get
			{
				if (Flag2Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(4111), Pressure2 * 0.145037738);
					}
					return string.Format(StringTable.GetString(4313), Pressure2);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Pressure3ShortText
		{
			get
			{
				if (Flag4Set)
				{
					if (!RegionInfo.CurrentRegion.IsMetric)
					{
						return string.Format(StringTable.GetString(4111), Pressure3 * 0.145037738);
					}
					return string.Format(StringTable.GetString(4313), Pressure3);
				}
				return StringTable.GetString(15434);
			}
		}

		public PressureFrame(byte[] data)
			: base(data)
		{
			// The data array needs at least 8 bytes. A first byte of 0 casts to Sensor value -1.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(553);
			// The region is read only here for the unit symbol, while the text properties read it
			// on every call.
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
