/*
 * Parses a six-byte sensor response into four temperatures, each gated and range-selected by bits
 * of the status byte dataByteA. The constructor stores the raw bytes. Every getter decodes from
 * them through Decode, and FormatTemperature then shows either Celsius or a Fahrenheit conversion,
 * chosen by RegionInfo.CurrentRegion.IsMetric. The low-nibble bits select the plain offset for
 * values one to four, and the high-nibble bits select a four-times scale. When neither bit is set,
 * the value is shown as string 383.
 */
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    public class TemperatureReading4 : SensorReading
    {
        internal int RawValue4;

        public TemperatureReading4(byte[] response) : base(response)
        {
            // response needs at least six bytes. Byte 0 minus one is the Sensor enum value.
            sensor = (Sensor)(response[0] - 1);
            displayName = StringTable.GetString(311);
            // The unit symbol is fixed when the object is built, whereas FormatTemperature reads
            // the region again on every call.
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);

            // dataByteA is the status byte. The next four bytes are the raw temperatures for
            // values one to four.
            dataByteA = response[1];
            dataByteB = response[2];
            dataByteC = response[3];
            dataByteD = response[4];
            RawValue4 = response[5];
        }

        public bool HasStatusBit1
        {
            get
            {
                return (dataByteA & 1) != 0;
            }
        }

        public bool HasStatusBit2
        {
            get
            {
                return (dataByteA & 2) != 0;
            }
        }

        public bool HasStatusBit4
        {
            get
            {
                return (dataByteA & 4) != 0;
            }
        }

        public bool HasStatusBit8
        {
            get
            {
                return (dataByteA & 8) != 0;
            }
        }

        public bool HasStatusBit16
        {
            get
            {
                return (dataByteA & 16) != 0;
            }
        }

        public bool HasStatusBit32
        {
            get
            {
                return (dataByteA & 32) != 0;
            }
        }

        public bool HasStatusBit64
        {
            get
            {
                return (dataByteA & 64) != 0;
            }
        }

        public bool HasStatusBit128
        {
            get
            {
                return (dataByteA & 128) != 0;
            }
        }

        /// <summary>
        /// Each value pairs a low bit 2^n with a high bit 2^(n+4): Temperature1 uses 1 and 16, and
        /// Temperature4 uses 8 and 128.
        /// </summary>
        internal int Temperature1
        {
            get
            {
                return Decode(dataByteB, HasStatusBit1, HasStatusBit16);
            }
        }

        internal int Temperature2
        {
            get
            {
                return Decode(dataByteC, HasStatusBit2, HasStatusBit32);
            }
        }

        internal int Temperature3
        {
            get
            {
                return Decode(dataByteD, HasStatusBit4, HasStatusBit64);
            }
        }

        internal int Temperature4
        {
            get
            {
                return Decode(RawValue4, HasStatusBit8, HasStatusBit128);
            }
        }

        public string Temperature1Text
        {
            get
            {
                // Counts as supported when either range bit is set, which is exactly when Decode
                // returns a computed value rather than its 0 fallback.
                return FormatTemperature(Temperature1, HasStatusBit1 || HasStatusBit16, 5718, 5696);
            }
        }

        public string Temperature2Text
        {
            get
            {
                return FormatTemperature(Temperature2, HasStatusBit2 || HasStatusBit32, 5718, 5696);
            }
        }

        public string Temperature3Text
        {
            get
            {
                return FormatTemperature(Temperature3, HasStatusBit4 || HasStatusBit64, 5718, 5696);
            }
        }

        public string Temperature4Text
        {
            get
            {
                return FormatTemperature(Temperature4, HasStatusBit8 || HasStatusBit128, 5718, 5696);
            }
        }

        public string Temperature1Display
        {
            get
            {
                // Passes 9822 as both format ids, so the format string is the same in every
                // region. Non-metric regions still get the converted Fahrenheit number.
                return FormatTemperature(Temperature1, HasStatusBit1 || HasStatusBit16, 9822, 9822);
            }
        }

        public string Temperature2Display
        {
            get
            {
                return FormatTemperature(Temperature2, HasStatusBit2 || HasStatusBit32, 9822, 9822);
            }
        }

        public string Temperature3Display
        {
            get
            {
                return FormatTemperature(Temperature3, HasStatusBit4 || HasStatusBit64, 9822, 9822);
            }
        }

        public string Temperature4Display
        {
            get
            {
                return FormatTemperature(Temperature4, HasStatusBit8 || HasStatusBit128, 9822, 9822);
            }
        }

        /// <summary>
        /// The normal-range bit wins when both bits are set. Raw 100 gives 60 in the normal range
        /// and 100*4-40 = 360 in the extended one; raw 0 gives -40 either way. Returns 0 when
        /// neither bit is set, and callers hide that case by checking the same bits.
        /// </summary>
        private static int Decode(int raw, bool normalRange, bool extendedRange)
        {
            if (normalRange)
            {
                return raw - 40;
            }
            if (extendedRange)
            {
                return raw * 4 - 40;
            }
            return 0;
        }

        /// <summary>
        /// Returns string 383 when the value is unsupported. The Fahrenheit path uses integer math
        /// that truncates toward zero: 60 gives 540/5+32 = 140, -40 stays -40, and 1 gives 9/5+32 =
        /// 33 rather than 33.8.
        /// </summary>
        private static string FormatTemperature(int celsius, bool supported, int metricFormatId, int imperialFormatId)
        {
            if (supported == false)
            {
                return StringTable.GetString(383);
            }
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                return string.Format(StringTable.GetString(metricFormatId), celsius);
            }
            return string.Format(StringTable.GetString(imperialFormatId), celsius * 9 / 5 + 32);
        }
    }
}
