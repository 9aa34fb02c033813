using System.Globalization;

namespace com.cynotec.OBDIIAndroid {
    public class DistanceReading : SensorReading {
        /// <summary> Distance in metric units. </summary>
        private int metricDistance => this.rawValue;

        /// <summary> Distance in imperial units. </summary>
        private int imperialDistance => this.rawValue * 62 / 100;

        /// <summary> Gets the formatted distance. </summary>
        /// <value> The distance in the region's units. </value>
        public string DisplayText {
            get {
                if(!RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(3551), imperialDistance);
                }
                return string.Format(StringTable.GetString(3687), metricDistance);
            }
        }

        /// <summary> Gets the short formatted distance. </summary>
        /// <value> The distance in the region's units. </value>
        public string ShortText {
            get {
                if(!RegionInfo.CurrentRegion.IsMetric) {
                    return string.Format(StringTable.GetString(9822), this.imperialDistance);
                }
                return string.Format(StringTable.GetString(9822), this.metricDistance);
            }
        }

        /// <summary>
        /// Instantiate the new instance of the OBD sensor.
        /// </summary>
        public DistanceReading(Sensor sensorId, int value) : base(sensorId, value) {
            this.displayName = StringTable.GetString(3709);
            this.unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(3458) : StringTable.GetString(3464);
        }

        /// <summary>
        /// Instantiate the new instance of the OBD sensor.
        /// </summary>
        /// <param name="packet">The bytes packet.</param>
        public DistanceReading(byte[] packet) : base(packet) {
            this.sensor = (Sensor)(packet[0] - 1);
            this.displayName = StringTable.GetString(3709);
            this.unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(3458) : StringTable.GetString(3464);

            this.dataByteA = packet[1];
            this.dataByteB = packet[2];
            this.rawValue = (this.dataByteA << 8) | this.dataByteB;
        }
    }
}
