/*
 * Scales one raw byte to a 0–100 percentage, exposed as a number and as two formatted strings.
 * Both constructors set the labels and a 0–100 gauge in steps of 10, then update static minimum,
 * maximum, total and average. Those statistics are shared by every instance, so each constructed
 * reading is one sample for the static Max/Min/Average text.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class LevelPercentReading : SensorReading
	{
		/// <summary>
		/// These are class-wide and change only inside the constructors; the shown code never
		/// clears them.
		/// </summary>
		private static double minFuelLevel = 0;
		private static double maxFuelLevel = 0;
		private static double numReadings = 0;
		private static double totalFuelLevel = 0;
		private static double avgFuelLevel = 0;

		/// <summary>
		/// 0 maps to 0, 64 to about 25.1 and 255 to 100.
		/// </summary>
		private double CurrentFuelLevel
		{
			get
			{
				return rawValue * 100.0 / 255.0;
			}
		}

		public string LevelPercentDisplay
		{
			get
			{
				return string.Format(StringTable.GetString(5797), CurrentFuelLevel);
			}
		}

		public string LevelPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), CurrentFuelLevel);
			}
		}

		public double LevelPercentNumber
		{
			get
			{
				return CurrentFuelLevel;
			}
		}

		public static string MaxLevelPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), maxFuelLevel);
			}
		}

		public static string MinLevelPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), minFuelLevel);
			}
		}

		public static string AverageLevelPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), avgFuelLevel);
			}
		}

		public LevelPercentReading(Sensor sen, int supportOffsetFactor)
			: base(sen, supportOffsetFactor)
		{
			displayName = StringTable.GetString(2215);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			// The first reading sets both min and max so later comparisons start from a real
			// value.
			if (numReadings == 1.0)
			{
				minFuelLevel = CurrentFuelLevel;
				maxFuelLevel = CurrentFuelLevel;
			}
			if (CurrentFuelLevel < minFuelLevel)
			{
				minFuelLevel = CurrentFuelLevel;
			}
			if (CurrentFuelLevel > maxFuelLevel)
			{
				maxFuelLevel = CurrentFuelLevel;
			}
			totalFuelLevel += CurrentFuelLevel;
			// The average is skipped while the total is still zero and otherwise keeps the last
			// computed value.
			if (totalFuelLevel != 0.0 && numReadings > 0.0)
			{
				avgFuelLevel = totalFuelLevel / numReadings;
			}
		}

		public LevelPercentReading(byte[] data)
			: base(data)
		{
			// The sensor number is stored one higher in data[0]; data[1] must be copied into
			// rawValue before CurrentFuelLevel is read below.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(2215);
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
				minFuelLevel = CurrentFuelLevel;
				maxFuelLevel = CurrentFuelLevel;
			}
			if (CurrentFuelLevel < minFuelLevel)
			{
				minFuelLevel = CurrentFuelLevel;
			}
			if (CurrentFuelLevel > maxFuelLevel)
			{
				maxFuelLevel = CurrentFuelLevel;
			}
			totalFuelLevel += CurrentFuelLevel;
			if (totalFuelLevel != 0.0 && numReadings > 0.0)
			{
				avgFuelLevel = totalFuelLevel / numReadings;
			}
		}
	}
}
