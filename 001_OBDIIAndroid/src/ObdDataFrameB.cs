/*
 * Decodes a byte array of at least eleven bytes into a sensor reading whose 16-bit values are
 * multiplied by ScaleFactor and rendered as strings that depend on the region. The constructor
 * copies bytes 1 through 10 into inherited dataByte fields and the ints declared here, and each
 * property recomputes from those fields on read. Bits 0, 1, 3 and 4 of dataByteA gate four scaled
 * values, while bits 2 and 5 gate two two-bit codes packed into StatusCode. PrimaryValueA returns
 * a single number, taking the bit 1 value ahead of the bit 4 value and converting it outside
 * metric regions.
 */
using System;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    public class ObdDataFrameB : SensorReading
    {
        /// <summary>
        /// Single input bytes (0 to 255); ValueLowA pairs with the inherited dataByteD, the B and C
        /// High/Low pairs form big-endian 16-bit values, and StatusCode packs two two-bit codes.
        /// </summary>
        internal int ValueLowA;
        internal int ValueHighB;
        internal int ValueLowB;
        internal int ValueHighC;
        internal int ValueLowC;
        internal int StatusCode;

        public bool StatusBit0
        {
            get
            {
                // The for statement acts as an if: its body returns false on the first test when
                // bit 0 of dataByteA is clear, otherwise true. StatusBit1 to StatusBit5 use masks
                // 2, 4, 8, 16 and 32.
                for (int mask = 1; (dataByteA & mask) == 0;)
                    return false;
                return true;
            }
        }

        public bool StatusBit1
        {
            get
            {
                for (int mask = 2; (dataByteA & mask) == 0;)
                    return false;
                return true;
            }
        }

        public bool StatusBit2
        {
            get
            {
                for (int mask = 4; (dataByteA & mask) == 0;)
                    return false;
                return true;
            }
        }

        public bool StatusBit3
        {
            get
            {
                for (int mask = 8; (dataByteA & mask) == 0;)
                    return false;
                return true;
            }
        }

        public bool StatusBit4
        {
            get
            {
                for (int mask = 16; (dataByteA & mask) == 0;)
                    return false;
                return true;
            }
        }


        public bool StatusBit5
        {
            get
            {
                for (int mask = 32; (dataByteA & mask) == 0;)
                    return false;
                return true;
            }
        }


        /// <summary>
        /// Both branches yield 0.0 when neither bit 1 nor bit 4 is set.
        /// </summary>
        public double PrimaryValueA
        {
            get
            {
                if (!RegionInfo.CurrentRegion.IsMetric) return ConvertedPressure;
                return RawPressure;
            }
        }

        private double RawPressure
        {
            get
            {
                // Acts as an if: when bit 1 is set this returns at once, so the bit 4 value is
                // used only when bit 1 is clear. For example dataByteD 0x0C and ValueLowA 0x80
                // give 3200, times 0.03125 is 100.0.
                for (bool supported = StatusBit1; supported == true;)
                    return ((dataByteD << 8) + ValueLowA)*ScaleFactor;

                if (StatusBit4)
                    return ((ValueHighC << 8) + ValueLowC)*ScaleFactor;

                return 0.0;
            }
        }

        private double ConvertedPressure
        {
            // Same factor the Display properties apply in non-metric regions, so 100.0 becomes
            // about 14.50.
            get { return RawPressure*0.145037738; }
        }

        /// <summary>
        /// Values here carry ScaleFactor and so are fractional: bytes 0x01 and 0x00 give 256 *
        /// 0.03125 = 8.0, or about 1.16 after the non-metric factor. One template serves both
        /// regions.
        /// </summary>
        public string DisplayPressureA
        {
            get
            {
                double pressure = 0.0;
                if (StatusBit0)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(4313), pressure=((dataByteB << 8) + dataByteC)*ScaleFactor);

                    return String.Format(StringTable.GetString(4313),
                        pressure = ((dataByteB << 8) + dataByteC) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// Computes the same number as the first RawPressure branch, independently of it.
        /// </summary>
        public string DisplayPressureB
        {
            get
            {
                double pressure= 0.0;
                if (StatusBit1)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(4313), pressure = ((dataByteD << 8) + ValueLowA)*ScaleFactor);

                    return String.Format(StringTable.GetString(4313),
                        pressure = ((dataByteD << 8) + ValueLowA) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// Bit 3 gates the ValueHighB/ValueLowB pair.
        /// </summary>
        public string DisplayPressureC
        {
            get
            {
                double pressure = 0.0;
                if (StatusBit3)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(4313), pressure =((ValueHighB << 8) + ValueLowB)*ScaleFactor);

                    return String.Format(StringTable.GetString(4313),
                        pressure = ((ValueHighB << 8) + ValueLowB) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// Bit 4 gates the ValueHighC/ValueLowC pair, the second RawPressure source; its fallback
        /// is string 15434, not 383.
        /// </summary>
        public string DisplayPressureD
        {
            get
            {
                double pressure = 0.0;
                if (StatusBit4)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(4313),
                           pressure =((ValueHighC << 8) + ValueLowC)*ScaleFactor);

                    return String.Format(StringTable.GetString(4313),
                        pressure = ((ValueHighC << 8) + ValueLowC) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// Same value as DisplayPressureA, but metric and non-metric regions use different
        /// templates.
        /// </summary>
        public string DisplayRateA
        {
            get
            {
                double rate = 0.0;
                if (StatusBit0)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(662),
                            rate =((dataByteB << 8) + dataByteC)*ScaleFactor);

                    return String.Format(StringTable.GetString(640),
                        rate = ((dataByteB << 8) + dataByteC) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        public string DisplayRateB
        {
            get
            {
                double rate = 0.0;
                if (StatusBit1)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(662),
                            rate = ((dataByteD << 8) + ValueLowA)*ScaleFactor);

                    return String.Format(StringTable.GetString(640),
                        rate = ((dataByteD << 8) + ValueLowA) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        public string DisplayRateC
        {
            get
            {
                double rate = 0.0;
                if (StatusBit3)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(662),
                            rate= ((ValueHighB << 8) + ValueLowB)*ScaleFactor);

                    return String.Format(StringTable.GetString(640),
                        rate = ((ValueHighB << 8) + ValueLowB) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        public string DisplayRateD
        {
            get
            {
                double rate = 0.0;
                if (StatusBit4)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(662),
                            rate=((ValueHighC << 8) + ValueLowC)*ScaleFactor);

                    return String.Format(StringTable.GetString(640),
                        rate = ((ValueHighC << 8) + ValueLowC) * ScaleFactor * 0.145037738);
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// Bit 2 gates the low two-bit code of StatusCode.
        /// </summary>
        public string DisplayStatusA
        {
            get
            {
                int code = 0;
                if (StatusBit2)
                {
                    // Masking with 3 keeps bits 0 and 1, so the code ranges 0 to 3 and each value
                    // picks its own string; StatusCode 0x0E (14) gives 2.
                    switch (code = StatusCode & 3)
                    {
                        case 0:
                            return StringTable.GetString(684);
                        case 1:
                            return StringTable.GetString(5872);
                        case 2:
                            return StringTable.GetString(5775);
                        case 3:
                            return StringTable.GetString(694);
                        default:
                            return StringTable.GetString(693);
                    }
                }

                return StringTable.GetString(15434);
            }
        }

        public string DisplayStatusB
        {
            get
            {
                int code = 0;
                if (StatusBit5)
                {
                    // Mask 12 keeps bits 2 and 3 without shifting, so the cases are 0, 4, 8 and
                    // 12; 0x0E gives 12. They map to the same strings, in the same order, as
                    // DisplayStatusA.
                    switch (code = StatusCode & 12)
                    {
                        case 0:
                            return StringTable.GetString(684);
                        case 4:
                            return StringTable.GetString(5872);
                        case 8:
                            return StringTable.GetString(5775);
                        case 12:
                            return StringTable.GetString(694);
                        default:
                            return StringTable.GetString(693);
                    }
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// 0.03125 is 1/32, so the 16-bit maximum 65535 scales to 2047.96875. As a field
        /// initializer it is set before the base constructor and this class's constructor body run.
        /// </summary>
        internal double ScaleFactor = 0.03125;

        /// <summary>
        /// Reads indexes 0 through 10, so data needs at least 11 bytes or an
        /// IndexOutOfRangeException is thrown after base(data) has run.
        /// </summary>
        public ObdDataFrameB(byte[] data) : base(data)
        {
            // A first byte of 1 maps to Sensor value 0; the cast performs no range check.
            sensor = (Sensor) (data[0] - 1);
            displayName = StringTable.GetString(586);
            // The unit symbol is fixed from the region at construction; the Display properties
            // check the region again on each read.
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127);

            dataByteA = data[1];
            dataByteB = data[2];
            dataByteC = data[3];
            dataByteD = data[4];
            ValueLowA = data[5];
            ValueHighB = data[6];
            ValueLowB = data[7];
            ValueHighC = data[8];
            ValueLowC = data[9];
            StatusCode = data[10];
        }
    }
}
