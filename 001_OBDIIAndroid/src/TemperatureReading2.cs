/*
 * Turns one raw byte into a whole-degree temperature, raw minus 40, and shows it in Celsius or
 * Fahrenheit depending on whether the current region is metric. Both constructors set the labels
 * and a gauge scale that depends on region. They also add the value to static minimum, maximum and
 * average, kept in Celsius and shared by every instance; the static text properties convert these
 * to Fahrenheit when read. All of this arithmetic is integer, so Fahrenheit values and the average
 * are truncated.
 */
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	public class TemperatureReading2 : SensorReading
	{
		/// <summary>
		/// Class-wide Celsius statistics, updated once per constructed instance and never reset
		/// here.
		/// </summary>
		private static int minTempC = 0;
		private static int maxTempC = 0;
		private static int numReadings = 0;
		private static int totalTemps = 0;
		private static int avgTemp = 0;
		/// <summary>
		/// These gauge bounds in Celsius match TempC for raw values 0 and 255.
		/// </summary>
		private double scaleMaxTempC = 215;
		private double scaleMinTempC = -40;

		public double Celsius
		{
			get
			{
				return TempC;
			}
		}

		public double Fahrenheit
		{
			get
			{
				return TempF;
			}
		}

		private int TempC
		{
			get
			{
				return rawValue - 40;
			}
		}

		private int TempF
		{
			get
			{
				// Integer division truncates toward zero: 21 °C gives 189 / 5 = 37, so 69 instead
				// of 69.8, while −40 °C stays −40.
				return TempC * 9 / 5 + 32;
			}
		}

		public double DisplayValue
		{
			get
			{
				// The region is checked on every call, but unitSymbol was fixed when the object
				// was constructed.
				return RegionInfo.CurrentRegion.IsMetric ? TempC : TempF;
			}
		}

		public string LocalizedTemperature
		{
			get
			{
				return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(5718), TempC) : string.Format(StringTable.GetString(5696), TempF);
			}
		}

		public string TemperatureText
		{
			get
			{
				// Both branches share one format string; only the value passed in changes with the
				// unit.
				return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(9822), TempC) : string.Format(StringTable.GetString(9822), TempF);
			}
		}

		public string WholeTemperatureText
		{
			get
			{
				return (RegionInfo.CurrentRegion.IsMetric ? TempC : TempF).ToString();
			}
		}

		public static string MaxTemperatureText
		{
			get
			{
				// The stored Celsius extreme is converted with the same truncating integer formula
				// as TempF.
				return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(9822), maxTempC) : string.Format(StringTable.GetString(9822), maxTempC * 9 / 5 + 32);
			}
		}

		public static string MinTemperatureText
		{
			get
			{
				return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(9822), minTempC) : string.Format(StringTable.GetString(9822), minTempC * 9 / 5 + 32);
			}
		}

		public static string AverageTemperatureText
		{
			get
			{
				return RegionInfo.CurrentRegion.IsMetric ? string.Format(StringTable.GetString(9822), avgTemp) : string.Format(StringTable.GetString(9822), avgTemp * 9 / 5 + 32);
			}
		}

		public TemperatureReading2(Sensor sen, int supportOffsetFactor)
			: base(sen, supportOffsetFactor)
		{
			displayName = StringTable.GetString(3892);
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747);
			numReadings++;
			if (numReadings == 1)
			{
				minTempC = TempC;
				maxTempC = TempC;
			}
			if (TempC < minTempC)
			{
				minTempC = TempC;
			}
			if (TempC > maxTempC)
			{
				maxTempC = TempC;
			}
			totalTemps += TempC;
			if (totalTemps != 0 && numReadings > 0)
			{
				// Integer division truncates, so totals of 90 and 91 give 181 / 2 = 90.
				avgTemp = totalTemps / numReadings;
			}
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = scaleMaxTempC;
				scaleMinimum = scaleMinTempC;
				scaleStep = 20.0;
			}
			else
			{
				// 215 °C becomes 419 °F and −40 °C stays −40 °F, with steps of 40 instead of 20.
				scaleMaximum = scaleMaxTempC * 9.0 / 5.0 + 32.0;
				scaleMinimum = scaleMinTempC * 9.0 / 5.0 + 32.0;
				scaleStep = 40.0;
			}
			description = StringTable.GetString(5643);
		}

		public TemperatureReading2(byte[] data)
			: base(data)
		{
			// data[0] is the sensor number plus one and data[1] is the raw byte. rawValue must be
			// set before TempC feeds the statistics.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(3892);
			unitSymbol = (RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747));
			dataByteA = data[1];
			rawValue = dataByteA;
			numReadings++;
			if (numReadings == 1)
			{
				minTempC = TempC;
				maxTempC = TempC;
			}
			if (TempC < minTempC)
			{
				minTempC = TempC;
			}
			if (TempC > maxTempC)
			{
				maxTempC = TempC;
			}
			totalTemps += TempC;
			if (totalTemps != 0 && numReadings > 0)
			{
				avgTemp = totalTemps / numReadings;
			}
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = scaleMaxTempC;
				scaleMinimum = scaleMinTempC;
				scaleStep = 20.0;
			}
			else
			{
				scaleMaximum = scaleMaxTempC * 9.0 / 5.0 + 32.0;
				scaleMinimum = scaleMinTempC * 9.0 / 5.0 + 32.0;
				scaleStep = 40.0;
			}
			description = StringTable.GetString(5643);
		}
	}
}
