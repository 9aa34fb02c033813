using System;

namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// An event that represents a sensor update.
    /// </summary>
    public class SensorReading : EventArgs
    {
        #region Protected data
        /// <summary>
        /// Display name of the reading
        /// </summary>
        protected string displayName;
        /// <summary>
        /// Raw sensor value
        /// </summary>
        protected int rawValue;
        /// <summary>
        /// Unique sensor identifier
        /// </summary>
        protected Sensor sensor;
        /// <summary>
        /// Unit of measurement
        /// </summary>
        protected string unitSymbol;
        /// <summary>
        /// Scale offset
        /// </summary>
        public double scaleOffset;
        /// <summary>
        /// Maximum value of the display scale
        /// </summary>
        public double scaleMaximum;
        /// <summary>
        /// Minimum value of the display scale
        /// </summary>
        public double scaleMinimum;
        /// <summary>
        /// Step of the display scale
        /// </summary>
        public double scaleStep;
        /// <summary>
        /// Description of the reading
        /// </summary>
        public string description;
        /// <summary>
        /// Auxiliary value 1
        /// </summary>
        public double auxiliaryOne;
        /// <summary>
        /// Auxiliary value 2
        /// </summary>
        public double auxiliaryTwo;
        /// <summary>
        /// Auxiliary value 3
        /// </summary>
        public double auxiliaryThree;
        /// <summary>
        /// Auxiliary value 4
        /// </summary>
        public double auxiliaryFour;
        /// <summary>
        /// Comment attached to the reading
        /// </summary>
        public string comment;
        /// <summary>
        /// Data from query
        /// </summary>
        protected byte[] rawBytes;
        /// <summary>
        /// Byte 1
        /// </summary>
        internal int dataByteA;
        /// <summary>
        /// Byte 2
        /// </summary>
        internal int dataByteB;
        /// <summary>
        /// Byte 3
        /// </summary>
        internal int dataByteC;
        /// <summary>
        /// Byte 4
        /// </summary>
        internal int dataByteD;
        #endregion
        /// <summary>
        /// Initializes a SensorReading from the specified scalar parameters.
        /// </summary>
        /// <param name="sensor">The unique sensor reference number.</param>
        /// <param name="value">The raw sensor value.</param>
        public SensorReading(Sensor sensor, int value)
        {
            // The scalar path sets only rawValue and sensor. Derived classes that need the
            // separate data bytes split them out of the value themselves.
            rawValue = value;
            this.sensor = sensor;
        }
        /// <summary>
        /// Initializes a SensorReading from the specified byte array.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public SensorReading(byte[] data)
        {
            // The byte path stores only the array, leaving rawValue at 0 and sensor at its
            // default. Derived constructors must fill sensor, the dataByte fields and rawValue
            // from the array before anything reads them.
            rawBytes = data;
        }
        /// <summary>
        /// Get the sensor of this reading
        /// </summary>
        public Sensor Sensor { get => sensor; }
        /// <summary>
        /// Get the display name associated with this reading
        /// </summary>
        public string Name { get { return displayName; } }
        /// <summary>
        /// Get the unit of measurement associated with this reading
        /// </summary>
        public string Unit { get { return unitSymbol; } }
    }
}
