using System.Globalization;

namespace com.cynotec.OBDIIAndroid {
    public class FuelPressureReading : SensorReading {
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

        /// <summary> Upper end of the range. </summary>
        private static double rangeMaximum;

        /// <summary> Lower end of the range. </summary>
        private static double rangeMinimum;


        /// <summary> Pressure in metric units. </summary>
        private double metricPressure => (short)this.rawValue * 0.25;

        /// <summary> Pressure in imperial units. </summary>
        private double imperialPressure => (short)this.rawValue * 0.25 / 249.088908;

        /// <summary>
        /// Gets the pressure in the region's units.
        /// </summary>
        /// <returns>
        /// The pressure value.
        /// </returns>
        public double Value => RegionInfo.CurrentRegion.IsMetric ? this.metricPressure : this.imperialPressure;

        /// <summary>
        /// Gets the pressure in metric units.
        /// </summary>
        /// <returns>
        /// The metric pressure.
        /// </returns>
        public double MetricValue => this.metricPressure;

        /// <summary>
        /// Gets the pressure in imperial units.
        /// </summary>
        /// <value> The imperial pressure. </value>
        public double ImperialValue => this.imperialPressure;

        /// <summary>
        /// Gets the formatted pressure.
        /// </summary>
        /// <returns>
        /// The pressure as text.
        /// </returns>
        public string DisplayText {
            get {
                if(!RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(3585), this.imperialPressure);
                }
                return string.Format(StringTable.GetString(3602), this.metricPressure);
            }
        }

        /// <summary>
        /// Gets the short formatted pressure.
        /// </summary>
        /// <returns>
        /// The pressure as short text.
        /// </returns>
        public string MetricText {
            get {
                if(!RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(4111), this.imperialPressure);
                }
                return string.Format(StringTable.GetString(5638), this.metricPressure);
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
                return string.Format(RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5638) : StringTable.GetString(4111), RegionInfo.CurrentRegion.IsMetric ? minimumValue : minimumValue / 249.088908);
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
                return string.Format(RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5638) : StringTable.GetString(4111), RegionInfo.CurrentRegion.IsMetric ? maximumValue : maximumValue / 249.088908);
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
                return string.Format(RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5638) : StringTable.GetString(4111), RegionInfo.CurrentRegion.IsMetric ? averageValue : averageValue / 249.088908);
            }
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static FuelPressureReading() {
            rangeMaximum = 8191.75;
            rangeMinimum = -8192;
            minimumValue = rangeMinimum;
            maximumValue = rangeMaximum;
            averageValue = 0;
            readingCount = 0;
            valueTotal = 0;
        }

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="sensorId">The OBD Sensor ID.</param>
        /// <param name="value">The value of the sensor.</param>
        public FuelPressureReading(Sensor sensorId, int value) : base(sensorId, value) {
            this.displayName = StringTable.GetString(3627);
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4038) : StringTable.GetString(4047);
            if(RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = rangeMaximum;
                this.scaleMinimum = rangeMinimum;
                this.scaleStep = 1000;
                this.description = StringTable.GetString(5703);
            } else {
                this.scaleMaximum = rangeMaximum / 249.088908;
                this.scaleMinimum = rangeMinimum / 249.088908;
                this.scaleStep = 10;
                this.description = StringTable.GetString(4591);
            }

            readingCount++;
            if(readingCount == 1) {
                minimumValue = this.metricPressure;
                maximumValue = this.metricPressure;
            }
            if(this.metricPressure < minimumValue) { minimumValue = this.metricPressure; }
            if(this.metricPressure > maximumValue) { maximumValue = this.metricPressure; }
            valueTotal += this.metricPressure;
            if(valueTotal != 0 && readingCount > 0) {
                averageValue = valueTotal / readingCount;
            }
        }

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="packet">The payload of the OBD sensor.</param>
        public FuelPressureReading(byte[] packet) : base(packet) {
            this.sensor = (Sensor)(packet[0] - 1);
            this.displayName = StringTable.GetString(3627);
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4038) : StringTable.GetString(4047);
            this.dataByteA = packet[1];
            this.dataByteB = packet[2];
            this.rawValue = (this.dataByteA << 8) | this.dataByteB;
            if(RegionInfo.CurrentRegion.IsMetric) {
                this.scaleMaximum = rangeMaximum;
                this.scaleMinimum = rangeMinimum;
                this.scaleStep = 1000;
                this.description = StringTable.GetString(5703);
            } else {
                this.scaleMaximum = rangeMaximum / 249.088908;
                this.scaleMinimum = rangeMinimum / 249.088908;
                this.scaleStep = 10;
                this.description = StringTable.GetString(4591);
            }

            readingCount++;
            if(readingCount == 1) {
                minimumValue = this.metricPressure;
                maximumValue = this.metricPressure;
            }
            if(this.metricPressure < minimumValue) { minimumValue = this.metricPressure; }
            if(this.metricPressure > maximumValue) { maximumValue = this.metricPressure; }
            valueTotal += this.metricPressure;
            if(valueTotal != 0 && readingCount > 0) { averageValue = valueTotal / readingCount; }
        }
    }
}
