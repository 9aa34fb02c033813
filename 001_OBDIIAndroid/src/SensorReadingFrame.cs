/*
 * Decodes a 6-byte frame that holds two candidate readings scaled by 0.03125 and exposes whichever
 * one is flagged, with Value1 taking priority. The constructor calls the flag getters, which store
 * their results in flag1Cached and flag2Cached. It also records the chosen reading in a static
 * field shared by all instances. MetricValue and ImperialValue read only the cached flags, so they
 * rely on the constructor having run.
 */
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
	public class SensorReadingFrame : SensorReading
	{
		internal int RawByte5;

		private double psiFactor = 0.145037738;

		/// <summary>
		/// Because this field is static, it holds the reading from the most recently built frame
		/// that had either flag set. A frame with neither flag leaves it unchanged.
		/// </summary>
		private static double lastValue;

		private bool flag1Cached;

		private bool flag2Cached;

		public static double LastValue
		{
			get
			{
				return lastValue;
			}
		}

		public bool Flag1Set
		{
			get
			{
				bool result = (dataByteA & 1) != 0;
				flag1Cached = result;
				return result;
			}
		}

		public bool Flag2Set
		{
			get
			{
				bool result = (dataByteA & 2) != 0;
				flag2Cached = result;
				return result;
			}
		}

		private double Value1
		{
			get
			{
				// B=0x0C and C=0x80 give 3200 * 0.03125 = 100.0. In imperial form that becomes 100
				// * 0.145037738 ≈ 14.50.
				return (double)(((dataByteB << 8) + dataByteC) * 0.03125);
			}
		}

		private double Value2
		{
			get
			{
				return (double)(((dataByteD << 8) + RawByte5) * 0.03125);
			}
		}

		private double MetricValue
		{
			get
			{
				double result = 0.0;
				// When bit 0 is set, the constructor never calls Flag2Set, but flag 1 is checked
				// first here anyway. With neither flag set, the result is 0.0.
				if (flag1Cached)
				{
					result = Value1;
				}
				else if (flag2Cached)
				{
					result = Value2;
				}
				return result;
			}
		}

		private double ImperialValue
		{
			get
			{
				double result = 0.0;
				if (flag1Cached)
				{
					result = Value1 * psiFactor;
				}
				else if (flag2Cached)
				{
					result = Value2 * psiFactor;
				}
				return result;
			}
		}

		public string Value1Text
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format(StringTable.GetString(662), MetricValue);
				}
				return string.Format(StringTable.GetString(640), ImperialValue);
			}
		}

		public double Value1Display
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return MetricValue;
				}
				return ImperialValue;
			}
		}

		public double Value1ForceMetric
		{
			get
			{
				return MetricValue;
			}
		}

		public double Value1ForceImperial
		{
			get
			{
				return ImperialValue;
			}
		}

		public SensorReadingFrame(byte[] data)
			: base(data)
		{
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(6128);
			unitSymbol = (RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127));
			dataByteA = data[1];
			dataByteB = data[2];
			dataByteC = data[3];
			dataByteD = data[4];
			RawByte5 = data[5];
			if (Flag1Set)
			{
				lastValue = Value1;
			}
			else if (Flag2Set)
			{
				lastValue = Value2;
			}
		}
	}
}
