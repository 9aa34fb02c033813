namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// An event that represents a fuel trim update.
    /// </summary>
    public class ShortTermTrimReading : SensorReading
    {
        /// <summary>
        /// These are static, so the minimum, maximum and average cover every instance created in
        /// the process, not a single reading.
        /// </summary>
        private static double _min = 0.0, _max = 0.0, _avg = 0.0, _total = 0.0;
        private static int _count = 0;
        /// <summary>
        /// Get a string value indicating the fuel trim as a percentage 
        /// </summary>
        public string ShortTermTrimText
        {
            get { return string.Format(StringTable.GetString(5797), this.FuelTrim); }
        }
        /// <summary>
        /// Get a double value indicating the fuel trim 
        /// </summary>
        public double ShortTermTrim { get { return this.FuelTrim; } }
        /// <summary>
        /// Get a string value indicating the fuel trim for display
        /// </summary>
        public string ShortTermTrimDisplay
        {
            get { return string.Format(StringTable.GetString(5638), this.FuelTrim); }
        }
        private double FuelTrim
        {
            // Uses the same mapping as the long-term trim, in double arithmetic: raw 0 gives -100,
            // 64 gives -50, 128 gives 0, and 255 gives 99.21875.
            get { return (((this.rawValue) - 128) * 100.0 / 128.0); }
        }
        /// <summary>
        /// Get a string value indicating minimum fuel trim(session)
        /// </summary>
        public static string ShortTermTrimMinimumText
        {
            get { return string.Format(StringTable.GetString(5638), _min); }
        }
        /// <summary>
        /// Get a string value indicating maximum fuel trim(session)
        /// </summary>
        public static string ShortTermTrimMaximumText
        {
            get { return string.Format(StringTable.GetString(5638), _max); }
        }
        /// <summary>
        /// Get a string value indicating average fuel trim(session)
        /// </summary>
        public static string ShortTermTrimAverageText
        {
            get { return string.Format(StringTable.GetString(5638), _avg); }
        }
        /// <summary>
        /// Initializes a ShortTermTrimReading from the specified scalar parameters.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public ShortTermTrimReading(Sensor sensor, int data)
            : base(sensor, data)
        {
            displayName = StringTable.GetString(5633);
            unitSymbol = StringTable.GetString(5698);
            // The count is incremented first, so the first reading seeds both min and max instead
            // of being compared with the initial zeros.
            _count++;
            if (_count == 1)
                _min = _max = this.FuelTrim;
            if (this.FuelTrim < _min)
                _min = this.FuelTrim;
            if (this.FuelTrim > _max)
                _max = this.FuelTrim;
            _total += this.FuelTrim;
            // When the running total is exactly zero, the previous average is kept. For example,
            // +10 then -10 leaves _avg at 10.
            if (_total != 0 && _count > 0)
                _avg = _total / _count;
            // These bounds match the formula's results for raw 0 and raw 255.
            scaleMaximum = 99.22;
            scaleMinimum = -100.0;
            scaleStep = 20.0;
            description = StringTable.GetString(5703);
        }
        /// <summary>
        /// Initializes a ShortTermTrimReading from the specified byte array.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public ShortTermTrimReading(byte[] data)
            : base(data)
        {
            // Byte 0 is the sensor value plus one, and byte 1 is the single trim byte.
            sensor = (Sensor)(data[0] - 1);
            displayName = StringTable.GetString(5633);
            unitSymbol = StringTable.GetString(5698);
            dataByteA = data[1];
            // rawValue must be set before the statistics below, because FuelTrim reads it.
            rawValue = dataByteA;
            scaleMaximum = 99.22;
            scaleMinimum = -100.0;
            scaleStep = 20.0;
            description = StringTable.GetString(5703);
            _count++;
            if (_count == 1)
                _min = _max = this.FuelTrim;
            if (this.FuelTrim < _min)
                _min = this.FuelTrim;
            if (this.FuelTrim > _max)
                _max = this.FuelTrim;
            _total += this.FuelTrim;
            if (_total != 0 && _count > 0)
                _avg = _total / _count;
        }
    }
}
