namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// An event that represents a percentage update, such as throttle position.
    /// </summary>
    public class PercentReading : SensorReading
    {
        /// <summary>
        /// These statics are shared by all instances and hold whole percentages from PercentValue,
        /// which truncates: raw 128 gives 12800 / 255 = 50, and raw 255 gives 100.
        /// </summary>
        private static int _min = 0, _max = 0, _count = 0, _avg = 0, _total = 0;
        /// <summary>
        /// Get an integer value indicating the percentage.
        /// </summary>
        public int PercentValue { get { return (rawValue * 100 / 255); } }
        /// <summary>
        /// Get a string value indicating minimum percentage(session)
        /// </summary>
        public static string PercentMinimumText { get { return string.Format(StringTable.GetString(5805), _min); } }
        /// <summary>
        /// Get a string value indicating maximum percentage(session)
        /// </summary>
        public static string PercentMaximumText { get { return string.Format(StringTable.GetString(5805), _max); } }
        /// <summary>
        /// Get a string value indicating average percentage(session)
        /// </summary>
        public static string PercentAverageText { get { return string.Format(StringTable.GetString(5805), _avg); } }
        /// <summary>
        /// Get a string value indicating the percentage 
        /// from 0 to 100%.
        /// </summary>
        public string PercentText
        {
            get
            { return string.Format(StringTable.GetString(5797), PercentValue); }
        }
        /// <summary>
        /// Get a string value indicating the percentage 0 to 100.
        /// </summary>
        public string PercentPlain { get { return PercentValue.ToString(); } }

        /// <summary>
        /// Initializes a PercentReading from the specified scalar parameters.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public PercentReading(Sensor sensor, int data)
            : base(sensor, data)
        {
            displayName = StringTable.GetString(5821);
            unitSymbol = StringTable.GetString(5698);
            scaleMaximum = 100.0;
            scaleMinimum = 0;
            scaleStep = 10.0;
            description = StringTable.GetString(5703);
            // The count is incremented first, so the first reading seeds both min and max rather
            // than comparing against the initial zeros.
            _count++;
            if (_count == 1)
                _min = _max = PercentValue;
            if (PercentValue < _min)
                _min = PercentValue;
            if (PercentValue > _max)
                _max = PercentValue;
            _total += PercentValue;
            // This is integer division, so readings of 50 and 51 average to 101 / 2 = 50. A zero
            // total keeps the previous average.
            if (_total != 0 && _count > 0)
                _avg = _total / _count;
        }
        /// <summary>
        /// Initializes a PercentReading from the specified byte array.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public PercentReading(byte[] data)
            : base(data)
        {
            // Byte 0 is the sensor value plus one, and byte 1 is the raw percentage byte.
            sensor = (Sensor)(data[0] - 1);
            displayName = StringTable.GetString(5821);
            unitSymbol = StringTable.GetString(5698);
            dataByteA = data[1];
            // This must come before the statistics, because PercentValue reads rawValue, which the
            // byte-array base constructor leaves at 0.
            rawValue = dataByteA;
            scaleMaximum = 100.0;
            scaleMinimum = 0;
            scaleStep = 10.0;
            description = StringTable.GetString(5703);
            _count++;
            if (_count == 1)
                _min = _max = PercentValue;
            if (PercentValue < _min)
                _min = PercentValue;
            if (PercentValue > _max)
                _max = PercentValue;
            _total += PercentValue;
            if (_total != 0 && _count > 0)
                _avg = _total / _count;
        }
    }
}
