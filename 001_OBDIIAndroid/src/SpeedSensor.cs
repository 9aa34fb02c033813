/*
 * Reads vehicle speed from one byte in km/h and presents it in km/h or mph. The unit depends on
 * whether the current region is metric and, within metric regions, on a region code and a debug
 * flag compared with StringTable entries. Each constructor stores the latest speed in a static
 * field and updates static integer min, max and average speeds kept in km/h. The static text
 * properties convert those stored figures to mph with the same integer factor that SpeedMph uses.
 */
using System;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid {
	/// <summary>
	/// Vehicle speed sensor: responds in km/h, shown in km/h or mph
	/// </summary>
	public class SpeedSensor : SensorReading
	{
		private static int minSpeed = 0;
		private static int maxSpeed = 0;
		private static int updateCount = 0;
		private static int averageSpeed = 0;
		private static int totalSpeed = 0;
		/// <summary>
		/// Every constructor sets this to the newest reading's km/h value, so callers can read it
		/// without an instance.
		/// </summary>
		private static double currentSpeed = 0;

		private double maxKmh = 255;

		public static double CurrentSpeed
		{
			get { return currentSpeed; }
		}

		public double PreferredSpeed
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
					return RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064) ? SpeedMph : SpeedKmh;
				return SpeedMph;
			}
		}

		public int SpeedMph
		{
			// Integer math truncates: 100 km/h gives 6200 / 100 = 62, and 50 gives 31.
			get { return rawValue * 62 / 100; }
		}

		public int SpeedKmh
		{
			get { return rawValue; }
		}

		public static string MinSpeedText
		{
			get
			{
				int speed;
				if (RegionInfo.CurrentRegion.IsMetric)
					speed = RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064) ? minSpeed * 62 / 100 : minSpeed;
				else
					speed = minSpeed * 62 / 100;
				return String.Format(StringTable.GetString(9822), speed);
			}
		}

		public static string MaxSpeedText
		{
			get
			{
				int speed;
				if (RegionInfo.CurrentRegion.IsMetric)
					speed = RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064) ? maxSpeed * 62 / 100 : maxSpeed;
				else
					speed = maxSpeed * 62 / 100;
				return String.Format(StringTable.GetString(9822), speed);
			}
		}

		public static string AverageSpeedText
		{
			get
			{
				int speed;
				if (RegionInfo.CurrentRegion.IsMetric)
					speed = RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064) ? averageSpeed * 62 / 100 : averageSpeed;
				else
					speed = averageSpeed * 62 / 100;
				return String.Format(StringTable.GetString(9822), speed);
			}
		}

		public string PreferredSpeedText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					if (RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064))
						return String.Format(StringTable.GetString(5954), SpeedMph);
					return String.Format(StringTable.GetString(5967), SpeedKmh);
				}
				return String.Format(StringTable.GetString(5954), SpeedMph);
			}
		}

		public string SpeedDisplay
		{
			get
			{
				if (!RegionInfo.CurrentRegion.IsMetric)
					return String.Format(StringTable.GetString(5976), SpeedMph);
				// For that region, the mph branch here also requires ObdEventHub.IsDebug, unlike
				// PreferredSpeed and PreferredSpeedText.
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064) && ObdEventHub.IsDebug)
					return String.Format(StringTable.GetString(9822), SpeedMph);
				return String.Format(StringTable.GetString(9822), SpeedKmh);
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pid">the sensor this reading belongs to</param>
		/// <param name="res">the speed reported by the vehicle</param>
		public SpeedSensor(Sensor pid, int res) : base(pid, res)
		{
			displayName = StringTable.GetString(5999);
			if (RegionInfo.CurrentRegion.IsMetric)
				unitSymbol = (RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064) && ObdEventHub.IsDebug) ? StringTable.GetString(6010) : StringTable.GetString(5985);
			else
				unitSymbol = StringTable.GetString(6010);

			currentSpeed = res;
			if (RegionInfo.CurrentRegion.IsMetric)
				scaleMaximum = maxKmh;
			else
				scaleMaximum = maxKmh * 62 / 100;
			scaleMinimum = 0;
			scaleStep = 20;
			description = StringTable.GetString(5643);

			// Only positive speeds raise the count, so zero readings add nothing to the total and
			// stay out of the average: readings 0, 60, 90 give count 2, total 150 and average 75.
			if (res > 0)
				updateCount++;

			if (updateCount == 1)
			{
				//first update: store it as max/min
				minSpeed = res;
				maxSpeed = res;
			}

			if (res < minSpeed)
				minSpeed = res;

			if (res > maxSpeed)
				maxSpeed = res;

			totalSpeed += res;
			// Integer division truncates the average, so a total of 151 over 2 gives 75.
			if (totalSpeed != 0 && updateCount > 0)
				averageSpeed = totalSpeed / updateCount;
		}

		/// <summary>
		/// Constructor to be used with a previously created trace
		/// </summary>
		/// <param name="trace"></param>
		public SpeedSensor(byte[] trace) : base(trace)
		{
			sensor = (Sensor)(trace[0] - 1);
			displayName = StringTable.GetString(5999);
			if (RegionInfo.CurrentRegion.IsMetric)
				unitSymbol = (RegionInfo.CurrentRegion.TwoLetterISORegionName == StringTable.GetString(6064) && ObdEventHub.IsDebug) ? StringTable.GetString(6010) : StringTable.GetString(5985);
			else
				unitSymbol = StringTable.GetString(6010);

			dataByteA = trace[1];
			rawValue = dataByteA;
			// The trace constructor takes the current speed from the stored byte rather than from
			// a live value.
			currentSpeed = rawValue;
			if (RegionInfo.CurrentRegion.IsMetric)
				scaleMaximum = maxKmh;
			else
				scaleMaximum = maxKmh * 62 / 100;
			scaleMinimum = 0;
			scaleStep = 20;
			description = StringTable.GetString(5643);

			if (rawValue > 0)
				updateCount++;

			if (updateCount == 1)
			{
				//first update: store it as max/min
				minSpeed = rawValue;
				maxSpeed = rawValue;
			}

			if (rawValue < minSpeed)
				minSpeed = rawValue;

			if (rawValue > maxSpeed)
				maxSpeed = rawValue;

			totalSpeed += rawValue;
			if (totalSpeed != 0 && updateCount > 0)
				averageSpeed = totalSpeed / updateCount;
		}
	}
}
