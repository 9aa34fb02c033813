
namespace com.cynotec.OBDIIAndroid {
    public class ExtendedReading : SensorReading {
        /// <summary> Scale of the high word. </summary>
        private const double highWordScale = 3.05e-05;

        /// <summary> Scale of the low word. </summary>
        private const double lowWordScale = 0.00390625;

        /// <summary> The PID table of the last reading. </summary>
        internal static PidDefinitionCollection pidDefinitions;

        /// <summary> Raw value of the last reading. </summary>
        private static int lastRawValue;

        /// <summary> Gets the scaled high word. </summary>
        /// <returns> The high word value. </returns>
        private double highWordValue {
            get {
                int highWord = this.rawValue >> 16;

                if(pidDefinitions != null && pidDefinitions[(byte)0x4F] != null) {
                    return (highWord & 0xFFFF) * (ScaledReading.FirstWordRatio > 0.0 ? ScaledReading.FirstWordRatio : highWordScale);
                }

                return (highWord & 0xFFFF) * highWordScale;
            }
        }

        /// <summary> Gets the scaled high word of the last reading. </summary>
        /// <returns> The high word value. </returns>
        public static double StaticHighWord => ((lastRawValue >> 16) & 0xFFFF) * highWordScale;

        /// <summary> Gets the scaled low word. </summary>
        /// <returns> The low word value. </returns>
        private double lowWordValue {
            get {
                PidDefinition definition = pidDefinitions?[(byte)0x4F];
                if(definition != null) {
                    return ((this.rawValue & 0xFFFF) - 32768) * (ScaledReading.SignedWordRatio > 0.0 ? ScaledReading.SignedWordRatio : lowWordScale);
                }
                return ((this.rawValue & 0xFFFF) - 32768) * lowWordScale;
            }
        }

        /// <summary> Gets the formatted reading. </summary>
        /// <returns> The low and high word as text. </returns>
        public string DisplayText => string.Format(StringTable.GetString(4049), this.lowWordValue, this.highWordValue);

        /// <summary> Gets the short formatted reading. </summary>
        /// <returns> The low and high word as short text. </returns>
        public string ShortText => string.Format(StringTable.GetString(4083), this.lowWordValue, this.highWordValue);

        /// <summary> Gets the value of <see cref="lowWordValue"/>. </summary>
        /// <returns> The low word value. </returns>
        public double Value => this.lowWordValue;

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="sensorId">The sensor identification.</param>
        /// <param name="value">The value of the OBD sensor.</param>
        /// <param name="definitions">The value of the PID table.</param>
        public ExtendedReading(Sensor sensorId, int value, PidDefinitionCollection definitions) : base(sensorId, value) {
            string suffix = string.Empty;

            if(definitions != null) {
                if(definitions[(byte)0x13] != null) {
                    if(sensorId == Sensor.x34) {
                        suffix = StringTable.GetString(4102);
                    } else if(sensorId == Sensor.x35) {
                        suffix = StringTable.GetString(4099);
                    } else if(sensorId == Sensor.x36) {
                        suffix = StringTable.GetString(4124);
                    } else if(sensorId == Sensor.x37) {
                        suffix = StringTable.GetString(4121);
                    } else if(sensorId == Sensor.x38) {
                        suffix = StringTable.GetString(4114);
                    } else if(sensorId == Sensor.x39) {
                        suffix = StringTable.GetString(4143);
                    } else if(sensorId == Sensor.x3A) {
                        suffix = StringTable.GetString(4136);
                    } else if(sensorId == Sensor.x3B) {
                        suffix = StringTable.GetString(4133);
                    }
                } else if(definitions[(byte)0x1D] != null) {
                    if(sensorId == Sensor.x34) {
                        suffix = StringTable.GetString(4102);
                    } else if(sensorId == Sensor.x35) {
                        suffix = StringTable.GetString(4099);
                    } else if(sensorId == Sensor.x36) {
                        suffix = StringTable.GetString(4114);
                    } else if(sensorId == Sensor.x37) {
                        suffix = StringTable.GetString(4143);
                    } else if(sensorId == Sensor.x38) {
                        suffix = StringTable.GetString(4158);
                    } else if(sensorId == Sensor.x39) {
                        suffix = StringTable.GetString(4155);
                    } else if(sensorId == Sensor.x3A) {
                        suffix = StringTable.GetString(4148);
                    } else if(sensorId == Sensor.x3B) {
                        suffix = StringTable.GetString(4145);
                    }
                }
            }

            pidDefinitions = definitions;
            this.displayName = StringTable.GetString(3780) + suffix;
            lastRawValue = value;
            this.scaleStep = 25;
            this.unitSymbol = StringTable.GetString(3971);
            this.scaleMinimum = -128;
            this.scaleMaximum = 127.99;
            this.description = StringTable.GetString(4343);
        }

        /// <summary>
        /// Instantiate the new class of the OBD sensor.
        /// </summary>
        /// <param name="packet">The value of the bytes packet.</param>
        /// <param name="definitions">The value of the PID table.</param>
        public ExtendedReading(byte[] packet, PidDefinitionCollection definitions) : base(packet) {
            this.sensor = (Sensor)(packet[0] - 1);
            string suffix = string.Empty;

            if(definitions != null) {
                if(definitions[(byte)0x13] != null) {
                    if(this.sensor == Sensor.x34) {
                        suffix = StringTable.GetString(4102);
                    } else if(this.sensor == Sensor.x35) {
                        suffix = StringTable.GetString(4099);
                    } else if(this.sensor == Sensor.x36) {
                        suffix = StringTable.GetString(4124);
                    } else if(this.sensor == Sensor.x37) {
                        suffix = StringTable.GetString(4121);
                    } else if(this.sensor == Sensor.x38) {
                        suffix = StringTable.GetString(4114);
                    } else if(this.sensor == Sensor.x39) {
                        suffix = StringTable.GetString(4143);
                    } else if(this.sensor == Sensor.x3A) {
                        suffix = StringTable.GetString(4136);
                    } else if(this.sensor == Sensor.x3B) {
                        suffix = StringTable.GetString(4133);
                    }
                } else if(definitions[(byte)0x1D] != null) {
                    if(this.sensor == Sensor.x34) {
                        suffix = StringTable.GetString(4102);
                    } else if(this.sensor == Sensor.x35) {
                        suffix = StringTable.GetString(4099);
                    } else if(this.sensor == Sensor.x36) {
                        suffix = StringTable.GetString(4114);
                    } else if(this.sensor == Sensor.x37) {
                        suffix = StringTable.GetString(4143);
                    } else if(this.sensor == Sensor.x38) {
                        suffix = StringTable.GetString(4158);
                    } else if(this.sensor == Sensor.x39) {
                        suffix = StringTable.GetString(4155);
                    } else if(this.sensor == Sensor.x3A) {
                        suffix = StringTable.GetString(4148);
                    } else if(this.sensor == Sensor.x3B) {
                        suffix = StringTable.GetString(4145);
                    }
                }
            }
            pidDefinitions = definitions;
            this.displayName = StringTable.GetString(3780) + suffix;
            this.dataByteA = packet[1];
            this.dataByteB = packet[2];
            this.dataByteC = packet[3];
            this.dataByteD = packet[4];

            this.rawValue = (this.dataByteA << 24) | (this.dataByteB << 16) | (this.dataByteC << 8) | this.dataByteD;
            lastRawValue = this.rawValue;
            this.scaleStep = 25;
            this.unitSymbol = StringTable.GetString(3971);
            this.scaleMinimum = -128;
            this.scaleMaximum = 127.99;
            this.description = StringTable.GetString(4343);
        }
    }
}
