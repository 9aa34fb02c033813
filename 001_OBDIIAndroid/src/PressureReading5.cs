/*
 * Scales one integer reading by 0.005 and formats it with entry 4205. The constructor sets the
 * display name and unit entries.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class PressureReading5 : SensorReading
    {
        private double scaledValue
        {
            get
            {
                // The float cast rounds the product to single precision before it widens back to
                // double. For example, 1000 gives about 5.
                return (float)(rawValue * 0.005);
            }
        }

        public string PressureText
        {
            get
            {
                return String.Format(StringTable.GetString(4205), scaledValue);
            }
        }
        public PressureReading5(Sensor sensorType, int value)
            : base(sensorType, value)
        {
            displayName = StringTable.GetString(31981);
            unitSymbol = StringTable.GetString(31983);
        }
    }
}
