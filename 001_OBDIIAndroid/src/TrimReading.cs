/*
 * Maps one raw byte to a signed percentage centred on 128: raw 0 gives -100, 128 gives 0 and 255
 * gives 99.21875. Static statistics are kept across all instances, and the static text properties
 * format them. Both constructors set a gauge from -100 to 99.22 in steps of 20, then fold their
 * own value into the statistics.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
	public class TrimReading : SensorReading
	{
		private double ComputedTrim
		{
			get
			{
				// Computed in double, so nothing is truncated: raw 192 gives (192 - 128) × 100 /
				// 128 = 50, and raw 64 gives -50.
				return ((double)this.rawValue - 128.0) * 100.0 / 128.0;
			}
		}

		public double TrimValue
		{
			get
			{
				return this.ComputedTrim;
			}
		}

		public string TrimFormatted
		{
			get
			{
				return string.Format(StringTable.GetString(5797), this.ComputedTrim);
			}
		}

		public string TrimPlain
		{
			get
			{
				return string.Format(StringTable.GetString(5638), this.ComputedTrim);
			}
		}

		public static string MinTrimText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), TrimReading.minValue);
			}
		}

		public static string MaxTrimText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), TrimReading.maxValue);
			}
		}

		public static string AverageTrimText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), TrimReading.averageValue);
			}
		}

		private static double minValue;

		private static double maxValue;

		private static double readingCount;

		private static double averageValue;

		private static double runningTotal;

		public TrimReading(Sensor sensorId, int value) : base(sensorId, value)
		{
			this.displayName = StringTable.GetString(3721);
			this.description = StringTable.GetString(5703);
			this.scaleMinimum = -100f;
			this.scaleStep = 20f;
			this.unitSymbol = StringTable.GetString(5698);
			this.scaleMaximum = 99.22;
			TrimReading.readingCount += 1.0;
			// Seeds both bounds from the first reading so neither keeps the default 0. Otherwise a
			// first trim of -50 would leave the maximum at 0.
			if (TrimReading.readingCount == 1.0)
			{
				TrimReading.minValue = this.ComputedTrim;
				TrimReading.maxValue = this.ComputedTrim;
			}
			if (this.ComputedTrim < TrimReading.minValue)
			{
				TrimReading.minValue = this.ComputedTrim;
			}
			if (this.ComputedTrim > TrimReading.maxValue)
			{
				TrimReading.maxValue = this.ComputedTrim;
			}
			TrimReading.runningTotal += this.ComputedTrim;
			// Trims can be negative, so the total can return to exactly 0, and then the average is
			// not refreshed. After -50 and then +50 it stays at -50 from the first reading.
			if (TrimReading.runningTotal != 0.0 && TrimReading.readingCount > 0.0)
			{
				TrimReading.averageValue = TrimReading.runningTotal / TrimReading.readingCount;
			}
		}

		public TrimReading(byte[] data) : base(data)
		{
			this.sensor = (Sensor)(data[0] - 1);
			this.dataByteA = data[1];
			// Only byte 1 is read as the value, so data needs at least two bytes.
			this.rawValue = (int)this.dataByteA;
			this.displayName = StringTable.GetString(3721);
			this.description = StringTable.GetString(5703);
			this.scaleMinimum = -100f;
			this.scaleStep = 20f;
			this.unitSymbol = StringTable.GetString(5698);
			this.scaleMaximum = 99.22;
			TrimReading.readingCount += 1.0;
			if (TrimReading.readingCount == 1.0)
			{
				TrimReading.minValue = this.ComputedTrim;
				TrimReading.maxValue = this.ComputedTrim;
			}
			if (this.ComputedTrim < TrimReading.minValue)
			{
				TrimReading.minValue = this.ComputedTrim;
			}
			if (this.ComputedTrim > TrimReading.maxValue)
			{
				TrimReading.maxValue = this.ComputedTrim;
			}
			TrimReading.runningTotal += this.ComputedTrim;
			if (TrimReading.runningTotal != 0.0 && TrimReading.readingCount > 0.0)
			{
				TrimReading.averageValue = TrimReading.runningTotal / TrimReading.readingCount;
			}
		}
	}
}
