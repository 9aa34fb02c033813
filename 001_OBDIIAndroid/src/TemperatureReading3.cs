/*
 * Decodes a one-byte temperature as raw minus 125 Celsius, giving -125..130. Each instance is
 * added to shared minimum, maximum, total and average statistics. Both constructors set the same
 * labels and scale range and run the same statistics update, whose first sample seeds minimum and
 * maximum. The internal static fields accumulate across all instances, no reset method is declared
 * here, and the text properties format them on demand.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class TemperatureReading3 : SensorReading
	{
		/// <summary>
		/// The total is not set here and starts at the default zero.
		/// </summary>
		static TemperatureReading3()
		{
			TemperatureReading3.MinimumTemperature = 0.0;
			TemperatureReading3.MaximumTemperature = 0.0;
			TemperatureReading3.SampleCount = 0.0;
			TemperatureReading3.AverageTemperature = 0.0;
		}

		public TemperatureReading3(byte[] data) : base(data)
		{
			this.displayName = "Celsius";
			this.scaleMaximum = 130.0;
			this.scaleMinimum = -125.0;
			this.scaleStep = 20.0;
			this.description = "Seconds";
			this.unitSymbol = "C";
			// data[0] carries the sensor id, one above its Sensor value, and data[1] is the
			// reading.
			this.sensor = (Sensor)(data[0] - 1);
			this.dataByteA = (int)data[1];
			this.rawValue = this.dataByteA;
			TemperatureReading3.SampleCount += 1.0;
			if (TemperatureReading3.SampleCount == 1.0)
			{
				TemperatureReading3.MinimumTemperature = this.CurrentTemperature;
				TemperatureReading3.MaximumTemperature = this.CurrentTemperature;
			}
			if (this.CurrentTemperature < TemperatureReading3.MinimumTemperature)
			{
				TemperatureReading3.MinimumTemperature = this.CurrentTemperature;
			}
			if (this.CurrentTemperature > TemperatureReading3.MaximumTemperature)
			{
				TemperatureReading3.MaximumTemperature = this.CurrentTemperature;
			}
			TemperatureReading3.TotalTemperature += this.CurrentTemperature;
			// A running total of exactly zero, such as from samples of 0 Celsius or readings that
			// cancel out, leaves the average at its previous value.
			if (TemperatureReading3.TotalTemperature != 0.0 && TemperatureReading3.SampleCount > 0.0)
			{
				TemperatureReading3.AverageTemperature = TemperatureReading3.TotalTemperature / TemperatureReading3.SampleCount;
			}
		}
		
		/// <summary>
		/// Sets the same scale and labels as the byte-array constructor but no sensor or raw byte.
		/// CurrentTemperature reads rawValue as the base constructor left it.
		/// </summary>
		public TemperatureReading3(Sensor sensorType, int value) : base(sensorType, value)
		{
			this.displayName = "Celsius";
			this.scaleMaximum = 130.0;
			this.scaleMinimum = -125.0;
			this.scaleStep = 20.0;
			this.description = "Seconds";
			this.unitSymbol = "C";
			TemperatureReading3.SampleCount += 1.0;
			if (TemperatureReading3.SampleCount == 1.0)
			{
				TemperatureReading3.MinimumTemperature = this.CurrentTemperature;
				TemperatureReading3.MaximumTemperature = this.CurrentTemperature;
			}
			if (this.CurrentTemperature < TemperatureReading3.MinimumTemperature)
			{
				TemperatureReading3.MinimumTemperature = this.CurrentTemperature;
			}
			if (this.CurrentTemperature > TemperatureReading3.MaximumTemperature)
			{
				TemperatureReading3.MaximumTemperature = this.CurrentTemperature;
			}
			TemperatureReading3.TotalTemperature += this.CurrentTemperature;
			if (TemperatureReading3.TotalTemperature != 0.0 && TemperatureReading3.SampleCount > 0.0)
			{
				TemperatureReading3.AverageTemperature = TemperatureReading3.TotalTemperature / TemperatureReading3.SampleCount;
			}
		}

		/// <summary>
		/// Raw 150 gives 25.0, raw 255 gives 130.0, and raw 0 gives -125.0.
		/// </summary>
		private double CurrentTemperature
		{
			get
			{
				return (double)this.rawValue - 125.0;
			}
		}

		public double TemperatureValue
		{
			get
			{
				return this.CurrentTemperature;
			}
		}

		public string CelsiusText
		{
			get
			{
				return string.Format("{0}", this.CurrentTemperature);
			}
		}

		public string TemperatureText
		{
			get
			{
				return string.Format("{0}", this.CurrentTemperature);
			}
		}

		public static string MaximumTemperatureText
		{
			get
			{
				// Formats the shared maximum with the current culture's default number format.
				// Before any sample, this prints 0.
				return string.Format("{0}", TemperatureReading3.MaximumTemperature);
			}
		}

		public static string MinimumTemperatureText
		{
			get
			{
				return string.Format("{0}", TemperatureReading3.MinimumTemperature);
			}
		}

		public static string AverageTemperatureText
		{
			get
			{
				return string.Format("{0}", TemperatureReading3.AverageTemperature);
			}
		}

		internal static double MinimumTemperature;

		internal static double MaximumTemperature;

		internal static double SampleCount;

		internal static double AverageTemperature;

		internal static double TotalTemperature;
	}
}
