/*
 * Maps one raw byte onto a 0–100 percentage and offers it as a number and as formatted text. Each
 * constructor sets the labels and a 0–100 gauge in steps of 10. It then updates static statistics
 * shared by every instance, so each object created adds one sample to the class-wide
 * Max/Min/Average strings.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class ScaledPercentReading : SensorReading
	{
		/// <summary>
		/// These are modified only in the constructors and are never reset anywhere in this code.
		/// </summary>
		private static double minEngineLoad = 0;
		private static double maxEngineLoad = 0;
		private static double numReadings = 0;
		private static double totalEngineLoad = 0;
		private static double avgEngineLoad = 0;

		/// <summary>
		/// For example, 0 gives 0, 102 gives 40 and 255 gives 100.
		/// </summary>
		private double CurrentEngineLoad
		{
			get
			{
				return rawValue * 100.0 / 255.0;
			}
		}

		public string ScaledPercentDisplay
		{
			get
			{
				return string.Format(StringTable.GetString(5797), CurrentEngineLoad);
			}
		}

		public string ScaledPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), CurrentEngineLoad);
			}
		}

		public double ScaledPercentNumber
		{
			get
			{
				return CurrentEngineLoad;
			}
		}

		public static string MaxScaledPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), maxEngineLoad);
			}
		}

		public static string MinScaledPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), minEngineLoad);
			}
		}

		public static string AverageScaledPercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), avgEngineLoad);
			}
		}

		public ScaledPercentReading(Sensor sen, int supportOffsetFactor)
			: base(sen, supportOffsetFactor)
		{
			displayName = StringTable.GetString(2273);
			unitSymbol = StringTable.GetString(5698);
			scaleMinimum = 0.0;
			scaleMaximum = 100.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			// The first reading sets both min and max so that the initial 0 does not stand as a
			// bound.
			if (numReadings == 1.0)
			{
				minEngineLoad = CurrentEngineLoad;
				maxEngineLoad = CurrentEngineLoad;
			}
			if (CurrentEngineLoad < minEngineLoad)
			{
				minEngineLoad = CurrentEngineLoad;
			}
			if (CurrentEngineLoad > maxEngineLoad)
			{
				maxEngineLoad = CurrentEngineLoad;
			}
			totalEngineLoad += CurrentEngineLoad;
			// The average is recalculated only when the sum is nonzero; otherwise the earlier
			// average remains.
			if (totalEngineLoad != 0.0 && numReadings > 0.0)
			{
				avgEngineLoad = totalEngineLoad / numReadings;
			}
		}

		public ScaledPercentReading(byte[] data)
			: base(data)
		{
			// data[0] carries the sensor number plus one and data[1] the raw byte. rawValue is
			// copied first because CurrentEngineLoad depends on it.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(2273);
			unitSymbol = StringTable.GetString(5698);
			dataByteA = data[1];
			rawValue = dataByteA;
			scaleMinimum = 0.0;
			scaleMaximum = 100.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			if (numReadings == 1.0)
			{
				minEngineLoad = CurrentEngineLoad;
				maxEngineLoad = CurrentEngineLoad;
			}
			if (CurrentEngineLoad < minEngineLoad)
			{
				minEngineLoad = CurrentEngineLoad;
			}
			if (CurrentEngineLoad > maxEngineLoad)
			{
				maxEngineLoad = CurrentEngineLoad;
			}
			totalEngineLoad += CurrentEngineLoad;
			if (totalEngineLoad != 0.0 && numReadings > 0.0)
			{
				avgEngineLoad = totalEngineLoad / numReadings;
			}
		}
	}
}
