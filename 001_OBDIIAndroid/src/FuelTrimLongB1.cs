/*
 * Presents a one-byte reading centred on 128 as a signed trim percentage, with formatted text and
 * gauge settings; both constructors set the same -100..99.22 scale with a step of 20.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class FuelTrimLongB1 : SensorReading
    {
        public string LongTrimText
        {
            get
            {
                return string.Format(StringTable.GetString(5797), LongTrimValue);
            }
        }

        public string LongTrimLabel
        {
            get
            {
                return string.Format(StringTable.GetString(5638), LongTrimValue);
            }
        }
        public double LongTrimPercent
        {
            get
            {
                return LongTrimValue;
            }
        }
        private double LongTrimValue
        {
            get
            {
                // Raw 128 is 0 %, raw 0 is -100 %, and raw 255 is 127 * 100 / 128 = 99.22 %, which
                // sets the scale bounds.
                return (rawValue - 128) * 100.0 / 128.0;
            }
        }

        public FuelTrimLongB1(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(1585);
            scaleStep = 20;
            scaleMaximum = 99.22;
            scaleMinimum = -100;
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }


        public FuelTrimLongB1(byte[] data) : base(data)
        {
            // data[0] minus one picks the sensor enum and data[1] is the raw byte, so data needs
            // at least two elements.
            sensor = (Sensor)(data[0] - 1);
            dataByteA = data[1];
            rawValue = dataByteA;

            scaleStep = 20;
            scaleMaximum = 99.22;
            scaleMinimum = -100;
            displayName = StringTable.GetString(1585);
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }
    }
}
