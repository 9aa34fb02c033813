/*
 * Expresses a single raw byte as a percentage between 0 and 100 for a gauge and for text. Both
 * constructors set the labels and a 0–100 scale in steps of 10. They then fold the new value into
 * static min, max, total and average. Every instance feeds the same static fields, so the static
 * Max/Min/Average strings summarize all readings created so far.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class PercentageGauge : SensorReading
	{
		/// <summary>
		/// These class-wide statistics are written only by the constructors and are never reset
		/// here.
		/// </summary>
		private static double minEngineLoadAbs = 0;
		private static double maxEngineLoadAbs = 0;
		private static double numReadings = 0;
		private static double totalEngineLoadAbs = 0;
		private static double avgEngineLoadAbs = 0;

		/// <summary>
		/// 0 maps to 0, 153 to 60 and 255 to 100.
		/// </summary>
		private double CurrentEngineLoadAbs
		{
			get
			{
				return rawValue * 100.0 / 255.0;
			}
		}

		public string GaugePercentDisplay
		{
			get
			{
				return string.Format(StringTable.GetString(5797), CurrentEngineLoadAbs);
			}
		}

		public string GaugePercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), CurrentEngineLoadAbs);
			}
		}

		public double GaugePercentNumber
		{
			get
			{
				return CurrentEngineLoadAbs;
			}
		}

		public static string MaxGaugePercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), maxEngineLoadAbs);
			}
		}

		public static string MinGaugePercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), minEngineLoadAbs);
			}
		}

		public static string AverageGaugePercentText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), avgEngineLoadAbs);
			}
		}

		/// <summary>
		/// After the base constructor, this reads whatever rawValue the base constructor left.
		/// </summary>
		public PercentageGauge(Sensor sen, int supportOffsetFactor)
			: base(sen, supportOffsetFactor)
		{
			displayName = StringTable.GetString(2120);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			numReadings += 1.0;
			// Only the first sample sets both bounds; later samples just widen them.
			if (numReadings == 1.0)
			{
				minEngineLoadAbs = CurrentEngineLoadAbs;
				maxEngineLoadAbs = CurrentEngineLoadAbs;
			}
			if (CurrentEngineLoadAbs < minEngineLoadAbs)
			{
				minEngineLoadAbs = CurrentEngineLoadAbs;
			}
			if (CurrentEngineLoadAbs > maxEngineLoadAbs)
			{
				maxEngineLoadAbs = CurrentEngineLoadAbs;
			}
			totalEngineLoadAbs += CurrentEngineLoadAbs;
			// The average stays at its previous value while the accumulated total is zero.
			if (totalEngineLoadAbs != 0.0 && numReadings > 0.0)
			{
				avgEngineLoadAbs = totalEngineLoadAbs / numReadings;
			}
		}

		public PercentageGauge(byte[] data)
			: base(data)
		{
			// The sensor number comes from data[0] minus one and the raw value from data[1]. An
			// array shorter than two elements throws. rawValue must be set before
			// CurrentEngineLoadAbs is used for the statistics.
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(2120);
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
				minEngineLoadAbs = CurrentEngineLoadAbs;
				maxEngineLoadAbs = CurrentEngineLoadAbs;
			}
			if (CurrentEngineLoadAbs < minEngineLoadAbs)
			{
				minEngineLoadAbs = CurrentEngineLoadAbs;
			}
			if (CurrentEngineLoadAbs > maxEngineLoadAbs)
			{
				maxEngineLoadAbs = CurrentEngineLoadAbs;
			}
			totalEngineLoadAbs += CurrentEngineLoadAbs;
			if (totalEngineLoadAbs != 0.0 && numReadings > 0.0)
			{
				avgEngineLoadAbs = totalEngineLoadAbs / numReadings;
			}
		}
	}
}
