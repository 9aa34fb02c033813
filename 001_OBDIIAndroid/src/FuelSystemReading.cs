namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// An event that represents a fuel system status update.
    /// </summary>
    public class FuelSystemReading : SensorReading
    {
        #region nested enum
        /// <summary>
        /// These values are this class's own numbering, not the bit codes read from the vehicle.
        /// Col maps one to the other.
        /// </summary>
        public enum FuelLoopState
        {
            Off = 0,
            Warmup = 1,
            ClosedLoop = 2,
            OpenLoopDrive = 3,
            OpenLoopFault = 4,
            ClosedLoopFault = 5,
            Unknown = 6
        }
        #endregion
        /// <summary>
        /// Holds the state from the most recent Col call, so it describes whichever byte was
        /// decoded last.
        /// </summary>
        private FuelLoopState _type;
        /// <summary>
        /// Get a string value describing the state of both fuel systems
        /// </summary>
        public string StatusSummary
        {
            // Each Col call overwrites _type, so after this getter runs, _type describes the
            // second system.
            get { return string.Format(StringTable.GetString(5486), Col(dataByteA), Col(dataByteB)); }
        }
        /// <summary>
        /// Get a value indicating the state of the first fuel system. 
        /// </summary>
        public FuelLoopState FirstSystemState
        {
            // Col is called only to set _type. Its returned text is discarded.
            get { var x = Col(dataByteA); return _type; }
        }
        /// <summary>
        /// Get a value indicating the state of the second fuel system. 
        /// </summary>
        public FuelLoopState SecondSystemState
        {
            get { var x = Col(dataByteB); return _type; }
        }
        /// <summary>
        /// Initializes a FuelSystemReading from the specified scalar parameters.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public FuelSystemReading(Sensor sensor, int data)
            : base(sensor, data)
        {
            displayName = StringTable.GetString(5476);
            unitSymbol = StringTable.GetString(5456);
            // The scalar packs the first system in bits 8–15 and the second in the low byte. For
            // example, 0x0201 gives A = 2 (ClosedLoop) and B = 1 (Warmup).
            dataByteA = (data >> 8 & 0xff);
            dataByteB = (data & 0xff);
        }
        /// <summary>
        /// Initializes a FuelSystemReading from the specified byte array.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public FuelSystemReading(byte[] data)
            : base(data)
        {
            // Byte 0 holds the sensor value plus one, and bytes 1 and 2 hold the two systems, so
            // the array needs at least three bytes.
            sensor = (Sensor)(data[0] - 1);
            displayName = StringTable.GetString(5476);
            unitSymbol = StringTable.GetString(5456);
            dataByteA = data[1];
            dataByteB = data[2];
            // Rebuilds the packed form that the scalar constructor receives, so rawValue has the
            // same layout on both paths.
            rawValue = dataByteA << 8 | dataByteB;
        }
        private string Col(int id)
        {
            var rs = string.Empty;
            // Only single-bit codes are recognised. Zero, combined bits or any other value map to
            // Unknown.
            switch (id)
            {
                case 0x00:
                    rs = StringTable.GetString(5491);
                    _type = FuelLoopState.Off;
                    break;
                case 0x01:
                    rs = StringTable.GetString(5386);
                    _type = FuelLoopState.Warmup;
                    break;
                case 0x02:
                    rs = StringTable.GetString(5376);
                    _type = FuelLoopState.ClosedLoop;
                    break;
                case 0x04:
                    rs = StringTable.GetString(5396);
                    _type = FuelLoopState.OpenLoopDrive;
                    break;
                case 0x08:
                    rs = StringTable.GetString(5435);
                    _type = FuelLoopState.OpenLoopFault;
                    break;
                case 0x10:
                    rs = StringTable.GetString(5824);
                    _type = FuelLoopState.ClosedLoopFault;
                    break;
                default:
                    rs = StringTable.GetString(5858);
                    _type = FuelLoopState.Unknown;
                    break;
            }
            return rs;
        }
    }
}
