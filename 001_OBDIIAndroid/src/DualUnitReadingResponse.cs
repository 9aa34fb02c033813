/*
 * Decodes a reply that carries a flag byte and two 16-bit raw values, picks one value according to
 * the flags and scales it for the current region. The constructor copies five data bytes. The
 * region-dependent getters go through MetricValue or ConvertedValue, which choose between
 * FirstSystemValue and SecondSystemValue.
 */
using System.Text;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    public class DualUnitReadingResponse : SensorReading
    {
        internal int FifthDataByte;

        public bool IsFirstFlagSet
        {
            get
            {
                if ((dataByteA & 0x01) == 0x01)
                    return true;
                else
                    return false;
            }
        }

        public bool IsSecondFlagSet
        {
            get
            {
                if ((dataByteA & 0x02) == 0x02)
                    return true;
                else
                    return false;
            }
        }

        public double ValueForRegion
        {
            get
            {
                // Reads the region on every call, so the result follows region changes made after
                // construction.
                if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric) 
                { return ConvertedValue; }
                else { return MetricValue; }
            }
        }

        public string DisplayValue
        {
            get
            { if (!System.Globalization.RegionInfo.CurrentRegion.IsMetric)
                return string.Format(StringTable.GetString(362), ConvertedValue);
            else
                    return string.Format(StringTable.GetString(4291), MetricValue); }
        }

        /// <summary>
        /// The first flag wins when both are set; with neither set the result is 0.0.
        /// </summary>
        double MetricValue
        {
            get
            {
                double result = 0.0;


                if (IsFirstFlagSet)
                {
                    result = FirstSystemValue;
                }
                else if (IsSecondFlagSet)
                {
                    result = SecondSystemValue;
                }
                return result;
            }
        }

        double ConvertedValue
        {
            get
            {
                double result = 0.0;
                // Same selection as MetricValue, with the chosen value scaled by a fixed constant.
                if (IsFirstFlagSet)
                {
                    result = FirstSystemValue * 0.13227736;
                }
                else if (IsSecondFlagSet)
                {
                    result = SecondSystemValue * 0.13227736;
                }

                return result;
            }
        }

        double FirstSystemValue
        {
            get
            {
                // A big-endian 16-bit value divided by 32: B = 0x01 and C = 0x00 give 256 *
                // 0.03125 = 8.0, and the maximum 0xFFFF gives 2047.96875.
                return ((dataByteB << 8) + dataByteC) * 0.03125;
            }
        }

        double SecondSystemValue
        {
            get
            {
                // Same encoding as FirstSystemValue, using the fourth and fifth data bytes.
                return ((dataByteD << 8) + FifthDataByte) * 0.03125;
            }
        }

        #region Constructor
        /// <summary>
        /// Interpretate PID reply.
        /// </summary>
        public DualUnitReadingResponse(byte[] pid):base(pid)
        {
            // The reply must hold at least six bytes; pid[0] minus one selects the Sensor enum
            // value.
            sensor = (Sensor)(pid[0] - 1);
            displayName = StringTable.GetString(4304);
            unitSymbol = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(4348)
                : StringTable.GetString(4325);
            dataByteA = pid[1];
            dataByteB = pid[2];
            dataByteC = pid[3];
            dataByteD = pid[4];
            FifthDataByte = pid[5];
        }
        #endregion
    }
}
