
namespace com.cynotec.OBDIIAndroid {
    public class PercentageReading : SensorReading {
        /// <summary> Minimum percentage seen. </summary>
        private static double minimumPercent;

        /// <summary> Maximum percentage seen. </summary>
        private static double maximumPercent;

        /// <summary> Number of readings. </summary>
        private static double readingCount;

        /// <summary> Average percentage. </summary>
        private static double averagePercent;

        /// <summary> Sum of all percentages. </summary>
        private static double percentTotal;

        /// <summary> Percentage of the reading. </summary>
        private double percentValue => (this.rawValue * 100.0) / 255.0;

        /// <summary> The percentage of the reading. </summary>
        /// <value> The percentage as a number. </value>
        public double Percent => percentValue;

        /// <summary> Percentage of the reading. </summary>
        /// <value> The formatted percentage. </value>
        public string PercentDisplay => string.Format(StringTable.GetString(5797), percentValue);

        /// <summary> Percentage of the reading. </summary>
        /// <value> The short formatted percentage. </value>
        public string ShortText => string.Format(StringTable.GetString(5638), percentValue);

        /// <summary> Minimum percentage. </summary>
        /// <value> The formatted minimum. </value>
        public static string MinimumText => string.Format(StringTable.GetString(5638), minimumPercent);

        /// <summary> Maximum percentage. </summary>
        /// <value> The formatted maximum. </value>
        public static string MaximumText => string.Format(StringTable.GetString(5638), maximumPercent);

        /// <summary> Average percentage. </summary>
        /// <value> The formatted average. </value>
        public static string AverageText => string.Format(StringTable.GetString(5638), averagePercent);

        /// <summary> Static constructor. </summary>
        static PercentageReading() {
            minimumPercent = 0;
            maximumPercent = 0;
            readingCount = 0;
            averagePercent = 0;
            percentTotal = 0;
        }

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="sensorId">The OBD sensor ID.</param>
        /// <param name="value">The value of the sensor.</param>
        public PercentageReading(Sensor sensorId, int value)
            : base(sensorId, value) {
            this.displayName = StringTable.GetString(3747);
            this.scaleStep = 10;
            this.scaleMaximum = 100;

            this.scaleMinimum = 0;
            this.description = StringTable.GetString(5703);
            this.unitSymbol = StringTable.GetString(5698);

            readingCount++;
            if(readingCount == 1) {
                minimumPercent = this.percentValue;
                maximumPercent = this.percentValue;
            }
            if(this.percentValue < minimumPercent) { minimumPercent = this.percentValue; }
            if(this.percentValue > maximumPercent) { maximumPercent = this.percentValue; }
            percentTotal += this.percentValue;
            if(percentTotal != 0 && readingCount > 0) { averagePercent = percentTotal / readingCount; }
        }

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="packet">The bytes array packet.</param>
        public PercentageReading(byte[] packet) : base(packet) {
            this.sensor = (Sensor)(packet[0] - 1);
            this.displayName = StringTable.GetString(3747);
            this.scaleStep = 10;
            this.scaleMaximum = 100;

            this.scaleMinimum = 0;
            this.description = StringTable.GetString(5703);
            this.unitSymbol = StringTable.GetString(5698);
            this.dataByteA = packet[1];
            this.rawValue = this.dataByteA;

            readingCount++;
            if(readingCount == 1) {
                minimumPercent = this.percentValue;
                maximumPercent = this.percentValue;
            }
            if(this.percentValue < minimumPercent) { minimumPercent = this.percentValue; }
            if(this.percentValue > maximumPercent) { maximumPercent = this.percentValue; }
            percentTotal += this.percentValue;
            if(percentTotal != 0 && readingCount > 0) { averagePercent = percentTotal / readingCount; }
        }
    }
}
