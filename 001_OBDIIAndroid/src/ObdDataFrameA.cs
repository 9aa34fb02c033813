/*
 * Unpacks a fixed-layout byte array into a sensor reading and turns its fields into display
 * strings that depend on the current region. The constructor copies bytes 1 through 11 into the
 * inherited dataByte fields and the int fields declared here, and every property recomputes its
 * value from those fields on each read. Bits 0 to 5 of dataByteA act as flags: each Display
 * property checks one flag, formats its value into a StringTable template when the flag is set,
 * and otherwise returns a fallback string. Whether a value is converted depends on
 * RegionInfo.CurrentRegion.IsMetric at the moment of the read.
 */
using System;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    public class ObdDataFrameA : SensorReading
    {

        /// <summary>
        /// Each field holds one input byte (0 to 255); ValueLowC is the low byte paired with the
        /// inherited dataByteD, and the High/Low pairs combine as big-endian 16-bit numbers.
        /// </summary>
        internal int ValueLowC;
        /// <summary>
        /// Raw temperature byte; TempCelsiusA subtracts 40, so 0 to 255 maps to -40 to 215.
        /// </summary>
        internal int TempA;
        internal int ValueHighD;
        internal int ValueLowD;
        internal int ValueHighE;
        internal int ValueLowE;
        internal int TempB;

        private string unitName;
        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        public bool StatusBit0
        {
            get
            {
                // The for statement never loops: its body returns false on the first test, so it
                // acts as an if, giving false when bit 0 (mask 1) of dataByteA is clear and true
                // when it is set. StatusBit1 to StatusBit5 repeat this with masks 2, 4, 8, 16 and
                // 32.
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
        /// High byte dataByteB and low byte dataByteC give 0 to 65535, times 10 gives 0 to 655350,
        /// well inside int range; for example 0x01 and 0x2C give 300, then 3000.
        /// </summary>
        internal int ScaledValueA
        {
            get { return ((dataByteB << 8) + dataByteC) * 10; }
        }

        internal int ScaledValueB
        {
            get { return ((dataByteD << 8) + ValueLowC) * 10; }
        }

        internal int TempCelsiusA
        {
            get { return TempA - 40; }
        }

        internal int ScaledValueC
        {
            get { return ((ValueHighD << 8) + ValueLowD) * 10; }
        }

        internal int ScaledValueD
        {
            get { return ((ValueHighE << 8) + ValueLowE) * 10; }
        }

        internal int TempCelsiusB
        {
            get { return TempB - 40; }
        }

        /// <summary>
        /// Gated by StatusBit0. Metric regions format ScaledValueA unchanged; other regions
        /// multiply it by 0.145037738 and use a different template, so 3000 becomes about 435.11.
        /// </summary>
        public string DisplayPressureA
        {
            get
            {
                double pressure = 0.0;
                if (StatusBit0)
                {
                    // The region is read on every call, so the same reading can render differently
                    // if the region setting changes.
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(6138),
                            pressure = ScaledValueA);

                    return String.Format(StringTable.GetString(6087),
                        pressure = ScaledValueA * 0.145037738);
                }

                // Returned whenever bit 0 is clear, regardless of the stored value bytes.
                return StringTable.GetString(383);
            }
        }

        public string DisplayPressureB
        {
            get
            {
                double pressure = 0.0;
                if (StatusBit1)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(6138),
                            pressure = ScaledValueB);

                    return String.Format(StringTable.GetString(6087),
                        pressure = ScaledValueB * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// The Fahrenheit branch uses integer arithmetic: multiplying before dividing keeps most
        /// precision, but /5 truncates toward zero, so 1 degree gives 9/5 = 1 and prints 33, while
        /// raw byte 90 gives 50 and prints 122.
        /// </summary>
        public string DisplayTempA
        {
            get
            {
                if (StatusBit2)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(5718),
                            TempCelsiusA);

                    return String.Format(StringTable.GetString(5696),
                        TempCelsiusA*9/5 +32);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// Same flag and factor as DisplayPressureA, but one template serves both regions and the
        /// fallback is string 15434 rather than 383.
        /// </summary>
        public string DisplayRateA
        {
            get
            {
                double rate;
                if (StatusBit0)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(5638),
                            rate = ScaledValueA);

                    return String.Format(StringTable.GetString(5638),
                        rate = ScaledValueA * 0.145037738);
                }

                return StringTable.GetString(15434);
            }
        }

        public string DisplayRateB
        {
            get
            {
                double rate;
                if (StatusBit1)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(5638),
                            rate = ScaledValueB);

                    return String.Format(StringTable.GetString(5638),
                        rate = ScaledValueB * 0.145037738);
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// Reads StatusBit2 and TempCelsiusA, the same flag and value as DisplayTempA, using one
        /// template for both regions and falling back to string 15434.
        /// </summary>
        public string DisplayTempB
        {
            get
            {
                if (StatusBit2)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(9822),
                            TempCelsiusA);

                    return String.Format(StringTable.GetString(9822),
                        TempCelsiusA*9/5 +32);
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// Bit 3 gates ScaledValueC, which combines input bytes 7 and 8 the same way as
        /// ScaledValueA.
        /// </summary>
        public string DisplayPressureC
        {
            get
            {
                double pressure = 0.0;
                if (StatusBit3)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(6138),
                            pressure = ScaledValueC);

                    return String.Format(StringTable.GetString(6087),
                        pressure = ScaledValueC * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// Bit 4 gates ScaledValueD, built from input bytes 9 and 10.
        /// </summary>
        public string DisplayPressureD
        {
            get
            {
                double pressure;
                if (StatusBit4)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(6138),
                            pressure = ScaledValueD);

                    return String.Format(StringTable.GetString(6087),
                        pressure = ScaledValueD * 0.145037738);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// Bit 5 gates TempCelsiusB, from input byte 11, with the same integer conversion as
        /// DisplayTempA.
        /// </summary>
        public string DisplayTempC
        {
            get
            {
                if (StatusBit5)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(5718),
                            TempCelsiusB);

                    return String.Format(StringTable.GetString(5696),
                        TempCelsiusB*9/5 +32);
                }

                return StringTable.GetString(383);
            }
        }

        /// <summary>
        /// Bit 3 and ScaledValueC again, with one template for both regions and string 15434 as
        /// fallback.
        /// </summary>
        public string DisplayRateC
        {
            get
            {
                double rate = 0.0;
                if (StatusBit3)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(5638),
                            rate = ScaledValueC);

                    return String.Format(StringTable.GetString(5638),
                        rate = ScaledValueC * 0.145037738);
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// Bit 4 and ScaledValueD, formatted like DisplayRateC.
        /// </summary>
        public string DisplayRateD
        {
            get
            {
                double rate;
                if (StatusBit4)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(5638),
                            rate = ScaledValueD);

                    return String.Format(StringTable.GetString(5638),
                        rate = ScaledValueD * 0.145037738);
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// Bit 5 and TempCelsiusB, formatted like DisplayTempB.
        /// </summary>
        public string DisplayTempD
        {
            get
            {
                if (StatusBit5)
                {
                    if (RegionInfo.CurrentRegion.IsMetric)
                        return String.Format(StringTable.GetString(9822),
                            TempCelsiusB);

                    return String.Format(StringTable.GetString(9822),
                        TempCelsiusB*9/5 +32);
                }

                return StringTable.GetString(15434);
            }
        }

        /// <summary>
        /// base(data) runs first; this body then reads indexes 0 through 11, so data must hold at
        /// least 12 bytes or an IndexOutOfRangeException is thrown.
        /// </summary>
        public ObdDataFrameA(byte[] data) : base(data)
        {
            // A first byte of 1 maps to Sensor value 0; a first byte of 0 gives -1, which the enum
            // cast accepts without any check.
            sensor = (Sensor) (data[0] - 1);
            displayName = StringTable.GetString(6109);
            // Unit strings are fixed from the region at construction, whereas the Display
            // properties consult the region again on every read.
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(644) : StringTable.GetString(6127);
            UnitName = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);

            // Byte 1 carries the six flag bits; bytes 2 to 11 carry the values.
            dataByteA = data[1];
            dataByteB = data[2];
            dataByteC = data[3];
            dataByteD = data[4];
            ValueLowC = data[5];
            TempA = data[6];
            ValueHighD = data[7];
            ValueLowD = data[8];
            ValueHighE = data[9];
            ValueLowE = data[10];
            TempB = data[11];
        }
    }
}
