/*
 * Splits one packed integer reading into three byte-sized parts and scales each by 0.005. The low
 * and middle parts are single masked bytes, and the high part is the value shifted right by 16.
 * Every text uses format entry 4205. The constructor fixes the display name and unit entries after
 * the base stores the sensor and value.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class PackedReading005 : SensorReading
    {
        /// <summary>
        /// Example: rawValue 0x0A1464 gives high 10 → 0.05, middle 20 → 0.1, low 100 → 0.5.
        /// </summary>
        private double middleByteValue
        {
            get
            {
                return ((double)((rawValue & 0xFF00) >> 8)) * 0.005;
            }
        }

        private double lowByteValue
        {
            get
            {
                return ((double)(rawValue & 0xFF)) * 0.005;
            }
        }

        private double highByteValue
        {
            get
            {
                // Unmasked shift, so bits above bit 23 add to the high value as well.
                return ((double)(rawValue >> 16)) * 0.005;
            }
        }

        public string HighByteText
        {
            get
            {
                return String.Format(StringTable.GetString(4205), highByteValue);
            }
        }

        public string MiddleByteText
        {
            get
            {
                return String.Format(StringTable.GetString(4205), middleByteValue);
            }
        }

        public string LowByteText
        {
            get
            {
                return String.Format(StringTable.GetString(4205), lowByteValue);
            }
        }

        public PackedReading005(Sensor sensorType, int value)
            : base(sensorType, value)
        {
            displayName = StringTable.GetString(32139);
            unitSymbol = StringTable.GetString(31983);
        }
    }
}
