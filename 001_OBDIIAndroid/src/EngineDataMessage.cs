/*
 * Turns a fixed-layout byte message into display strings, one per field. The constructor takes the
 * sensor from byte 0 minus one and copies bytes 1 to 7 into the inherited data bytes and three
 * extra fields. Each property works out its result from those stored values every time it is read.
 * Byte A acts as a set of gate bits: each text property checks its bit first and returns the same
 * placeholder entry 15434 when that bit is clear. Byte B carries two-way states, byte C a 0–255
 * load, and bytes 4–7 form two big-endian 16-bit values.
 */
using System;
using System.Globalization;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class EngineDataMessage : SensorReading
    {
        /// <summary>
        /// Low byte of the first 16-bit value. Its high byte is the inherited dataByteD, so
        /// RawValue1 spans data[4] and data[5].
        /// </summary>
        internal int Value1Low;
        /// <summary>
        /// High and low bytes of the second 16-bit value, filled from data[6] and data[7].
        /// </summary>
        internal int Value2High;
        internal int Value2Low;

        /// <summary>
        /// Bits 0 to 6 of byte A each gate one group of text properties below. No property here
        /// reads bit 7.
        /// </summary>
        public bool Group1Bit0
        {
            get
            {
                return (dataByteA & 1) != 0;
            }
        }

        public bool Group1Bit1
        {
            get
            {
                return (dataByteA & 2) != 0;
            }
        }

        public bool Group1Bit2
        {
            get
            {
                return (dataByteA & 4) != 0;
            }
        }

        public bool Group1Bit3
        {
            get
            {
                return (dataByteA & 8) != 0;
            }
        }

        public bool Group1Bit4
        {
            get
            {
                return (dataByteA & 16) != 0;
            }
        }

        public bool Group1Bit5
        {
            get
            {
                return (dataByteA & 32) != 0;
            }
        }

        public bool Group1Bit6
        {
            get
            {
                return (dataByteA & 64) != 0;
            }
        }

        /// <summary>
        /// Status1Text to Status4Text share one pattern: bit n of byte A turns the field on, and
        /// bit n of byte B chooses between two entries, the first one when the B bit is clear.
        /// </summary>
        public string Status1Text
        {
            get
            {
                var flag = Group1Bit0;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                return (dataByteB & 1) == 0 ? StringTable.GetString(926) : StringTable.GetString(942);
            }
        }

        public string Status2Text
        {
            get
            {
                var flag = Group1Bit1;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                return (dataByteB & 2) == 0 ? StringTable.GetString(930) : StringTable.GetString(3148);
            }
        }

        public string Status3Text
        {
            get
            {
                var flag = Group1Bit2;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                return (dataByteB & 4) == 0 ? StringTable.GetString(954) : StringTable.GetString(945);
            }
        }

        public string Status4Text
        {
            get
            {
                var flag = Group1Bit3;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                return (dataByteB & 8) == 0 ? StringTable.GetString(926) : StringTable.GetString(836);
            }
        }

        /// <summary>
        /// Scales byte C from 0–255 to 0–100. For example, 128 gives 128 * 100 / 255 ≈ 50.2. The
        /// 100d keeps the arithmetic in double, so the division does not truncate.
        /// </summary>
        internal double LoadPercent
        {
            get
            {
                return dataByteC * 100d / 255d;
            }
        }

        /// <summary>
        /// Big-endian combine: data[4] = 0x01 and data[5] = 0x2C give 0x012C = 300. Both parts come
        /// from bytes, so the result lies between 0 and 65535.
        /// </summary>
        internal int RawValue1
        {
            get
            {
                return dataByteD << 8 | Value1Low;
            }
        }

        /// <summary>
        /// Same combine for data[6] and data[7]. For example, 0x03 and 0xE8 give 1000.
        /// </summary>
        internal int RawValue2
        {
            get
            {
                return Value2High << 8 | Value2Low;
            }
        }

        public string LoadText
        {
            get
            {
                // Shows LoadPercent through format entry 5797 only when bit 4 of byte A is set.
                return Group1Bit4 ? String.Format(StringTable.GetString(5797), LoadPercent) : StringTable.GetString(15434);
            }
        }

        public string RuntimeText
        {
            get
            {
                var flag = Group1Bit5;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                // RawValue1 is taken as seconds, so 300 gives 0 hours and 5 minutes. The hours
                // come from truncating TotalHours, so a span past 24 hours keeps counting rather
                // than wrapping as TimeSpan.Hours would.
                var timeSpan = TimeSpan.FromSeconds(RawValue1);
                return string.Format(StringTable.GetString(856), (int)timeSpan.TotalHours, timeSpan.Minutes);
            }
        }

        public string DistanceText
        {
            get
            {
                var flag = Group1Bit6;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                // RegionInfo.CurrentRegion follows the current culture, so this branch can change
                // with device settings. Non-metric regions get RawValue2 * 62 / 100 in integer
                // arithmetic, which truncates: 1000 gives 620 and 7 gives 4.
                if (!RegionInfo.CurrentRegion.IsMetric)
                {
                    return String.Format(StringTable.GetString(866), RawValue2 * 62 / 100);
                }

                return String.Format(StringTable.GetString(887), RawValue2);
            }
        }

        /// <summary>
        /// Same gate bit and value as LoadText, but formatted with entry 5638.
        /// </summary>
        public string LoadAltText
        {
            get
            {
                return Group1Bit4 ? String.Format(StringTable.GetString(5638), LoadPercent) : StringTable.GetString(15434);
            }
        }

        public string RuntimeAltText
        {
            get
            {
                var flag = Group1Bit5;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                var timeSpan = TimeSpan.FromSeconds(RawValue1);
                // Unlike RuntimeText, this passes TotalHours uncast, so the hours argument keeps
                // its fraction: 5400 seconds gives 1.5 hours and 30 minutes.
                return string.Format(StringTable.GetString(781), timeSpan.TotalHours, timeSpan.Minutes);
            }
        }

        public string DistanceAltText
        {
            get
            {
                var flag = Group1Bit6;
                if (!flag)
                {
                    return StringTable.GetString(15434);
                }

                // Both branches use format entry 9822. Only the number changes, scaled by 62/100
                // outside metric regions.
                if (!RegionInfo.CurrentRegion.IsMetric)
                {
                    return String.Format(StringTable.GetString(9822), RawValue2 * 62 / 100);
                }

                return String.Format(StringTable.GetString(9822), RawValue2);
            }
        }

        /// <summary>
        /// The array needs at least 8 bytes, or the indexing below throws IndexOutOfRangeException.
        /// The body runs after the base constructor, so these assignments replace anything the base
        /// set in these fields.
        /// </summary>
        public EngineDataMessage(byte[] data)
            : base(data)
        {
            // Byte 0 holds the sensor code plus one, so a byte of 1 maps to enum value 0.
            sensor = (Sensor)(data[0] - 1);

            displayName = StringTable.GetString(797);
            unitSymbol = string.Empty;
            dataByteA = data[1];
            dataByteB = data[2];
            dataByteC = data[3];
            dataByteD = data[4];
            Value1Low = data[5];
            Value2High = data[6];
            Value2Low = data[7];
        }
    }
}
