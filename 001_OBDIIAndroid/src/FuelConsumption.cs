/*
 * Decodes a two-byte fuel-rate reading and folds every decoded reading into running minimum,
 * maximum and average statistics held in static fields. The constructors scale the raw 16-bit
 * value by 0.05 into a base unit, which is litres per hour in metric regions. The current region
 * picks the display unit: US gallons for the US, imperial gallons for other non-metric regions,
 * and litres otherwise. Statistics are stored in base units and converted only when formatted.
 * ResetStatistics clears them and the static constructor calls it once, so readings keep
 * accumulating across instances until it is called again.
 */
using System.Globalization;
namespace com.cynotec.OBDIIAndroid
{
	public class FuelConsumption : SensorReading
	{
		public FuelConsumption(byte[] data) : base(data)
		{
			// The sensor id is the first byte minus one, so data[0] = 1 gives sensor value 0.
			this.sensor = (Sensor)(data[0] - 1);
			this.displayName = StringTable.GetString(31636);
			if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
			{
				this.unitSymbol = "Gal/hr";
			}
			else
			{
				this.unitSymbol = ((!RegionInfo.CurrentRegion.IsMetric) ? "Gal/hr" : "L/hr");
			}
			this.dataByteA = (int)data[1];
			this.dataByteB = (int)data[2];
			// Big-endian combine, e.g. A = 0x01 and B = 0x2C give 300, which is 15.0 base units.
			// The largest value, 65535, gives 65535 × 0.05 = 3276.75, the metric full scale below.
			this.rawValue = ((this.dataByteA << 8) | this.dataByteB);
			FuelConsumption.ScaledRate = (double)this.rawValue * 0.05;
			if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
			{
				// The full scale is converted to the display unit, e.g. 3276.75 × 0.264172052 ≈
				// 865.6 US gallons per hour.
				this.scaleMaximum = 3276.75 * 0.264172052;
			}
			else
			{
				this.scaleMaximum = ((!RegionInfo.CurrentRegion.IsMetric) ? (3276.75 * 0.219969157) : 3276.75);
			}
			this.scaleMinimum = 0.0;
			this.scaleStep = 250.0;
			this.description = "Seconds";
			// The count is raised before the first-sample check so the first reading after a reset
			// seeds both extremes; otherwise the minimum would stay at the reset value of 0.
			FuelConsumption.SampleCount += 1.0;
			if (FuelConsumption.SampleCount == 1.0)
			{
				FuelConsumption.MinimumVolume = this.BaseVolume;
				FuelConsumption.MaximumVolume = this.BaseVolume;
			}
			if (this.BaseVolume < FuelConsumption.MinimumVolume)
			{
				FuelConsumption.MinimumVolume = this.BaseVolume;
			}
			if (this.BaseVolume > FuelConsumption.MaximumVolume)
			{
				FuelConsumption.MaximumVolume = this.BaseVolume;
			}
			FuelConsumption.TotalVolume += this.BaseVolume;
			// While the total is still 0, the average keeps its previous value rather than being
			// divided.
			if (FuelConsumption.TotalVolume != 0.0 && FuelConsumption.SampleCount > 0.0)
			{
				FuelConsumption.AverageVolume = FuelConsumption.TotalVolume / FuelConsumption.SampleCount;
			}
		}

		/// <summary>
		/// Takes an already-combined value and sets no sensor, scale range or description.
		/// ScaledRate comes from value, while the statistics use BaseVolume, which reads rawValue.
		/// </summary>
		public FuelConsumption(Sensor sensorType, int value) : base(sensorType, value)
		{
			this.displayName = StringTable.GetString(31636);
			FuelConsumption.ScaledRate = (double)value * 0.05;
			if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
			{
				this.unitSymbol = "Gal/hr";
			}
			else
			{
				this.unitSymbol = ((!RegionInfo.CurrentRegion.IsMetric) ? "Gal/hr" : "L/hr");
			}
			FuelConsumption.SampleCount += 1.0;
			if (FuelConsumption.SampleCount == 1.0)
			{
				FuelConsumption.MinimumVolume = this.BaseVolume;
				FuelConsumption.MaximumVolume = this.BaseVolume;
			}
			if (this.BaseVolume < FuelConsumption.MinimumVolume)
			{
				FuelConsumption.MinimumVolume = this.BaseVolume;
			}
			if (this.BaseVolume > FuelConsumption.MaximumVolume)
			{
				FuelConsumption.MaximumVolume = this.BaseVolume;
			}
			FuelConsumption.TotalVolume += this.BaseVolume;
			if (FuelConsumption.TotalVolume != 0.0 && FuelConsumption.SampleCount > 0.0)
			{
				FuelConsumption.AverageVolume = FuelConsumption.TotalVolume / FuelConsumption.SampleCount;
			}
		}

		/// <summary>
		/// Clears every statistic except ScaledRate, which keeps the last reading.
		/// </summary>
		public static void ResetStatistics()
		{
			FuelConsumption.MinimumVolume = 0.0;
			FuelConsumption.SampleCount = 0.0;
			FuelConsumption.MaximumVolume = 0.0;
			FuelConsumption.AverageVolume = 0.0;
			FuelConsumption.TotalVolume = 0.0;
		}

		static FuelConsumption()
		{
			FuelConsumption.ResetStatistics();
		}

		/// <summary>
		/// Base-unit rate. The factors 0.264172052 and 0.219969157 below convert litres to US and
		/// imperial gallons.
		/// </summary>
		private double BaseVolume
		{
			get
			{
				return (double)this.rawValue * 0.05;
			}
		}

		private double UsGallonsVolume
		{
			get
			{
				return this.BaseVolume * 0.264172052;
			}
		}

		private double ImperialGallonsVolume
		{
			get
			{
				return this.BaseVolume * 0.219969157;
			}
		}

		public double LocalizedVolume
		{
			get
			{
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
				{
					return this.UsGallonsVolume;
				}
				if (!RegionInfo.CurrentRegion.IsMetric)
				{
					return this.ImperialGallonsVolume;
				}
				return this.BaseVolume;
			}
		}

		public double BaseVolumeValue
		{
			get
			{
				return this.BaseVolume;
			}
		}

		public double UsGallonsVolumeValue
		{
			get
			{
				return this.UsGallonsVolume;
			}
		}

		public double ImperialGallonsVolumeValue
		{
			get
			{
				return this.ImperialGallonsVolume;
			}
		}

		/// <summary>
		/// US text rounds to whole units while other regions keep one decimal, e.g. 15.0 base gives
		/// "4" in the US and "3.3" in imperial gallons.
		/// </summary>
		public string LocalizedVolumeText
		{
			get
			{
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
				{
					return string.Format("{0:###,###,##0}", this.UsGallonsVolume);
				}
				if (!RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0:###,###,##0.0}", this.ImperialGallonsVolume);
				}
				return string.Format("{0:###,###,##0.0}", this.BaseVolume);
			}
		}

		public string LocalizedVolumeDisplay
		{
			get
			{
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
				{
					return string.Format("{0:###,###,##0}", this.UsGallonsVolume);
				}
				if (!RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0:###,###,##0.0}", this.ImperialGallonsVolume);
				}
				return string.Format("{0:###,###,##0.0}", this.BaseVolume);
			}
		}

		/// <summary>
		/// Converts the stored base-unit maximum by region and always shows one decimal, unlike the
		/// US instance text.
		/// </summary>
		public static string MaximumVolumeText
		{
			get
			{
				double num;
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
				{
					num = FuelConsumption.MaximumVolume * 0.264172052;
				}
				else
				{
					num = (RegionInfo.CurrentRegion.IsMetric ? FuelConsumption.MaximumVolume : (FuelConsumption.MaximumVolume * 0.219969157));
				}
				return string.Format("{0:###,###,##0.0}", num);
			}
		}

		public static string MinimumVolumeText
		{
			get
			{
				double num;
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
				{
					num = FuelConsumption.MinimumVolume * 0.264172052;
				}
				else
				{
					num = (RegionInfo.CurrentRegion.IsMetric ? FuelConsumption.MinimumVolume : (FuelConsumption.MinimumVolume * 0.219969157));
				}
				return string.Format("{0:###,###,##0.0}", num);
			}
		}

		public static string AverageVolumeText
		{
			get
			{
				double num;
				if (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US")
				{
					num = FuelConsumption.AverageVolume * 0.264172052;
				}
				else
				{
					num = (RegionInfo.CurrentRegion.IsMetric ? FuelConsumption.AverageVolume : (FuelConsumption.AverageVolume * 0.219969157));
				}
				return string.Format("{0:###,###,##0.0}", num);
			}
		}

		/// <summary>
		/// Exposes the rate from whichever reading was constructed most recently, shared by all
		/// instances.
		/// </summary>
		public static double ScaledRateValue
		{
			get
			{
				return FuelConsumption.ScaledRate;
			}
		}

		/// <summary>
		/// Equals 65535 × 0.05, the base-unit rate at the largest raw value.
		/// </summary>
		private double FullScaleVolume = 3276.75;

		private static double MinimumVolume;

		private static double MaximumVolume;

		/// <summary>
		/// Counts readings since the last reset. It serves as the divisor for AverageVolume.
		/// </summary>
		private static double SampleCount;

		private static double AverageVolume;

		private static double TotalVolume;

		public static double ScaledRate;
	}
}
