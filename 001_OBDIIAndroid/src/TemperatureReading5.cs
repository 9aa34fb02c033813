/*
 * Scales one integer reading by 0.005 and formats it through entry 4205. The constructor sets the
 * display name and unit entries.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class TemperatureReading5 : SensorReading
    {
        private double scaledValue
        {
            get
            {
                // The float cast drops the value to single precision before it widens to double.
                // For example, 3000 gives about 15.
                return (float)(rawValue * 0.005);
            }
        }

        public string TemperatureText
        {
            get
            {
                return String.Format(StringTable.GetString(4205), scaledValue);
            }
        }

        public TemperatureReading5(Sensor sensorType, int value)
            : base(sensorType, value)
        {
            displayName = StringTable.GetString(31898);
            unitSymbol = StringTable.GetString(31983);
        }
    }
}
