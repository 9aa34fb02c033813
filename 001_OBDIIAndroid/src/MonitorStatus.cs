namespace com.cynotec.OBDIIAndroid
{
	/// <summary>
	/// Splits one 32-bit status word into four bytes and exposes each bit as a localized string
	/// from StringTable, or as a flag and count for the top byte. Nothing is cached except the
	/// split bytes, so every getter recomputes its text on each call.
	/// </summary>
	public class MonitorStatus
	{
		/// <summary>
		/// The whole word as passed to the constructor; MilOn and DtcCount read its top byte from
		/// here rather than from byteA.
		/// </summary>
		private uint rawValue;

		private int selectedIndex;

		/// <summary>
		/// Set as a side effect each time BitThreeSupported is read, so it reflects only the last
		/// read of that getter.
		/// </summary>
		private bool bitThreeFlag;

		/// <summary>
		/// The four bytes of rawValue, most significant first, each in 0..255; the constructor
		/// fills them once and nothing in this class changes them afterwards.
		/// </summary>
		private int byteA;

		private int byteB;

		private int byteC;

		private int byteD;

		public int SelectedIndex
		{
			get
			{
				return selectedIndex;
			}
			set
			{
				selectedIndex = value;
			}
		}

		public bool MilOn
		{
			get
			{
				// Tests bit 7 of the top byte, so any word from 0x80000000 upward reports true.
				if (((rawValue >> 24) & 0x80u) == 0u)
				{
					return false;
				}
				return true;
			}
		}

		public uint DtcCount
		{
			get
			{
				// Keeps the low seven bits of the top byte, giving 0..127; for a word of
				// 0x81076504 the top byte is 0x81, so this returns 1 while MilOn is true.
				return (rawValue >> 24) & 0x7Fu;
			}
		}

		/// <summary>
		/// First-tier getters map one bit to one of two strings: the 15526 string when the bit is
		/// set and the 15531 string when it is clear. This one tests bit 0 of byteB.
		/// </summary>
		public string MisfireSupported
		{
			get
			{
				if ((byteB & 1) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string FuelSystemSupported
		{
			get
			{
				if ((byteB & 2) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ComprehensiveComponentSupported
		{
			get
			{
				if ((byteB & 4) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string BitThreeSupported
		{
			get
			{
				bool flag = (byteB & 8) != 0;
				// The bit is stored before returning, which is the only place bitThreeFlag is
				// written.
				bitThreeFlag = flag;
				if (!flag)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		/// <summary>
		/// Second-tier getters give one of three strings. They return the 15434 string when their
		/// paired first-tier getter does not return the 15526 string. Otherwise they return the
		/// 15522 string when their own bit is set, or the 15540 string when it is clear. Here the
		/// pair is MisfireSupported with bit 4 of byteB.
		/// </summary>
		public string BitFourSupported
		{
			get
			{
				// The gate compares the text of two lookups, so it separates the cases only as
				// long as the 15526 and 15531 strings differ.
				if (MisfireSupported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				// Example: byteB = 0x07 passes the gate, since bit 0 is set, but bit 4 (value 16)
				// is clear, so this returns the 15540 string.
				if ((byteB & 16) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		/// <summary>
		/// Same three-way pattern, paired with FuelSystemSupported and testing bit 5 of byteB.
		/// </summary>
		public string BitFiveSupported
		{
			get
			{
				if (FuelSystemSupported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteB & 32) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		/// <summary>
		/// Same three-way pattern, paired with ComprehensiveComponentSupported and testing bit 6 of
		/// byteB.
		/// </summary>
		public string BitSixSupported
		{
			get
			{
				if (ComprehensiveComponentSupported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteB & 64) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		/// <summary>
		/// Despite the ByteB prefix, this group of eight getters reads byteC, the third byte,
		/// testing bits 0 through 7 in turn.
		/// </summary>
		public string ByteBBit0Ready
		{
			get
			{
				if ((byteC & 1) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit1Ready
		{
			get
			{
				if ((byteC & 2) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit2Ready
		{
			get
			{
				if ((byteC & 4) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit3Ready
		{
			get
			{
				if ((byteC & 8) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit4Ready
		{
			get
			{
				if ((byteC & 16) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit5Ready
		{
			get
			{
				if ((byteC & 32) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit6Ready
		{
			get
			{
				if ((byteC & 64) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit7Ready
		{
			get
			{
				if ((byteC & 128) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		/// <summary>
		/// This group reads byteD, the lowest byte, gated by the byteC getter with the same bit
		/// number. Example: byteC = 0x65 and byteD = 0x04 give the 15540 string for bit 0, the
		/// 15434 string for bit 1 (byteC bit 1 is clear) and the 15522 string for bit 2.
		/// </summary>
		public string ByteABit0Ready
		{
			get
			{
				if (ByteBBit0Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 1) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit1Ready
		{
			get
			{
				if (ByteBBit1Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 2) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit2Ready
		{
			get
			{
				if (ByteBBit2Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 4) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit3Ready
		{
			get
			{
				if (ByteBBit3Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 8) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit4Ready
		{
			get
			{
				if (ByteBBit4Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 16) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit5Ready
		{
			get
			{
				if (ByteBBit5Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 32) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit6Ready
		{
			get
			{
				if (ByteBBit6Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 64) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit7Ready
		{
			get
			{
				if (ByteBBit7Ready != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 128) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		/// <summary>
		/// This set tests the same byteC bits as the matching Ready getters, so for any word each
		/// pair returns the same string. It covers only bits 0, 1, 3, 5, 6 and 7.
		/// </summary>
		public string ByteBBit0Supported
		{
			get
			{
				if ((byteC & 1) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit1Supported
		{
			get
			{
				if ((byteC & 2) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit3Supported
		{
			get
			{
				if ((byteC & 8) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit5Supported
		{
			get
			{
				if ((byteC & 32) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit6Supported
		{
			get
			{
				if ((byteC & 64) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		public string ByteBBit7Supported
		{
			get
			{
				if ((byteC & 128) == 0)
				{
					return StringTable.GetString(15531);
				}
				return StringTable.GetString(15526);
			}
		}

		/// <summary>
		/// Three-way pattern over byteD bit 0, gated by ByteBBit0Supported; the other Supported
		/// getters below follow it with their own bit.
		/// </summary>
		public string ByteABit0Supported
		{
			get
			{
				if (ByteBBit0Supported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 1) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit1Supported
		{
			get
			{
				if (ByteBBit1Supported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 2) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit3Supported
		{
			get
			{
				if (ByteBBit3Supported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 8) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit5Supported
		{
			get
			{
				if (ByteBBit5Supported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 32) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit6Supported
		{
			get
			{
				if (ByteBBit6Supported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 64) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		public string ByteABit7Supported
		{
			get
			{
				if (ByteBBit7Supported != StringTable.GetString(15526))
				{
					return StringTable.GetString(15434);
				}
				if ((byteD & 128) != 0)
				{
					return StringTable.GetString(15522);
				}
				return StringTable.GetString(15540);
			}
		}

		/// <summary>
		/// The constructor does no checking, since every uint value splits into four valid bytes.
		/// </summary>
		public MonitorStatus(uint ak)
		{
			rawValue = ak;
			byteA = (int)(ak >> 24);
			// Masking before the cast keeps the value under 0x01000000, so the int shift cannot go
			// negative; 0x81076504 gives 0x07.
			byteB = (int)(ak & 0xFF0000) >> 16;
			// Casting first can make the int negative for words of 0x80000000 and above, but the
			// 0xFF00 mask clears the sign bit, so the result stays in 0..255; 0x81076504 gives
			// 0x65.
			byteC = ((int)ak & 0xFF00) >> 8;
			byteD = (int)(ak & 0xFF);
		}
	}
}
