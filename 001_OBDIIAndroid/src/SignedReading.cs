/*
 * Treats a two-byte value as a signed 16-bit number and reports it either as is or divided by a
 * fixed factor. Which form is used depends on the region's IsMetric flag at the moment each
 * property is read. The constructors read the same flag once to pick the unit symbol, the step,
 * the description and gauge bounds of ±32768 or their divided equivalents. The byte-array form
 * takes the sensor from the first byte minus one and the value from the next two bytes, high byte
 * first.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class SignedReading : SensorReading {
        private double maximumMetric = 32768.0;
        private double minimumMetric = -32768.0;

        /// <summary>
        /// The cast to short reads the low 16 bits as two's complement: 0x7FFF gives 32767, 0x8000
        /// gives -32768 and 0xFFFF gives -1.
        /// </summary>
        private double MetricReading { get { return (short)rawValue; } }
        /// <summary>
        /// The same signed value divided by the fixed factor, so the range is roughly -131.55 to
        /// 131.55.
        /// </summary>
        private double ImperialReading { get { return (short)rawValue / 249.09160015203344; } }
        public double Value {
            get {
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                    return ImperialReading;
                }
                return MetricReading;
            }
        }
        public double MetricValue { get { return MetricReading; } }
        public double ImperialValue { get { return ImperialReading; } }
        public string DisplayText {
            get {
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(1675), ImperialReading);
                }
                return string.Format(StringTable.GetString(1611), MetricReading);
            }
        }
        public string ShortDisplayText {
            get {
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(4313), ImperialReading);
                }
                return string.Format(StringTable.GetString(9822), MetricReading);
            }
        }

        public SignedReading(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(1600);
            this.unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4038) : StringTable.GetString(4047);
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = maximumMetric;
                this.scaleMinimum = minimumMetric;
                this.scaleStep = 5000.0;
                this.description = StringTable.GetString(5643);
            } else {
                // Both bounds are divided by the same factor, giving about ±131.55 with a step of
                // 25.
                this.scaleMaximum = maximumMetric / 249.09160015203344;
                this.scaleMinimum = minimumMetric / 249.09160015203344;
                this.scaleStep = 25.0;
                this.description = StringTable.GetString(4343);
            }
        }
        public SignedReading(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(1600);
            this.unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4038) : StringTable.GetString(4047);
            this.dataByteA = bytes[1];
            this.dataByteB = bytes[2];
            // Stored unsigned, from 0 to 65535; the sign is applied only when MetricReading or
            // ImperialReading casts it.
            this.rawValue = (dataByteA << 8 | dataByteB);
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = maximumMetric;
                this.scaleMinimum = minimumMetric;
                this.scaleStep = 5000.0;
                this.description = StringTable.GetString(5643);
            } else {
                this.scaleMaximum = maximumMetric / 249.09160015203344;
                this.scaleMinimum = minimumMetric / 249.09160015203344;
                this.scaleStep = 25.0;
                this.description = StringTable.GetString(4343);
            }
        }
    }
}
