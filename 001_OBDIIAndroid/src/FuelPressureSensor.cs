/*
 * Turns a two-byte fuel pressure reading into kilopascals or psi, picking the unit for the value,
 * text, symbol, description and gauge maximum from whether the current region is metric. The raw
 * value is scaled by 10 to get kPa, and psi is derived from kPa, so every displayed figure follows
 * from one raw number.
 */
using System.Text;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    public class FuelPressureSensor : SensorReading
    {
        /// <summary>
        /// Raw 65535 times 10, the bound of a full two-byte reading.
        /// </summary>
        double maximumKpa = 655350;
        double minimumKpa = 0;
        double KpaValue
        {
            get
            {
                // Each raw unit is 10 kPa, so raw 30 gives 300 kPa.
                return this.rawValue * 10;
            }
        }

        double PsiValue
        {
            get
            {
                // Converts kPa to psi: 300 kPa gives about 43.51 psi.
                return (double)(KpaValue * 0.1450377);
            }
        }

        public double PressureValue
        {
            get
            {
                if (RegionInfo.CurrentRegion.IsMetric)
                    return KpaValue;
                return PsiValue;
            }
        }

        public double KpaReading
        {
            get
            {
                return KpaValue;
            }
        }

        public double PsiReading
        {
            get
            {
                return PsiValue;
            }
        }

        public string PressureText
        {
            get
            {
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(6087), PsiValue);
                else
                    return string.Format(StringTable.GetString(3435), KpaValue);
            }
        }

        public string PressureLabel
        {
            get
            {
                if (!RegionInfo.CurrentRegion.IsMetric)
                    return string.Format(StringTable.GetString(5638), PsiValue);
                else
                    return string.Format(StringTable.GetString(9822), KpaValue);
            }
        }

        public FuelPressureSensor(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(1924);
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(1960);
            // The psi maximum is 655350 * 0.1450377, about 95050.
            if (RegionInfo.CurrentRegion.IsMetric)
                scaleMaximum = maximumKpa;
            else
                scaleMaximum = maximumKpa * 0.1450377;
            // The minimum is used unconverted, which gives the same result in both units because
            // it is 0.
            scaleMinimum = minimumKpa;
            scaleStep = 10000;
            description = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5643) : StringTable.GetString(5703);
        }

        public FuelPressureSensor(byte[] data)
            : base(data)
        {
            // data needs at least three elements: the sensor selector at [0], then the high and
            // low bytes.
            sensor = (Sensor)(data[0] - 1);
            displayName = StringTable.GetString(1924);
            unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(1960);
            dataByteA = data[1];
            dataByteB = data[2];
            // Big-endian combine: A = 0x01 and B = 0x2C give 300, which is 3000 kPa.
            rawValue = (dataByteA << 8) | dataByteB;
            if (RegionInfo.CurrentRegion.IsMetric)
                scaleMaximum = maximumKpa;
            else
                scaleMaximum = maximumKpa * 0.1450377;
            scaleMinimum = minimumKpa;
            scaleStep = 10000;
            description = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(5643) : StringTable.GetString(5703);
        }
    }
}
