/*
 * Reads a single byte as a signed offset centred on 128 and scales it to percent, with gauge
 * bounds of -100 to 99.22 in steps of 20. The byte-array constructor reads the sensor from the
 * first byte minus one and the value from the second.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class OffsetReading : SensorReading {
        public string PercentText { get { return string.Format(StringTable.GetString(5797), Value100); } }
        public string ValueText { get { return string.Format(StringTable.GetString(5638), Value100); } }
        public double Value { get { return Value100; } }
        /// <summary>
        /// Raw 0 gives -100, 128 gives 0 and 255 gives 99.21875, which the 99.22 scale maximum
        /// rounds.
        /// </summary>
        private double Value100 { get { return (rawValue - 128) * 100.0 / 128.0; } }

        public OffsetReading(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(1658);
            this.unitSymbol = StringTable.GetString(5698);
            this.scaleMaximum = 99.22;
            this.scaleMinimum = -100;
            this.scaleStep = 20.0;
            this.description = StringTable.GetString(5703);
        }
        public OffsetReading(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(1658);
            this.unitSymbol = StringTable.GetString(5698);
            this.dataByteA = bytes[1];
            this.rawValue = dataByteA;
            this.scaleMaximum = 99.22;
            this.scaleMinimum = -100;
            this.scaleStep = 20.0;
            this.description = StringTable.GetString(5703);
        }
    }
}
