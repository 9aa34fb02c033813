
namespace com.cynotec.OBDIIAndroid
{
    /// <summary> Reading with a plain integer value. </summary>
    public class IntegerReading : SensorReading {
        /// <summary> Gets the value of the reading. </summary>
        /// <value> The integer value. </value>
        private int integerValue => this.rawValue;

        /// <summary> Gets the formatted value. </summary>
        /// <value> The value as text. </value>
        public string DisplayText => string.Format(StringTable.GetString(3760), this.integerValue);

        /// <summary> Gets the short formatted value. </summary>
        /// <value> The value as short text. </value>
        public string ShortText => string.Format(StringTable.GetString(9822), this.integerValue);

        /// <summary>
        /// Instantiate the new instance of the OBD sensor.
        /// </summary>
        public IntegerReading(Sensor sensorId, int value) : base(sensorId, value) {
            this.displayName = StringTable.GetString(3656);

            this.unitSymbol = StringTable.GetString(3695);
        }

        /// <summary>
        /// Instantiate the new instance of the OBD sensor.
        /// </summary>
        /// <param name="packet">The bytes packet.</param>
        public IntegerReading(byte[] packet) : base(packet) {
            this.sensor = (Sensor)(packet[0] - 1);

            this.displayName = StringTable.GetString(3656);

            this.unitSymbol = StringTable.GetString(3689);

            this.dataByteA = packet[1];
            this.rawValue = this.dataByteA;
        }
    }
}
