/*
 * Scales one integer reading by 0.005 and formats it with entry 4205. The constructor fixes the
 * name and unit entries.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class VoltageReading : SensorReading
    {
        private double scaledValue
        {
            get
            {
                // Passes through float precision before it returns as double. For example, 2400
                // gives about 12.
                return (float)(rawValue * 0.005);
            }
        }

        public string VoltageText
        {
            get
            {
                return String.Format(StringTable.GetString(4205), scaledValue);
            }
        }

        public VoltageReading(Sensor sensorType, int value)
            : base(sensorType, value)
        {
            displayName = StringTable.GetString(830);
            unitSymbol = StringTable.GetString(31983);
        }
    }
}
