/*
 * Exposes a one-byte throttle reading as a 0 to 100 percent value with formatted text and gauge
 * settings; both constructors set a fixed 0..100 scale stepped by 10.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class ThrottlePositionSensor : SensorReading
    {
        private double ThrottleValue
        {
            get
            {
                // Integer arithmetic runs before the result widens to double, so raw 200 gives
                // 20000 / 255 = 78, not a fraction, and raw 255 gives 100.
                return this.rawValue * 100 / 255;
            }
        }
        public string ThrottleText
        {
            get
            {
                return string.Format(StringTable.GetString(5797), ThrottleValue);
            }
        }

        public string ThrottleLabel
        {
            get
            {
                return string.Format(StringTable.GetString(5638), ThrottleValue);
            }
        }
        public double ThrottleReading
        {
            get
            {
                return ThrottleValue;
            }
        }

        public ThrottlePositionSensor(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(1956);
            scaleStep = 10;
            scaleMaximum = 100;
            scaleMinimum = 0;
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }


        public ThrottlePositionSensor(byte[] data) : base(data)
        {
            // The first byte minus one selects the sensor enum and the second is the raw value; an
            // array with fewer than two elements makes indexing throw.
            sensor = (Sensor)(data[0] - 1);
            dataByteA = data[1];
            rawValue = dataByteA;

            scaleStep = 10;
            scaleMaximum = 100;
            scaleMinimum = 0;
            displayName = StringTable.GetString(1956);
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }
    }
}
