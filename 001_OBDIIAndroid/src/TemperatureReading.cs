using System;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// An event that represents a temperature update.
    /// </summary>
    public class TemperatureReading : SensorReading
    {
        /// <summary>
        /// These are static across all instances and hold raw bytes, not degrees. The -40 offset
        /// and any Fahrenheit conversion are applied only when the texts are formatted, and _avg is
        /// an integer average of raw values.
        /// </summary>
        private static int _min = 0, _max = 0, _count = 0, _avg = 0, _total = 0;
        /// <summary>
        /// These are scale limits in Celsius, equal to the Celsius value for raw 255 and raw 0.
        /// </summary>
        private double _Max = 215.0;//215 C = 419 F
        private double _MinAt = -40.0;//-40 C = -40 F
        /// <summary>
        /// Get the temperature in Celsius or Fahrenheit,
        /// depending on the user's regional settings.
        /// </summary>
        public double Temperature
        {
            get
            {
                // The region is read on every call, so the unit returned can change between calls.
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return Fahrenheit;
                return Celsius;
            }
        }
        /// <summary>
        /// Get a value indicating the temperature in Celsius
        /// </summary>
        public double Celsius { get { return (this.rawValue) - 40; } }
        /// <summary>
        /// Get a value indicating the temperature in Fahrenheit
        /// </summary>
        public double Fahrenheit { get { return (((this.rawValue) - 40) * 9 / 5) + 32; } }
        /// <summary>
        /// Get a string value indicating minimum temperature(session)
        /// </summary>
        public static string TemperatureMinimumText
        {
            get
            {
                bool Metric = RegionInfo.CurrentRegion.IsMetric;
                if (Metric)
                    return String.Format(StringTable.GetString(9822), _min - 40);
                // Integer arithmetic truncates before +32, as in Fahrenheit: raw 100 gives 60 * 9
                // / 5 + 32 = 140, and raw 41 gives 1 * 9 / 5 + 32 = 33.
                return String.Format(StringTable.GetString(9822), (((_min) - 40) * 9 / 5) + 32);
            }
        }
        /// <summary>
        /// Get a string value indicating maximum temperature(session)
        /// </summary>
        public static string TemperatureMaximumText
        {
            get
            {
                bool Metric = RegionInfo.CurrentRegion.IsMetric;
                if (Metric)
                    return String.Format(StringTable.GetString(9822), _max - 40);
                return String.Format(StringTable.GetString(9822), (((_max) - 40) * 9 / 5) + 32);
            }
        }
        /// <summary>
        /// Get a string value indicating average temperature(session)
        /// </summary>
        public static string TemperatureAverageText
        {
            get
            {
                bool Metric = RegionInfo.CurrentRegion.IsMetric;
                if (Metric)
                    return String.Format(StringTable.GetString(9822), _avg - 40);
                return String.Format(StringTable.GetString(9822), (((_avg) - 40) * 9 / 5) + 32);
            }
        }
        /// <summary>
        /// Get a string value indicating the temperature in Celsius or Fahrenheit,
        /// depending on the user's regional settings.
        /// </summary>
        public string TemperatureDisplayText
        {
            get 
            {
                bool Metric = RegionInfo.CurrentRegion.IsMetric;
                if (!Metric)
                    return string.Format(StringTable.GetString(5696), Fahrenheit);
                return string.Format(StringTable.GetString(5718), Celsius);
            }
        }
        /// <summary>
        /// Get a string value indicating the temperature in Celsius or Fahrenheit,
        /// depending on the user's regional settings.
        /// </summary>
        public string TemperatureDisplayValue
        {
            get 
            {
                bool Metric = RegionInfo.CurrentRegion.IsMetric;
                if (!Metric)
                    return string.Format(StringTable.GetString(9822), Fahrenheit);
                return string.Format(StringTable.GetString(9822), Celsius);
            }
        }

        /// <summary>
        /// Initializes a TemperatureReading from the specified scalar parameters.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public TemperatureReading(Sensor sensor, int data)
            : base(sensor, data)
        {
            displayName = StringTable.GetString(5740);
            // The unit text is fixed at construction from the region in effect at that moment.
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                scaleMaximum = _Max;
                scaleMinimum = _MinAt;
                scaleStep = 20.0;
            }
            else
            {
                // The range -40 .. 215 Celsius becomes -40 .. 419 Fahrenheit, and the wider span
                // uses a step of 40.
                scaleMaximum = _Max * 9.0 / 5.0 + 32.0;
                scaleMinimum = _MinAt * 9.0 / 5.0 + 32.0;
                scaleStep = 40.0;
            }
            description = StringTable.GetString(5643);
            _count++;
            // Here data is the raw byte, the same as rawValue, so the statistics stay in raw units
            // on both constructor paths.
            if (_count == 1)
                _min = _max = data;
            if (data < _min)
                _min = data;
            if (data > _max)
                _max = data;
            _total += data;
            // Integer division truncates the average, and a zero total keeps the previous average.
            if (_total != 0 && _count > 0)
                _avg = _total / _count;
        }
        /// <summary>
        /// Initializes a TemperatureReading from the specified byte array.
        /// </summary>
        /// <param name="data">The unique sensor data.</param>
        public TemperatureReading(byte[] data)
            : base(data)
        {
            // Byte 0 is the sensor value plus one, and byte 1 is the raw temperature byte.
            sensor = (Sensor)(data[0] - 1);
            displayName = StringTable.GetString(5740);
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);
            dataByteA = data[1];
            // This must be set before the statistics below, which read rawValue.
            this.rawValue = dataByteA;
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                scaleMaximum = _Max;
                scaleMinimum = _MinAt;
                scaleStep = 20.0;
            }
            else
            {
                scaleMaximum = _Max * 9.0 / 5.0 + 32.0;
                scaleMinimum = _MinAt * 9.0 / 5.0 + 32.0;
                scaleStep = 40.0;
            }
            description = StringTable.GetString(5643);
            _count++;
            if (_count == 1)
                _min = _max = rawValue;
            if (rawValue < _min)
                _min = rawValue;
            if (rawValue > _max)
                _max = rawValue;
            _total += rawValue;
            if (_total != 0 && _count > 0)
                _avg = _total / _count;
        }
    }
}
