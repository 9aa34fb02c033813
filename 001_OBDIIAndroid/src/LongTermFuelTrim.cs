/*
 * Decodes a one-byte long-term fuel trim into a signed percentage, where raw 128 means 0%. Each
 * constructor adds the percentage, not the raw byte, to static min, max and total fields shared by
 * all instances. The static text properties show those shared figures with the same format string
 * as LongValueText.
 */
namespace com.cynotec.OBDIIAndroid
{
    public class LongTermFuelTrim : SensorReading
    {
        private static double mDefaultMinValue = 0;

        private static double mDefaultMaxValue = 0;

        private static int mDefaultCount = 0;

        private static double mDefaultAverageValue = 0;

        private static double mDefaultTotal = 0;

        public string LongPercentText => string.Format(StringTable.GetString(5797), this.PrimaryOutput);

        public double LongValue => this.PrimaryOutput;

        public string LongValueText => string.Format(StringTable.GetString(5638), this.PrimaryOutput);

        public static string LongMinText => string.Format(StringTable.GetString(5638), mDefaultMinValue);

        public static string LongMaxText => string.Format(StringTable.GetString(5638), mDefaultMaxValue);

        public static string LongAverageText => string.Format(StringTable.GetString(5638), mDefaultAverageValue);

        private double PrimaryOutput
        {
            get
            {
                // Example: raw 0 gives −100%, raw 128 gives 0%, and raw 255 gives 127 × 100 / 128
                // = 99.21875%.
                return (this.rawValue - 128) * 100f / 128f;
            }
        }

        public LongTermFuelTrim(Sensor s, int o)
            : base(s, o)
        {
            this.displayName = StringTable.GetString(5693);
            this.unitSymbol = StringTable.GetString(5698);

            // Get the next available count, so we can determine how many updates occurred
            mDefaultCount = mDefaultCount + 1;
            if (mDefaultCount == 1)
            {
                // Seeds min and max from the first reading, so a session of only positive trims
                // does not keep a minimum of 0.
                mDefaultMaxValue = mDefaultMinValue = this.PrimaryOutput;
            }

            if (this.PrimaryOutput < mDefaultMinValue)
            {
                mDefaultMinValue = this.PrimaryOutput;
            }

            if (this.PrimaryOutput > mDefaultMaxValue)
            {
                mDefaultMaxValue = this.PrimaryOutput;
            }

            mDefaultTotal = mDefaultTotal + this.PrimaryOutput;

            // A total that sums to exactly 0 skips the update. For example, raw 133 (+3.90625%)
            // followed by raw 123 (−3.90625%) leaves the average at its previous value.
            if (mDefaultTotal != 0 && mDefaultCount > 0)
            {
                mDefaultAverageValue = mDefaultTotal / mDefaultCount;
            }

            // 99.22 is the rounded top value, raw 255; −100 is raw 0.
            this.scaleMaximum = 99.22d;
            this.scaleMinimum = -100d;
            this.scaleStep = 20d;
            this.description = StringTable.GetString(5703);
        }

        public LongTermFuelTrim(byte[] v)
            : base(v)
        {
            // Layout: v[0] is the sensor number plus one and v[1] is the trim byte, so v needs at
            // least two elements.
            this.sensor = (Sensor)(v[0] - 1);
            this.displayName = StringTable.GetString(5693);
            this.unitSymbol = StringTable.GetString(5698);
            this.dataByteA = v[1];
            this.rawValue = this.dataByteA;

            // Get the next available count, so we can determine how many updates occurred
            mDefaultCount = mDefaultCount + 1;
            if (mDefaultCount == 1)
            {
                mDefaultMaxValue = mDefaultMinValue = this.PrimaryOutput;
            }

            if (this.PrimaryOutput < mDefaultMinValue)
            {
                mDefaultMinValue = this.PrimaryOutput;
            }

            if (this.PrimaryOutput > mDefaultMaxValue)
            {
                mDefaultMaxValue = this.PrimaryOutput;
            }

            // The total accumulates the percentage, so the average is a mean of percentages rather
            // than of raw bytes.
            mDefaultTotal = mDefaultTotal + this.PrimaryOutput;

            if (mDefaultTotal != 0 && mDefaultCount > 0)
            {
                mDefaultAverageValue = mDefaultTotal / mDefaultCount;
            }
        }
    }
}
