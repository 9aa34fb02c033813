using System.Globalization;
namespace com.cynotec.OBDIIAndroid
{
	public class EngineReferenceTorqueReading : SensorReading
	{
		static EngineReferenceTorqueReading()
		{
			EngineReferenceTorqueReading.MinimumPressure = 0.0;
			EngineReferenceTorqueReading.MaximumPressure = 0.0;
			EngineReferenceTorqueReading.SampleCount = 0;
			EngineReferenceTorqueReading.AveragePressure = 0.0;
		}

		public EngineReferenceTorqueReading(byte[] data) : base(data)
		{
			this.displayName = "kg/hr";
			this.unitSymbol = ((!RegionInfo.CurrentRegion.IsMetric) ? "Gal/hr" : "L/hr");
			this.sensor = (Sensor)(data[0] - 1);
			this.dataByteA = (int)data[1];
			this.dataByteB = (int)data[2];
			this.rawValue = (this.dataByteA << 8) + this.dataByteB;
			EngineReferenceTorqueReading.SampleCount++;
			if (EngineReferenceTorqueReading.SampleCount == 1)
			{
				EngineReferenceTorqueReading.MinimumPressure = this.BasePressure;
				EngineReferenceTorqueReading.MaximumPressure = this.BasePressure;
			}
			if (this.BasePressure < EngineReferenceTorqueReading.MinimumPressure)
			{
				EngineReferenceTorqueReading.MinimumPressure = this.BasePressure;
			}
			if (this.BasePressure > EngineReferenceTorqueReading.MaximumPressure)
			{
				EngineReferenceTorqueReading.MaximumPressure = this.BasePressure;
			}
			EngineReferenceTorqueReading.TotalPressure += this.BasePressure;
			if (EngineReferenceTorqueReading.TotalPressure != 0.0 && EngineReferenceTorqueReading.SampleCount > 0)
			{
				EngineReferenceTorqueReading.AveragePressure = EngineReferenceTorqueReading.TotalPressure / EngineReferenceTorqueReading.SampleCount;
			}
		}

		public EngineReferenceTorqueReading(Sensor sensorType, int value) : base(sensorType, value)
		{
			this.displayName = "kg/hr";
			this.unitSymbol = ((!RegionInfo.CurrentRegion.IsMetric) ? "Gal/hr" : "L/hr");
			EngineReferenceTorqueReading.SampleCount++;
			if (EngineReferenceTorqueReading.SampleCount == 1)
			{
				EngineReferenceTorqueReading.MinimumPressure = this.BasePressure;
				EngineReferenceTorqueReading.MaximumPressure = this.BasePressure;
			}
			if (this.BasePressure < EngineReferenceTorqueReading.MinimumPressure)
			{
				EngineReferenceTorqueReading.MinimumPressure = this.BasePressure;
			}
			if (this.BasePressure > EngineReferenceTorqueReading.MaximumPressure)
			{
				EngineReferenceTorqueReading.MaximumPressure = this.BasePressure;
			}
			EngineReferenceTorqueReading.TotalPressure += this.BasePressure;
			if (EngineReferenceTorqueReading.TotalPressure != 0.0 && EngineReferenceTorqueReading.SampleCount > 0)
			{
				EngineReferenceTorqueReading.AveragePressure = EngineReferenceTorqueReading.TotalPressure / EngineReferenceTorqueReading.SampleCount;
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
					return string.Format("{0}", EngineReferenceTorqueReading.MaximumPressure);
				}
				return string.Format("{0}", EngineReferenceTorqueReading.MaximumPressure * 0.737562149277);
			}
		}

		public static string MinimumPressureText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0}", EngineReferenceTorqueReading.MinimumPressure);
				}
				return string.Format("{0}", EngineReferenceTorqueReading.MinimumPressure * 0.737562149277);
			}
		}

		public static string AveragePressureText
		{
			get
			{
				if (RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format("{0}", EngineReferenceTorqueReading.AveragePressure);
				}
				return string.Format("{0}", EngineReferenceTorqueReading.AveragePressure * 0.737562149277);
			}
		}

		private static double MinimumPressure;

		private static double MaximumPressure;

		private static int SampleCount;

		private static double AveragePressure;

		private static double TotalPressure;
	}
}
