/*
 * Scales a single data byte linearly onto 0 to 100 and exposes it as a number and as two formatted
 * texts, with gauge bounds of 0 to 100 in steps of 10. Both constructors set the same labels and
 * scale. The byte-array form also takes the sensor from the first byte minus one and the value
 * from the second.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class LevelReading : SensorReading {
        private double Percent {
            get {
                // 0 maps to 0, 128 to about 50.2 and 255 to exactly 100.
                return (rawValue * 100.0 / 255.0);
            }
        }
        public string PercentText { get { return string.Format(StringTable.GetString(5797), Percent); } }
        public string ValueText { get { return string.Format(StringTable.GetString(5638), Percent); } }
        public double Value { get { return Percent; } }

        public LevelReading(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(1763);
            this.unitSymbol = StringTable.GetString(5698);
            this.scaleMaximum = 100.0;
            this.scaleMinimum = 0.0;
            this.scaleStep = 10.0;
            this.description = StringTable.GetString(5703);
        }
        public LevelReading(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(1763);
            this.unitSymbol = StringTable.GetString(5698);
            this.dataByteA = bytes[1];
            this.rawValue = dataByteA;
            this.scaleMaximum = 100.0;
            this.scaleMinimum = 0.0;
            this.scaleStep = 10.0;
            this.description = StringTable.GetString(5703);
        }
    }
}
