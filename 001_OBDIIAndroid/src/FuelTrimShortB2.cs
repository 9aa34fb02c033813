/*
 * Converts a one-byte trim reading centred on 128 into a signed percentage and its formatted text;
 * both constructors give the gauge a fixed -100..99.22 range stepped by 20.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class FuelTrimShortB2 : SensorReading
    {
        public string ShortBank2Text
        {
            get
            {
                return string.Format(StringTable.GetString(5797), ShortBank2Value);
            }
        }

        public string ShortBank2Label
        {
            get
            {
                return string.Format(StringTable.GetString(5638), ShortBank2Value);
            }
        }
        public double ShortBank2Percent
        {
            get
            {
                return ShortBank2Value;
            }
        }
        private double ShortBank2Value
        {
            get
            {
                // Raw 128 maps to 0 %; raw 96 gives -32 * 100 / 128 = -25 %, and raw 255 gives the
                // 99.22 % upper bound.
                return (rawValue - 128) * 100.0 / 128.0;
            }
        }

        public FuelTrimShortB2(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(2027);
            scaleStep = 20;
            scaleMaximum = 99.22;
            scaleMinimum = -100;
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }


        public FuelTrimShortB2(byte[] data) : base(data)
        {
            // data must hold at least two bytes: the sensor selector at [0], with one subtracted,
            // and the raw value at [1].
            sensor = (Sensor)(data[0] - 1);
            dataByteA = data[1];
            rawValue = dataByteA;

            scaleStep = 20;
            scaleMaximum = 99.22;
            scaleMinimum = -100;
            displayName = StringTable.GetString(2027);
            description = StringTable.GetString(5703);
            unitSymbol = StringTable.GetString(5698);
        }
    }
}
