/*
 * Presents a 16-bit value as two parts, the value divided by 60 and the remainder, through two
 * format strings. The byte-array constructor rebuilds the reading from a sensor byte stored as the
 * enum value plus one, followed by a high and a low data byte.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class ClockReading : SensorReading {
        /// <summary>
        /// Integer division by 60: a raw value of 125 yields 2 here and 5 from MinuteValue.
        /// </summary>
        private int HourValue { get { return rawValue / 60; } }
        private int MinuteValue { get { return rawValue % 60; } }
        public string ClockText { get { return string.Format(StringTable.GetString(2057), HourValue, MinuteValue); } }
        public string LongClockText { get { return string.Format(StringTable.GetString(2067), HourValue, MinuteValue); } }

        public ClockReading(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(2444);
            this.unitSymbol = StringTable.GetString(2526);
        }

        public ClockReading(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(2444);
            this.unitSymbol = StringTable.GetString(2526);
            this.dataByteA = bytes[1];
            this.dataByteB = bytes[2];
            this.rawValue = (dataByteA << 8 | dataByteB);
        }
    }
}
