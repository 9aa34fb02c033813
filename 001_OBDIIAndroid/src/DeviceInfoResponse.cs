/*
 * Decodes a 32-bit device-information reading into two 16-bit halves and picks a name and detail
 * string from the string table by the type code passed in. The label is the same for every type;
 * only Name and Detail depend on it. Types 1 to 8 each map to their own pair of entries, and any
 * other type leaves Name and Detail null because the switch has no default case.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
    public class DeviceInfoResponse : SensorCommand
    {
        private int byte1;
        private int byte2;
        private int byte3;
        private int byte4;
        private int combinedFirst;
        private int combinedSecond;
        private string name;
        private string detail;

        public int CombinedFirst { get => combinedFirst; }
        public int CombinedSecond { get => combinedSecond; }

        public string Name { get => name; }
        public string Detail { get => detail; }

        public DeviceInfoResponse(Sensor pid, int value, int type) : base(pid, value)
        {
            label = StringTable.GetString(15827);

            // Splits value into four bytes, high byte first.
            this.byte1 = value >> 24;
            this.byte2 = (value & 0x00ff0000) >> 16;
            this.byte3 = (value & 0x0000ff00) >> 8;
            this.byte4 = value & 0x000000ff;
            // Joins the bytes into two 16-bit numbers: for 0x12345678, CombinedFirst is 0x1234
            // (4660) and CombinedSecond is 0x5678 (22136).
            this.combinedFirst = (this.byte1 << 8) + this.byte2;
            this.combinedSecond = (this.byte3 << 8) + this.byte4;

            // Only the strings depend on type; the combined numbers are computed the same way for
            // every type, including unmatched ones.
            switch (type)
            {
                case 1:
                    this.name = StringTable.GetString(15281);
                    this.detail = StringTable.GetString(15264);
                    break;
                case 2:
                    this.name = StringTable.GetString(15204);
                    this.detail = StringTable.GetString(15130);
                    break;
                case 3:
                    this.name = StringTable.GetString(13510);
                    this.detail = StringTable.GetString(13564);
                    break;
                case 4:
                    this.name = StringTable.GetString(13480);
                    this.detail = StringTable.GetString(13407);
                    break;
                case 5:
                    this.name = StringTable.GetString(13320);
                    this.detail = StringTable.GetString(13375);
                    break;
                case 6:
                    this.name = StringTable.GetString(13800);
                    this.detail = StringTable.GetString(13706);
                    break;
                case 7:
                    this.name = StringTable.GetString(13730);
                    this.detail = StringTable.GetString(13652);
                    break;
                case 8:
                    this.name = StringTable.GetString(13596);
                    this.detail = StringTable.GetString(13631);
                    break;
            }
        }
    }
}
