using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// An event that represents a Diagnostic Trouble Code (DTC) reported by the OBDII interface 
    /// on a vehicle.
    /// </summary>
    public class TroubleCodeReading : SensorReading
    {
        private ushort _data;
        private char[] _items1;
        private char[] _items2;
        /// <summary>
        /// Get the underlying DTC code a string value
        /// </summary>
        public string TroubleCode { get { return GetCode(_data); } }

        /// <summary>
        /// Initializes a TroubleCodeReading from the two bytes of a DTC.
        /// </summary>
        /// <param name="sensor">The unique sensor reference number.</param>
        /// <param name="value">The DTC integral value.</param>
        public TroubleCodeReading(Sensor sensor, int value)
            : base(sensor, value)
        {
            _data = (ushort)value;
            _items1 = new char[] { 'P', 'C', 'B', 'U' };
            _items2 = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
        }

        /// <summary>
        /// Converts a DTC integral value to a its string equivalent
        /// ref: http://en.wikipedia.org/wiki/OBD-II_PIDs#Diagnostic_Trouble_Codes
        /// </summary>
        /// <param name="dtcValue">the DTC integral value</param>
        private string GetCode(ushort dtcValue)
        {
            if (dtcValue > 0)
            {
                StringBuilder results = new StringBuilder();
                results.Append(_items1[(dtcValue >> 14) & 0x3]);
                results.Append(_items2[(dtcValue >> 12) & 0x3]);
                results.Append(_items2[(dtcValue >> 8) & 0xF]);
                results.Append(_items2[(dtcValue >> 4) & 0xF]);
                results.Append(_items2[(dtcValue & 0xF)]);
                return results.ToString();
            }
            return string.Empty;
        }
    }
}
