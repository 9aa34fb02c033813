/*
 * Turns a pressure reading into kPa, and into an alternate unit when the current region is not
 * metric, with formatted strings taken from StringTable. KpaValue is the single conversion point
 * on which every other value and text property builds. Each constructor records its kPa value as
 * the static initial pressure and folds it into static min, max and average fields kept in kPa.
 * The static text properties scale those fields for non-metric regions. Both constructors set the
 * same gauge range; the trace constructor rebuilds the raw value from two stored bytes.
 */
using System;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid {
	/// <summary>
	/// Pressure sensor class: Responds in kPa, shown in kPa or the imperial unit
	/// </summary>
	public class PressureSensor : SensorReading
	{
		/// <summary>
		/// Used when WordReading.TenthsValue is not positive: a raw value of 300 becomes 3.0 kPa.
		/// </summary>
		private const double DefaultMultiplier = 0.01;

		private static double minPressure = 0;
		private static double maxPressure = 0;
		private static int updateCount = 0;
		private static double averagePressure = 0;
		private static double totalPressure = 0;
		/// <summary>
		/// Every constructor overwrites this, so it holds the kPa value of the most recently built
		/// reading rather than the first one.
		/// </summary>
		private static double initialPressure = 0;

		/// <summary>
		/// Gauge top in kPa; for non-metric regions the constructors multiply it by 0.13227736,
		/// giving about 39.7.
		/// </summary>
		private double maxKpa = 300;

		public static double InitialPressure
		{
			get { return initialPressure; }
		}

		public double PreferredPressure
		{
			get
			{
				if (!RegionInfo.CurrentRegion.IsMetric)
					return InHgValue;
				return KpaValue;
			}
		}

		public string PressureDisplay
		{
			get
			{
				// The region check picks both the unit of the number and the StringTable format
				// entry used to show it.
				double pressure = RegionInfo.CurrentRegion.IsMetric ? KpaValue : InHgValue;
				if (!RegionInfo.CurrentRegion.IsMetric)
					return String.Format(StringTable.GetString(4302), pressure);
				return String.Format(StringTable.GetString(4291), pressure);
			}
		}

		public string PressureText
		{
			get
			{
				double pressure = RegionInfo.CurrentRegion.IsMetric ? KpaValue : InHgValue;
				if (!RegionInfo.CurrentRegion.IsMetric)
					return String.Format(StringTable.GetString(5638), pressure);
				return String.Format(StringTable.GetString(4313), pressure);
			}
		}

		public static string MinPressureText
		{
			get
			{
				// Statistics are stored in kPa and converted only here, so a region change alters
				// the text but not the stored figures.
				double pressure = RegionInfo.CurrentRegion.IsMetric ? minPressure : minPressure * 0.13227736;
				string format = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4313) : StringTable.GetString(5638);
				return String.Format(format, pressure);
			}
		}

		public static string MaxPressureText
		{
			get
			{
				double pressure = RegionInfo.CurrentRegion.IsMetric ? maxPressure : maxPressure * 0.13227736;
				string format = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4313) : StringTable.GetString(5638);
				return String.Format(format, pressure);
			}
		}

		public static string AveragePressureText
		{
			get
			{
				double pressure = RegionInfo.CurrentRegion.IsMetric ? averagePressure : averagePressure * 0.13227736;
				string format = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4313) : StringTable.GetString(5638);
				return String.Format(format, pressure);
			}
		}

		public double PressureKpa
		{
			get { return KpaValue; }
		}

		public double PressureInHg
		{
			get { return InHgValue; }
		}

		private double KpaValue
		{
			get
			{
				// When positive, WordReading.TenthsValue replaces the default multiplier for every
				// reading of this class.
				if (WordReading.TenthsValue > 0)
					return rawValue * WordReading.TenthsValue;
				return rawValue * DefaultMultiplier;
			}
		}

		private double InHgValue
		{
			get { return KpaValue * 0.132277; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pid">the sensor this reading belongs to</param>
		/// <param name="res">the value reported by the vehicle</param>
		public PressureSensor(Sensor pid, int res) : base(pid, res)
		{
			displayName = StringTable.GetString(4304);
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4348) : StringTable.GetString(4325);
			// rawValue here is whatever the base constructor stored from res.
			initialPressure = KpaValue;

			if (RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = maxKpa;
				scaleStep = 100;
			}
			else
			{
				scaleMaximum = maxKpa * 0.13227736;
				scaleStep = 10;
			}
			scaleMinimum = 0;
			description = StringTable.GetString(4343);

			updateCount++;
			// The first reading seeds both extremes; without this, min would stay at its starting
			// value of 0 and never rise.
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minPressure = KpaValue;
				maxPressure = KpaValue;
			}

			if (KpaValue < minPressure)
				minPressure = KpaValue;

			if (KpaValue > maxPressure)
				maxPressure = KpaValue;

			totalPressure += KpaValue;
			// While the kPa total is zero, the previous average is kept.
			if (totalPressure != 0 && updateCount > 0)
				averagePressure = totalPressure / updateCount;
		}

		/// <summary>
		/// Constructor to be used with a previously created trace
		/// </summary>
		/// <param name="trace"></param>
		public PressureSensor(byte[] trace) : base(trace)
		{
			sensor = (Sensor)(trace[0] - 1);
			displayName = StringTable.GetString(4304);
			unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4348) : StringTable.GetString(4325);
			dataByteA = trace[1];
			dataByteB = trace[2];
			//16 bit value, the first byte is the high byte
			rawValue = dataByteA << 8 | dataByteB;
			initialPressure = KpaValue;

			if (RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = maxKpa;
				scaleStep = 100;
			}
			else
			{
				scaleMaximum = maxKpa * 0.13227736;
				scaleStep = 10;
			}
			scaleMinimum = 0;
			description = StringTable.GetString(4343);

			updateCount++;
			if (updateCount == 1)
			{
				//first update: store it as max/min
				minPressure = KpaValue;
				maxPressure = KpaValue;
			}

			if (KpaValue < minPressure)
				minPressure = KpaValue;

			if (KpaValue > maxPressure)
				maxPressure = KpaValue;

			totalPressure += KpaValue;
			if (totalPressure != 0 && updateCount > 0)
				averagePressure = totalPressure / updateCount;
		}
	}
}
