/*
 * Turns a one-byte air temperature reading into Celsius or Fahrenheit text and gauge settings,
 * picking the unit from whether the current region is metric. Both constructors fill the display
 * fields and scale range, then add the reading to minimum, maximum and average figures that all
 * instances share. Those figures are kept in raw units and are converted to the display unit only
 * when the static text properties are read.
 */
using System.Text;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    public class AirTemperatureSensor : SensorReading
    {
        /// <summary>
        /// These statistics are static, so every instance constructed feeds the same running
        /// figures; they hold raw byte values, not degrees.
        /// </summary>
        static int minimumObserved = 0;
        static int maximumObserved = 0;
        static int sampleCount = 0;
        static int averageObserved = 0;
        static int sampleTotal = 0;
        /// <summary>
        /// Gauge bounds in Celsius: raw 0 gives -40 and raw 255 gives 215, the full byte range.
        /// </summary>
        double maximumCelsius = 215;
        double minimumCelsius = -40;

        public double TemperatureValue
        {
            get
            {
                if (RegionInfo.CurrentRegion.IsMetric)
                    return Celsius;
                return Fahrenheit;
            }
        }

        public int Celsius
        {
            get
            {
                // The offset of 40 maps raw 0..255 onto -40..215 degrees Celsius.
                return this.rawValue - 40;
            }
        }

        public int Fahrenheit
        {
            get
            {
                // Integer arithmetic truncates toward zero: raw 41 gives 1 * 9 / 5 = 1, then 33,
                // while raw 100 gives 60 * 9 / 5 + 32 = 140.
                return ((this.rawValue - 40) * 9 / 5 + 32);
            }
        }

        public string TemperatureText
        {
            get
            {
                return ((RegionInfo.CurrentRegion.IsMetric) ? Celsius : Fahrenheit).ToString();
            }
        }

        public string TemperatureLabel
        {
            get
            {
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(5696), Fahrenheit);
                else
                    return string.Format(StringTable.GetString(5718), Celsius);
            }
        }

        public string TemperatureCaption
        {
            get
            {
                // Both branches use the same format string; only the number passed in differs.
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(9822), Fahrenheit);
                else
                    return string.Format(StringTable.GetString(9822), Celsius);
            }
        }

        public static string MinimumText
        {
            get
            {
                // Converts the stored raw minimum with the same offset and Fahrenheit formula as
                // the instance properties.
                var output = RegionInfo.CurrentRegion.IsMetric ? minimumObserved - 40 : (minimumObserved - 40) * 9 / 5 + 32;
                return string.Format(StringTable.GetString(9822), output);
            }
        }

        public static string MaximumText
        {
            get
            {
                var output = RegionInfo.CurrentRegion.IsMetric ? maximumObserved - 40 : (maximumObserved - 40) * 9 / 5 + 32;
                return string.Format(StringTable.GetString(9822), output);
            }
        }

        public static string AverageText
        {
            get
            {
                var output = RegionInfo.CurrentRegion.IsMetric ? averageObserved - 40 : (averageObserved - 40) * 9 / 5 + 32;
                return string.Format(StringTable.GetString(9822), output);
            }
        }

        public AirTemperatureSensor(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(1912);
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                scaleMaximum = maximumCelsius;
                scaleMinimum = minimumCelsius;
                scaleStep = 20;
            }
            else
            {
                // The converted bounds are 419 and -40 degrees Fahrenheit, with a step of 40.
                scaleMaximum = maximumCelsius * 9 / 5 + 32;
                scaleMinimum = minimumCelsius * 9 / 5 + 32;
                scaleStep = 40;
            }
            description = StringTable.GetString(5643);
            // The first sample seeds both extremes; otherwise the initial zero would stay as the
            // minimum for any positive reading.
            sampleCount++;
            if (sampleCount == 1)
            {
                minimumObserved = value;
                maximumObserved = value;
            }
            if (value < minimumObserved)
                minimumObserved = value;
            if (value > maximumObserved)
                maximumObserved = value;
            // The average uses integer division, so raws 100 and 101 give 201 / 2 = 100; while the
            // running total is zero, the average keeps its previous value.
            sampleTotal += value;
            if (sampleTotal != 0)
                if (sampleCount > 0)
                    averageObserved = sampleTotal / sampleCount;
        }

        public AirTemperatureSensor(byte[] data) : base(data)
        {
            // data[0] minus one is cast to the sensor enum and data[1] is the raw byte, so the
            // array needs at least two elements or indexing throws.
            sensor = (Sensor)(data[0] - 1);
            displayName = StringTable.GetString(1912);
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);
            dataByteA = data[1];
            rawValue = dataByteA;
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                scaleMaximum = maximumCelsius;
                scaleMinimum = minimumCelsius;
                scaleStep = 20;
            }
            else
            {
                scaleMaximum = maximumCelsius * 9 / 5 + 32;
                scaleMinimum = minimumCelsius * 9 / 5 + 32;
                scaleStep = 40;
            }
            description = StringTable.GetString(5643);
            // Same statistics update as the other constructor, using rawValue decoded from
            // data[1].
            sampleCount++;
            if (sampleCount == 1)
            {
                minimumObserved = rawValue;
                maximumObserved = rawValue;
            }
            if (rawValue < minimumObserved)
                minimumObserved = rawValue;
            if (rawValue > maximumObserved)
                maximumObserved = rawValue;
            sampleTotal += rawValue;
            if (sampleTotal != 0)
                if (sampleCount > 0)
                    averageObserved = sampleTotal / sampleCount;
        }
    }
}
