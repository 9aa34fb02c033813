/*
 * Turns individual sensor readings into fuel-economy figures that are carried as event arguments.
 * Each constructor takes one sensor, given directly or as the first byte of a parameter array
 * minus one, and copies that sensor's latest value from a static holder into static state shared
 * by every instance of its class. Once enough stored inputs are positive, it computes an
 * instantaneous rate and folds it into a running minimum, maximum and average. FuelEconomyArgs
 * divides speed by a reported fuel rate. FuelFlowArgs and InstantFuelArgs estimate fuel volume
 * from rpm, pressure and intake temperature through an air-mass figure and an air-fuel ratio.
 * ResetStatics starts each class's accumulation over, and each static constructor calls it once;
 * ReadingCollection is a separate typed list of MonitorStatus items.
 */
using System;
using System.Collections;

namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// Stores its items in CollectionBase's protected List; each member forwards to that list,
    /// adding only the cast to MonitorStatus when an item is read.
    /// </summary>
    public class ReadingCollection : CollectionBase
    {
        public ReadingCollection()
        {
        }

        /// <summary>
        /// The getter returns null for an index outside 0..Count-1 instead of throwing. The setter
        /// passes the index straight to List, so it follows the underlying list's range rule.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Item")]
        public MonitorStatus this[int index]
        {
            get
            {
                if ((index < 0) || (index > (base.List.Count - 1)))
                {
                    return null;
                }
                return (MonitorStatus) base.List[index];
            }
            set
            {
                base.List[index] = value;
            }
        }

        /// <summary>
        /// Returns the position the item was stored at, which equals Count before the call.
        /// </summary>
        public int AddReading(MonitorStatus Value)
        {
            return base.List.Add(Value);
        }

        /// <summary>
        /// Gives -1 when the item is absent, as IList.IndexOf does.
        /// </summary>
        public int IndexOfReading(MonitorStatus Value)
        {
            return base.List.IndexOf(Value);
        }

        /// <summary>
        /// Moves every later item up by one place; an index equal to Count appends the item.
        /// </summary>
        public void InsertReading(int index, MonitorStatus Value)
        {
            base.List.Insert(index, Value);
        }

        public void RemoveReading(MonitorStatus Value)
        {
            base.List.Remove(Value);
        }

        public bool ContainsReading(MonitorStatus Value)
        {
            return base.List.Contains(Value);
        }
    }

    /// <summary>
    /// Every input and statistic field is static, so all instances read and write the same values.
    /// An instance keeps only its own sensor, computed rate and ratios.
    /// </summary>
    public class FuelEconomyArgs : EventArgs
    {
        // Fields
        private const double AfrGasoline = 14.64;
        private const double AfrDiesel = 14.5;

        /// <summary>
        /// Each of these keeps the latest value between events, so a rate can be computed only
        /// after both a speed reading and a fuel-rate reading have arrived since the last reset.
        /// </summary>
        static private double _Speed;
        static private double _MeasuredRatio;
        static private double _FuelRate;
        static private double _MinRate;
        static private double _MaxRate;
        static private double _AverageRate;
        static private double _RateSum;
        /// <summary>
        /// Counts accepted rates. It is the divisor for the average and marks the first rate, which
        /// seeds the minimum and maximum.
        /// </summary>
        static private int _iteration;

        private double _Rate;
        private Sensor _Sensor;
        private double _EffectiveRatio;
        private double _DefaultRatio;

        public static double MinInstantRate
        {
            get
            {
                return _MinRate;
            }
        }
        public static double MaxInstantRate
        {
            get
            {
                return _MaxRate;
            }
        }
        public static double AverageRateValue
        {
            get
            {
                return _AverageRate;
            }
        }
        /// <summary>
        /// Returns 0 until a positive average exists, which avoids dividing by zero. Example: an
        /// average of 7.5 gives 235.2145833 / 7.5 ≈ 31.36.
        /// </summary>
        public static double AverageMpgUs
        {
            get
            {
                if (!(_AverageRate > 0))
                {
                    return 0;
                }
                return 235.2145833 / _AverageRate;
            }
        }
        public static double AverageMpgImperial
        {
            get
            {
                if (!(_AverageRate > 0))
                {
                    return 0;
                }
                return 282.4809363 / _AverageRate;
            }
        }

        /// <summary>
        /// Returns 0 when _Rate is zero, negative or NaN, since NaN &gt; 0 is false. Example: _Rate
        /// 12 gives 100 / 12 ≈ 8.33.
        /// </summary>
        public double InstantPer100
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return 100 / _Rate;
            }
        }
        /// <summary>
        /// Multiplies instead of dividing. Example: _Rate 12 gives about 28.23.
        /// </summary>
        public double InstantUsMpg
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return _Rate * 2.3521458;
            }
        }
        public double InstantImperialMpg
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return _Rate * 2.8248094;
            }
        }
        /// <summary>
        /// Returns the static fuel rate, which is the latest one stored by any instance, not one
        /// tied to this event.
        /// </summary>
        public double ReferenceValueProp
        {
            get
            {
                return _FuelRate;
            }
        }
        public double EffectiveValueProp
        {
            get
            {
                return _EffectiveRatio;
            }
        }
        public Sensor SensorType
        {
            get
            {
                return this._Sensor;
            }
        }

        // Constructors
        static FuelEconomyArgs()
        {
            // The static constructor runs before the class is first used, so the statistics start
            // at zero without an explicit call.
            ResetStatics();
        }

        /// <summary>
        /// Reading parms[0] throws on a null or empty array before anything is stored. At most one
        /// branch below runs, so each event updates at most one stored input.
        /// </summary>
        public FuelEconomyArgs(byte[] parms)
        {
            _Sensor = (Sensor)(parms[0] - 1);
            // An ObdEventHub.Shared value of zero selects the gasoline ratio; any other value
            // selects the diesel ratio.
            _DefaultRatio = (ObdEventHub.Shared == 0) ? AfrGasoline : AfrDiesel;

            if (_Sensor == Sensor.x0D)
            {
                _Speed = SpeedSensor.CurrentSpeed;
            }
            else if (_Sensor == Sensor.x44)
            {
                // The result lives in a static field, so later events keep this measured ratio
                // until ResetStatics runs.
                _MeasuredRatio = _DefaultRatio * PressureSensor2.ScaledPressure;
            }
            else if (_Sensor == Sensor.x5E)
            {
                _FuelRate = FuelConsumption.ScaledRateValue;
            }
            else if (_Sensor >= Sensor.x24 && _Sensor <= Sensor.x2B)
            {
                // The range test compares underlying enum values, so it covers every Sensor member
                // whose value lies between the two bounds.
                _MeasuredRatio = _DefaultRatio * DualWordReading.StaticHighWordValue;
            }
            else if (_Sensor >= Sensor.x34 && _Sensor <= Sensor.x3B)
            {
                _MeasuredRatio = _DefaultRatio * ExtendedReading.StaticHighWord;
            }

            // Falls back to the default ratio when no measured ratio is stored. The result is only
            // exposed through EffectiveValueProp and does not feed the rate.
            _EffectiveRatio = (_MeasuredRatio == 0) ? _DefaultRatio : _MeasuredRatio;

            // The test runs on every event, including events for other sensors or for sensors that
            // match no branch. While both stored inputs stay positive, each such event adds the
            // same rate again.
            if (_Speed > 0 && _FuelRate > 0)
            {
                // Example: a stored speed of 60 and a fuel rate of 5 give _Rate 12.
                _Rate = _Speed / _FuelRate;
                if (_Rate > 0)
                {
                    _iteration++;
                    // Adds 100 / _Rate, so the average is the mean of the per-event InstantPer100
                    // values, while the minimum and maximum track _Rate itself. Example: rates 10
                    // and 20 give a sum of 15 and an average of 7.5, with minimum 10 and maximum
                    // 20.
                    _RateSum += 100 / _Rate;
                    if (_RateSum > 0 && _iteration > 0)
                    {
                        _AverageRate = _RateSum / _iteration;
                    }

                    // Seeding with the first rate keeps the zero left by ResetStatics from staying
                    // as the minimum.
                    if (_iteration == 1)
                    {
                        _MinRate = _Rate;
                        _MaxRate = _Rate;
                    }

                    if (_Rate > _MaxRate)
                    {
                        _MaxRate = _Rate;
                    }

                    if (_Rate < _MinRate)
                    {
                        _MinRate = _Rate;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every stored input and statistic, so the next rate needs fresh speed and
        /// fuel-rate readings. Instances created earlier keep their own _Rate.
        /// </summary>
        public static void ResetStatics()
        {
            _Speed = 0;
            _FuelRate = 0;
            _MeasuredRatio = 0;
            _MinRate = 0;
            _MaxRate = 0;
            _AverageRate = 0;
            _iteration = 0;
            _RateSum = 0;
        }
    }

    /// <summary>
    /// Here the fuel volume is estimated from the engine inputs, and the rate is speed divided by
    /// that hourly volume. As above, inputs and statistics are static and shared by all instances.
    /// </summary>
    public class FuelFlowArgs : EventArgs
    {
        // Fields
        private const double AirMolarMass = 28.97;
        private const double GasConstant = 8.314;
        private const double AfrGasoline = 14.64;
        private const double AfrDiesel = 14.5;
        private const double DensityGasoline = 737;
        private const double DensityDiesel = 850;

        static private double _Speed;
        static private double _Rpm;
        static private double _Pressure;
        static private int _IntakeTemp;
        static private double _MeasuredRatio;
        /// <summary>
        /// Stays zero until a temperature reading arrives, and a zero blocks both calculations in
        /// the constructors.
        /// </summary>
        static private double _IntakeKelvin;
        static private double _MinRate;
        static private double _MaxRate;
        static private double _AverageRate;
        static private double _RateSum;
        static private int _iteration;

        private Sensor _Sensor;
        private double _Rate;
        private double _Imap;
        private double _AirMassFlow;
        private double _ActiveRatio;
        private double _DefaultRatio;
        /// <summary>
        /// Field initializers run before the constructor body, so each instance uses the
        /// ObdEventHub values current at its creation.
        /// </summary>
        private double _ScaleFactor = ObdEventHub.ScaleFactor;
        private double _Offset = ObdEventHub.Offset;

        // Properties
        public static double MinFlowProp
        {
            get
            {
                return _MinRate;
            }
        }
        public static double MaxFlowProp
        {
            get
            {
                return _MaxRate;
            }
        }
        public static double AverageFlowProp
        {
            get
            {
                return _AverageRate;
            }
        }
        /// <summary>
        /// Applies the same constant and division as FuelEconomyArgs.AverageMpgUs, but to this
        /// class's own average.
        /// </summary>
        public static double AverageLitersPer100
        {
            get
            {
                if (!(_AverageRate > 0))
                {
                    return 0;
                }
                return 235.2145833 / _AverageRate;
            }
        }
        public static double AverageKmPerLiter
        {
            get
            {
                if (!(_AverageRate > 0))
                {
                    return 0;
                }
                return 282.4809363 / _AverageRate;
            }
        }

        public double InstantPer100Flow
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return 100 / _Rate;
            }
        }
        public double InstantUsMpgFlow
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return _Rate * 2.3521458;
            }
        }
        public double InstantImperialMpgFlow
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return _Rate * 2.8248094;
            }
        }
        /// <summary>
        /// Each read re-runs FuelPerSecond, so it always reflects the current _AirMassFlow and
        /// ratio.
        /// </summary>
        public double HourlyVolume
        {
            get
            {
                return FuelPerSecond * 3600;
            }
        }
        public double HourlyUsGallons
        {
            get
            {
                return FuelPerSecond * 0.264172052358 * 3600;
            }
        }
        public double HourlyImperialGallons
        {
            get
            {
                return FuelPerSecond * 0.219969248299 * 3600;
            }
        }
        public double ActiveScaleProp
        {
            get
            {
                return _ActiveRatio;
            }
        }
        public Sensor SensorKindProp
        {
            get
            {
                return this._Sensor;
            }
        }

        /// <summary>
        /// Reading this also writes _ActiveRatio, so ActiveScaleProp stays zero until this property
        /// has been read at least once on the instance. Example: air mass 15.49 with ratio 14.64
        /// and density 737 gives about 0.001436, or about 5.17 per hour.
        /// </summary>
        private double FuelPerSecond
        {
            get
            {
                _ActiveRatio = (_MeasuredRatio == 0) ? _DefaultRatio : _MeasuredRatio;
                double fuelMass = _AirMassFlow / _ActiveRatio;
                double density = (ObdEventHub.Shared == 0) ? DensityGasoline : DensityDiesel;
                return fuelMass / density;
            }
        }

        // Constructors
        static FuelFlowArgs()
        {
            ResetStatics();
        }

        /// <summary>
        /// Stores one input per call, then computes from whatever the static fields hold. Unlike
        /// the byte[] constructor, this one has no branch for Sensor.x87.
        /// </summary>
        public FuelFlowArgs(Sensor sensor)
        {
            _Sensor = sensor;
            _DefaultRatio = (ObdEventHub.Shared == 0) ? AfrGasoline : AfrDiesel;

            if (sensor == Sensor.x0D)
            {
                _Speed = SpeedSensor.CurrentSpeed;
            }
            else if (sensor == Sensor.x0C)
            {
                _Rpm = EngineRpm.StoredRpm;
            }
            else if (sensor == Sensor.x0B)
            {
                _Pressure = ManifoldPressure.AmbientPressure;
            }
            else if (sensor == Sensor.x0F)
            {
                _IntakeTemp = TemperatureSensor.InitialCelsius;
                // Any reading above -273 gives a positive value here, so the later check tests
                // only whether a temperature has arrived.
                _IntakeKelvin = _IntakeTemp + 273.15;
            }
            else if (sensor == Sensor.x68)
            {
                _IntakeTemp = MultiTemperatureResponse.PrimaryTemperature;
                _IntakeKelvin = _IntakeTemp + 273.15;
            }
            else if (sensor == Sensor.x44)
            {
                _MeasuredRatio = _DefaultRatio * PressureSensor2.ScaledPressure;
            }
            else if (sensor >= Sensor.x24 && sensor <= Sensor.x2B)
            {
                _MeasuredRatio = _DefaultRatio * DualWordReading.StaticHighWordValue;
            }
            else if (sensor >= Sensor.x34 && sensor <= Sensor.x3B)
            {
                _MeasuredRatio = _DefaultRatio * ExtendedReading.StaticHighWord;
            }

            // Example: rpm 2000, pressure 100 and 300 K give _Imap ≈ 333.33. Then /60 ≈ 5.556,
            // with Offset 80 → 4.444, and with ScaleFactor 1 → 4.444 × 28.97 / 8.314 ≈ 15.49.
            if (_Rpm > 0 && _Pressure > 0 && _IntakeKelvin > 0)
            {
                _Imap = _Rpm * _Pressure / _IntakeKelvin / 2;
                _AirMassFlow = _Imap / 60 * _Offset / 100 * _ScaleFactor * AirMolarMass / GasConstant;
            }

            // A zero Offset or ScaleFactor makes HourlyVolume zero. With double arithmetic, a
            // positive speed divided by it is positive infinity, which passes the > 0 test below.
            if (_Speed > 0 && _Rpm > 0 && _Pressure > 0 && _IntakeKelvin > 0)
            {
                // Example: speed 60 with an hourly volume of 5.17 gives _Rate ≈ 11.6.
                _Rate = _Speed / HourlyVolume;
                if (_Rate > 0)
                {
                    _iteration++;
                    _RateSum += 100 / _Rate;
                    if (_RateSum > 0 && _iteration > 0)
                    {
                        _AverageRate = _RateSum / _iteration;
                    }

                    if (_iteration == 1)
                    {
                        _MinRate = _Rate;
                        _MaxRate = _Rate;
                    }

                    if (_Rate > _MaxRate)
                    {
                        _MaxRate = _Rate;
                    }

                    if (_Rate < _MinRate)
                    {
                        _MinRate = _Rate;
                    }
                }
            }
        }

        /// <summary>
        /// Matches the Sensor constructor but adds Sensor.x87 as a second pressure source. Both
        /// sources write the same static field, so the latest reading wins.
        /// </summary>
        public FuelFlowArgs(byte[] parms)
        {
            _Sensor = (Sensor)(parms[0] - 1);
            _DefaultRatio = (ObdEventHub.Shared == 0) ? AfrGasoline : AfrDiesel;

            if (_Sensor == Sensor.x0D)
            {
                _Speed = SpeedSensor.CurrentSpeed;
            }
            else if (_Sensor == Sensor.x0C)
            {
                _Rpm = EngineRpm.StoredRpm;
            }
            else if (_Sensor == Sensor.x0B)
            {
                _Pressure = ManifoldPressure.AmbientPressure;
            }
            else if (_Sensor == Sensor.x87)
            {
                // Overwrites any pressure stored earlier from ManifoldPressure.
                _Pressure = SensorReadingFrame.LastValue;
            }
            else if (_Sensor == Sensor.x0F)
            {
                _IntakeTemp = TemperatureSensor.InitialCelsius;
                _IntakeKelvin = _IntakeTemp + 273.15;
            }
            else if (_Sensor == Sensor.x68)
            {
                _IntakeTemp = MultiTemperatureResponse.PrimaryTemperature;
                _IntakeKelvin = _IntakeTemp + 273.15;
            }
            else if (_Sensor == Sensor.x44)
            {
                _MeasuredRatio = _DefaultRatio * PressureSensor2.ScaledPressure;
            }
            else if (_Sensor >= Sensor.x24 && _Sensor <= Sensor.x2B)
            {
                _MeasuredRatio = _DefaultRatio * DualWordReading.StaticHighWordValue;
            }
            else if (_Sensor >= Sensor.x34 && _Sensor <= Sensor.x3B)
            {
                _MeasuredRatio = _DefaultRatio * ExtendedReading.StaticHighWord;
            }

            if (_Rpm > 0 && _Pressure > 0 && _IntakeKelvin > 0)
            {
                _Imap = _Rpm * _Pressure / _IntakeKelvin / 2;
                _AirMassFlow = _Imap / 60 * _Offset / 100 * _ScaleFactor * AirMolarMass / GasConstant;
            }

            if (_Speed > 0 && _Rpm > 0 && _Pressure > 0 && _IntakeKelvin > 0)
            {
                _Imap = _Rpm * _Pressure / _IntakeKelvin / 2;
                _AirMassFlow = _Imap / 60 * _Offset / 100 * _ScaleFactor * AirMolarMass / GasConstant;
                _Rate = _Speed / HourlyVolume;
                if (_Rate > 0)
                {
                    _iteration++;
                    _RateSum += 100 / _Rate;
                    if (_RateSum > 0 && _iteration > 0)
                    {
                        _AverageRate = _RateSum / _iteration;
                    }

                    if (_iteration == 1)
                    {
                        _MinRate = _Rate;
                        _MaxRate = _Rate;
                    }

                    if (_Rate > _MaxRate)
                    {
                        _MaxRate = _Rate;
                    }

                    if (_Rate < _MinRate)
                    {
                        _MinRate = _Rate;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every stored input and statistic, so a new rate needs fresh readings of speed,
        /// rpm, pressure and temperature.
        /// </summary>
        public static void ResetStatics()
        {
            _Speed = 0;
            _Rpm = 0;
            _Pressure = 0;
            _IntakeTemp = 0;
            _IntakeKelvin = 0;
            _MeasuredRatio = 0;
            _MinRate = 0;
            _MaxRate = 0;
            _AverageRate = 0;
            _iteration = 0;
            _RateSum = 0;
        }
    }

    /// <summary>
    /// Uses the same air-mass model with the gasoline ratio and density fixed; ObdEventHub.Shared
    /// is not read. Unlike FuelFlowArgs, _ActiveRatio here is static.
    /// </summary>
    public class InstantFuelArgs : EventArgs
    {
        // Fields
        private const double AirMolarMass = 28.97;
        private const double GasConstant = 8.314;
        private const double AfrGasoline = 14.64;
        private const double DensityGasoline = 737;

        static private double _Speed;
        static private double _Rpm;
        static private double _Pressure;
        static private int _IntakeTemp;
        /// <summary>
        /// Written by FuelPerSecond on any instance, so InstantRateProp reports the ratio last used
        /// by any instance.
        /// </summary>
        static private double _ActiveRatio;
        static private double _MeasuredRatio;
        static private double _IntakeKelvin;
        static private double _MinRate;
        static private double _MaxRate;
        static private int _iteration;
        static private double _AverageRate;
        static private double _RateSum;

        private Sensor _Sensor;
        private double _Rate;
        private double _Imap;
        private double _AirMassFlow;
        private double _ScaleFactor = ObdEventHub.ScaleFactor;
        private double _Offset = ObdEventHub.Offset;

        // Properties
        public double InstantRateProp
        {
            get
            {
                return _ActiveRatio;
            }
        }

        private double FuelPerSecond
        {
            get
            {
                // Falls back to the gasoline ratio when no measured ratio is stored, then divides
                // air mass by that ratio and by the gasoline density.
                _ActiveRatio = (_MeasuredRatio == 0) ? AfrGasoline : _MeasuredRatio;
                return _AirMassFlow / _ActiveRatio / DensityGasoline;
            }
        }

        public double InstantPer100Inst
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return 100 / _Rate;
            }
        }
        public double InstantUsMpgInst
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return _Rate * 2.3521458;
            }
        }
        public double InstantImperialMpgInst
        {
            get
            {
                if (!(_Rate > 0))
                {
                    return 0;
                }
                return _Rate * 2.8248094;
            }
        }
        public double HourlyVolumeInst
        {
            get
            {
                return FuelPerSecond * 3600;
            }
        }
        public double HourlyUsGallonsInst
        {
            get
            {
                return FuelPerSecond * 0.264172052358 * 3600;
            }
        }
        public double HourlyImperialGallonsInst
        {
            get
            {
                return FuelPerSecond * 0.219969248299 * 3600;
            }
        }
        /// <summary>
        /// Returns the stored average, or 0 when it is not positive.
        /// </summary>
        public static double AverageRateProp
        {
            get
            {
                if (!(_AverageRate > 0))
                {
                    return 0;
                }
                return _AverageRate;
            }
        }
        public static double AverageLitersPer100Inst
        {
            get
            {
                if (!(_AverageRate > 0))
                {
                    return 0;
                }
                return 235.2145833 / _AverageRate;
            }
        }
        public static double AverageKmPerLiterInst
        {
            get
            {
                if (!(_AverageRate > 0))
                {
                    return 0;
                }
                return 282.4809363 / _AverageRate;
            }
        }

        // Constructors
        static InstantFuelArgs()
        {
            ResetStatics();
        }

        /// <summary>
        /// Stores one input, then leaves the calculation and the statistics to UpdateTotals.
        /// </summary>
        public InstantFuelArgs(Sensor sensor)
        {
            _Sensor = sensor;

            if (sensor == Sensor.x0D)
            {
                _Speed = SpeedSensor.CurrentSpeed;
            }
            else if (sensor == Sensor.x0C)
            {
                _Rpm = EngineRpm.StoredRpm;
            }
            else if (sensor == Sensor.x0B)
            {
                _Pressure = ManifoldPressure.AmbientPressure;
            }
            else if (sensor == Sensor.x0F)
            {
                _IntakeTemp = TemperatureSensor.InitialCelsius;
                _IntakeKelvin = _IntakeTemp + 273.15;
            }
            else if (sensor == Sensor.x44)
            {
                // Scales the fixed gasoline ratio, whatever fuel ObdEventHub.Shared indicates.
                _MeasuredRatio = AfrGasoline * PressureSensor2.ScaledPressure;
            }
            else if (sensor >= Sensor.x24 && sensor <= Sensor.x2B)
            {
                _MeasuredRatio = AfrGasoline * DualWordReading.StaticHighWordValue;
            }
            else if (sensor >= Sensor.x34 && sensor <= Sensor.x3B)
            {
                _MeasuredRatio = AfrGasoline * ExtendedReading.StaticHighWord;
            }

            UpdateTotals();
        }

        /// <summary>
        /// Reading parms[0] throws on a null or empty array. The first byte minus one selects the
        /// same branches as the Sensor constructor.
        /// </summary>
        public InstantFuelArgs(byte[] parms)
        {
            _Sensor = (Sensor)(parms[0] - 1);

            if (_Sensor == Sensor.x0D)
            {
                _Speed = SpeedSensor.CurrentSpeed;
            }
            else if (_Sensor == Sensor.x0C)
            {
                _Rpm = EngineRpm.StoredRpm;
            }
            else if (_Sensor == Sensor.x0B)
            {
                _Pressure = ManifoldPressure.AmbientPressure;
            }
            else if (_Sensor == Sensor.x0F)
            {
                _IntakeTemp = TemperatureSensor.InitialCelsius;
                _IntakeKelvin = _IntakeTemp + 273.15;
            }
            else if (_Sensor == Sensor.x44)
            {
                _MeasuredRatio = AfrGasoline * PressureSensor2.ScaledPressure;
            }
            else if (_Sensor >= Sensor.x24 && _Sensor <= Sensor.x2B)
            {
                _MeasuredRatio = AfrGasoline * DualWordReading.StaticHighWordValue;
            }
            else if (_Sensor >= Sensor.x34 && _Sensor <= Sensor.x3B)
            {
                _MeasuredRatio = AfrGasoline * ExtendedReading.StaticHighWord;
            }

            UpdateTotals();
        }

        /// <summary>
        /// Computes one rate directly from the arguments and leaves the stored inputs and
        /// statistics untouched; a stored _MeasuredRatio still applies. There are no positivity
        /// checks: zero rpm or pressure makes HourlyVolumeInst zero, so a positive speed gives
        /// positive infinity and a zero speed gives NaN. The instant properties return 0 for NaN.
        /// </summary>
        public InstantFuelArgs(double speed, double rpm, double pressure, int intakeTemperature)
        {
            _IntakeTemp = intakeTemperature;
            _IntakeKelvin = _IntakeTemp + 273.15;
            // Reading HourlyVolumeInst on the last line runs FuelPerSecond, which sets this static
            // field again.
            _ActiveRatio = 0;
            _Imap = rpm * pressure / _IntakeKelvin / 2;
            _AirMassFlow = _Imap / 60 * _Offset / 100 * _ScaleFactor * AirMolarMass / GasConstant;
            _Rate = speed / HourlyVolumeInst;
        }

        /// <summary>
        /// Needs all four stored inputs to be positive. It then recomputes the air flow and rate
        /// and updates the count, sum, average, minimum and maximum as in the other classes.
        /// </summary>
        private void UpdateTotals()
        {
            if (_Speed > 0 && _Rpm > 0 && _Pressure > 0 && _IntakeKelvin > 0)
            {
                _Imap = _Rpm * _Pressure / _IntakeKelvin / 2;
                _AirMassFlow = _Imap / 60 * _Offset / 100 * _ScaleFactor * AirMolarMass / GasConstant;
                _Rate = _Speed / HourlyVolumeInst;
                if (_Rate > 0)
                {
                    _iteration++;
                    _RateSum += 100 / _Rate;
                    if (_RateSum > 0 && _iteration > 0)
                    {
                        _AverageRate = _RateSum / _iteration;
                    }

                    if (_iteration == 1)
                    {
                        _MinRate = _Rate;
                        _MaxRate = _Rate;
                    }

                    if (_Rate > _MaxRate)
                    {
                        _MaxRate = _Rate;
                    }

                    if (_Rate < _MinRate)
                    {
                        _MinRate = _Rate;
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the statistics and the stored speed. Rpm, pressure, temperature and the
        /// measured ratio keep their earlier values, so a single new speed reading after a reset
        /// can already produce a rate.
        /// </summary>
        public static void ResetStatics()
        {
            _MinRate = 0;
            _MaxRate = 0;
            _AverageRate = 0;
            _iteration = 0;
            _RateSum = 0;
            _Speed = 0;
        }
    }
}
