using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid {
    /// <summary>
    /// Flag bits class and functions
    /// </summary>
    public class FlagsReading : SensorReading {

        //Text for the set flag bits
        public string FlagsText {
            get {
                // When no low bit is set, the format receives an empty string as its argument.
                return string.Format(StringTable.GetString(9850), BuildFlagsText(this.rawValue));
            }
        }
        /// <summary>
        /// Constructor for flag bits class
        /// </summary>
        /// <param name="dataRaw">sensor enumerator</param>
        /// <param name="raw">data</param>
        public FlagsReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(4249);//Default description
            unitSymbol = StringTable.GetString(5456);//Default Unit
        }

        /// <summary>
        /// Constructor for flag bits from raw data
        /// </summary>
        /// <param name="dataRaw">Array of Data</param>
        public FlagsReading(byte[] dataRaw) : base(dataRaw) {
            // The first byte is one above the Sensor value, so 0x0D decodes to 0x0C. A zero byte
            // yields -1, which the enum cast accepts without error. The array needs at least two
            // bytes, or the index throws IndexOutOfRangeException.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(4249);//Default description
            unitSymbol = StringTable.GetString(5456);//Default Unit
            dataByteA = dataRaw[1];
            rawValue = dataByteA;
        }

        /// <summary>
        /// return an empty text
        /// </summary>
        /// <param name="data">raw bits</param>
        /// <returns>empty string</returns>
        internal string BlankText(int data) {
            return string.Empty;
        }

        /// <summary>
        /// return string of bit setting
        /// </summary>
        /// <param name="data">raw bits</param>
        /// <returns>string of the highest set bit</returns>
        internal string BuildFlagsText(int data) {
            // Each later test overwrites the earlier result, so the highest of the four low bits
            // wins: 0x05 yields the 0x04 text. Bits above 0x08 are ignored, and 0 gives an empty
            // string.
            string retstr = string.Empty;
            if ((data & 0x01) != 0)
                retstr = StringTable.GetString(4280);
            if ((data & 0x02) != 0)
                retstr = StringTable.GetString(4276);
            if ((data & 0x04) != 0)
                retstr = StringTable.GetString(4272);
            if ((data & 0x08) != 0)
                retstr = StringTable.GetString(4172);

            return retstr;
        }
    }

    /// <summary>
    /// PID support bits class
    /// </summary>
    public class PidSupportReading : SensorReading {
        /// <summary>
        /// Local raw bits
        /// </summary>
        private int RawBits {
            get {
                return this.rawValue;
            }
        }

        /// <summary>
        /// Raw bits
        /// </summary>
        public int Bits {
            get {
                return RawBits;
            }
        }

        /// <summary>
        /// Boolean is bit 0x01 set
        /// </summary>
        public bool IsValue1Set {
            get {
                // Readings from a byte array hold one byte, so these eight bits cover all of it.
                // From the int constructor, any higher bits stay in Bits but have no accessor.
                if ((this.rawValue & 0x01) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x02 set
        /// </summary>
        public bool IsValue2Set {
            get {
                if ((this.rawValue & 0x02) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x04 set
        /// </summary>
        public bool IsValue4Set {
            get {
                if ((this.rawValue & 0x04) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x08 set
        /// </summary>
        public bool IsValue8Set {
            get {
                if ((this.rawValue & 0x08) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x10 set
        /// </summary>
        public bool IsValue16Set {
            get {
                if ((this.rawValue & 0x10) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x20 set
        /// </summary>
        public bool IsValue32Set {
            get {
                if ((this.rawValue & 0x20) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x40 set
        /// </summary>
        public bool IsValue64Set {
            get {
                if ((this.rawValue & 0x40) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x80 set
        /// </summary>
        public bool IsValue128Set {
            get {
                if ((this.rawValue & 0x80) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// constructor for PID support bits
        /// </summary>
        /// <param name="dataRaw">Sensor enumerator</param>
        /// <param name="raw">raw int data</param>
        public PidSupportReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(4169);//string for description
            unitSymbol = StringTable.GetString(5456); //string for units
        }

        /// <summary>
        /// constructor for PID support bits
        /// </summary>
        /// <param name="dataRaw">array of data</param>
        public PidSupportReading(byte[] dataRaw) : base(dataRaw) {
            // As in the other readings, the first byte is one above the Sensor value. The array
            // needs at least two bytes.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(4169);//string for description
            unitSymbol = StringTable.GetString(5456); //string for units
            dataByteA = dataRaw[1];
            rawValue = dataByteA;
        }
    }

    /// <summary>
    /// O2 Sensor class
    /// </summary>
    public class OxygenSensorReading : SensorReading {

        /// <summary>
        /// Gets the voltage and fuel trim text
        /// </summary>
        public string DisplayText {
            get {
                // With B = 0xFF only the voltage is formatted, so string 4205 takes one argument
                // and 4197 takes two.
                if ((this.rawValue & 0xFF) == 0xFF)
                    return string.Format(StringTable.GetString(4205), voltageValue);
                else
                    return string.Format(StringTable.GetString(4197), voltageValue, fuelTrimValue);
            }
        }

        /// <summary>
        /// Gets the voltage text
        /// </summary>
        public string VoltageText {
            get {
                return string.Format(StringTable.GetString(4111), voltageValue);
            }
        }

        /// <summary>
        /// Gets the sensor voltage
        /// </summary>
        public double Voltage {
            get {
                return voltageValue;
            }
        }

        /// <summary>
        /// Gets the short term fuel trim in percent
        /// </summary>
        public double FuelTrim {
            get {
                return fuelTrimValue;
            }
        }

        /// <summary>
        /// voltage from the first data byte
        /// </summary>
        private double voltageValue {
            get {
                // The high byte A is the voltage at 0.005 V per step, so A = 0xFF gives 1.275 V,
                // the scaleMaximum set below. Example: rawValue 0x5A80 has A = 90, giving 0.45 V.
                // The float cast can leave single precision rounding in the result.
                return (float)((this.rawValue >> 8) * 0.005);
            }
        }

        /// <summary>
        /// fuel trim from the second data byte, 0 when not used
        /// </summary>
        private double fuelTrimValue {
            get {
                if ((this.rawValue & 0xFF) == 0xFF)
                    return 0d;
                // The low byte B is centred on 128: B = 128 gives 0 %, B = 0 gives -100 % and B =
                // 192 gives 50 %. B = 0xFF is returned as 0 above instead of the 99.22 the formula
                // would give.
                return ((this.rawValue & 0xFF) - 128) * 100f / 128f;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OxygenSensorReading"/> class.
        /// </summary>
        /// <param name="dataRaw">data raw</param>
        /// <param name="raw">raw.</param>
        /// <param name="pidDefinitions">supported PIDs</param>
        public OxygenSensorReading(Sensor dataRaw, int raw, PidDefinitionCollection pidDefinitions) : base(dataRaw, raw) {
            displayName = string.Concat(StringTable.GetString(4554), SensorPositionName(dataRaw, pidDefinitions));//Text for Description
            unitSymbol = StringTable.GetString(4569);//Text for Unit
            scaleMaximum = 1.275;
            scaleMinimum = 0d;
            scaleStep = 0.25;
            description = StringTable.GetString(4591);
            // These are the ends of the fuel trim formula: (255 - 128) × 100 / 128 ≈ 99.22 and (0
            // - 128) × 100 / 128 = -100.
            auxiliaryTwo = 99.22;
            auxiliaryThree = -100d;
            auxiliaryFour = 20d;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OxygenSensorReading"/> class.
        /// </summary>
        /// <param name="dataRaw">data raw</param>
        /// <param name="pidDefinitions">supported PIDs</param>
        public OxygenSensorReading(byte[] dataRaw, PidDefinitionCollection pidDefinitions) : base(dataRaw) {
            // The first byte is one above the Sensor value. Three bytes are needed here, since B
            // is read too.
            sensor = (Sensor)(dataRaw[0] - 1);
            // sensor is assigned on the line above, so SensorPositionName receives the decoded
            // value. Swapping the lines would pass whatever sensor held before.
            displayName = string.Concat(StringTable.GetString(4554), SensorPositionName(sensor, pidDefinitions));//Text for Description
            unitSymbol = StringTable.GetString(4569);//Text for Unit
            dataByteA = dataRaw[1];
            dataByteB = dataRaw[2];
            // A is the high byte, so A = 0x5A and B = 0x80 give 0x5A80.
            rawValue = dataByteA << 8 | dataByteB;
            scaleMaximum = 1.275;
            scaleMinimum = 0d;
            scaleStep = 0.25;
            description = StringTable.GetString(4591);
            auxiliaryTwo = 99.22;
            auxiliaryThree = -100d;
            auxiliaryFour = 20d;
        }

        /// <summary>
        /// return bank and sensor position text for the sensor
        /// </summary>
        /// <param name="sensorType">sensor enumerator</param>
        /// <param name="pidDefinitions">supported PIDs</param>
        /// <returns>position text</returns>
        private static string SensorPositionName(Sensor sensorType, PidDefinitionCollection pidDefinitions) {
            string position = string.Empty;
            if (pidDefinitions != null) {
                // Which definition is present picks the position layout. 0x13 is tested first and
                // wins when both are present. A null collection, neither entry, or a sensor
                // outside x14 to x1B all give an empty position, so displayName is just the base
                // text.
                if (pidDefinitions[(byte)0x13] != null) {
                    if (sensorType == Sensor.x14) {
                        position = StringTable.GetString(4102);
                    } else if (sensorType == Sensor.x15) {
                        position = StringTable.GetString(4099);
                    } else if (sensorType == Sensor.x16) {
                        position = StringTable.GetString(4124);
                    } else if (sensorType == Sensor.x17) {
                        position = StringTable.GetString(4121);
                    } else if (sensorType == Sensor.x18) {
                        position = StringTable.GetString(4114);
                    } else if (sensorType == Sensor.x19) {
                        position = StringTable.GetString(4143);
                    } else if (sensorType == Sensor.x1A) {
                        position = StringTable.GetString(4136);
                    } else if (sensorType == Sensor.x1B) {
                        position = StringTable.GetString(4133);
                    }
                } else if (pidDefinitions[(byte)0x1D] != null) {
                    if (sensorType == Sensor.x14) {
                        position = StringTable.GetString(4102);
                    } else if (sensorType == Sensor.x15) {
                        position = StringTable.GetString(4099);
                    } else if (sensorType == Sensor.x16) {
                        // Under this layout x16 and x17 get the texts the other layout gives x18
                        // and x19.
                        position = StringTable.GetString(4114);
                    } else if (sensorType == Sensor.x17) {
                        position = StringTable.GetString(4143);
                    } else if (sensorType == Sensor.x18) {
                        position = StringTable.GetString(4158);
                    } else if (sensorType == Sensor.x19) {
                        position = StringTable.GetString(4155);
                    } else if (sensorType == Sensor.x1A) {
                        position = StringTable.GetString(4148);
                    } else if (sensorType == Sensor.x1B) {
                        position = StringTable.GetString(4145);
                    }
                }
            }
            return position;
        }
    }

    /// <summary>
    /// Fuel type class
    /// </summary>
    public class FuelTypeReading : SensorReading {
        /// <summary>
        /// Gets the fuel type name for the raw value.
        /// </summary>
        public string FuelTypeName {
            get {
                return fuelTypeText(rawValue);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FuelTypeReading"/> class.
        /// </summary>
        /// <param name="dataRaw">Sensor enumerator</param>
        /// <param name="raw">raw int data</param>
        public FuelTypeReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(4586); //string for description
            unitSymbol = StringTable.GetString(5456); //string for units
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FuelTypeReading"/> class.
        /// </summary>
        /// <param name="dataRaw">array of data</param>
        public FuelTypeReading(byte[] dataRaw) : base(dataRaw) {
            // The first byte is one above the Sensor value. The array needs at least two bytes.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(4586); //string for description
            unitSymbol = StringTable.GetString(5456); //string for units
            dataByteA = dataRaw[1];
            rawValue = dataByteA;
        }

        /// <summary>
        /// return fuel type text for a fuel type code
        /// </summary>
        /// <param name="data">fuel type code</param>
        /// <returns>fuel type text</returns>
        private string fuelTypeText(int data) {
            string retstr;
            // Codes 14, 15, 16, 22 and 27 all map to the same text 4843. Any code outside 1 to 33,
            // including 0 and negative values, gets the default text.
            switch (data) {
                case 1:
                    retstr = StringTable.GetString(4508);
                    break;
                case 2:
                    retstr = StringTable.GetString(4516);
                    break;
                case 3:
                    retstr = StringTable.GetString(4530);
                    break;
                case 4:
                    retstr = StringTable.GetString(4421);
                    break;
                case 5:
                    retstr = StringTable.GetString(4447);
                    break;
                case 6:
                    retstr = StringTable.GetString(4461);
                    break;
                case 7:
                    retstr = StringTable.GetString(4479);
                    break;
                case 8:
                    retstr = StringTable.GetString(4367);
                    break;
                case 9:
                    retstr = StringTable.GetString(4352);
                    break;
                case 10:
                    retstr = StringTable.GetString(4397);
                    break;
                case 11:
                    retstr = StringTable.GetString(4414);
                    break;
                case 12:
                    retstr = StringTable.GetString(4814);
                    break;
                case 13:
                    retstr = StringTable.GetString(4800);
                    break;
                case 14:
                case 15:
                case 16:
                    retstr = StringTable.GetString(4843);
                    break;
                case 17:
                    retstr = StringTable.GetString(4856);
                    break;
                case 18:
                    retstr = StringTable.GetString(4774);
                    break;
                case 19:
                    retstr = StringTable.GetString(4693);
                    break;
                case 20:
                    retstr = StringTable.GetString(4654);
                    break;
                case 21:
                    retstr = StringTable.GetString(5091);
                    break;
                case 22:
                    retstr = StringTable.GetString(4843);
                    break;
                case 23:
                    retstr = StringTable.GetString(5005);
                    break;
                case 24:
                    retstr = StringTable.GetString(5053);
                    break;
                case 25:
                    retstr = StringTable.GetString(4974);
                    break;
                case 26:
                    retstr = StringTable.GetString(4895);
                    break;
                case 27:
                    retstr = StringTable.GetString(4843);
                    break;
                case 28:
                    retstr = StringTable.GetString(4913);
                    break;
                case 29:
                    retstr = StringTable.GetString(3292);
                    break;
                case 30:
                    retstr = StringTable.GetString(3307);
                    break;
                case 31:
                    retstr = StringTable.GetString(3326);
                    break;
                case 32:
                    retstr = StringTable.GetString(3314);
                    break;
                case 33:
                    retstr = StringTable.GetString(3207);
                    break;
                default:
                    retstr = StringTable.GetString(12188);
                    break;
            } //switch

            return retstr;
        }
    }

    /// <summary>
    /// Monitor readiness class and functions
    /// </summary>
    public class ReadinessReading : SensorReading {
        /// <summary>
        /// Local raw bits
        /// </summary>
        private int RawBits {
            get {
                return this.rawValue;
            }
        }

        /// <summary>
        /// Raw bits
        /// </summary>
        public int Bits {
            get {
                return RawBits;
            }
        }

        /// <summary>
        /// Boolean is bit 0x01 set
        /// </summary>
        public bool IsValue1Set {
            get {
                // Readings from a byte array hold one byte, so these eight bits cover all of it.
                // From the int constructor, any higher bits stay in Bits but have no accessor.
                if ((this.rawValue & 0x01) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x02 set
        /// </summary>
        public bool IsValue2Set {
            get {
                if ((this.rawValue & 0x02) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x04 set
        /// </summary>
        public bool IsValue4Set {
            get {
                if ((this.rawValue & 0x04) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x08 set
        /// </summary>
        public bool IsValue8Set {
            get {
                if ((this.rawValue & 0x08) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x10 set
        /// </summary>
        public bool IsValue16Set {
            get {
                if ((this.rawValue & 0x10) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x20 set
        /// </summary>
        public bool IsValue32Set {
            get {
                if ((this.rawValue & 0x20) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x40 set
        /// </summary>
        public bool IsValue64Set {
            get {
                if ((this.rawValue & 0x40) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Boolean is bit 0x80 set
        /// </summary>
        public bool IsValue128Set {
            get {
                if ((this.rawValue & 0x80) == 0) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// constructor for monitor readiness
        /// </summary>
        /// <param name="dataRaw">Sensor enumerator</param>
        /// <param name="raw">raw int data</param>
        public ReadinessReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(3240);//string for description
            unitSymbol = StringTable.GetString(5456); //string for units
        }

        /// <summary>
        /// constructor for monitor readiness
        /// </summary>
        /// <param name="dataRaw">array of data</param>
        public ReadinessReading(byte[] dataRaw) : base(dataRaw) {
            // The first byte is one above the Sensor value. The array needs at least two bytes.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(3240);//string for description
            unitSymbol = StringTable.GetString(5456); //string for units
            dataByteA = dataRaw[1];
            rawValue = dataByteA;
        }
    }

    /// <summary>
    /// System state class
    /// </summary>
    public class StateReading : SensorReading {
        /// <summary>
        /// Gets a string for the state raw value.
        /// </summary>
        public string StateText {
            get {
                // Only bit 0 decides the text; all other bits are ignored.
                return (rawValue & 0x01) == 0x01 ? StringTable.GetString(3148) : StringTable.GetString(3143);//Return string value
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StateReading"/> class.
        /// </summary>
        /// <param name="dataRaw">Sensor enumerator</param>
        /// <param name="raw">raw int data</param>
        public StateReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(3162); //string for description
            unitSymbol = ""; //string for units
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StateReading"/> class.
        /// </summary>
        /// <param name="dataRaw">array of data</param>
        public StateReading(byte[] dataRaw) : base(dataRaw) {

            // The first byte is one above the Sensor value. The array needs at least two bytes.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(3162); //string for description
            unitSymbol = ""; //string for units
            dataByteA = dataRaw[1];
            rawValue = dataByteA;
        }
    }

    /// <summary>
    /// Runtime class
    /// </summary>
    public class DurationReading : SensorReading {
        /// <summary>
        /// Gets the run time as hours, minutes and seconds.
        /// </summary>
        public string DurationText {
            get {
                int xhour, xminute, xseconds;
                // rawValue counts seconds, so 3725 gives 1 h 2 min 5 s. Two bytes top out at
                // 65535, which is 18:12:15. Hours are not wrapped at 24, so larger values from the
                // int constructor show an hour of 24 or more. Negative input gives negative parts,
                // since C# % keeps the sign of the dividend.
                xhour = rawValue / 3600;
                xminute = rawValue % 3600 / 60;
                xseconds = rawValue % 60;
                return string.Format(StringTable.GetString(3173), xhour, xminute, xseconds);
            }
        }

        /// <summary>
        /// Gets the run time as a time of day text.
        /// </summary>
        public string DurationTimeText {
            get {
                int xhour, xminute, xseconds;
                // The same split as DurationText, so both texts always show the same hours,
                // minutes and seconds.
                xhour = rawValue / 3600;
                xminute = rawValue % 3600 / 60;
                xseconds = rawValue % 60;
                return string.Format(StringTable.GetString(3080), xhour, xminute, xseconds);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DurationReading"/> class.
        /// </summary>
        /// <param name="dataRaw">data raw</param>
        /// <param name="raw">raw.</param>
        public DurationReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(3107);
            unitSymbol = StringTable.GetString(3531);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DurationReading"/> class.
        /// </summary>
        /// <param name="dataRaw">data raw</param>
        public DurationReading(byte[] dataRaw) : base(dataRaw) {
            // The first byte is one above the Sensor value. Three bytes are needed, since B is
            // read too.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(3107);//Text for Description
            unitSymbol = StringTable.GetString(3531);//Text for Unit
            dataByteA = dataRaw[1];
            dataByteB = dataRaw[2];
            // A is the high byte, so A = 0x01 and B = 0x2C give 300 seconds.
            rawValue = dataByteA << 8 | dataByteB;//Calculate Raw Sensor Value
        }
    }

    /// <summary>
    /// Speed and distance class
    /// </summary>
    public class SpeedReading : SensorReading {
        /// <summary>
        /// return value converted to miles
        /// </summary>
        private int hMiStamp {
            get {
                // Integer arithmetic truncates: 100 gives 62, 161 gives 99 and 1 gives 0. rawValue
                // × 62 overflows int above 34,636,833, far beyond the 65535 that two bytes can
                // carry.
                return rawValue * 62 / 100;
            }
        }

        /// <summary>
        /// return value in kilometers
        /// </summary>
        private int hKmStamp {
            get {
                return rawValue;
            }
        }

        /// <summary>
        /// Gets a string for the value with its unit depending on Region info.
        /// </summary>
        public string DistanceText {
            get {
                // The region is checked on every access, while unitSymbol is fixed when the
                // reading is built. A region change in between can pair a number with the other
                // unit's symbol.
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(3551), hMiStamp);
                else
                    return string.Format(StringTable.GetString(3539), hKmStamp);
            }
        }

        /// <summary>
        /// Gets a string for the value depending on Region info.
        /// </summary>
        public string ValueText {
            get {
                // Both branches use the same format; only the number differs.
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(9822), hMiStamp);
                else
                    return string.Format(StringTable.GetString(9822), hKmStamp);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpeedReading"/> class.
        /// </summary>
        /// <param name="dataRaw">Sensor enumerator</param>
        /// <param name="raw">raw int data</param>
        public SpeedReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(3560);
            // The unit is chosen once here and not refreshed later.
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(3458) : StringTable.GetString(3464);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpeedReading"/> class.
        /// </summary>
        /// <param name="dataRaw">array of data</param>
        public SpeedReading(byte[] dataRaw) : base(dataRaw) {
            // The first byte is one above the Sensor value. Three bytes are needed, since B is
            // read too.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(3560);
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(3458) : StringTable.GetString(3464);
            dataByteA = dataRaw[1];
            dataByteB = dataRaw[2];
            // A is the high byte, so A = 0x01 and B = 0x2C give 300.
            rawValue = dataByteA << 8 | dataByteB;//Calculate Raw Sensor Value
        }
    }

    /// <summary>
    /// Pressure class with running minimum, maximum and average
    /// </summary>
    public class PressureReading : SensorReading {
        private static double hOdoMin;
        private static double hOdoMax;
        private static double hMPGCount;
        private static double hMPG;
        private static double hMPGAccum;
        private double tankCalculated;

        /// <summary>
        /// Gets the pressure in psi or kPa depending on Region info.
        /// </summary>
        public double PressureValue {
            get {
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return psiValue; //US
                else
                    return kpaValue; //non-US
            }
        }

        /// <summary>
        /// Gets a string for the pressure depending on Region info.
        /// </summary>
        public string PressureText {
            get {
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(6087), psiValue);
                else
                    return string.Format(StringTable.GetString(3457), kpaValue);
            }
        }

        /// <summary>
        /// Gets the pressure in kPa
        /// </summary>
        public double Kilopascal {
            get {
                return kpaValue;//Metric
            }
        }

        /// <summary>
        /// Gets the pressure in psi
        /// </summary>
        public double Psi {
            get {
                return psiValue; //US
            }
        }

        /// <summary>
        /// Gets a number string for the pressure depending on Region info.
        /// </summary>
        public string PressureAltText {
            get {
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(5638), psiValue);
                else
                    return string.Format(StringTable.GetString(5638), kpaValue);
            }
        }

        /// <summary>
        /// Gets a string for the lowest pressure seen depending on Region info.
        /// </summary>
        public static string MinimumText {
            get {
                // Statistics are stored in kPa and converted only at display time, with the same
                // factor as psiValue. A later region change alters how stored figures read, not
                // what was stored.
                double value = RegionInfo.CurrentRegion.IsMetric ? hOdoMin : hOdoMin * 0.1450377;
                return string.Format(StringTable.GetString(5638), value);
            }
        }

        /// <summary>
        /// Gets a string for the highest pressure seen depending on Region info.
        /// </summary>
        public static string MaximumText {
            get {
                double value = RegionInfo.CurrentRegion.IsMetric ? hOdoMax : hOdoMax * 0.1450377;
                return string.Format(StringTable.GetString(5638), value);
            }
        }

        /// <summary>
        /// Gets a string for the average pressure depending on Region info.
        /// </summary>
        public static string AverageText {
            get {
                double value = RegionInfo.CurrentRegion.IsMetric ? hMPG : hMPG * 0.1450377;
                return string.Format(StringTable.GetString(5638), value);
            }
        }

        /// <summary>
        /// return pressure in kPa
        /// </summary>
        private double kpaValue {
            get {
                // Each raw step is 0.079 kPa, so two bytes give at most 65535 × 0.079 = 5177.265
                // kPa. Example: raw 4096 gives 323.584 kPa, about 46.93 psi. The float cast rounds
                // to single precision before the value widens back to double.
                return (float)(this.rawValue * 0.079);
            }
        }

        /// <summary>
        /// return pressure in psi
        /// </summary>
        private double psiValue {
            get {
                return kpaValue * 0.1450377;
            }
        }

        /// <summary>
        /// Resets the running statistics
        /// </summary>
        static PressureReading() {
            hOdoMin = 0;
            hOdoMax = 0;
            hMPG = 0;
            hMPGCount = 0;
        }

        /// <summary>
        /// Field initializers run before any constructor body, so this 5000 is in place when the
        /// constructors read it. In psi the scale top becomes 5000 × 0.1450377 ≈ 725.19.
        /// </summary>
        private double tankPersent = 5000;

        /// <summary>
        /// Initializes a new instance of the <see cref="PressureReading"/> class.
        /// </summary>
        /// <param name="dataRaw">data raw</param>
        /// <param name="raw">raw.</param>
        public PressureReading(Sensor dataRaw, int raw) : base(dataRaw, raw) {
            displayName = StringTable.GetString(3479);
            // The unit is chosen once here, while the pressure texts check the region on every
            // access.
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127);
            if (RegionInfo.CurrentRegion.IsMetric) {
                scaleMaximum = tankPersent;
                // tankCalculated is not assigned anywhere in this class, so the scale minimum is
                // its default 0.
                scaleMinimum = tankCalculated;
                scaleStep = 1000d;
                description = StringTable.GetString(5703);
            } else {
                scaleMaximum = tankPersent * 0.1450377;
                scaleMinimum = tankCalculated;
                scaleStep = 100d;
                description = StringTable.GetString(5703);
            }
            // Every constructor adds exactly one reading to the shared statistics.
            UpdateStatistics();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PressureReading"/> class.
        /// </summary>
        /// <param name="dataRaw">data raw</param>
        public PressureReading(byte[] dataRaw) : base(dataRaw) {

            // The first byte is one above the Sensor value. Three bytes are needed, since B is
            // read too.
            sensor = (Sensor)(dataRaw[0] - 1);
            displayName = StringTable.GetString(3399);
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127);
            dataByteA = dataRaw[1];
            dataByteB = dataRaw[2];
            // A is the high byte, so A = 0x01 and B = 0x2C give 300, which is 23.7 kPa.
            rawValue = dataByteA << 8 | dataByteB;//Calculate Raw Sensor Value
            if (RegionInfo.CurrentRegion.IsMetric) {
                scaleMaximum = tankPersent;
                scaleMinimum = tankCalculated;
                scaleStep = 1000d;
                description = StringTable.GetString(5703);
            } else {
                scaleMaximum = tankPersent * 0.1450377;
                scaleMinimum = tankCalculated;
                scaleStep = 100d;
                description = StringTable.GetString(5703);
            }
            // This must stay after rawValue is assigned above, because kpaValue reads rawValue.
            // Called earlier, it would add whatever rawValue held at that moment to the shared
            // statistics.
            UpdateStatistics();
        }

        /// <summary>
        /// Adds this reading to the running minimum, maximum and average
        /// </summary>
        private void UpdateStatistics() {
            // The running minimum, maximum and average are static. Every PressureReading built in
            // the process feeds the same figures, and they are always kept in kPa whatever the
            // region.
            hMPGCount++;
            // The first reading sets both extremes. Without this, the minimum would stay at its
            // initial 0 for any positive pressure.
            if (hMPGCount == 1) {
                hOdoMin = kpaValue;
                hOdoMax = kpaValue;
            }
            if (kpaValue < hOdoMin) {
                hOdoMin = kpaValue;
            }
            if (kpaValue > hOdoMax) {
                hOdoMax = kpaValue;
            }

            hMPGAccum += kpaValue;
            // The average is only recomputed once the sum is non-zero. While every reading so far
            // is 0 kPa it keeps its previous value. The count is always at least 1 after the
            // increment above.
            if (hMPGAccum != 0 && hMPGCount > 0) {
                hMPG = hMPGAccum / hMPGCount;
            }
        }
    }



}
