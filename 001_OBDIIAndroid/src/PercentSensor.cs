/*
 * Turns a one-byte vehicle reading into a 0 to 100 percentage and formats it for display through
 * StringTable entries. Each constructor also folds the new percentage into static minimum, maximum
 * and running-average fields. This happens whether the constructor is fed a live value or a stored
 * trace. Because those fields are shared, the figures cover every PercentSensor built in the
 * process, and the static text properties report them.
 */
using System;

namespace com.cynotec.OBDIIAndroid {
	/// <summary>
	/// Percentage sensor class: Responds in %
	/// </summary>
	public class PercentSensor : SensorReading
	{
		/// <summary>
		/// Static fields are shared by every instance: the first construction seeds min and max,
		/// and later constructions only widen them or move the average.
		/// </summary>
		private static double minPercent = 0;
		private static double maxPercent = 0;
		private static double updateCount = 0;
		private static double averagePercent = 0;
		private static double totalPercent = 0;

		public double Percent
		{
			// rawValue is integral, so the division truncates before the result becomes a double:
			// 128 gives 12800 / 255 = 50, and 255 gives exactly 100.
			get { return rawValue * 100 / 255; }
		}

		public string PercentLabel
		{
			get { return String.Format(StringTable.GetString(5797), Percent); }
		}

		public static string MinPercentText
		{
			get { return String.Format(StringTable.GetString(5638), minPercent); }
		}

		public static string MaxPercentText
		{
			get { return String.Format(StringTable.GetString(5638), maxPercent); }
		}

		public static string AveragePercentText
		{
			get { return String.Format(StringTable.GetString(5638), averagePercent); }
		}

		public string PercentText
		{
			get { return String.Format(StringTable.GetString(5638), Percent); }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pid">the sensor this reading belongs to</param>
		/// <param name="res">the value reported by the vehicle</param>
		public PercentSensor(Sensor pid, int res) : base(pid, res)
		{
			displayName = StringTable.GetString(4338);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100;
			scaleMinimum = 0;
			scaleStep = 10;
			description = StringTable.GetString(5703);

			// The count is a double here, so the average below is a floating-point division.
			updateCount++;
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minPercent = Percent;
				maxPercent = Percent;
			}

			if (Percent < minPercent)
				minPercent = Percent;

			if (Percent > maxPercent)
				maxPercent = Percent;

			totalPercent += Percent;
			// The average is total over count; while the total is still zero the previous average
			// is kept, so a run of zero readings leaves it at 0.
			if (totalPercent != 0 && updateCount > 0)
				averagePercent = totalPercent / updateCount;
		}

		/// <summary>
		/// Constructor to be used with a previously created trace
		/// </summary>
		/// <param name="trace"></param>
		public PercentSensor(byte[] trace) : base(trace)
		{
			// Trace byte 0 holds the sensor code plus one and byte 1 holds the data byte; a trace
			// shorter than two bytes throws IndexOutOfRangeException.
			sensor = (Sensor)(trace[0] - 1);
			displayName = StringTable.GetString(4338);
			unitSymbol = StringTable.GetString(5698);
			dataByteA = trace[1];
			rawValue = dataByteA;
			scaleMaximum = 100;
			scaleMinimum = 0;
			scaleStep = 10;
			description = StringTable.GetString(5703);

			updateCount++;
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minPercent = Percent;
				maxPercent = Percent;
			}

			if (Percent < minPercent)
				minPercent = Percent;

			if (Percent > maxPercent)
				maxPercent = Percent;

			totalPercent += Percent;
			if (totalPercent != 0 && updateCount > 0)
				averagePercent = totalPercent / updateCount;
		}
	}
}
