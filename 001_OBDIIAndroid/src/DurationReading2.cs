/*
 * Splits a two-byte value by 60 into quotient and remainder, the same way the clock reading does,
 * but with its own display name. The two constructors fetch different display-name entries, so the
 * label depends on whether the reading was built from a sensor and PID or from stored bytes.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class DurationReading2 : SensorReading {
        private int HourValue { get { return rawValue / 60; } }
        private int MinuteValue { get { return rawValue % 60; } }
        public string TimeText { get { return string.Format(StringTable.GetString(2057), HourValue, MinuteValue); } }
        public string LongTimeText { get { return string.Format(StringTable.GetString(2067), HourValue, MinuteValue); } }

        public DurationReading2(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(2087);
            this.unitSymbol = StringTable.GetString(2526);
        }

        public DurationReading2(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(2518);
            this.unitSymbol = StringTable.GetString(2526);
            this.dataByteA = bytes[1];
            this.dataByteB = bytes[2];
            // High byte first: bytes 0x01 and 0x2C give 300, which splits into 5 and 0.
            this.rawValue = (dataByteA << 8 | dataByteB);
        }
    }
}
