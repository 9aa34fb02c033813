/*
 * Decodes a reply with a flag byte and six one-byte values, and formats each value as a percentage
 * when its flag is set. Flags 1, 2, 4 and 5 scale the second, third, fifth and sixth data bytes
 * from 0..255 to 0..100. Flags 3 and 6 read the fourth and seventh data bytes as signed
 * percentages centred on 128. Every unset flag yields the same table string, and every set one
 * uses the same format string.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class PercentageFlagsResponse : SensorReading
    {
        internal int FifthDataByte;

        internal int SixthDataByte;

        internal int SeventhDataByte;

        /// <summary>
        /// Bits 0 to 5 of the first data byte gate the six text properties in order; bits 6 and 7
        /// are not read.
        /// </summary>
        public bool HasFlag1
        {
            get
            {
                if ((dataByteA & 0x01) == 0x01)
                    return true;
                else
                    return false;
            }
        }

        public bool HasFlag2
        {
            get
            {
                if ((dataByteA & 0x02) == 0x02)
                    return true;
                else
                    return false;
            }
        }

        public bool HasFlag3
        {
            get
            {
                if ((dataByteA & 0x04) == 0x04)
                    return true;
                else
                    return false;
            }
        }

        public bool HasFlag4
        {
            get
            {
                if ((dataByteA & 0x08) == 0x08)
                    return true;
                else
                    return false;
            }
        }

        public bool HasFlag5
        {
            get
            {
                if ((dataByteA & 0x10) == 0x10)
                    return true;
                else
                    return false;
            }
        }

        public bool HasFlag6
        {
            get
            {
                if ((dataByteA & 0x20) == 0x20)
                    return true;
                else
                    return false;
            }
        }

        internal double FirstPercentage
        {
            get
            {
                // 128 maps to 0, 0 to -100 and 255 to about 99.22; for example 192 gives 64 * 100
                // / 128 = 50.0. Floating-point division keeps the fraction.
                return (dataByteD - 128) * 100.0 / 128.0;
            }
        }

        internal double SecondPercentage
        {
            get
            {
                return (SeventhDataByte - 128) * 100.0 / 128.0;
            }
        }

        public string Flag1Text
        {
            get
            {
                if (HasFlag1)
                {
                    // 0 gives 0 and 255 gives 100; 128 gives about 50.2.
                    return string.Format(StringTable.GetString(5638), dataByteB * 100.0 / 255.0);
                }
                return StringTable.GetString(383);
            }
        }

        public string Flag2Text
        {
            get
            {
                if (HasFlag2)
                {
                    return string.Format(StringTable.GetString(5638), dataByteC * 100.0 / 255.0);
                }
                return StringTable.GetString(383);
            }
        }

        public string FirstPercentText
        {
            get
            {
                // The third flag pairs with the third value byte (the fourth data byte), which is
                // read as signed rather than scaled by 255.
                if (HasFlag3)
                {
                   
                    return string.Format(StringTable.GetString(5638), FirstPercentage);
                }
                return StringTable.GetString(383);
            }
        }

        public string Flag4Text
        {
            get
            {
                if (HasFlag4)
                {
                    // The fourth flag pairs with the fifth data byte, scaled over 255 like flags 1
                    // and 2.
                    return string.Format(StringTable.GetString(5638), FifthDataByte * 100.0 / 255.0);
                }
                return StringTable.GetString(383);
            }
        }

        public string Flag5Text
        {
            get
            {
                if (HasFlag5)
                {
                    return string.Format(StringTable.GetString(5638), SixthDataByte * 100.0 / 255.0);
                }
                return StringTable.GetString(383);
            }
        }

        public string SecondPercentText
        {
            get
            {
                if (HasFlag6)
                {
                   
                    // As with flag 3, the sixth flag pairs with the last value byte, read as
                    // signed.
                    return string.Format(StringTable.GetString(5638), SecondPercentage);
                }
                return StringTable.GetString(383);
            }
        }

        #region Constructor
        ///<summary>
        ///Interpretate PID reply.
        ///</summary>
        public PercentageFlagsResponse(byte[] pid)
            : base(pid)
        {
            // The reply must hold at least eight bytes. pid[0] minus one selects the Sensor enum
            // value, and the unit symbol does not depend on the region.
            sensor = (Sensor)(pid[0] - 1);
            displayName = StringTable.GetString(297);
            unitSymbol = StringTable.GetString(5698);
            dataByteA = pid[1];
            dataByteB = pid[2];
            dataByteC = pid[3];
            dataByteD = pid[4];
            FifthDataByte = pid[5];
            SixthDataByte = pid[6];
            SeventhDataByte = pid[7];
        }
        #endregion
    }
}
