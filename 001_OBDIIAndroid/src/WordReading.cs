/*
 * Holds the first of four data bytes in a static field shared by every instance and scales it by
 * 10 / 65535. The other three bytes are stored but are not combined into rawValue.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class WordReading : SensorReading {
        internal static double WordValue;
        internal static double TenthsValue {
            get {
                // Zero or a negative value gives 0; the largest byte, 255, gives about 0.0389.
                if (WordValue > 0) {
                    return WordValue * 10.0 / 65535.0;
                }
                return 0.0;
            }
        }

        public WordReading(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = string.Empty;
            this.unitSymbol = string.Empty;
            this.rawValue = pid;
        }
        public WordReading(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.unitSymbol = string.Empty;
            this.displayName = StringTable.GetString(2759);
            this.dataByteA = bytes[1];
            this.dataByteB = bytes[2];
            this.dataByteC = bytes[3];
            this.dataByteD = bytes[4];
            this.rawValue = dataByteA;
            WordValue = dataByteA;
        }
    }
}
