namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Background drawn behind the gauges: the three choices of the gauge background setting.
    /// Each gauge page tests CarbonFibre, Dark and a third name for the plain light colour: those names are Light.
    /// </summary>
    public enum BackgroundType
    {
        Light, Dark, CarbonFibre,
        Custom = Light, Black = Light, None = Light, White = Light, Silver = Light, Default = Light, Color = Light
    }

    /// <summary>
    /// How fast the gauge needle moves to a new value: the three choices of the animation speed setting.
    /// None sets the value at once; the pages test it under the names Off, Immediately, Default, SlowAnimated, Normal.
    /// </summary>
    public enum GaugeAnimationSpeed
    {
        None, Slow, Fast,
        Off = None, Immediately = None, Default = None, SlowAnimated = None, Normal = None
    }

    /// <summary>
    /// The numeric value shown below a circular gauge.
    /// </summary>
    public enum CircularGaugeDisplayDigitalValue
    {
        None, Value
    }

    /// <summary>
    /// Number of gauges on a dashboard page: the three choices of the number of gauges setting.
    /// The two-gauge pages test Two under the names One, GaugeOne, Gauge1, FirstGauge and Disabled.
    /// </summary>
    public enum GaugeNumber
    {
        Two, Four, Six,
        One = Two, GaugeOne = Two, Gauge1 = Two, FirstGauge = Two, Disabled = Two
    }

    /// <summary>
    /// What a circular gauge shows.
    /// </summary>
    public enum CircularGaugeType
    {
        Tacho, Speedo, EngineLoad, EngineCoolantTemperature, FuelPressure, IntakeManifoldPressure, IgnitionTiming,
        AirIntakeTemperature, MassAirFlow, AbsoluteThrottlePosition, FuelPressureRelative, FuelRailPressure, FuelLevel,
        BarometricPressure, CatalystTemperatrueB1S1, CatalystTemperatrueB2S1, CatalystTemperatrueB1S2, CatalystTemperatrueB2S2,
        ControlModuleVoltage, AmbientAirTemperature, EngineOilTemperature, DemandedTorque, ActualTorque, BoostPressure,
        Tachometer = Tacho
    }

    /// <summary>
    /// What a semi-circular gauge shows.
    /// </summary>
    public enum SemiCircularGaugeType
    {
        Tacho, Speedo, EngineLoad, EngineLoadAbsolute, MassAirFlow, IntakeManifoldPressure, IntakeManifoldPressure0x87,
        BarometricPressure, ShortTermFuelTrim, FuelFlow, FuelEconomyMetric, FuelEconomyImperialUS,
        FuelEconomyImperialGB, AirFuelRatioPetrol, AirFuelRatioDiesel,
        O2SensorVoltsB1S1, O2SensorVoltsB1S2, O2SensorVoltsB1S3, O2SensorVoltsB1S4,
        O2SensorVoltsB2S1, O2SensorVoltsB2S2, O2SensorVoltsB2S3, O2SensorVoltsB2S4,
        O2SensorVoltsB3S1, O2SensorVoltsB3S2, O2SensorVoltsB4S1, O2SensorVoltsB4S2,
        // The UK (region "GB") economy gauge under other names.
        FuelEconomyImperialUK = FuelEconomyImperialGB, FuelEconomyUS = FuelEconomyImperialGB
    }

    /// <summary>
    /// Where a semi-circular gauge sits in its view. The gauge places itself for these four values; the pages
    /// name them per orientation: a gauge above the middle one sits at the bottom of its view in portrait
    /// (BottomMiddle, Below), one under it at the top (BottomLeft, Right), and in landscape at the top left
    /// (MiddleRight, Left).
    /// </summary>
    public enum SemiCircularGaugePosition
    {
        Centred, CentredTop, CentredBottom, LeftTop,
        BottomMiddle = CentredBottom, Below = CentredBottom, BottomLeft = CentredTop, Right = CentredTop,
        MiddleRight = LeftTop, Left = LeftTop
    }

    /// <summary>
    /// Direction in which the needle turns as the value grows.
    /// </summary>
    public enum GaugeDirection
    {
        Clockwise, CounterClockwise
    }

    /// <summary>
    /// How the fuel consumption is calculated: the fuel consumption setting. The engine's FuelMode takes the
    /// methods it computes as its AdapterState values; None and FuelRate0x9D have no engine method.
    /// </summary>
    public enum FuelConsumptionCalculationMethod
    {
        MAF = (int)com.cynotec.OBDIIAndroid.AdapterState.Disconnected,
        MAP = (int)com.cynotec.OBDIIAndroid.AdapterState.Connecting,
        FuelRate0x5E = (int)com.cynotec.OBDIIAndroid.AdapterState.Connected,
        MAP87 = (int)com.cynotec.OBDIIAndroid.AdapterState.Initializing,
        None = -1,
        FuelRate0x9D = -2
    }

    public delegate void FullScreenRequestEventHandler(object sender, FullScreenRequestEventArgs e);

    public delegate void ReplaceGaugeRequestEventHandler(object sender, ReplaceGaugeRequestEventArgs e);

    public delegate void UpdateGaugeRequestEventHandler(object sender, UpdateGaugeRequestEventArgs e);
}
