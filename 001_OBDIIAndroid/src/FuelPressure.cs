/*
 * Converts a one-byte fuel pressure reading to kilopascals (raw × 3) or to psi, choosing between
 * them from RegionInfo.CurrentRegion.IsMetric. The region is checked on each property read and
 * once in the constructor to set the unit symbol and the gauge scale. Both constructors add the
 * raw count to static min, max and total fields that all instances share. The static text
 * properties then convert those raw statistics with the same ×3 and psi factors the instance
 * properties use.
 */
namespace com.cynotec.OBDIIAndroid
{
    using System.Globalization;

    public class FuelPressure : SensorReading
    {
        /// <summary>
        /// The static statistics hold raw counts, not kPa; the text properties below apply the
        /// conversion when they read them.
        /// </summary>
        private static double mDefaultMinValue = 0;

        private static double mDefaultMaxValue = 0;

        private static int mDefaultCount = 0;

        private static double mDefaultAverageValue = 0;

        private static double mDefaultTotal = 0;

        private double minKpa;

        /// <summary>
        /// Upper end of the metric gauge in kPa; minKpa is left at its default of 0.
        /// </summary>
        private double maxKpa = 700;

        public double LocalizedPressure
        {
            get
            {
                // Returns psi when the region is not metric, otherwise kPa, with no formatting.
                if (!RegionInfo.CurrentRegion.IsMetric)
                {
                    return this.FuelPressurePsi;
                }

                return this.FuelPressureKiloKpas;
            }
        }

        public string LocalizedPressureText
        {
            get
            {
                bool flag = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (!flag)
                {
                    num = this.FuelPressurePsi;
                }
                else
                {
                    num = this.FuelPressureKiloKpas;
                }

                double num2 = num;
                bool flag2 = RegionInfo.CurrentRegion.IsMetric;
                if (flag2)
                {
                    // The same IsMetric flag selects both the number and its format string, so the
                    // kPa value always gets the metric format.
                    return string.Format(StringTable.GetString(5681), num2);
                }

                return string.Format(StringTable.GetString(6087), num2);
            }
        }

        public double MetricPressure => this.FuelPressureKiloKpas;

        public double ImperialPressure => this.FuelPressurePsi;

        public string LocalizedValueText
        {
            get
            {
                bool flag = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (!flag)
                {
                    num = this.FuelPressurePsi;
                }
                else
                {
                    num = this.FuelPressureKiloKpas;
                }

                double num2 = num;
                bool flag2 = RegionInfo.CurrentRegion.IsMetric;
                if (flag2)
                {
                    return string.Format(StringTable.GetString(9822), num2);
                }

                return string.Format(StringTable.GetString(5638), num2);
            }
        }

        public static string MinPressureText
        {
            get
            {
                bool isMetric = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (isMetric)
                {
                    // Example: a raw minimum of 100 gives 300 kPa, or 300 × 0.145037738 ≈ 43.5 psi
                    // outside metric regions.
                    num = mDefaultMinValue * 3;
                }
                else
                {
                    num = mDefaultMinValue * 3 * 0.145037738;
                }

                double num2 = num;
                bool isMetric2 = RegionInfo.CurrentRegion.IsMetric;
                if (isMetric2)
                {
                    return string.Format(StringTable.GetString(9822), num2);
                }

                return string.Format(StringTable.GetString(5638), num2);
            }
        }

        public static string MaxPressureText
        {
            get
            {
                bool flag = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (flag)
                {
                    num = mDefaultMaxValue * 3;
                }
                else
                {
                    num = mDefaultMaxValue * 3 * 0.145037738;
                }

                double num2 = num;
                bool flag2 = RegionInfo.CurrentRegion.IsMetric;
                if (flag2)
                {
                    return string.Format(StringTable.GetString(9822), num2);
                }

                return string.Format(StringTable.GetString(5638), num2);
            }
        }

        public static string AveragePressureText
        {
            get
            {
                bool isMetric = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (isMetric)
                {
                    num = mDefaultAverageValue * 3;
                }
                else
                {
                    num = mDefaultAverageValue * 3 * 0.145037738;
                }

                double num2 = num;
                bool isMetric2 = RegionInfo.CurrentRegion.IsMetric;
                if (isMetric2)
                {
                    return string.Format(StringTable.GetString(9822), num2);
                }

                return string.Format(StringTable.GetString(5638), num2);
            }
        }

        private double FuelPressureKiloKpas
        {
            get
            {
                // Each raw count is 3 kPa, so the byte range 0–255 maps to 0–765 kPa. The product
                // is cast to float before it widens to double.
                return (float)(this.rawValue * 3);
            }
        }

        private double FuelPressurePsi
        {
            get
            {
                // 0.145037738 psi per kPa.
                return this.FuelPressureKiloKpas * 0.145037738;
            }
        }

        public FuelPressure(Sensor s, int o)
            : base(s, o)
        {
            this.displayName = StringTable.GetString(6109);
            // The symbol is fixed from the region at construction time, while the text properties
            // read the region again on every call.
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127);

            // Get the next available count, so we can determine how many updates occurred
            mDefaultCount = mDefaultCount + 1;

            // Set the default min and max
            if (mDefaultCount == 1)
            {
                // The first reading seeds both min and max so later comparisons start from a real
                // value.
                mDefaultMaxValue = mDefaultMinValue = o;
            }

            //  Update the min if it's lower
            if (o < mDefaultMinValue)
            {
                mDefaultMinValue = o;
            }

            // Update the max if it is higher
            if (o > mDefaultMaxValue)
            {
                mDefaultMaxValue = o;
            }

            mDefaultTotal = mDefaultTotal + o;

            // Set the default average
            if (mDefaultTotal != 0 && mDefaultCount > 0)
            {
                // Double division, so the average is not truncated. It is skipped while the total
                // is exactly 0 (all-zero readings), leaving the previous average in place.
                mDefaultAverageValue = mDefaultTotal / mDefaultCount;
            }

            bool flag = RegionInfo.CurrentRegion.IsMetric;
            if (flag)
            {
                this.scaleMaximum = this.maxKpa;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 100d;
                this.description = StringTable.GetString(5643);
            }
            else
            {
                // 700 kPa × 0.145037738 ≈ 101.5 psi. minKpa is 0, so it needs no conversion.
                this.scaleMaximum = this.maxKpa * 0.145037738;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 10d;
                this.description = StringTable.GetString(5703);
            }
        }

        public FuelPressure(byte[] v)
            : base(v)
        {
            // Layout: v[0] is the sensor number plus one and v[1] is the single data byte, so v
            // needs at least two elements.
            this.sensor = (Sensor)(v[0] - 1);
            this.displayName = StringTable.GetString(6109);
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6127);
            this.dataByteA = v[1];
            this.rawValue = this.dataByteA;

            // Get the next available count, so we can determine how many updates occurred
            mDefaultCount = mDefaultCount + 1;

            // Set the default min and max
            if (mDefaultCount == 1)
            {
                mDefaultMaxValue = mDefaultMinValue = this.rawValue;
            }

            //  Update the min if it's lower
            if (this.rawValue < mDefaultMinValue)
            {
                mDefaultMinValue = this.rawValue;
            }

            // Update the max if it is higher
            if (this.rawValue > mDefaultMaxValue)
            {
                mDefaultMaxValue = this.rawValue;
            }

            mDefaultTotal = mDefaultTotal + this.rawValue;

            // Set the default average
            if (mDefaultTotal != 0 && mDefaultCount > 0)
            {
                mDefaultAverageValue = mDefaultTotal / mDefaultCount;
            }

            // Same scale setup as the Sensor/int constructor: 0–700 in steps of 100 for kPa, or
            // 0–≈101.5 in steps of 10 for psi.
            bool flag = RegionInfo.CurrentRegion.IsMetric;
            if (flag)
            {
                this.scaleMaximum = this.maxKpa;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 100d;
                this.description = StringTable.GetString(5643);
            }
            else
            {
                this.scaleMaximum = this.maxKpa * 0.145037738;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 10d;
                this.description = StringTable.GetString(5703);
            }
        }
    }
}
