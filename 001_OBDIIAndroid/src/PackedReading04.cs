/*
 * Splits one packed integer reading into three byte-sized parts and scales each by 0.04, ten times
 * the 0.004 variant. The middle and low parts are masked bytes, and the high part is everything
 * from bit 16 up. All texts use format entry 31751. The constructor sets the name and unit entries
 * once the base has stored the sensor and value.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class PackedReading04 : SensorReading
    {
        /// <summary>
        /// Example: rawValue 0x123456 gives high 18 → 0.72, middle 52 → 2.08, low 86 → 3.44.
        /// </summary>
        private double middleByteValue
        {
            get
            {
                return ((double)((rawValue & 0xFF00) >> 8)) * 0.04;
            }
        }

        private double lowByteValue
        {
            get
            {
                return ((double)(rawValue & 0xFF)) * 0.04;
            }
        }

        private double highByteValue
        {
            get
            {
                // Not masked to one byte, so bits above bit 23 feed into this value too.
                return ((double)(rawValue >> 16)) * 0.04;
            }
        }

        public string HighByteText
        {
            get
            {
                return String.Format(StringTable.GetString(31751), highByteValue);
            }
        }

        public string MiddleByteText
        {
            get
            {
                return String.Format(StringTable.GetString(31751), middleByteValue);
            }
        }

        public string LowByteText
        {
            get
            {
                return String.Format(StringTable.GetString(31751), lowByteValue);
            }
        }

        public PackedReading04(Sensor sensorType, int value)
            : base(sensorType, value)
        {
            displayName = StringTable.GetString(32101);
            unitSymbol = StringTable.GetString(32196);
        }
    }
}
