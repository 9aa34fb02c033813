/*
 * Converts a one-byte ignition-timing reading into degrees, offset so that 128 means zero and each
 * step is half a degree. Both constructors set the gauge to the full range one byte can produce.
 * They also add the new angle to static min, max and average fields shared by all instances. The
 * static text properties format those fields through StringTable.
 */
using System;

namespace com.cynotec.OBDIIAndroid {
	/// <summary>
	/// Spark advance sensor: responds in degrees
	/// </summary>
	public class SparkAdvanceSensor : SensorReading
	{
		private static double minAdvance = 0;
		private static double maxAdvance = 0;
		private static int updateCount = 0;
		private static double averageAdvance = 0;
		private static double totalAdvance = 0;

		/// <summary>
		/// These match the ends of CurrentAdvance: raw 255 gives 63.5 and raw 0 gives -64.
		/// </summary>
		private double maxDegrees = 63.5;
		private double minDegrees = -64;

		public static string MinAdvanceText
		{
			get { return String.Format(StringTable.GetString(5638), minAdvance); }
		}

		public static string MaxAdvanceText
		{
			get { return String.Format(StringTable.GetString(5638), maxAdvance); }
		}

		public static string AverageAdvanceText
		{
			get { return String.Format(StringTable.GetString(5638), averageAdvance); }
		}

		public string AdvanceDisplay
		{
			get { return String.Format(StringTable.GetString(6006), CurrentAdvance); }
		}

		public double AdvanceDegrees
		{
			get { return CurrentAdvance; }
		}

		public string AdvanceText
		{
			get { return String.Format(StringTable.GetString(5638), CurrentAdvance); }
		}

		private double CurrentAdvance
		{
			// Dividing by 2.0 keeps the half degree: raw 129 gives 0.5 and raw 100 gives -14.
			get { return (rawValue - 128) / 2.0; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pid">the sensor this reading belongs to</param>
		/// <param name="res">the value reported by the vehicle</param>
		public SparkAdvanceSensor(Sensor pid, int res) : base(pid, res)
		{
			displayName = StringTable.GetString(5903);
			unitSymbol = Convert.ToString('°');
			scaleMaximum = maxDegrees;
			scaleMinimum = minDegrees;
			scaleStep = 10;
			description = StringTable.GetString(5703);

			updateCount++;
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minAdvance = CurrentAdvance;
				maxAdvance = CurrentAdvance;
			}

			if (CurrentAdvance < minAdvance)
				minAdvance = CurrentAdvance;

			if (CurrentAdvance > maxAdvance)
				maxAdvance = CurrentAdvance;

			totalAdvance += CurrentAdvance;
			// Negative and positive angles can sum to zero, and then the previous average is kept:
			// readings of -5 then 5 leave the average at -5.
			if (totalAdvance != 0 && updateCount > 0)
				averageAdvance = totalAdvance / updateCount;
		}

		/// <summary>
		/// Constructor to be used with a previously created trace
		/// </summary>
		/// <param name="trace"></param>
		public SparkAdvanceSensor(byte[] trace) : base(trace)
		{
			// Byte 0 of the trace is the sensor code plus one; byte 1 is the timing byte.
			sensor = (Sensor)(trace[0] - 1);
			displayName = StringTable.GetString(5903);
			unitSymbol = Convert.ToString('°');
			dataByteA = trace[1];
			rawValue = dataByteA;
			scaleMaximum = maxDegrees;
			scaleMinimum = minDegrees;
			scaleStep = 10;
			description = StringTable.GetString(5703);

			updateCount++;
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minAdvance = CurrentAdvance;
				maxAdvance = CurrentAdvance;
			}

			if (CurrentAdvance < minAdvance)
				minAdvance = CurrentAdvance;

			if (CurrentAdvance > maxAdvance)
				maxAdvance = CurrentAdvance;

			totalAdvance += CurrentAdvance;
			if (totalAdvance != 0 && updateCount > 0)
				averageAdvance = totalAdvance / updateCount;
		}
	}
}
