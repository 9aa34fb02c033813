/*
 * Decodes a one-byte temperature reading by subtracting 125, so raw 0..255 becomes -125..130
 * Celsius. It also tracks a shared minimum, maximum, total and average over every instance. Both
 * constructors run the same statistics update, and the first sample seeds both minimum and
 * maximum. The statistics live in internal static fields and no reset method is declared here, so
 * they accumulate across all instances for the life of the type. Other code in the assembly can
 * read or overwrite them.
 */
namespace com.cynotec.OBDIIAndroid
{
	public class IntakeTemperatureReading : SensorReading
	{
		/// <summary>
		/// The total is not set here and starts at the default zero.
		/// </summary>
		static IntakeTemperatureReading()
		{
			IntakeTemperatureReading.MinimumIntakeTemperature = 0.0;
			IntakeTemperatureReading.MaximumIntakeTemperature = 0.0;
			IntakeTemperatureReading.SampleCount = 0.0;
			IntakeTemperatureReading.AverageIntakeTemperature = 0.0;
		}

		public IntakeTemperatureReading(byte[] data) : base(data)
		{
			this.displayName = "Celsius";
			// The range -125..130 is exactly what IntakeCelsius can produce from a single byte.
			this.scaleMaximum = 130.0;
			this.scaleMinimum = -125.0;
			this.scaleStep = 20.0;
			this.description = "Seconds";
			this.unitSymbol = "C";
			this.dataByteA = (int)data[1];
			// data[0] carries the sensor id, one above its Sensor value. Only data[1] is read as
			// the reading, so data needs at least two bytes.
			this.sensor = (Sensor)(data[0] - 1);
			this.rawValue = this.dataByteA;
			IntakeTemperatureReading.SampleCount += 1.0;
			// The first sample seeds minimum and maximum, so a later reading above zero can still
			// become the minimum.
			if (IntakeTemperatureReading.SampleCount == 1.0)
			{
				IntakeTemperatureReading.MinimumIntakeTemperature = this.IntakeCelsius;
				IntakeTemperatureReading.MaximumIntakeTemperature = this.IntakeCelsius;
			}
			if (this.IntakeCelsius < IntakeTemperatureReading.MinimumIntakeTemperature)
			{
				IntakeTemperatureReading.MinimumIntakeTemperature = this.IntakeCelsius;
			}
			if (this.IntakeCelsius > IntakeTemperatureReading.MaximumIntakeTemperature)
			{
				IntakeTemperatureReading.MaximumIntakeTemperature = this.IntakeCelsius;
			}
			IntakeTemperatureReading.TotalIntakeTemperature += this.IntakeCelsius;
			// A running total of exactly zero leaves the average at its previous value. For
			// example, samples of +10 and -10 sum to zero, so the second one does not update it.
			if (IntakeTemperatureReading.TotalIntakeTemperature != 0.0 && IntakeTemperatureReading.SampleCount > 0.0)
			{
				IntakeTemperatureReading.AverageIntakeTemperature = IntakeTemperatureReading.TotalIntakeTemperature / IntakeTemperatureReading.SampleCount;
			}
		}

		/// <summary>
		/// Unlike the byte-array constructor, this one sets no scale range, step or description.
		/// </summary>
		public IntakeTemperatureReading(Sensor sensorType, int value) : base(sensorType, value)
		{
			this.displayName = "Celsius";
			this.unitSymbol = "C";
			IntakeTemperatureReading.SampleCount += 1.0;
			if (IntakeTemperatureReading.SampleCount == 1.0)
			{
				IntakeTemperatureReading.MinimumIntakeTemperature = this.IntakeCelsius;
				IntakeTemperatureReading.MaximumIntakeTemperature = this.IntakeCelsius;
			}
			if (this.IntakeCelsius < IntakeTemperatureReading.MinimumIntakeTemperature)
			{
				IntakeTemperatureReading.MinimumIntakeTemperature = this.IntakeCelsius;
			}
			if (this.IntakeCelsius > IntakeTemperatureReading.MaximumIntakeTemperature)
			{
				IntakeTemperatureReading.MaximumIntakeTemperature = this.IntakeCelsius;
			}
			IntakeTemperatureReading.TotalIntakeTemperature += this.IntakeCelsius;
			if (IntakeTemperatureReading.TotalIntakeTemperature != 0.0 && IntakeTemperatureReading.SampleCount > 0.0)
			{
				IntakeTemperatureReading.AverageIntakeTemperature = IntakeTemperatureReading.TotalIntakeTemperature / IntakeTemperatureReading.SampleCount;
			}
		}

		/// <summary>
		/// Raw 150 gives 25.0 and raw 0 gives -125.0.
		/// </summary>
		internal double IntakeCelsius
		{
			get
			{
				return (double)this.rawValue - 125.0;
			}
		}

		public double IntakeTemperatureValue
		{
			get
			{
				return this.IntakeCelsius;
			}
		}

		public string IntakeCelsiusText
		{
			get
			{
				// Formats with the current culture's default number format, so no fixed decimal
				// places.
				return string.Format("{0}", this.IntakeCelsius);
			}
		}

		public string IntakeTemperatureText
		{
			get
			{
				return string.Format("{0}", this.IntakeCelsius);
			}
		}

		public static string MaximumIntakeTemperatureText
		{
			get
			{
				return string.Format("{0}", IntakeTemperatureReading.MaximumIntakeTemperature);
			}
		}

		public static string MinimumIntakeTemperatureText
		{
			get
			{
				return string.Format("{0}", IntakeTemperatureReading.MinimumIntakeTemperature);
			}
		}

		public static string AverageIntakeTemperatureText
		{
			get
			{
				return string.Format("{0}", IntakeTemperatureReading.AverageIntakeTemperature);
			}
		}

		internal static double MinimumIntakeTemperature;

		internal static double MaximumIntakeTemperature;

		internal static double SampleCount;

		internal static double AverageIntakeTemperature;

		internal static double TotalIntakeTemperature;
	}
}
