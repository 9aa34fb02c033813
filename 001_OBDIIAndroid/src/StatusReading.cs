/*
 * Maps a single status byte to a text label. Description passes rawValue to a lookup that returns
 * one string-table entry for each code from 0 to 28 and a shared fallback entry for any other
 * value. Both constructors set fixed entries for the display name and unit symbol. The byte-array
 * form reads the sensor from the first byte minus one and the code from the second.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class StatusReading : SensorReading {
        /// <summary>
        /// Recomputed on every read, so it follows any later change to rawValue.
        /// </summary>
        public string Description { get { return SmallString(rawValue); } }

        /// <summary>
        /// Every branch assigns result, so the empty initial value is never returned; negative
        /// codes and codes above 28 all take the default branch.
        /// </summary>
        private string SmallString(int Value) {
            string result = string.Empty;
            switch (Value) {
            case 0:
                result = StringTable.GetString(2701);
                break;
            case 1:
                result = StringTable.GetString(2719);
                break;
            case 2:
                result = StringTable.GetString(2735);
                break;
            case 3:
                result = StringTable.GetString(2724);
                break;
            case 4:
                result = StringTable.GetString(2748);
                break;
            case 5:
                result = StringTable.GetString(2743);
                break;
            case 6:
                result = StringTable.GetString(2739);
                break;
            case 7:
                result = StringTable.GetString(2639);
                break;
            case 8:
                result = StringTable.GetString(2631);
                break;
            case 9:
                result = StringTable.GetString(2644);
                break;
            case 10:
                result = StringTable.GetString(2679);
                break;
            case 11:
                result = StringTable.GetString(2582);
                break;
            case 12:
                result = StringTable.GetString(2616);
                break;
            case 13:
                result = StringTable.GetString(3038);
                break;
            case 14:
                result = StringTable.GetString(3044);
                break;
            case 15:
                result = StringTable.GetString(2950);
                break;
            case 16:
                result = StringTable.GetString(3002);
                break;
            case 17:
                result = StringTable.GetString(2935);
                break;
            case 18:
                result = StringTable.GetString(2849);
                break;
            case 19:
                result = StringTable.GetString(1278);
                break;
            case 20:
                result = StringTable.GetString(1194);
                break;
            case 21:
                result = StringTable.GetString(1116);
                break;
            case 22:
                result = StringTable.GetString(1048);
                break;
            case 23:
                result = StringTable.GetString(1476);
                break;
            case 24:
                result = StringTable.GetString(1408);
                break;
            case 25:
                result = StringTable.GetString(1470);
                break;
            case 26:
                result = StringTable.GetString(1347);
                break;
            case 27:
                result = StringTable.GetString(1393);
                break;
            case 28:
                result = StringTable.GetString(1298);
                break;
            // Catches every value outside 0 to 28, for example a byte value of 29 or 255.
            default:
                result = StringTable.GetString(12188);
                break;
            }
            return result;
        }

        /// <summary>
        /// Sets only the labels; rawValue stays as the base constructor left it, and Description
        /// depends on that value.
        /// </summary>
        public StatusReading(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(1334);
            this.unitSymbol = StringTable.GetString(5456);
        }
        public StatusReading(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(1334);
            this.unitSymbol = StringTable.GetString(5456);
            this.dataByteA = bytes[1];
            // Only a single byte is read, so codes reach at most 255, and only 0 to 28 have their
            // own label.
            this.rawValue = dataByteA;
        }
    }
}
