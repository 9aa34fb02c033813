/*
 * Turns raw integer sensor counts into temperature, voltage, percent, pressure and throttle
 * readings. Each class works from the rawValue held by SensorReading. Each class has two
 * constructors: one takes a sensor kind and an already-formed raw value, and the other unpacks a
 * byte array whose first byte is the sensor code plus one and whose next bytes carry the raw
 * value, high byte first. Both constructors fill in name, unit, description and gauge scale from
 * StringTable, then fold the new reading into static minimum, maximum, total and average fields.
 * Those statistics are shared by every instance of a class, and nothing here resets them; the
 * static text properties format them for display.
 */
namespace com.cynotec.OBDIIAndroid
{
	/// <summary>
	/// Statistics are stored in Celsius and converted to Fahrenheit only when formatted, so
	/// readings taken under different regions stay comparable.
	/// </summary>
	public class TemperatureSensor2 : SensorReading
	{
		/// <summary>
		/// Shared by every TemperatureSensor2 whichever of the four sensor kinds built it, so
		/// readings from x3C through x3F all feed one set of statistics.
		/// </summary>
		private static double minimumValue;

		private static double maximumValue;

		private static int sampleCount;

		private static double averageValue;

		private static double totalValue;

		/// <summary>
		/// Matches the largest 16-bit raw count: 0.1 × 65535 − 40 = 6513.5.
		/// </summary>
		private double maximumCelsius = 6513.5;

		/// <summary>
		/// Raw zero gives 0.1 × 0 − 40 = −40, the bottom of the gauge.
		/// </summary>
		private double minimumCelsius = -40.0;

		/// <summary>
		/// A tenth of a degree per count with a −40 offset: raw 650 gives 65 − 40 = 25 °C.
		/// </summary>
		private double Celsius => 0.1 * (double)rawValue - 40.0;

		/// <summary>
		/// 25 °C becomes 25 × 9 / 5 + 32 = 77 °F.
		/// </summary>
		private double Fahrenheit => Celsius * 9.0 / 5.0 + 32.0;

		/// <summary>
		/// The region is checked on every access, so this follows the current region even if the
		/// unit symbol and scale were fixed under another region at construction.
		/// </summary>
		public double LocalTemperature => (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) ? Fahrenheit : Celsius;

		public double CelsiusValue => Celsius;

		public double FahrenheitValue => Fahrenheit;

		/// <summary>
		/// Uses a separate format string for each unit, while TemperatureLabel and the statistic
		/// texts share one format for both.
		/// </summary>
		public string LocalizedTemperatureText
		{
			get
			{
				if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
				{
					return string.Format(StringTable.GetString(5696), Fahrenheit);
				}
				return string.Format(StringTable.GetString(5718), Celsius);
			}
		}

		public string TemperatureLabel => string.Format(StringTable.GetString(9822), System.Globalization.RegionInfo.CurrentRegion.IsMetric ? Celsius : Fahrenheit);

		/// <summary>
		/// Plain double.ToString, so the number follows the current culture's formatting and
		/// carries no unit.
		/// </summary>
		public string LocalTemperatureString
		{
			get
			{
				double temperature;
				if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
				{
					temperature = Celsius;
				}
				else
				{
					temperature = Fahrenheit;
				}
				return temperature.ToString();
			}
		}

		/// <summary>
		/// minimumValue is held in Celsius, so the Fahrenheit branch converts it here; before any
		/// reading it shows 0 °C, or 32 °F.
		/// </summary>
		public static string MinTemperatureText
		{
			get
			{
				double num;
				if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
				{
					num = TemperatureSensor2.minimumValue;
				}
				else
				{
					double num2 = TemperatureSensor2.minimumValue * 9.0 / 5.0 + 32.0;
					num = num2;
				}
				double temperature = num;
				return string.Format(StringTable.GetString(9822), temperature);
			}
		}

		public static string MaxTemperatureText
		{
			get
			{
				double num;
				if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
				{
					num = TemperatureSensor2.maximumValue;
				}
				else
				{
					double num2 = TemperatureSensor2.maximumValue * 9.0 / 5.0 + 32.0;
					num = num2;
				}
				double temperature = num;
				return string.Format(StringTable.GetString(9822), temperature);
			}
		}

		/// <summary>
		/// Because the conversion is linear, converting the Celsius average gives the same result
		/// as averaging Fahrenheit readings: 20 and 30 °C average 25 °C, and 68 and 86 °F average
		/// 77 °F.
		/// </summary>
		public static string AverageTemperatureText
		{
			get
			{
				double num;
				if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
				{
					num = TemperatureSensor2.averageValue;
				}
				else
				{
					double num2 = TemperatureSensor2.averageValue * 9.0 / 5.0 + 32.0;
					num = num2;
				}
				double temperature = num;
				return string.Format(StringTable.GetString(9822), temperature);
			}
		}

		static TemperatureSensor2()
		{
			TemperatureSensor2.minimumValue = 0.0;
			TemperatureSensor2.maximumValue = 0.0;
			TemperatureSensor2.sampleCount = 0;
			TemperatureSensor2.averageValue = 0.0;
			TemperatureSensor2.totalValue = 0.0;
		}

		/// <summary>
		/// This constructor does not assign rawValue itself, so every Celsius read below reflects
		/// whatever the base constructor leaves in it.
		/// </summary>
		public TemperatureSensor2(Sensor sensorType, int rawReading)
			: base(sensorType, rawReading)
		{
			string suffix = string.Empty;
			// Any other sensor kind keeps the empty suffix, leaving only the base name.
			if (sensorType == Sensor.x3C)
			{
				suffix = StringTable.GetString(4102);
			}
			else if (sensorType == Sensor.x3D)
			{
				suffix = StringTable.GetString(4114);
			}
			else if (sensorType == Sensor.x3E)
			{
				suffix = StringTable.GetString(4099);
			}
			else if (sensorType == Sensor.x3F)
			{
				suffix = StringTable.GetString(4143);
			}
			displayName = StringTable.GetString(3985) + suffix;
			// The unit symbol and gauge scale are fixed here from the region at construction time.
			unitSymbol = (System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747));
			// In Fahrenheit regions the gauge limits are converted: 6513.5 × 9 / 5 + 32 = 11756.3
			// at the top, while −40 stays −40 at the bottom.
			if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = maximumCelsius;
				scaleMinimum = minimumCelsius;
				scaleStep = 1000.0;
			}
			else
			{
				scaleMaximum = maximumCelsius * 9.0 / 5.0 + 32.0;
				scaleMinimum = minimumCelsius * 9.0 / 5.0 + 32.0;
				scaleStep = 1000.0;
			}
			description = StringTable.GetString(5643);
			// The first reading seeds both extremes. Without that, the initial zero would remain
			// the minimum when all readings are positive, or the maximum when all are negative.
			sampleCount++;
			if (sampleCount == 1)
			{
				minimumValue = Celsius;
				maximumValue = Celsius;
			}
			if (Celsius < minimumValue)
			{
				minimumValue = Celsius;
			}
			if (Celsius > maximumValue)
			{
				maximumValue = Celsius;
			}
			totalValue += Celsius;
			// The average is recomputed only while the running total is non-zero; if the readings
			// sum to exactly zero, averageValue keeps its previous value. Example: 20 and 30 °C
			// give a total of 50 and a count of 2, so the average is 25.
			if (totalValue != 0.0 && sampleCount > 0)
			{
				averageValue = totalValue / (double)sampleCount;
			}
		}

		public TemperatureSensor2(byte[] data)
			: base(data)
		{
			// The first byte holds the sensor code plus one, so one is subtracted before the cast
			// to Sensor.
			sensor = (Sensor)(data[0] - 1);
			string suffix = string.Empty;
			if (sensor == Sensor.x3C)
			{
				suffix = StringTable.GetString(4102);
			}
			else if (sensor == Sensor.x3D)
			{
				suffix = StringTable.GetString(4114);
			}
			else if (sensor == Sensor.x3E)
			{
				suffix = StringTable.GetString(4099);
			}
			else if (sensor == Sensor.x3F)
			{
				suffix = StringTable.GetString(4143);
			}
			displayName = StringTable.GetString(3985) + suffix;
			unitSymbol = (System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647) : StringTable.GetString(5747));
			dataByteA = data[1];
			dataByteB = data[2];
			// Bytes 1 and 2 form a 16-bit count, high byte first: A = 0x02 and B = 0x8A give 512 +
			// 138 = 650, or 25 °C.
			rawValue = (dataByteA << 8) + dataByteB;
			if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
			{
				scaleMaximum = maximumCelsius;
				scaleMinimum = minimumCelsius;
				scaleStep = 1000.0;
			}
			else
			{
				scaleMaximum = maximumCelsius * 9.0 / 5.0 + 32.0;
				scaleMinimum = minimumCelsius * 9.0 / 5.0 + 32.0;
				scaleStep = 1000.0;
			}
			description = StringTable.GetString(5643);
			// This runs after rawValue is assembled, so Celsius sees this reading rather than a
			// leftover value.
			sampleCount++;
			if (sampleCount == 1)
			{
				TemperatureSensor2.minimumValue = Celsius;
				TemperatureSensor2.maximumValue = Celsius;
			}
			if (Celsius < TemperatureSensor2.minimumValue)
			{
				TemperatureSensor2.minimumValue = Celsius;
			}
			if (Celsius > TemperatureSensor2.maximumValue)
			{
				TemperatureSensor2.maximumValue = Celsius;
			}
			TemperatureSensor2.totalValue += Celsius;
			if (TemperatureSensor2.totalValue != 0.0 && TemperatureSensor2.sampleCount > 0)
			{
				TemperatureSensor2.averageValue = TemperatureSensor2.totalValue / (double)TemperatureSensor2.sampleCount;
			}
		}
	}
	public class VoltageSensor : SensorReading
	{
		private static double minimumValue;

		private static double maximumValue;

		/// <summary>
		/// Kept as a double here and compared against 1.0 to spot the first reading.
		/// </summary>
		private static double sampleCount;

		private static double averageValue;

		private static double totalValue;

		/// <summary>
		/// One thousandth of a volt per count: raw 12600 gives 12.6 V.
		/// </summary>
		private double Voltage => (double)rawValue * 0.001;

		public string VoltageText => string.Format(StringTable.GetString(4027), Voltage);

		public string VoltageDisplay => string.Format(StringTable.GetString(4313), Voltage);

		public double VoltageValue => Voltage;

		/// <summary>
		/// The statistic texts reuse the VoltageDisplay format and show 0 until the first reading
		/// is constructed.
		/// </summary>
		public static string MinVoltageText => string.Format(StringTable.GetString(4313), VoltageSensor.minimumValue);

		public static string MaxVoltageText => string.Format(StringTable.GetString(4313), VoltageSensor.maximumValue);

		public static string AverageVoltageText => string.Format(StringTable.GetString(4313), VoltageSensor.averageValue);

		static VoltageSensor()
		{
			VoltageSensor.minimumValue = 0.0;
			VoltageSensor.maximumValue = 0.0;
			VoltageSensor.sampleCount = 0.0;
			VoltageSensor.averageValue = 0.0;
			VoltageSensor.totalValue = 0.0;
		}

		public VoltageSensor(Sensor sensorType, int rawReading)
			: base(sensorType, rawReading)
		{
			displayName = StringTable.GetString(4019);
			unitSymbol = StringTable.GetString(3930);
			// The first reading seeds minimum and maximum. The average is updated only while the
			// running total is non-zero.
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Voltage;
				maximumValue = Voltage;
			}
			if (Voltage < minimumValue)
			{
				minimumValue = Voltage;
			}
			if (Voltage > maximumValue)
			{
				maximumValue = Voltage;
			}
			totalValue += Voltage;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
			// 65.535 is the largest 16-bit count times 0.001.
			scaleMaximum = 65.535;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(4343);
		}

		public VoltageSensor(byte[] data)
			: base(data)
		{
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(4019);
			unitSymbol = StringTable.GetString(3930);
			dataByteA = data[1];
			dataByteB = data[2];
			// High byte first: A = 0x31 and B = 0x38 give 12544 + 56 = 12600, or 12.6 V.
			rawValue = dataByteA << 8 | dataByteB;
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Voltage;
				maximumValue = Voltage;
			}
			if (Voltage < minimumValue)
			{
				minimumValue = Voltage;
			}
			if (Voltage > maximumValue)
			{
				maximumValue = Voltage;
			}
			totalValue += Voltage;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
			scaleMaximum = 65.535;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(4343);
		}
	}
	public class PercentSensor2 : SensorReading
	{
		private static double minimumValue;

		private static double maximumValue;

		private static double sampleCount;

		private static double averageValue;

		private static double totalValue;

		/// <summary>
		/// Full scale is 255 counts: raw 255 gives 100 %, and raw 128 gives about 50.2 %.
		/// </summary>
		private double Percent => (double)rawValue * 100.0 / 255.0;

		public string PercentText => string.Format(StringTable.GetString(5797), Percent);

		public string PercentDisplay => string.Format(StringTable.GetString(5638), Percent);

		public double PercentValue => Percent;

		public static string MinPercentText => string.Format(StringTable.GetString(5638), PercentSensor2.minimumValue);

		public static string MaxPercentText => string.Format(StringTable.GetString(5638), PercentSensor2.maximumValue);

		public static string AveragePercentText => string.Format(StringTable.GetString(5638), PercentSensor2.averageValue);

		static PercentSensor2()
		{
			PercentSensor2.minimumValue = 0.0;
			PercentSensor2.maximumValue = 0.0;
			PercentSensor2.sampleCount = 0.0;
			PercentSensor2.averageValue = 0.0;
			PercentSensor2.totalValue = 0.0;
		}

		public PercentSensor2(Sensor sensorType, int rawReading)
			: base(sensorType, rawReading)
		{
			displayName = StringTable.GetString(3924);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			// Same seeding and averaging rules as the other sensors, using the scaled percent.
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Percent;
				maximumValue = Percent;
			}
			if (Percent < minimumValue)
			{
				minimumValue = Percent;
			}
			if (Percent > maximumValue)
			{
				maximumValue = Percent;
			}
			totalValue += Percent;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
		}

		public PercentSensor2(byte[] data)
			: base(data)
		{
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(3924);
			unitSymbol = StringTable.GetString(5698);
			dataByteA = data[1];
			dataByteB = data[2];
			// Two bytes are combined here, and the result goes through the same 255-count scaling
			// as the other constructor.
			rawValue = dataByteA << 8 | dataByteB;
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Percent;
				maximumValue = Percent;
			}
			if (Percent < minimumValue)
			{
				minimumValue = Percent;
			}
			if (Percent > maximumValue)
			{
				maximumValue = Percent;
			}
			totalValue += Percent;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
		}
	}
	public class PressureSensor2 : SensorReading
	{
		/// <summary>
		/// Fallback scale per count. 65535 × 3.05E-05 ≈ 1.999, the gauge maximum set in both
		/// constructors.
		/// </summary>
		private const double DefaultPressureFactor = 3.05E-05;

		private static double minimumValue;

		private static double maximumValue;

		private static double sampleCount;

		private static double averageValue;

		private static double totalValue;

		/// <summary>
		/// Static, and overwritten by every constructor, so all instances and ScaledPressure use
		/// the collection passed to the most recent constructor.
		/// </summary>
		internal static PidDefinitionCollection pidDefinitions;

		/// <summary>
		/// Raw value of the most recently constructed instance, kept so the static ScaledPressure
		/// can work without an instance.
		/// </summary>
		private static double lastRawValue;

		/// <summary>
		/// The key 79 entry is only checked for presence; the ratio itself comes from
		/// ScaledReading.FirstWordRatio and is used when positive. Otherwise the default factor
		/// applies, e.g. raw 32768 × 3.05E-05 ≈ 0.999.
		/// </summary>
		internal double Pressure
		{
			get
			{
				PidDefinition definition = PressureSensor2.pidDefinitions[(byte)79];
				if (definition != null && ScaledReading.FirstWordRatio > 0.0)
				{
					return (double)rawValue * ScaledReading.FirstWordRatio;
				}
				return (double)rawValue * DefaultPressureFactor;
			}
		}

		public double PressureValue => Pressure;

		public string PressureText => string.Format(StringTable.GetString(3936), Pressure);

		public string PressureDisplay => string.Format(StringTable.GetString(4111), Pressure);

		public static string MaxPressureText => string.Format(StringTable.GetString(4111), PressureSensor2.maximumValue);

		public static string MinPressureText => string.Format(StringTable.GetString(4111), PressureSensor2.minimumValue);

		public static string AveragePressureText => string.Format(StringTable.GetString(4111), PressureSensor2.averageValue);

		/// <summary>
		/// Same choice as Pressure, applied to lastRawValue instead of an instance's rawValue.
		/// </summary>
		public static double ScaledPressure
		{
			get
			{
				PidDefinition definition = PressureSensor2.pidDefinitions[(byte)79];
				if (definition != null && ScaledReading.FirstWordRatio > 0.0)
				{
					return PressureSensor2.lastRawValue * ScaledReading.FirstWordRatio;
				}
				return PressureSensor2.lastRawValue * DefaultPressureFactor;
			}
		}

		static PressureSensor2()
		{
			PressureSensor2.minimumValue = 0.0;
			PressureSensor2.maximumValue = 0.0;
			PressureSensor2.sampleCount = 0.0;
			PressureSensor2.averageValue = 0.0;
			PressureSensor2.totalValue = 0.0;
		}

		public PressureSensor2(Sensor sensorType, int rawReading, PidDefinitionCollection definitions)
			: base(sensorType, rawReading)
		{
			displayName = StringTable.GetString(3956);
			unitSymbol = StringTable.GetString(5456);
			// lastRawValue takes rawReading directly here, while Pressure reads the instance
			// rawValue. pidDefinitions must be assigned before the statistics below, because each
			// Pressure read indexes it.
			PressureSensor2.lastRawValue = rawReading;
			PressureSensor2.pidDefinitions = definitions;
			scaleMaximum = 1.999;
			scaleMinimum = 0.0;
			scaleStep = 0.5;
			description = StringTable.GetString(5703);
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Pressure;
				maximumValue = Pressure;
			}
			if (Pressure < minimumValue)
			{
				minimumValue = Pressure;
			}
			if (Pressure > maximumValue)
			{
				maximumValue = Pressure;
			}
			totalValue += Pressure;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
		}

		public PressureSensor2(byte[] data, PidDefinitionCollection definitions)
			: base(data)
		{
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(3956);
			unitSymbol = StringTable.GetString(5456);
			PressureSensor2.pidDefinitions = definitions;
			dataByteA = data[1];
			dataByteB = data[2];
			rawValue = dataByteA << 8 | dataByteB;
			// rawValue is assembled before this copy and before any Pressure read, so both the
			// statistics and ScaledPressure see this reading.
			PressureSensor2.lastRawValue = rawValue;
			scaleMaximum = 1.999;
			scaleMinimum = 0.0;
			scaleStep = 0.5;
			description = StringTable.GetString(5703);
			// The first reading seeds minimum and maximum, and the average skips updates while the
			// total is zero.
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Pressure;
				maximumValue = Pressure;
			}
			if (Pressure < minimumValue)
			{
				minimumValue = Pressure;
			}
			if (Pressure > maximumValue)
			{
				maximumValue = Pressure;
			}
			totalValue += Pressure;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
		}
	}
	public class ThrottleSensor : SensorReading
	{
		private static double minimumValue;

		private static double maximumValue;

		private static double sampleCount;

		private static double averageValue;

		private static double totalValue;

		/// <summary>
		/// Same 255-count scaling as PercentSensor2: raw 51 gives 20 %.
		/// </summary>
		private double Throttle => (double)rawValue * 100.0 / 255.0;

		public string ThrottleText => string.Format(StringTable.GetString(5797), Throttle);

		public string ThrottleDisplay => string.Format(StringTable.GetString(5638), Throttle);

		public double ThrottleValue => Throttle;

		public static string MaxThrottleText => string.Format(StringTable.GetString(5638), ThrottleSensor.maximumValue);

		public static string MinThrottleText => string.Format(StringTable.GetString(5638), ThrottleSensor.minimumValue);

		public static string AverageThrottleText => string.Format(StringTable.GetString(5638), ThrottleSensor.averageValue);

		static ThrottleSensor()
		{
			ThrottleSensor.minimumValue = 0.0;
			ThrottleSensor.maximumValue = 0.0;
			ThrottleSensor.sampleCount = 0.0;
			ThrottleSensor.averageValue = 0.0;
			ThrottleSensor.totalValue = 0.0;
		}

		public ThrottleSensor(Sensor sensorType, int rawReading)
			: base(sensorType, rawReading)
		{
			displayName = StringTable.GetString(3857);
			unitSymbol = StringTable.GetString(5698);
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			// Statistics are shared across all ThrottleSensor instances and follow the same
			// seeding and averaging rules.
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Throttle;
				maximumValue = Throttle;
			}
			if (Throttle < minimumValue)
			{
				minimumValue = Throttle;
			}
			if (Throttle > maximumValue)
			{
				maximumValue = Throttle;
			}
			totalValue += Throttle;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
		}

		public ThrottleSensor(byte[] data)
			: base(data)
		{
			sensor = (Sensor)(data[0] - 1);
			displayName = StringTable.GetString(3857);
			unitSymbol = StringTable.GetString(5698);
			dataByteA = data[1];
			// Only data[1] is used. A single byte keeps the raw value within 0 to 255, so Throttle
			// stays within 0 to 100.
			rawValue = dataByteA;
			scaleMaximum = 100.0;
			scaleMinimum = 0.0;
			scaleStep = 10.0;
			description = StringTable.GetString(5703);
			sampleCount++;
			if (sampleCount == 1.0)
			{
				minimumValue = Throttle;
				maximumValue = Throttle;
			}
			if (Throttle < minimumValue)
			{
				minimumValue = Throttle;
			}
			if (Throttle > maximumValue)
			{
				maximumValue = Throttle;
			}
			totalValue += Throttle;
			if (totalValue != 0.0 && sampleCount > 0.0)
			{
				averageValue = totalValue / sampleCount;
			}
		}
	}
}
