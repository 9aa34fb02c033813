/*
 * Interprets a one-byte intake manifold pressure reading and reports it in kPa or inches of
 * mercury, depending on RegionInfo.CurrentRegion.IsMetric. KiloPascals scales the raw byte only
 * when a PID definition lookup succeeds and ScaledReading.ByteTenthsRatio is positive; otherwise
 * one raw count counts as one kPa. Both constructors store the raw value in a static ambient field
 * and add it to static min, max and total fields shared by all instances. The static text
 * properties convert those raw statistics to inches with the unscaled divisor.
 */
namespace com.cynotec.OBDIIAndroid
{
    using System.Globalization;

    public class ManifoldPressure : SensorReading
    {
        private static double mDefaultMinValue = 0;

        private static double mDefaultMaxValue = 0;

        private static int mDefaultCount = 0;

        private static double mDefaultAverageValue = 0;

        private static double mDefaultTotal = 0;

        /// <summary>
        /// Holds the raw value from the most recently constructed instance, whichever constructor
        /// built it.
        /// </summary>
        private static double mAmbientPressure;

        private double minKpa;

        /// <summary>
        /// Top of the metric gauge in kPa, matching the largest single-byte raw value of 255.
        /// </summary>
        private double maxKpa = 255;

        /// <summary>
        /// Supplies the definition lookup that KiloPascals uses to decide whether to apply
        /// ScaledReading.ByteTenthsRatio.
        /// </summary>
        private PidDefinitionCollection pidDefinitions;

        public static double AmbientPressure => mAmbientPressure;

        public double LocalizedPressure
        {
            get
            {
                if (!RegionInfo.CurrentRegion.IsMetric)
                {
                    return this.InchesOfMercury;
                }

                return this.KiloPascals;
            }
        }

        public string LocalizedPressureText
        {
            get
            {
                bool isMetric = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (isMetric)
                {
                    num = this.KiloPascals;
                }
                else
                {
                    num = this.InchesOfMercury;
                }

                double num2 = num;
                // The region is read again here, so the format string follows the region at the
                // moment of this read.
                if (!RegionInfo.CurrentRegion.IsMetric)
                {
                    return string.Format(StringTable.GetString(6119), num2);
                }

                return string.Format(StringTable.GetString(6138), num2);
            }
        }

        public string LocalizedValueText
        {
            get
            {
                bool isMetric = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (isMetric)
                {
                    num = this.KiloPascals;
                }
                else
                {
                    num = this.InchesOfMercury;
                }

                double num2 = num;
                // Unlike LocalizedPressureText, this uses a single format string for both units.
                return string.Format(StringTable.GetString(5638), num2);
            }
        }

        public double MetricPressure => this.KiloPascals;

        public double ImperialPressure => this.InchesOfMercury;

        public static string MinPressureText
        {
            get
            {
                bool isMetric = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (isMetric)
                {
                    num = mDefaultMinValue;
                }
                else
                {
                    // The statistics are raw counts, so this divides them directly by 3.386389 kPa
                    // per inHg and does not apply the ByteTenthsRatio scaling. For example, a raw
                    // 100 shows as about 29.53.
                    num = mDefaultMinValue / 3.386389;
                }

                double num2 = num;
                return string.Format(StringTable.GetString(5638), num2);
            }
        }

        public static string MaxPressureText
        {
            get
            {
                bool isMetric = RegionInfo.CurrentRegion.IsMetric;
                double num;
                if (isMetric)
                {
                    num = mDefaultMaxValue;
                }
                else
                {
                    num = mDefaultMaxValue / 3.386389;
                }

                double num2 = num;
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
                    num = mDefaultAverageValue;
                }
                else
                {
                    num = mDefaultAverageValue / 3.386389;
                }

                double num2 = num;
                return string.Format(StringTable.GetString(5638), num2);
            }
        }

        private double KiloPascals
        {
            get
            {
                // The definition is only null-checked; its contents are not read.
                PidDefinition definition = this.pidDefinitions[(byte)79];
                if (definition != null && ScaledReading.ByteTenthsRatio > 0)
                {
                    // The ratio is multiplied by 10 before it is applied to the raw byte.
                    return this.rawValue * ScaledReading.ByteTenthsRatio * 10;
                }

                // Fallback when the lookup returns null or the ratio is not positive: the raw byte
                // is used as kPa unchanged.
                return this.rawValue;
            }
        }

        private double InchesOfMercury
        {
            get
            {
                // 3.386389 kPa per inch of mercury.
                return this.KiloPascals / 3.386389;
            }
        }

        public ManifoldPressure(Sensor s, int o, PidDefinitionCollection pids)
            : base(s, o)
        {
            this.displayName = StringTable.GetString(6128);
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6062);
            // This static value is overwritten by every instance, so AmbientPressure always
            // returns the last value constructed.
            mAmbientPressure = o;
            this.pidDefinitions = pids;

            // Get the next available count, so we can determine how many updates occurred
            mDefaultCount = mDefaultCount + 1;

            // Set the default min and max
            if (mDefaultCount == 1)
            {
                // The first reading seeds min and max; later readings only widen the range.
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
                // Double division over raw counts. A total of exactly 0 skips the update and keeps
                // the previous average.
                mDefaultAverageValue = mDefaultTotal / mDefaultCount;
            }

            bool isMetric = RegionInfo.CurrentRegion.IsMetric;
            if (isMetric)
            {
                this.scaleMaximum = this.maxKpa;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 100;
                this.description = StringTable.GetString(5703);
            }
            else
            {
                // 255 / 3.386889 ≈ 75.29 is the top of the imperial gauge. minKpa is 0, so it is
                // used unconverted.
                this.scaleMaximum = this.maxKpa / 3.386889;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 10;
                this.description = StringTable.GetString(5703);
            }
        }

        public ManifoldPressure(byte[] v, PidDefinitionCollection pids)
            : base(v)
        {
            // Layout: v[0] is the sensor number plus one and v[1] is the pressure byte, so v needs
            // at least two elements.
            this.sensor = (Sensor)(v[0] - 1);
            this.displayName = StringTable.GetString(6128);
            this.unitSymbol = RegionInfo.CurrentRegion.IsMetric ? StringTable.GetString(6123) : StringTable.GetString(6062);
            this.dataByteA = v[1];
            this.rawValue = this.dataByteA;
            // The ambient field and the statistics below take the raw byte, not the scaled
            // KiloPascals value.
            mAmbientPressure = this.rawValue;
            this.pidDefinitions = pids;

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

            bool isMetric = RegionInfo.CurrentRegion.IsMetric;
            if (isMetric)
            {
                this.scaleMaximum = this.maxKpa;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 100.0d;
                this.description = StringTable.GetString(5703);
            }
            else
            {
                this.scaleMaximum = this.maxKpa / 3.386889;
                this.scaleMinimum = this.minKpa;
                this.scaleStep = 10.0d;
                this.description = StringTable.GetString(5703);
            }
        }
    }
}
