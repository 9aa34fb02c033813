/*
 * Decodes a reply with a presence byte and up to six one-byte temperatures. It exposes per-sensor
 * text, a single selected reading and a static primary reading. The constructor copies the seven
 * data bytes and then updates PrimaryTemperatureRaw, which is static and so shared across every
 * instance. Sensors 1 to 6 take their raw values from the second through seventh data bytes, each
 * offset by -40 degrees Celsius. Per-sensor text is converted to Fahrenheit when the current
 * region is not metric, and absent sensors report a fixed string.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class MultiTemperatureResponse : SensorReading
    {
        internal int FifthDataByte;

        internal int SixthDataByte;

        internal int SeventhDataByte;

        /// <summary>
        /// Written by the constructor, and keeps the value from an earlier reply when no sensor in
        /// the newest reply qualifies; as a static int it starts at 0.
        /// </summary>
        public static int PrimaryTemperatureRaw;

        /// <summary>
        /// Returns the shared static value, so it reflects the most recently constructed instance
        /// that had a positive reading, not this particular instance.
        /// </summary>
        public static int PrimaryTemperature
        {
            get
            {
                return PrimaryTemperatureRaw;
            }
        }

        /// <summary>
        /// Bits 0 to 5 of the first data byte mark sensors 1 to 6 as present; bits 6 and 7 are not
        /// read.
        /// </summary>
        public bool HasSensor1
        {
            get
            {
                if ((dataByteA & 0x01) == 0x01)
                    return true;
                else
                    return false;
            }
        }

        public bool HasSensor2
        {
            get
            {
                if ((dataByteA & 0x02) == 0x02)
                    return true;
                else
                    return false;
            }
        }

        public bool HasSensor3
        {
            get
            {
                if ((dataByteA & 0x04) == 0x04)
                    return true;
                else
                    return false;
            }
        }

        public bool HasSensor4
        {
            get
            {
                if ((dataByteA & 0x08) == 0x08)
                    return true;
                else
                    return false;
            }
        }

        public bool HasSensor5
        {
            get
            {
                if ((dataByteA & 0x10) == 0x10)
                    return true;
                else
                    return false;
            }
        }

        public bool HasSensor6
        {
            get
            {
                if ((dataByteA & 0x20) == 0x20)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Each raw byte minus 40, giving -40 to 215; a raw 100 gives 60.
        /// </summary>
        int Sensor1Temperature 
        {
            get 
            {return dataByteB - 40; }
        }

        int Sensor2Temperature
        {
            get 
            { return dataByteC - 40; }
        }

        int Sensor3Temperature 
        {
            get 
            {return dataByteD - 40; }
        }

        int Sensor4Temperature
        {
            get 
            {return FifthDataByte - 40; }
        }

        int Sensor5Temperature 
        {
            get 
            {return SixthDataByte - 40; }
        }

        int Sensor6Temperature 
        {
            get 
            {return SeventhDataByte - 40; }
        }

        /// <summary>
        /// Uses the same integer Fahrenheit conversion as the text properties. With no sensor
        /// present, SelectedTemperature is 0, so a non-metric region shows 32.
        /// </summary>
        public int DisplayTemperature 
        {
            get 
            {
                if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                    return SelectedTemperature;
                else
                    return SelectedTemperature * 9 / 5 + 32;
            }
        }

        /// <summary>
        /// Checks sensors in ascending order and overwrites each time, so the highest-numbered
        /// present sensor wins regardless of its value; if no sensor is present, the result is 0.
        /// </summary>
        int SelectedTemperature 
        {
            get 
            {
                int output = 0;

                if (HasSensor1) 
                {
                    output = Sensor1Temperature;
                }

                if (HasSensor2) 
                {
                    output = Sensor2Temperature;
                }

                if (HasSensor3) 
                {
                    output = Sensor3Temperature ;
                }

                if (HasSensor4) 
                {
                    output = Sensor4Temperature;
                }

                if (HasSensor5) 
                {
                    output = Sensor5Temperature;
                }

                if (HasSensor6) 
                { 
                    output = Sensor6Temperature; 
                }

                return output;
            }
        }

        public string Sensor1Text 
        {
            get 
            {
                if (HasSensor1) 
                {
                    // Integer arithmetic truncates toward zero, so -1 becomes -9 / 5 + 32 = 31 and
                    // 25 becomes 77.
                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                        return string.Format(StringTable.GetString(5696), (Sensor1Temperature * 9 / 5 + 32));
                    return string.Format(StringTable.GetString(5718), Sensor1Temperature);
                }
                // Absent sensors return the same table string as the other sensor text properties.
                return StringTable.GetString(383);
            }
        }

        public string Sensor2Text 
        {
            get 
            {
                if (HasSensor2)
                {
                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                        return string.Format(StringTable.GetString(5696), (Sensor2Temperature * 9 / 5 + 32));
                    return string.Format(StringTable.GetString(5718), Sensor2Temperature);
                }
                return StringTable.GetString(383);
            }
        }

        public string Sensor3Text 
        {
            get 
            {
                if (HasSensor3) 
                {
                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                        return string.Format(StringTable.GetString(5696), (Sensor3Temperature * 9 / 5 + 32));
                    return string.Format(StringTable.GetString(5718), Sensor3Temperature);
                }
                return StringTable.GetString(383);
            }
        }

        public string Sensor4Text 
        {
            get 
            {
                if (HasSensor4)
                {
                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                        return string.Format(StringTable.GetString(5696), (Sensor4Temperature * 9 / 5 + 32));
                    return string.Format(StringTable.GetString(5718), Sensor4Temperature);
                }
                return StringTable.GetString(383);
            }
        }

        public string Sensor5Text 
        {
            get 
            {
                if (HasSensor5) 
                {
                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                        return string.Format(StringTable.GetString(5696), (Sensor5Temperature * 9 / 5 + 32));
                    return string.Format(StringTable.GetString(5718), Sensor5Temperature);
                }
                return StringTable.GetString(383);
            }
        }

        public string Sensor6Text 
        {
            get 
            {
                if (HasSensor6)
                {
                    if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                        return string.Format(StringTable.GetString(5696), (Sensor6Temperature * 9 / 5 + 32));
                    return string.Format(StringTable.GetString(5718), Sensor6Temperature);
                }
                return StringTable.GetString(383);
            }
        }

        #region Constructor
        /// <summary>
        /// Interpretate PID reply.
        /// </summary>
        public MultiTemperatureResponse(byte[] pid):base(pid)
        {
            // pid[0] minus one selects the Sensor enum value.
            sensor = (Sensor)(pid[0] - 1);
            displayName = StringTable.GetString(286);
            unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5647)
                : StringTable.GetString(5747);

            // The data bytes must be assigned before the checks below, because HasSensorN and
            // SensorNTemperature read them. The reply must hold at least eight bytes.
            dataByteA = pid[1];
            dataByteB = pid[2];
            dataByteC = pid[3];
            dataByteD = pid[4];
            FifthDataByte = pid[5];
            SixthDataByte = pid[6];
            SeventhDataByte = pid[7];

            // Unlike SelectedTemperature, a sensor counts here only when its reading is above
            // zero, and later sensors overwrite earlier ones. With a first data byte of 0x05, a
            // second of 100 and a fourth of 30, sensors 1 and 3 read 60 and -10:
            // SelectedTemperature gives -10, while PrimaryTemperatureRaw becomes 60.
            if (HasSensor1 && Sensor1Temperature > 0)
            {
                PrimaryTemperatureRaw = Sensor1Temperature;
            }
            if (HasSensor2 && Sensor2Temperature > 0)
            {
                PrimaryTemperatureRaw = Sensor2Temperature;
            }
            if (HasSensor3 && Sensor3Temperature > 0)
            {
                PrimaryTemperatureRaw = Sensor3Temperature;
            }
            if (HasSensor4 && Sensor4Temperature > 0)
            {
                PrimaryTemperatureRaw = Sensor4Temperature;
            }
            if (HasSensor5 && Sensor5Temperature > 0) { PrimaryTemperatureRaw = Sensor5Temperature; }
            // A zero or negative reading never replaces the stored primary value, even when it
            // comes from the only present sensor.
            if (HasSensor6 && Sensor6Temperature > 0) { PrimaryTemperatureRaw = Sensor6Temperature; }
        }
        #endregion
    }
}
