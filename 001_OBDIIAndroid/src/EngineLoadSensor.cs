/*
 * Exposes a one-byte engine load reading as a 0 to 100 percent value, its formatted text and gauge
 * settings; both constructors set the same fixed 0..100 scale with a step of 10.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class EngineLoadSensor : SensorReading
    {
        private double EngineLoadValue
        {
            get
            {
                // Computed in integer arithmetic before widening to double, so raw 255 gives 100
                // and raw 128 gives 50 (12800 / 255 truncated).
                return this.rawValue * 100 / 255;
            }
        }
        public double EngineLoadReading
        {
            get
            {
                return EngineLoadValue;
            }
        }

        public string EngineLoadText
        {
            get
            {
                return string.Format(StringTable.GetString(5797), EngineLoadValue);
            }
        }

        public string EngineLoadLabel
        {
            get
            {
                return string.Format(StringTable.GetString(5638), EngineLoadValue);
            }
        }

        public EngineLoadSensor(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(1856);
            scaleStep = 10;
            scaleMaximum = 100;
            scaleMinimum = 0;
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }


        public EngineLoadSensor(byte[] data) : base(data)
        {
            // data[0] minus one selects the sensor enum and data[1] is the raw byte; an array with
            // fewer than two elements makes indexing throw.
            sensor = (Sensor)(data[0] - 1);
            dataByteA = data[1];
            rawValue = dataByteA;

            scaleStep = 10;
            scaleMaximum = 100;
            scaleMinimum = 0;
            displayName = StringTable.GetString(1856);
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }
    }
}
