/*
 * Turns one raw byte into a percentage from 0 to 100 and formats it two ways. Each constructor
 * fixes the labels and a 0–100 scale with steps of 10, then records the value in static
 * statistics. Because those statistics are shared by the whole class, the static Max/Min/Average
 * text covers every instance ever constructed.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class PercentSensorReading : SensorReading
	{
		/// <summary>
		/// These are updated once per constructed instance and never reset in this code.
		/// </summary>
		private static double minAccelPos = 0;
		private static double maxAccelPos = 0;
		private static double numReadings = 0;
		private static double totalAccelPos = 0;
		private static double avgAccelPos = 0;

		/// <summary>
		/// Linear map from 0–255 to 0–100: 51 gives 20 and 255 gives 100.
		/// </summary>
		private double CurrentPosition
		{
			get
			{
				return rawValue * 100.0 / 255.0;
			}
		}

		public string PercentDisplay
		{
			get
			{
				return string.Format(StringTable.GetString(5797), CurrentPosition);
			}
		}

		public string PercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), CurrentPosition);
			}
		}

		public double PercentNumber
		{
			get
			{
				return CurrentPosition;
			}
		}

		public static string MaxPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), maxAccelPos);
			}
		}

		public static string MinPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), minAccelPos);
			}
		}

		public static string AveragePercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), avgAccelPos);
			}
		}

		public PercentSensorReading(Sensor sen, int supportOffsetFactor)
			: base(sen, supportOffsetFactor)
		{
			displayName = StringTable.GetString(2268);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			// The first sample sets both bounds, so the initial zeros are not kept as the minimum.
			if (numReadings == 1.0)
			{
				minAccelPos = CurrentPosition;
				maxAccelPos = CurrentPosition;
			}
			if (CurrentPosition < minAccelPos)
			{
				minAccelPos = CurrentPosition;
			}
			if (CurrentPosition > maxAccelPos)
			{
				maxAccelPos = CurrentPosition;
			}
			totalAccelPos += CurrentPosition;
			// The average is left unchanged until the running total becomes nonzero.
			if (totalAccelPos != 0.0 && numReadings > 0.0)
			{
				avgAccelPos = totalAccelPos / numReadings;
			}
		}

		public PercentSensorReading(byte[] data)
			: base(data)
		{
			// The array needs at least two bytes: data[0] holds the sensor number plus one and
			// data[1] the raw value. rawValue is set before the statistics read CurrentPosition.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(2268);
			unitSymbol = StringTable.GetString(5698);
			dataByteA = data[1];
			rawValue = dataByteA;
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			if (numReadings == 1.0)
			{
				minAccelPos = CurrentPosition;
				maxAccelPos = CurrentPosition;
			}
			if (CurrentPosition < minAccelPos)
			{
				minAccelPos = CurrentPosition;
			}
			if (CurrentPosition > maxAccelPos)
			{
				maxAccelPos = CurrentPosition;
			}
			totalAccelPos += CurrentPosition;
			if (totalAccelPos != 0.0 && numReadings > 0.0)
			{
				avgAccelPos = totalAccelPos / numReadings;
			}
		}
	}
}
