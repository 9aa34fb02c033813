/*
 * Turns a one-byte temperature reading into Celsius by subtracting 40, and into Fahrenheit with
 * integer arithmetic; the region's metric setting chooses which unit is shown. Each constructor
 * records the raw value as the static initial reading and folds the Celsius value into static
 * integer min, max and average fields. The static text properties convert those Celsius figures to
 * Fahrenheit when the region is not metric. Both constructors set the same gauge range, which
 * covers every value one byte can give.
 */
using System;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid {
	/// <summary>
	/// Temperature sensor class: Responds in C or F
	/// </summary>
	public class TemperatureSensor : SensorReading
	{
		private static int minTemperature = 0;
		private static int maxTemperature = 0;
		private static int updateCount = 0;
		private static int averageTemperature = 0;
		private static int totalTemperature = 0;
		/// <summary>
		/// Every constructor overwrites this, so InitialCelsius reflects the most recently built
		/// reading.
		/// </summary>
		private static int initialRawValue = 0;

		private double maxCelsius = 215;
		/// <summary>
		/// These are the ends of the one-byte range: raw 0 is -40 °C and raw 255 is 215 °C.
		/// </summary>
		private double minCelsius = -40;

		public static int InitialCelsius
		{
			get { return initialRawValue - 40; }
		}

		public double PreferredTemperature
		{
			get { return RegionInfo.CurrentRegion.IsMetric ? Celsius : Fahrenheit; }
		}

		public int Celsius
		{
			get { return rawValue - 40; }
		}

		public int Fahrenheit
		{
			// Integer division truncates toward zero: 90 °C gives 194 °F, while -1 °C gives -9 / 5
			// = -1 and then 31 °F.
			get { return Celsius * 9 / 5 + 32; }
		}

		public static string MinTemperatureText
		{
			get
			{
				// Stored figures are in Celsius and are converted here with the same integer
				// formula that Fahrenheit uses.
				int temperature = RegionInfo.CurrentRegion.IsMetric ? minTemperature : minTemperature * 9 / 5 + 32;
				return String.Format(StringTable.GetString(9822), temperature);
			}
		}

		public static string MaxTemperatureText
		{
			get
			{
				int temperature = RegionInfo.CurrentRegion.IsMetric ? maxTemperature : maxTemperature * 9 / 5 + 32;
				return String.Format(StringTable.GetString(9822), temperature);
			}
		}

		public static string AverageTemperatureText
		{
			get
			{
				int temperature = RegionInfo.CurrentRegion.IsMetric ? averageTemperature : averageTemperature * 9 / 5 + 32;
				return String.Format(StringTable.GetString(9822), temperature);
			}
		}

		public string TemperatureDisplay
		{
			get
			{
				if (!RegionInfo.CurrentRegion.IsMetric)
					return String.Format(StringTable.GetString(5696), Fahrenheit);
				return String.Format(StringTable.GetString(5718), Celsius);
			}
		}

		public string TemperatureText
		{
			get
			{
				if (!RegionInfo.CurrentRegion.IsMetric)
					return String.Format(StringTable.GetString(9822), Fahrenheit);
				return String.Format(StringTable.GetString(9822), Celsius);
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pid">the sensor this reading belongs to</param>
		/// <param name="res">the value reported by the vehicle</param>
		public TemperatureSensor(Sensor pid, int res) : base(pid, res)
		{
			displayName = StringTable.GetString(5927);
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);
			initialRawValue = res;

			if (RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = maxCelsius;
				scaleMinimum = minCelsius;
				scaleStep = 20;
			}
			else
			{
				// The gauge ends are doubles, so nothing truncates: 215 °C gives 419 °F and -40 °C
				// gives -40 °F.
				scaleMaximum = maxCelsius * 9 / 5 + 32;
				scaleMinimum = minCelsius * 9 / 5 + 32;
				scaleStep = 40;
			}
			description = StringTable.GetString(5643);

			updateCount++;
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minTemperature = Celsius;
				maxTemperature = Celsius;
			}

			if (Celsius < minTemperature)
				minTemperature = Celsius;

			if (Celsius > maxTemperature)
				maxTemperature = Celsius;

			totalTemperature += Celsius;
			// The average truncates: readings of 85 and 90 total 175 and give 87; while the total
			// is zero, the previous average stays.
			if (totalTemperature != 0 && updateCount > 0)
				averageTemperature = totalTemperature / updateCount;
		}

		/// <summary>
		/// Constructor to be used with a previously created trace
		/// </summary>
		/// <param name="trace"></param>
		public TemperatureSensor(byte[] trace) : base(trace)
		{
			// Byte 0 is the sensor code plus one and byte 1 is the temperature byte; a shorter
			// trace throws IndexOutOfRangeException.
			sensor = (Sensor)(trace[0] - 1);
			displayName = StringTable.GetString(5927);
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);
			dataByteA = trace[1];
			rawValue = dataByteA;
			initialRawValue = rawValue;

			updateCount++;
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minTemperature = Celsius;
				maxTemperature = Celsius;
			}

			if (Celsius < minTemperature)
				minTemperature = Celsius;

			if (Celsius > maxTemperature)
				maxTemperature = Celsius;

			totalTemperature += Celsius;
			if (totalTemperature != 0 && updateCount > 0)
				averageTemperature = totalTemperature / updateCount;

			if (RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = maxCelsius;
				scaleMinimum = minCelsius;
				scaleStep = 20;
			}
			else
			{
				scaleMaximum = maxCelsius * 9 / 5 + 32;
				scaleMinimum = minCelsius * 9 / 5 + 32;
				scaleStep = 40;
			}
			description = StringTable.GetString(5643);
		}
	}
}
