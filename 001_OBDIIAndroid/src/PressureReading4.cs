using System.Globalization;
namespace com.cynotec.OBDIIAndroid
{
	public class PressureReading4 : SensorReading
	{
		static PressureReading4()
		{
			PressureReading4.MinimumPressure = 0.0;
			PressureReading4.MaximumPressure = 0.0;
			PressureReading4.SampleCount = 0;
			PressureReading4.AveragePressure = 0.0;
		}

		public PressureReading4(byte[] data) : base(data)
		{
			this.displayName = "kg/hr";
			this.unitSymbol = ((!RegionInfo.CurrentRegion.IsMetric) ? "Gal/hr" : "L/hr");
			this.sensor = (Sensor)(data[0] - 1);
			this.dataByteA = (int)data[1];
			this.dataByteB = (int)data[2];
			this.rawValue = (this.dataByteA << 8) + this.dataByteB;
			PressureReading4.SampleCount++;
			if (PressureReading4.SampleCount == 1)
			{
				PressureReading4.MinimumPressure = this.BasePressure;
				PressureReading4.MaximumPressure = this.BasePressure;
			}
			if (this.BasePressure < PressureReading4.MinimumPressure)
			{
				PressureReading4.MinimumPressure = this.BasePressure;
			}
			if (this.BasePressure > PressureReading4.MaximumPressure)
			{
				PressureReading4.MaximumPressure = this.BasePressure;
			}
			PressureReading4.TotalPressure += this.BasePressure;
			if (PressureReading4.TotalPressure != 0.0 && PressureReading4.SampleCount > 0)
			{
				PressureReading4.AveragePressure = PressureReading4.TotalPressure / PressureReading4.SampleCount;
			}
		}

		public PressureReading4(Sensor sensorType, int value) : base(sensorType, value)
		{
			this.displayName = "kg/hr";
			this.unitSymbol = ((!RegionInfo.CurrentRegion.IsMetric) ? "Gal/hr" : "L/hr");
			PressureReading4.SampleCount++;
			if (PressureReading4.SampleCount == 1)
			{
				PressureReading4.MinimumPressure = this.BasePressure;
				PressureReading4.MaximumPressure = this.BasePressure;
			}
			if (this.BasePressure < PressureReading4.MinimumPressure)
			{
				PressureReading4.MinimumPressure = this.BasePressure;
			}
			if (this.BasePressure > PressureReading4.MaximumPressure)
			{
				PressureReading4.MaximumPressure = this.BasePressure;
			}
			PressureReading4.TotalPressure += this.BasePressure;
			if (PressureReading4.TotalPressure != 0.0 && PressureReading4.SampleCount > 0)
			{
				PressureReading4.AveragePressure = PressureReading4.TotalPressure / PressureReading4.SampleCount;
			}
		}

		private double BasePressure
		{
			get
			{
				return (double)this.rawValue;
			}
		}

		private double ConvertedPressure
		{
			get
			{
				return this.BasePressure * 0.737562149277;
			}
		}

		public double PressureValue
		{
			get
			{
				return this.BasePressure;
			}
		}

		public string PressureText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0:###,###,##0.0}", this.BasePressure);
				}
				return string.Format("{0:###,###,##0.0}", this.ConvertedPressure);
			}
		}

		public string PressureDisplayText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0}", this.BasePressure);
				}
				return string.Format("{0}", this.ConvertedPressure);
			}
		}

		public static string MaximumPressureText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0}", PressureReading4.MaximumPressure);
				}
				return string.Format("{0}", PressureReading4.MaximumPressure * 0.737562149277);
			}
		}

		public static string MinimumPressureText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0}", PressureReading4.MinimumPressure);
				}
				return string.Format("{0}", PressureReading4.MinimumPressure * 0.737562149277);
			}
		}

		public static string AveragePressureText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0}", PressureReading4.AveragePressure);
				}
				return string.Format("{0}", PressureReading4.AveragePressure * 0.737562149277);
			}
		}

		private static double MinimumPressure;

		private static double MaximumPressure;

		private static int SampleCount;

		private static double AveragePressure;

		private static double TotalPressure;
	}
}
