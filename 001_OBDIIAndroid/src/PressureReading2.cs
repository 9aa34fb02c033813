/*
 * Decodes a two-byte raw value into pressure as raw × 10 kPa, with a psi figure derived using the
 * factor 0.1450377. Units, gauge range, step and description are chosen from
 * RegionInfo.CurrentRegion.IsMetric. Static count, minimum, maximum, total and average are kept in
 * kPa for all instances, and the static text properties convert them to psi at read time when the
 * current region is not metric. The region is read on every access, so a readout can use different
 * units from the scale chosen at construction if the region changes in between.
 */
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
	public class PressureReading2 : SensorReading
	{
		public double PressureForRegion
		{
			get
			{
				// Non-metric regions get psi and metric regions get kPa; the check runs on every
				// call rather than being cached.
				if (!RegionInfo.CurrentRegion.IsMetric)
				{
					return this.PsiValue;
				}
				return this.KpaValue;
			}
		}

		public double PressureKpa
		{
			get
			{
				return this.KpaValue;
			}
		}

		public double PressurePsi
		{
			get
			{
				return this.PsiValue;
			}
		}

		public string PressureReadout
		{
			get
			{
				if (!RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format(StringTable.GetString(6087), this.PsiValue);
				}
				return string.Format(StringTable.GetString(3435), this.KpaValue);
			}
		}

		public string PressureSummary
		{
			get
			{
				if (!RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format(StringTable.GetString(5638), this.PsiValue);
				}
				return string.Format(StringTable.GetString(9822), this.KpaValue);
			}
		}

		/// <summary>
		/// Gauge ceiling in kPa. The non-metric scale converts it to 655000 × 0.1450377 ≈ 94999.69.
		/// </summary>
		private double rangeMaximum = 655000.0;

		private double rangeMinimum;

		internal double KpaValue
		{
			get
			{
				// Multiplies in int, then casts; raw 300 gives 3000 kPa.
				return (float)(this.rawValue * 10);
			}
		}

		internal double PsiValue
		{
			get
			{
				// Takes the same kPa figure times 0.1450377, so raw 300 gives 3000 × 0.1450377 ≈
				// 435.11 psi.
				return (float)(this.rawValue * 10) * 0.1450377;
			}
		}

		public static string MinPressureText
		{
			get
			{
				// The statistics are stored in kPa, so only the non-metric branch converts.
				return string.Format(StringTable.GetString(5638), RegionInfo.CurrentRegion.IsMetric ? PressureReading2.minValue : (PressureReading2.minValue * 0.1450377));
			}
		}

		public static string MaxPressureText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), RegionInfo.CurrentRegion.IsMetric ? PressureReading2.maxValue : (PressureReading2.maxValue * 0.1450377));
			}
		}

		public static string AveragePressureText
		{
			get
			{
				return string.Format(StringTable.GetString(5638), RegionInfo.CurrentRegion.IsMetric ? PressureReading2.averageValue : (PressureReading2.averageValue * 0.1450377));
			}
		}

		private static double minValue;

		private static double maxValue;

		private static double readingCount;

		private static double averageValue;

		private static double runningTotal;

		public PressureReading2(Sensor sensorId, int value) : base(sensorId, value)
		{
			this.displayName = StringTable.GetString(3425);
			this.unitSymbol = (RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127));
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				this.scaleMaximum = this.rangeMaximum;
				this.scaleMinimum = this.rangeMinimum;
				this.scaleStep = 50000.0;
				this.description = StringTable.GetString(5643);
			}
			else
			{
				this.scaleMaximum = this.rangeMaximum * 0.1450377;
				this.scaleMinimum = this.rangeMinimum;
				this.scaleStep = 1000.0;
				this.description = StringTable.GetString(5703);
			}
			PressureReading2.readingCount += 1.0;
			if (PressureReading2.readingCount == 1.0)
			{
				// The statistics always use KpaValue regardless of region, which keeps them in one
				// unit for the static texts to convert.
				PressureReading2.minValue = this.KpaValue;
				PressureReading2.maxValue = this.KpaValue;
			}
			if (this.KpaValue < PressureReading2.minValue)
			{
				PressureReading2.minValue = this.KpaValue;
			}
			if (this.KpaValue > PressureReading2.maxValue)
			{
				PressureReading2.maxValue = this.KpaValue;
			}
			PressureReading2.runningTotal += this.KpaValue;
			// Skipped while the total is 0, so the average keeps its earlier value until a nonzero
			// pressure arrives.
			if (PressureReading2.runningTotal != 0.0 && PressureReading2.readingCount > 0.0)
			{
				PressureReading2.averageValue = PressureReading2.runningTotal / PressureReading2.readingCount;
			}
		}

		public PressureReading2(byte[] data) : base(data)
		{
			this.sensor = (Sensor)(data[0] - 1);
			this.displayName = StringTable.GetString(3425);
			this.unitSymbol = (RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127));
			this.dataByteA = data[1];
			this.dataByteB = data[2];
			// Bytes 1 and 2 form a big-endian 16-bit value, so data needs three bytes. For
			// example, 0x01, 0x2C gives 300; the largest value, 65535, gives 655350 kPa.
			this.rawValue = (int)this.dataByteA << 8 | (int)this.dataByteB;
			if (RegionInfo.CurrentRegion.IsMetric)
			{
				this.scaleMaximum = this.rangeMaximum;
				this.scaleMinimum = this.rangeMinimum;
				this.scaleStep = 50000.0;
				this.description = StringTable.GetString(5643);
			}
			else
			{
				this.scaleMaximum = this.rangeMaximum * 0.1450377;
				this.scaleMinimum = this.rangeMinimum;
				this.scaleStep = 1000.0;
				this.description = StringTable.GetString(5703);
			}
			PressureReading2.readingCount += 1.0;
			if (PressureReading2.readingCount == 1.0)
			{
				PressureReading2.minValue = this.KpaValue;
				PressureReading2.maxValue = this.KpaValue;
			}
			if (this.KpaValue < PressureReading2.minValue)
			{
				PressureReading2.minValue = this.KpaValue;
			}
			if (this.KpaValue > PressureReading2.maxValue)
			{
				PressureReading2.maxValue = this.KpaValue;
			}
			PressureReading2.runningTotal += this.KpaValue;
			if (PressureReading2.runningTotal != 0.0 && PressureReading2.readingCount > 0.0)
			{
				PressureReading2.averageValue = PressureReading2.runningTotal / PressureReading2.readingCount;
			}
		}
	}
}
