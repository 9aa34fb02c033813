/*
 * Wraps a sensor reading as a labelled command and copies its value into a static count that
 * DecimalDataResponse reads to size its block table; each new instance overwrites that count.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
    public class BlockCountResponse : SensorCommand
    {
        private static int blockCount;

        public static int BlockCount
        {
            get
            {
                return blockCount;
            }
        }

        public BlockCountResponse(Sensor pid, int value) : base(pid, value)
        {
            label = StringTable.GetString(15765);
            blockCount = value;
        }
    }
}
