/*
 * Reads four data bytes and treats the first non-zero one, in the order A, B, C, D, as choosing
 * both the display name and which ratio DisplayText shows. The bytes are copied into static
 * fields, so the static ratio properties reflect the most recent reading built from bytes,
 * whichever instance is asked.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class ScaledReading : SensorReading {
        internal static double FirstWord;
        internal static double SecondWord;
        internal static double SignedWord;
        internal static double ByteValue;

        public string DisplayText {
            get {
                // If all four bytes are zero the result is empty. With A = 255 the ratio is 255 /
                // 65535, about 0.0039.
                if (dataByteA > 0) {
                    return string.Format(StringTable.GetString(2452), FirstWordRatio);
                }
                if (dataByteB > 0) {
                    return SecondWordRatio.ToString();
                }
                if (dataByteC > 0) {
                    return SignedWordRatio.ToString();
                }
                if (dataByteD > 0) {
                    return ByteTenthsRatio.ToString();
                }
                return string.Empty;
            }
        }
        public static double FirstWordRatio { get { return FirstWord / 65535.0; } }
        public static double SecondWordRatio { get { return SecondWord / 65535.0; } }
        public static double SignedWordRatio { get { return SignedWord / 32768.0; } }
        public static double ByteTenthsRatio { get { return ByteValue * 10.0 / 255.0; } }

        public ScaledReading(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = string.Empty;
            this.unitSymbol = string.Empty;
            this.rawValue = pid;
        }
        public ScaledReading(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.unitSymbol = string.Empty;
            this.dataByteA = bytes[1];
            this.dataByteB = bytes[2];
            this.dataByteC = bytes[3];
            this.dataByteD = bytes[4];
            // Checks the bytes in the same order as DisplayText; if all four are zero, no branch
            // runs and displayName keeps the value it had before.
            if (dataByteA > 0) {
                this.displayName = StringTable.GetString(2479);
            } else if (dataByteB > 0) {
                this.displayName = StringTable.GetString(2379);
            } else if (dataByteC > 0) {
                this.displayName = StringTable.GetString(2403);
            } else if (dataByteD > 0) {
                this.displayName = StringTable.GetString(2331);
            }
            FirstWord = dataByteA;
            SecondWord = dataByteB;
            SignedWord = dataByteC;
            ByteValue = dataByteD;
            // Packs the four bytes high-first into one int; with A at 0x80 or above the top bit is
            // set and the int is negative.
            this.rawValue = (dataByteA << 24 | dataByteB << 16 | dataByteC << 8 | dataByteD);
        }
    }
}
