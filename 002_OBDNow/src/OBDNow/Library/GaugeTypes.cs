namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Background drawn behind the gauges.
    /// </summary>
    public enum BackgroundType
    {
        Light, Dark, CarbonFibre, Red, White, Silver, Black, None, Default, Custom, Color
    }

    /// <summary>
    /// How fast the gauge needle moves to a new value.
    /// </summary>
    public enum GaugeAnimationSpeed
    {
        None, Slow, Fast, Off, Immediately, Default, SlowAnimated, Normal, Faster
    }

    /// <summary>
    /// The numeric value shown below a circular gauge.
    /// </summary>
    public enum CircularGaugeDisplayDigitalValue
    {
        None, Value
    }

    /// <summary>
    /// Number of gauges on a dashboard page, or the position of one gauge on it.
    /// </summary>
    public enum GaugeNumber
    {
        One, Two, Four, Six, GaugeOne, Gauge1, FirstGauge, Disabled
    }

    /// <summary>
    /// What a circular gauge shows.
    /// </summary>
    public enum CircularGaugeType
    {
        Tacho, Speedo, EngineLoad, EngineCoolantTemperature, FuelPressure, IntakeManifoldPressure, IgnitionTiming,
        AirIntakeTemperature, MassAirFlow, AbsoluteThrottlePosition, FuelPressureRelative, FuelRailPressure, FuelLevel,
        BarometricPressure, CatalystTemperatrueB1S1, CatalystTemperatrueB2S1, CatalystTemperatrueB1S2, CatalystTemperatrueB2S2,
        ControlModuleVoltage, AmbientAirTemperature, EngineOilTemperature, DemandedTorque, ActualTorque, BoostPressure, Tachometer
    }

    /// <summary>
    /// What a semi-circular gauge shows.
    /// </summary>
    public enum SemiCircularGaugeType
    {
        Tacho, Speedo, EngineLoad, EngineLoadAbsolute, MassAirFlow, IntakeManifoldPressure, IntakeManifoldPressure0x87,
        BarometricPressure, ShortTermFuelTrim, FuelFlow, FuelEconomyMetric, FuelEconomyUS, FuelEconomyImperialUS,
        FuelEconomyImperialGB, FuelEconomyImperialUK, AirFuelRatioPetrol, AirFuelRatioDiesel,
        O2SensorVoltsB1S1, O2SensorVoltsB1S2, O2SensorVoltsB1S3, O2SensorVoltsB1S4,
        O2SensorVoltsB2S1, O2SensorVoltsB2S2, O2SensorVoltsB2S3, O2SensorVoltsB2S4,
        O2SensorVoltsB3S1, O2SensorVoltsB3S2, O2SensorVoltsB4S1, O2SensorVoltsB4S2
    }

    /// <summary>
    /// Where a semi-circular gauge sits on its page.
    /// </summary>
    public enum SemiCircularGaugePosition
    {
        Left, Right, Centred, CentredTop, CentredBottom, LeftTop, MiddleRight, BottomLeft, BottomMiddle, Below
    }

    /// <summary>
    /// Direction in which the needle turns as the value grows.
    /// </summary>
    public enum GaugeDirection
    {
        Clockwise, CounterClockwise
    }

    /// <summary>
    /// How the fuel consumption is calculated.
    /// </summary>
    public enum FuelConsumptionCalculationMethod
    {
        None, MAF, MAP, FuelRate0x5E, MAP87, FuelRate0x9D
    }

    public delegate void FullScreenRequestEventHandler(object sender, FullScreenRequestEventArgs e);

    public delegate void ReplaceGaugeRequestEventHandler(object sender, ReplaceGaugeRequestEventArgs e);

    public delegate void UpdateGaugeRequestEventHandler(object sender, UpdateGaugeRequestEventArgs e);
}
