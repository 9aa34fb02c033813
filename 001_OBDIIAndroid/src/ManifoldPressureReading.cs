using System.Globalization;

namespace com.cynotec.OBDIIAndroid {
    public class ManifoldPressureReading : SensorReading {
        /// <summary> Lower end of the range. </summary>
        private double rangeMinimum;

        /// <summary> Upper end of the range. </summary>
        private double rangeMaximum = 255D;

        /// <summary> Minimum value seen. </summary>
        private static double minimumValue;

        /// <summary> Maximum value seen. </summary>
        private static double maximumValue;

        /// <summary> Number of readings. </summary>
        private static double readingCount;

        /// <summary> Average value. </summary>
        private static double averageValue;

        /// <summary> Sum of all values. </summary>
        private static double valueTotal;


        /// <summary> Pressure in metric units. </summary>
        /// <value> The metric pressure. </value>
        private int metricPressure => this.rawValue;

        /// <summary> Pressure in imperial units. </summary>
        /// <value> The imperial pressure. </value>
        private double imperialPressure => this.rawValue * 0.2953;

        /// <summary> Gets the pressure in the region's units. </summary>
        /// <value> The pressure value. </value>
        public double Value => RegionInfo.CurrentRegion.IsMetric ? metricPressure : imperialPressure;

        /// <summary> Gets the pressure in metric units. </summary>
        /// <value> The metric pressure. </value>
        public double MetricValue => metricPressure;

        /// <summary> Gets the pressure in imperial units. </summary>
        /// <value> The imperial pressure. </value>
        public double ImperialValue => imperialPressure;

        /// <summary> Gets the formatted pressure. </summary>
        /// <value> The pressure as text. </value>
        public string DisplayText {
            get {
                if(!RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(6119), this.imperialPressure);
                }
                return string.Format(StringTable.GetString(3435), this.metricPressure);
            }
        }

        /// <summary> Gets the short formatted pressure. </summary>
        /// <value> The pressure as short text. </value>
        public string ShortText {
            get {
                if(!RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(5638), this.imperialPressure);
                }
                return string.Format(StringTable.GetString(9822), this.metricPressure);
            }
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        /// <returns>
        /// The minimum.
        /// </returns>
        public static string MinimumText {
            get {
                return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(9822), minimumValue) : string.Format(StringTable.GetString(5638), minimumValue * 0.2953);
            }
        }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        /// <returns>
        /// The maximum.
        /// </returns>
        public static string MaximumText {
            get {
                return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(9822), maximumValue) : string.Format(StringTable.GetString(5638), maximumValue * 0.2953);
            }
        }

        /// <summary>
        /// Gets the average.
        /// </summary>
        /// <returns>
        /// The average.
        /// </returns>
        public static string AverageText {
            get {
                return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(9822), averageValue) : string.Format(StringTable.GetString(5638), averageValue * 0.2953);
            }
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ManifoldPressureReading() {
            minimumValue = 0;
            maximumValue = 0;
            readingCount = 0;
            averageValue = 0;
            valueTotal = 0;
        }

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="sensorId">The OBD Sensor ID.</param>
        /// <param name="value">The value of the sensor.</param>
        public ManifoldPressureReading(Sensor sensorId, int value) : base(sensorId, value) {
            this.displayName = StringTable.GetString(4037);
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6062);
            if(RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = rangeMaximum;
                this.scaleMinimum = rangeMinimum;
                this.scaleStep = 25;
                this.description = StringTable.GetString(5643);
            } else {
                this.scaleMaximum = rangeMaximum * 0.2953;
                this.scaleMinimum = rangeMinimum;
                this.scaleStep = 10;
                this.description = StringTable.GetString(5703);
            }

            readingCount++;
            if(readingCount == 1) {
                minimumValue = value;
                maximumValue = value;
            }
            if(value < minimumValue) { minimumValue = value; }
            if(value > maximumValue) { maximumValue = value; }
            valueTotal += value;
            if(valueTotal != 0 && readingCount > 0) {
                averageValue = valueTotal / readingCount;
            }
        }

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="packet">The bytes array packet.</param>
        public ManifoldPressureReading(byte[] packet) : base(packet) {
            this.sensor = (Sensor)(packet[0] - 1);
            this.displayName = StringTable.GetString(4037);
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6062);
            this.dataByteA = packet[1];
            this.rawValue = this.dataByteA;
            if(RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = rangeMaximum;
                this.scaleMinimum = rangeMinimum;
                this.scaleStep = 25;
                this.description = StringTable.GetString(5643);
            } else {
                this.scaleMaximum = rangeMaximum * 0.2953;
                this.scaleMinimum = rangeMinimum;
                this.scaleStep = 10;
                this.description = StringTable.GetString(5703);
            }

            readingCount++;
            if(readingCount == 1) {
                minimumValue = this.rawValue;
                maximumValue = this.rawValue;
            }
            if(this.rawValue < minimumValue) { minimumValue = this.rawValue; }
            if(this.rawValue > maximumValue) { maximumValue = this.rawValue; }
            valueTotal += this.rawValue;
            if(valueTotal != 0 && readingCount > 0) {
                averageValue = valueTotal / readingCount;
            }
        }
    }
}
