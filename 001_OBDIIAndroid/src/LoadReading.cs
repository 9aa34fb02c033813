/*
 * Converts a one-byte raw value to a 0–100 percentage using integer arithmetic. Static minimum,
 * maximum, count, total and average are shared by every instance. Each constructor updates those
 * statistics once, so the static text properties summarise all LoadReading objects built so far.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
	public class LoadReading : SensorReading
	{
		private double ComputedLoad
		{
			get
			{
				// The multiply and divide happen in int before the cast, so the fraction is
				// dropped: raw 128 gives 12800 / 255 = 50, raw 1 gives 0, and raw 255 gives 100.
				return (double)(this.rawValue * 100 / 255);
			}
		}

		public double LoadValue
		{
			get
			{
				return this.ComputedLoad;
			}
		}

		public string LoadFormatted
		{
			get
			{
				return string.Format(StringTable.GetString(5797), this.ComputedLoad);
			}
		}

		public string LoadPlain
		{
			get
			{
				return string.Format(StringTable.GetString(5638), this.ComputedLoad);
			}
		}

		public static string MinLoadText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), LoadReading.minValue);
			}
		}

		public static string MaxLoadText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), LoadReading.maxValue);
			}
		}

		public static string AverageLoadText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), LoadReading.averageValue);
			}
		}

		private static double minValue;

		private static double maxValue;

		private static double readingCount;

		private static double averageValue;

		private static double runningTotal;

		/// <summary>
		/// Does not assign rawValue itself, so ComputedLoad works on whatever the base constructor
		/// leaves there.
		/// </summary>
		public LoadReading(Sensor sensorId, int value) : base(sensorId, value)
		{
			this.displayName = StringTable.GetString(3743);
			this.description = StringTable.GetString(5703);
			this.scaleMinimum = 0f;
			this.scaleStep = 20f;
			this.unitSymbol = StringTable.GetString(5698);
			this.scaleMaximum = 100f;
			LoadReading.readingCount += 1.0;
			// The count was already incremented, so only the first instance seeds minimum and
			// maximum. Without this seeding, the static default of 0 would remain the minimum for
			// any positive load.
			if (LoadReading.readingCount == 1.0)
			{
				LoadReading.minValue = this.ComputedLoad;
				LoadReading.maxValue = this.ComputedLoad;
			}
			if (this.ComputedLoad < LoadReading.minValue)
			{
				LoadReading.minValue = this.ComputedLoad;
			}
			if (this.ComputedLoad > LoadReading.maxValue)
			{
				LoadReading.maxValue = this.ComputedLoad;
			}
			LoadReading.runningTotal += this.ComputedLoad;
			// The average is recomputed only while the total is nonzero, so if every load so far
			// is 0 it keeps its default of 0. Readings of 20 and 80 give a total of 100 over 2, an
			// average of 50.
			if (LoadReading.runningTotal != 0.0 && LoadReading.readingCount > 0.0)
			{
				LoadReading.averageValue = LoadReading.runningTotal / LoadReading.readingCount;
			}
		}

		public LoadReading(byte[] data) : base(data)
		{
			this.sensor = (Sensor)(data[0] - 1);
			this.dataByteA = data[1];
			// Only byte 1 is used as the value, so data needs at least two bytes.
			this.rawValue = this.dataByteA;
			this.displayName = StringTable.GetString(3743);
			this.description = StringTable.GetString(5703);
			this.scaleMinimum = 0f;
			this.scaleStep = 20f;
			this.unitSymbol = StringTable.GetString(5698);
			this.scaleMaximum = 100f;
			LoadReading.readingCount += 1.0;
			if (LoadReading.readingCount == 1.0)
			{
				LoadReading.minValue = this.ComputedLoad;
				LoadReading.maxValue = this.ComputedLoad;
			}
			if (this.ComputedLoad < LoadReading.minValue)
			{
				LoadReading.minValue = this.ComputedLoad;
			}
			if (this.ComputedLoad > LoadReading.maxValue)
			{
				LoadReading.maxValue = this.ComputedLoad;
			}
			LoadReading.runningTotal += this.ComputedLoad;
			if (LoadReading.runningTotal != 0.0 && LoadReading.readingCount > 0.0)
			{
				LoadReading.averageValue = LoadReading.runningTotal / LoadReading.readingCount;
			}
		}
	}
}
