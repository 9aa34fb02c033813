/*
 * Scales one integer reading by 0.005 and formats it with entry 4205. The constructor fixes the
 * display name and unit entries.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class RatioReading : SensorReading
    {
        private double scaledValue
        {
            get
            {
                // Rounded through float before it returns as double. For example, 200 gives about
                // 1.
                return (float)(rawValue * 0.005);
            }
        }

        public string RatioText
        {
            get
            {
                return String.Format(StringTable.GetString(4205), scaledValue);
            }
        }

        public RatioReading(Sensor sensorType, int value)
            : base(sensorType, value)
        {
            displayName = StringTable.GetString(31808);
            unitSymbol = StringTable.GetString(31983);
        }
    }
}
