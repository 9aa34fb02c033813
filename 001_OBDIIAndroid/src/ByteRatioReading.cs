/*
 * Converts one raw data byte into a 0–100 percentage and formats it for display. Each constructor
 * sets the labels and a 0–100 gauge scale in steps of 10. It then adds the new value to static
 * statistics, so every instance created counts as one sample for the class-wide Max/Min/Average
 * text.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class ByteRatioReading : SensorReading
	{
		/// <summary>
		/// These statistics are shared by all instances and are updated only in the constructors;
		/// nothing here resets them.
		/// </summary>
		private static double minThrottlePos = 0;
		private static double maxThrottlePos = 0;
		private static double numReadings = 0;
		private static double totalThrottlePos = 0;
		private static double avgThrottlePos = 0;

		/// <summary>
		/// Maps 0–255 linearly onto 0–100: 0 gives 0, 128 gives about 50.2 and 255 gives 100.
		/// </summary>
		private double CurrentPosition
		{
			get
			{
				return rawValue * 100.0 / 255.0;
			}
		}

		public string ByteRatioDisplay
		{
			get
			{
				return string.Format(StringTable.GetString(5797), CurrentPosition);
			}
		}

		public string ByteRatioText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), CurrentPosition);
			}
		}

		public double ByteRatioNumber
		{
			get
			{
				return CurrentPosition;
			}
		}

		public static string MaxByteRatioText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), maxThrottlePos);
			}
		}

		public static string MinByteRatioText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), minThrottlePos);
			}
		}

		public static string AverageByteRatioText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), avgThrottlePos);
			}
		}

		/// <summary>
		/// The base constructor runs first, so CurrentPosition reads whatever rawValue it left.
		/// </summary>
		public ByteRatioReading(Sensor sen, int supportOffsetFactor)
			: base(sen, supportOffsetFactor)
		{
			displayName = StringTable.GetString(2178);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			// The first sample sets both bounds; otherwise the minimum would stay at its initial
			// 0.
			if (numReadings == 1.0)
			{
				minThrottlePos = CurrentPosition;
				maxThrottlePos = CurrentPosition;
			}
			if (CurrentPosition < minThrottlePos)
			{
				minThrottlePos = CurrentPosition;
			}
			if (CurrentPosition > maxThrottlePos)
			{
				maxThrottlePos = CurrentPosition;
			}
			totalThrottlePos += CurrentPosition;
			// The average is recomputed only once the running total is nonzero; until then it
			// keeps its previous value.
			if (totalThrottlePos != 0.0 && numReadings > 0.0)
			{
				avgThrottlePos = totalThrottlePos / numReadings;
			}
		}

		public ByteRatioReading(byte[] data)
			: base(data)
		{
			// data[0] is the sensor number plus one and data[1] is the raw byte, so the array
			// needs at least two elements. rawValue is assigned before the statistics because
			// CurrentPosition reads it.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(2178);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			dataByteA = data[1];
			rawValue = dataByteA;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			if (numReadings == 1.0)
			{
				minThrottlePos = CurrentPosition;
				maxThrottlePos = CurrentPosition;
			}
			if (CurrentPosition < minThrottlePos)
			{
				minThrottlePos = CurrentPosition;
			}
			if (CurrentPosition > maxThrottlePos)
			{
				maxThrottlePos = CurrentPosition;
			}
			totalThrottlePos += CurrentPosition;
			if (totalThrottlePos != 0.0 && numReadings > 0.0)
			{
				avgThrottlePos = totalThrottlePos / numReadings;
			}
		}
	}
}
