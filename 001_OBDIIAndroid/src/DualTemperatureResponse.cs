/*
 * Decodes a reply that carries two temperature readings and turns them into display text. The
 * constructor copies the flag byte and two raw bytes from the reply. Each reading is reported only
 * when its flag bit in the first data byte is set, and it is converted to Fahrenheit when the
 * current region is not metric. The flag getters also store their last result in static fields
 * shared by every instance.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class DualTemperatureResponse : SensorReading
    {
        /// <summary>
        /// Static, so it holds the result of the most recent FirstFlagSet read on any instance, not
        /// necessarily this one.
        /// </summary>
        internal static bool FirstFlagCache;

        public bool FirstFlagSet
        {
            get
            {
                if ((dataByteA & 0x01) == 0x01) { FirstFlagCache = true;return true; }
                else { FirstFlagCache = false; return false; }
            }
        }

        public bool SecondFlagSet
        {
            get
            {
                if ((dataByteA & 0x02) == 0x02) { SecondFlagCache = true; return true; }
                else { SecondFlagCache = false; return false; }
            }
        }

        /// <summary>
        /// Static like FirstFlagCache, so it is overwritten by whichever instance last read
        /// SecondFlagSet.
        /// </summary>
        internal static bool SecondFlagCache;

        /// <summary>
        /// The raw byte minus 40, so the range runs from -40 for 0 up to 215 for 255; for example
        /// 0x64 (100) gives 60.
        /// </summary>
        internal int FirstTemperatureCelsius
        {
            get
            {
                return dataByteB - 40;
            }
        }

        internal int SecondTemperatureCelsius
        {
            get
            {
                return dataByteC - 40;
            }
        }

        public string FirstTemperatureText
        {
            get
            {
                if (!FirstFlagSet) { return StringTable.GetString(383); }
                // Integer arithmetic truncates toward zero: 25 becomes 225 / 5 + 32 = 77, while -1
                // becomes -9 / 5 + 32 = 31.
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(5696), (FirstTemperatureCelsius * 9 / 5 + 32));
                return string.Format(StringTable.GetString(5718), FirstTemperatureCelsius);
            }
        }

        public string SecondTemperatureText
        {
            get
            {
                if (!SecondFlagSet) { return StringTable.GetString(383); }
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(5696), (SecondTemperatureCelsius * 9 / 5 + 32));
                return string.Format(StringTable.GetString(5718), SecondTemperatureCelsius);
            }
        }

        public string FirstTemperatureValueText
        {
            get
            {
                // Unlike FirstTemperatureText, both branches use the same format string; only the
                // number passed in changes with the region.
                if (!FirstFlagSet) { return StringTable.GetString(383); }
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(9822), (FirstTemperatureCelsius * 9 / 5 + 32));
                return string.Format(StringTable.GetString(9822), FirstTemperatureCelsius);
            }
        }

        public string SecondTemperatureValueText
        {
            get
            {
                if (!SecondFlagSet) { return StringTable.GetString(383); }
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(9822), (SecondTemperatureCelsius * 9 / 5 + 32));
                return string.Format(StringTable.GetString(9822), SecondTemperatureCelsius);
            }
        }

        #region Constructor
        /// <summary>
        /// Interpretate PID reply.
        /// </summary>
        public DualTemperatureResponse(byte[] pid)
            : base(pid)
        {
            // The first reply byte is one-based relative to the Sensor enum, so 1 maps to enum
            // value 0. The reply must hold at least four bytes, or indexing throws.
            sensor = (Sensor)(pid[0] - 1);
            displayName = StringTable.GetString(379);
            unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647)
                : StringTable.GetString(5747);
            dataByteA = pid[1];
            dataByteB = pid[2];
            dataByteC = pid[3];
        }
        #endregion
    }
}
