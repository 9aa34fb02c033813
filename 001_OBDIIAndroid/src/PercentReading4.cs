/*
 * Parses a six-byte sensor response into four percentage values and turns them into display
 * strings. The constructor copies the bytes into the base class's data fields and RawValue4, and
 * every getter computes its result from those fields on each call, so nothing is cached. Each of
 * the four values is paired with one of the low four bits of dataByteA. When that bit is clear,
 * both its Text and Label strings return string 383 instead of a formatted number.
 */
namespace com.cynotec.OBDIIAndroid
{
    public class PercentReading4 : SensorReading
    {
        /// <summary>
        /// Holds response[5], the raw byte for the fourth value, next to the base class's dataByteA
        /// to dataByteD.
        /// </summary>
        internal int RawValue4;

        public PercentReading4(byte[] response) : base(response)
        {
            // response must hold at least six bytes or the indexing in this constructor throws.
            // Byte 0 minus one is the Sensor enum value, so a byte 0 of 1 maps to enum value 0.
            sensor = (Sensor)(response[0] - 1);
            displayName = StringTable.GetString(711);
            unitSymbol = StringTable.GetString(5698);

            // dataByteA is the flag byte. dataByteB, dataByteC, dataByteD and RawValue4 are the
            // four raw values, in order.
            dataByteA = response[1];
            dataByteB = response[2];
            dataByteC = response[3];
            dataByteD = response[4];
            RawValue4 = response[5];
        }

        /// <summary>
        /// Bits of dataByteA gate Percent1 to Percent4 in order: bit value 1 for the first, 2 for
        /// the second, 4 for the third and 8 for the fourth. The upper four bits are not read by
        /// this class.
        /// </summary>
        public bool HasPercentFlag1
        {
            get
            {
                return (dataByteA & 1) != 0;
            }
        }

        public bool HasPercentFlag2
        {
            get
            {
                return (dataByteA & 2) != 0;
            }
        }

        public bool HasPercentFlag4
        {
            get
            {
                return (dataByteA & 4) != 0;
            }
        }

        public bool HasPercentFlag8
        {
            get
            {
                return (dataByteA & 8) != 0;
            }
        }

        /// <summary>
        /// Integer math maps a raw byte of 0..255 onto 0..204 and truncates. Raw 125 gives 100, raw
        /// 63 gives 6300/125 = 50 (the .4 is dropped), and raw 255 gives 204.
        /// </summary>
        private int ScaledPercent1
        {
            get
            {
                return dataByteB * 100 / 125;
            }
        }

        private int ScaledPercent2
        {
            get
            {
                return dataByteC * 100 / 125;
            }
        }

        private int ScaledPercent3
        {
            get
            {
                return dataByteD * 100 / 125;
            }
        }

        private int ScaledPercent4
        {
            get
            {
                return RawValue4 * 100 / 125;
            }
        }

        /// <summary>
        /// The double is built from an int, so it never carries a fractional part.
        /// </summary>
        public double Percent1
        {
            get
            {
                return ScaledPercent1;
            }
        }

        public double Percent2
        {
            get
            {
                return ScaledPercent2;
            }
        }

        public double Percent3
        {
            get
            {
                return ScaledPercent3;
            }
        }

        public double Percent4
        {
            get
            {
                return ScaledPercent4;
            }
        }

        public string Percent1Text
        {
            get
            {
                // Uses format 5638, while the Label variants use 5797. Both receive the same
                // number and share the 383 fallback.
                if (HasPercentFlag1 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5638), Percent1);
            }
        }

        public string Percent2Text
        {
            get
            {
                if (HasPercentFlag2 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5638), Percent2);
            }
        }

        public string Percent3Text
        {
            get
            {
                // Percent3 checks bit value 4, not 3, which follows the bit order used by the flag
                // properties.
                if (HasPercentFlag4 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5638), Percent3);
            }
        }

        public string Percent4Text
        {
            get
            {
                if (HasPercentFlag8 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5638), Percent4);
            }
        }

        public string Percent1Label
        {
            get
            {
                if (HasPercentFlag1 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5797), Percent1);
            }
        }

        public string Percent2Label
        {
            get
            {
                if (HasPercentFlag2 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5797), Percent2);
            }
        }

        public string Percent3Label
        {
            get
            {
                if (HasPercentFlag4 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5797), Percent3);
            }
        }

        public string Percent4Label
        {
            get
            {
                if (HasPercentFlag8 == false)
                {
                    return StringTable.GetString(383);
                }
                return string.Format(StringTable.GetString(5797), Percent4);
            }
        }
    }
}
