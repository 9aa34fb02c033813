/*
 * Turns a fixed-layout byte message of at least 14 bytes into flag bits and five 16-bit readings
 * with display strings. The constructor takes the sensor from byte 0 minus one and copies bytes 1
 * to 13 into the inherited data bytes A–D and nine extra fields. Each property recomputes its
 * result from those fields on every read. Bytes A, B and C are exposed bit by bit. Byte D with
 * byte 5, and the pairs 6–7, 8–9, 10–11 and 12–13, form five big-endian readings, and each reading
 * has two text forms that switch on RegionInfo.CurrentRegion.IsMetric.
 */
using System;
using System.Globalization;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class StatusMessage : SensorReading
    {
        /// <summary>
        /// Low byte of reading 1. Its high byte is the inherited dataByteD, so reading 1 starts at
        /// data[4].
        /// </summary>
        internal int Value1Low;
        /// <summary>
        /// The high/low pairs for readings 2 to 5 are filled from data[6] through data[13], in that
        /// order.
        /// </summary>
        internal int Value2High;
        internal int Value2Low;
        internal int Value3High;
        internal int Value3Low;
        internal int Value4High;
        internal int Value4Low;
        internal int Value5High;
        internal int Value5Low;

        /// <summary>
        /// Byte A exposes bits 0–3 and bit 7 only. Bits 4–6 have no property in this class.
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

        public bool Group1Bit7
        {
            get
            {
                return (dataByteA & 128) != 0;
            }
        }

        /// <summary>
        /// Bytes B and C each get one property per bit, 0 through 7. Each property tests the byte
        /// against a power-of-two mask.
        /// </summary>
        public bool Group2Bit0
        {
            get
            {
                return (dataByteB & 1) != 0;
            }
        }

        public bool Group2Bit1
        {
            get
            {
                return (dataByteB & 2) != 0;
            }
        }

        public bool Group2Bit2
        {
            get
            {
                return (dataByteB & 4) != 0;
            }
        }

        public bool Group2Bit3
        {
            get
            {
                return (dataByteB & 8) != 0;
            }
        }

        public bool Group2Bit4
        {
            get
            {
                return (dataByteB & 16) != 0;
            }
        }

        public bool Group2Bit5
        {
            get
            {
                return (dataByteB & 32) != 0;
            }
        }

        public bool Group2Bit6
        {
            get
            {
                return (dataByteB & 64) != 0;
            }
        }

        public bool Group2Bit7
        {
            get
            {
                return (dataByteB & 128) != 0;
            }
        }

        public bool Group3Bit0
        {
            get
            {
                return (dataByteC & 1) != 0;
            }
        }

        public bool Group3Bit1
        {
            get
            {
                return (dataByteC & 2) != 0;
            }
        }

        public bool Group3Bit2
        {
            get
            {
                return (dataByteC & 4) != 0;
            }
        }

        public bool Group3Bit3
        {
            get
            {
                return (dataByteC & 8) != 0;
            }
        }

        public bool Group3Bit4
        {
            get
            {
                return (dataByteC & 16) != 0;
            }
        }

        public bool Group3Bit5
        {
            get
            {
                return (dataByteC & 32) != 0;
            }
        }

        public bool Group3Bit6
        {
            get
            {
                return (dataByteC & 64) != 0;
            }
        }

        public bool Group3Bit7
        {
            get
            {
                return (dataByteC & 128) != 0;
            }
        }

        /// <summary>
        /// Big-endian combine: data[4] = 0x03 and data[5] = 0xE8 give 1000. Each reading lies
        /// between 0 and 65535.
        /// </summary>
        internal int Reading1
        {
            get
            {
                return dataByteD << 8 | Value1Low;
            }
        }

        internal int Reading2
        {
            get
            {
                return Value2High << 8 | Value2Low;
            }
        }

        internal int Reading3
        {
            get
            {
                return Value3High << 8 | Value3Low;
            }
        }

        internal int Reading4
        {
            get
            {
                return Value4High << 8 | Value4Low;
            }
        }

        internal int Reading5
        {
            get
            {
                return Value5High << 8 | Value5Low;
            }
        }

        public string Reading1Text
        {
            get
            {
                // Metric regions show the reading unchanged with entry 3539. Other regions use
                // entry 3551 and the reading * 62 / 100 in integer arithmetic, which truncates:
                // 1000 gives 620 and 150 gives 93. Multiplying before dividing keeps the digits,
                // and 65535 * 62 still fits in an int.
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(3539), Reading1) : String.Format(StringTable.GetString(3551), Reading1 * 62 / 100);
            }
        }


        /// <summary>
        /// Readings 2 to 5 repeat the Reading1Text pattern, each with its own combined value.
        /// </summary>
        public string Reading2Text
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(3539), Reading2) : String.Format(StringTable.GetString(3551), Reading2 * 62 / 100);
            }
        }


        public string Reading3Text
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(3539), Reading3) : String.Format(StringTable.GetString(3551), Reading3 * 62 / 100);
            }
        }

        public string Reading4Text
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(3539), Reading4) : String.Format(StringTable.GetString(3551), Reading4 * 62 / 100);
            }
        }

        public string Reading5Text
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(3539), Reading5) : String.Format(StringTable.GetString(3551), Reading5 * 62 / 100);
            }
        }

        /// <summary>
        /// The Plain variants use format entry 9822 in both branches, so the region changes only
        /// the number, with the same 62/100 integer scaling as the Text variants.
        /// </summary>
        public string Reading1Plain
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(9822), Reading1) : String.Format(StringTable.GetString(9822), Reading1 * 62 / 100);
            }
        }


        public string Reading2Plain
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(9822), Reading2) : String.Format(StringTable.GetString(9822), Reading2 * 62 / 100);
            }
        }


        public string Reading3Plain
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(9822), Reading3) : String.Format(StringTable.GetString(9822), Reading3 * 62 / 100);
            }
        }

        public string Reading4Plain
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(9822), Reading4) : String.Format(StringTable.GetString(9822), Reading4 * 62 / 100);
            }
        }

        public string Reading5Plain
        {
            get
            {
                return RegionInfo.CurrentRegion.IsMetric ? String.Format(StringTable.GetString(9822), Reading5) : String.Format(StringTable.GetString(9822), Reading5 * 62 / 100);
            }
        }

        /// <summary>
        /// The array must hold at least 14 bytes, or the indexing throws IndexOutOfRangeException.
        /// These assignments run after the base constructor has received the same array, so they
        /// replace any value it set in these fields.
        /// </summary>
        public StatusMessage(byte[] data)
            : base(data)
        {
            // Byte 0 carries the sensor code plus one, so a byte of 1 maps to enum value 0.
            sensor = (Sensor)(data[0] - 1);

            displayName = StringTable.GetString(911);
            unitSymbol = string.Empty;
            dataByteA = data[1];
            dataByteB = data[2];
            dataByteC = data[3];
            dataByteD = data[4];
            Value1Low = data[5];
            Value2High = data[6];
            Value2Low = data[7];
            Value3High = data[8];
            Value3Low = data[9];
            Value4High = data[10];
            Value4Low = data[11];
            Value5High = data[12];
            Value5Low = data[13];
        }
    }
}
