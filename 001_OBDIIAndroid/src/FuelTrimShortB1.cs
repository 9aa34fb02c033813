/*
 * Shows a one-byte trim reading as a signed percentage around a midpoint of 128, with formatted
 * text and a gauge range of -100 to 99.22 in steps of 20 that both constructors set.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class FuelTrimShortB1 : SensorReading
    {
        public string TrimText
        {
            get
            {
                return string.Format(StringTable.GetString(5797), TrimValue);
            }
        }

        public string TrimLabel
        {
            get
            {
                return string.Format(StringTable.GetString(5638), TrimValue);
            }
        }
        public double TrimPercent
        {
            get
            {
                return TrimValue;
            }
        }
        private double TrimValue
        {
            get
            {
                // Floating-point division keeps fractions: raw 0 gives -100, raw 128 gives 0, and
                // raw 140 gives 12 * 100 / 128 = 9.375.
                return (rawValue - 128) * 100.0 / 128.0;
            }
        }

        public FuelTrimShortB1(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(1556);
            scaleStep = 20.0;
            scaleMaximum = 99.22;
            scaleMinimum = -100;
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }


        public FuelTrimShortB1(byte[] data) : base(data)
        {
            // The first element minus one becomes the sensor enum and the second is the raw byte;
            // a shorter array makes indexing throw.
            sensor = (Sensor)(data[0] - 1);
            dataByteA = data[1];
            rawValue = dataByteA;

            scaleStep = 20.0;
            scaleMaximum = 99.22;
            scaleMinimum = -100;
            description = StringTable.GetString(5703);
            displayName = StringTable.GetString(1556);
            unitSymbol = StringTable.GetString(5698);
        }
    }
}
