/*
 * Turns a single raw byte into a percentage and accumulates static statistics shared by every
 * PercentReading2 instance: count, minimum, maximum, running total and average. The static text
 * properties format those statistics with StringTable entry 5638. Each constructor sets a gauge
 * range of 0 to 100 in steps of 10, then folds its own value into the statistics once.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
	public class PercentReading2 : SensorReading
	{
		private double ComputedPercent
		{
			get
			{
				// The int product is divided before the cast to float, so results are whole
				// numbers: raw 64 gives 6400 / 255 = 25, and raw 200 gives 78.
				return (float)(this.rawValue * 100 / 255);
			}
		}

		public double Percent
		{
			get
			{
				return this.ComputedPercent;
			}
		}

		public string PercentFormatted
		{
			get
			{
				return string.Format(StringTable.GetString(5797), this.ComputedPercent);
			}
		}

		public string PercentPlain
		{
			get
			{
				return string.Format(StringTable.GetString(5638), this.ComputedPercent);
			}
		}

		public static string MinPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), PercentReading2.minValue);
			}
		}

		public static string MaxPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), PercentReading2.maxValue);
			}
		}

		public static string AveragePercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), PercentReading2.averageValue);
			}
		}

		private static double minValue;

		private static double maxValue;

		private static double readingCount;

		private static double averageValue;

		private static double runningTotal;

		/// <summary>
		/// Does not set rawValue itself; ComputedPercent reads whatever the base constructor leaves
		/// there when the statistics are updated below.
		/// </summary>
		public PercentReading2(Sensor sensorId, int value) : base(sensorId, value)
		{
			this.displayName = StringTable.GetString(3831);
			this.description = StringTable.GetString(5703);
			this.scaleMinimum = 0f;
			this.scaleStep = 10f;
			this.unitSymbol = StringTable.GetString(5698);
			this.scaleMaximum = 100f;
			PercentReading2.readingCount += 1.0;
			// The count is incremented before this test, so only the very first instance seeds
			// minimum and maximum from its own value.
			if (PercentReading2.readingCount == 1.0)
			{
				PercentReading2.minValue = this.ComputedPercent;
				PercentReading2.maxValue = this.ComputedPercent;
			}
			if (this.ComputedPercent < PercentReading2.minValue)
			{
				PercentReading2.minValue = this.ComputedPercent;
			}
			if (this.ComputedPercent > PercentReading2.maxValue)
			{
				PercentReading2.maxValue = this.ComputedPercent;
			}
			PercentReading2.runningTotal += this.ComputedPercent;
			// A zero total skips the update and leaves the average unchanged. After readings of 0
			// and 0 it stays at its prior value of 0, while readings of 25 and 75 give 50.
			if (PercentReading2.runningTotal != 0.0 && PercentReading2.readingCount > 0.0)
			{
				PercentReading2.averageValue = PercentReading2.runningTotal / PercentReading2.readingCount;
			}
		}

		public PercentReading2(byte[] data) : base(data)
		{
			// Needs at least two bytes: byte 0 minus one selects the sensor and byte 1 is the raw
			// value.
			this.sensor = (Sensor)(data[0] - 1);
			this.dataByteA = data[1];
			this.rawValue = (int)this.dataByteA;
			this.displayName = StringTable.GetString(3831);
			this.description = StringTable.GetString(5703);
			this.scaleMinimum = 0f;
			this.scaleStep = 10f;
			this.unitSymbol = StringTable.GetString(5698);
			this.scaleMaximum = 100f;
			PercentReading2.readingCount += 1.0;
			if (PercentReading2.readingCount == 1.0)
			{
				PercentReading2.minValue = this.ComputedPercent;
				PercentReading2.maxValue = this.ComputedPercent;
			}
			if (this.ComputedPercent < PercentReading2.minValue)
			{
				PercentReading2.minValue = this.ComputedPercent;
			}
			if (this.ComputedPercent > PercentReading2.maxValue)
			{
				PercentReading2.maxValue = this.ComputedPercent;
			}
			PercentReading2.runningTotal += this.ComputedPercent;
			if (PercentReading2.runningTotal != 0.0 && PercentReading2.readingCount > 0.0)
			{
				PercentReading2.averageValue = PercentReading2.runningTotal / PercentReading2.readingCount;
			}
		}
	}
}
