/*
 * Converts a two-byte value to a pressure by multiplying by 0.005, and to an alternative unit by
 * also dividing by a fixed factor. The current region's IsMetric flag decides which form Value and
 * the display texts return, and it is read again on every access. The constructors read the flag
 * once to fix the unit symbol, gauge bounds, step and description. The byte-array constructor
 * takes the sensor from the first byte minus one and the value from the next two bytes, high byte
 * first.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class PressureReading3 : SensorReading {
        private double minimumMetric;
        /// <summary>
        /// Equals the largest raw value times 0.005: 65535 × 0.005 = 327.675. minimumMetric stays
        /// at its default of 0.
        /// </summary>
        private double maximumMetric = 327.675;

        private double MetricPressure { get { return rawValue * 0.005; } }
        /// <summary>
        /// The metric figure divided by the fixed factor; the full-scale raw value 65535 gives
        /// about 1315.5.
        /// </summary>
        private double ImperialPressure { get { return rawValue * 0.005 / 0.2490896928140845; } }
        public double Value {
            get {
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                    return ImperialPressure;
                }
                return MetricPressure;
            }
        }
        public double MetricValue { get { return MetricPressure; } }
        public double ImperialValue { get { return ImperialPressure; } }
        public string DisplayText {
            get {
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(1675), ImperialPressure);
                }
                return string.Format(StringTable.GetString(1695), MetricPressure);
            }
        }
        public string ShortDisplayText {
            get {
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(4313), ImperialPressure);
                }
                return string.Format(StringTable.GetString(4111), MetricPressure);
            }
        }

        public PressureReading3(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(1685);
            this.unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(1713);
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = maximumMetric;
                this.scaleMinimum = minimumMetric;
                this.scaleStep = 50.0;
                this.description = StringTable.GetString(4591);
            } else {
                // Only the maximum is converted; the minimum is 0 in both units, so dividing it
                // would change nothing.
                this.scaleMaximum = maximumMetric / 0.2490896928140845;
                this.scaleMinimum = minimumMetric;
                this.scaleStep = 250.0;
                this.description = StringTable.GetString(4343);
            }
        }
        public PressureReading3(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(1685);
            // The non-metric symbol here comes from a different entry than in the sensor-and-PID
            // constructor.
            this.unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(4047);
            this.dataByteA = bytes[1];
            this.dataByteB = bytes[2];
            this.rawValue = (dataByteA << 8 | dataByteB);
            if (System.Globalization.RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = maximumMetric;
                this.scaleMinimum = minimumMetric;
                this.scaleStep = 50.0;
                this.description = StringTable.GetString(4591);
            } else {
                this.scaleMaximum = maximumMetric / 0.2490896928140845;
                this.scaleMinimum = minimumMetric;
                this.scaleStep = 250.0;
                this.description = StringTable.GetString(4343);
            }
        }
    }
}
