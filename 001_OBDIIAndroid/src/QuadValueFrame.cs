/*
 * Decodes a 10-byte frame into four unsigned 16-bit counts, each shown only when its bit in the
 * first data byte is set. The constructor copies data[1..9]. On each read, every channel value
 * joins a pair of bytes big-endian. The text properties format the counts with string 563, or 9822
 * for short text, and return string 15434 when the bit is clear. No regional conversion applies,
 * and the unit symbol is fixed.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class QuadValueFrame : SensorReading
	{
		internal int RawByte5;

		internal int RawByte6;

		internal int RawByte7;

		internal int RawByte8;

		internal int RawByte9;

		public bool Channel1Set
		{
			get
			{
				// Bits 0 to 3 of dataByteA map to channels 1 to 4, and higher bits are ignored.
				return (dataByteA & 1) != 0;
			}
		}

		public bool Channel2Set
		{
			get
			{
				return (dataByteA & 2) != 0;
			}
		}

		public bool Channel3Set
		{
			get
			{
				return (dataByteA & 4) != 0;
			}
		}

		public bool Channel4Set
		{
			get
			{
				return (dataByteA & 8) != 0;
			}
		}

		internal int Channel1Value
		{
			get
			{
				// For byte inputs, shift-or gives the same result as the multiply-add used by the
				// other channels. B=0x12 and C=0x34 give 4660, and the range is 0 to 65535.
				return (dataByteB << 8) | dataByteC;
			}
		}

		internal int Channel2Value
		{
			get
			{
				return (dataByteD * 256) + RawByte5;
			}
		}

		internal int Channel3Value
		{
			get
			{
				return (RawByte6 * 256) + RawByte7;
			}
		}

		internal int Channel4Value
		{
			get
			{
				return (RawByte8 * 256) + RawByte9;
			}
		}

		public string Channel1Text
		{
			get
			{
				if (Channel1Set)
				{
					return string.Format(StringTable.GetString(563), Channel1Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Channel2Text
		{
			get
			{
				if (Channel2Set)
				{
					return string.Format(StringTable.GetString(563), Channel2Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Channel3Text
		{
			get
			{
				if (Channel3Set)
				{
					return string.Format(StringTable.GetString(563), Channel3Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Channel4Text
		{
			get
			{
				if (Channel4Set)
				{
					return string.Format(StringTable.GetString(563), Channel4Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Channel1ShortText
		{
			get
			{
				if (Channel1Set)
				{
					return string.Format(StringTable.GetString(9822), Channel1Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Channel2ShortText
		{
			get
			{
				if (Channel2Set)
				{
					return string.Format(StringTable.GetString(9822), Channel2Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Channel3ShortText
		{
			get
			{
				if (Channel3Set)
				{
					return string.Format(StringTable.GetString(9822), Channel3Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public string Channel4ShortText
		{
			get
			{
				if (Channel4Set)
				{
					return string.Format(StringTable.GetString(9822), Channel4Value);
				}
				return StringTable.GetString(15434);
			}
		}

		public QuadValueFrame(byte[] data)
			: base(data)
		{
			// Indexing runs up to data[9], so arrays shorter than 10 bytes throw.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(969);
			unitSymbol = StringTable.GetString(988);
			dataByteA = data[1];
			dataByteB = data[2];
			dataByteC = data[3];
			dataByteD = data[4];
			RawByte5 = data[5];
			RawByte6 = data[6];
			RawByte7 = data[7];
			RawByte8 = data[8];
			RawByte9 = data[9];
		}
	}
}
