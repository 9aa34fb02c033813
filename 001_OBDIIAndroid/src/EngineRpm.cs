/*
 * Decodes engine speed from two data bytes and keeps running minimum, maximum and average RPM in
 * static fields. Both constructors feed those statistics, and every instance shares them, so each
 * new reading updates figures for the whole session. The statistics are only reset when the
 * process restarts. Rpm divides the combined raw value by 4, and the static text properties format
 * the shared statistics with the same format string used for a single reading.
 */
namespace com.cynotec.OBDIIAndroid
{
    public class EngineRpm : SensorReading
    {
        private static int mDefaultMinValue = 0;

        private static int mDefaultMaxValue = 0;

        private static int mDefaultCount = 0;

        private static int mDefaultAverageValue = 0;

        private static int mDefaultTotal = 0;

        /// <summary>
        /// Overwritten by every constructor. The Sensor/int constructor stores o as given, and the
        /// byte constructor stores the combined two-byte value, so StoredRpm reflects whichever
        /// reading was built last.
        /// </summary>
        private static int mStoredRawValue;

        public static int StoredRpm => mStoredRawValue / 4;

        public int Rpm => this.rawValue / 4;

        public static string MinRpmText => string.Format(StringTable.GetString(9822), mDefaultMinValue);

        public static string MaxRpmText => string.Format(StringTable.GetString(9822), mDefaultMaxValue);

        public static string AverageRpmText => string.Format(StringTable.GetString(9822), mDefaultAverageValue);

        public string RpmText => string.Format(StringTable.GetString(9822), this.Rpm);

        public string RpmUnitText => string.Format(StringTable.GetString(6059), this.Rpm);

        public EngineRpm(Sensor s, int o)
            : base(s, o)
        {
            this.displayName = StringTable.GetString(6049);
            this.unitSymbol = StringTable.GetString(6068);
            mStoredRawValue = o;
            // 16383.75 is 65535 / 4, the largest RPM that two bytes can encode after the divide by
            // 4.
            this.scaleOffset = 16383.75;
            this.scaleMaximum = 7000d;
            this.scaleMinimum = 0d;
            this.scaleStep = 1000d;
            this.description = StringTable.GetString(5643);

            // Get the next available count, so we can determine how many updates occurred
            mDefaultCount = mDefaultCount + 1;
            // The first reading seeds both min and max; without this, min would stay at its
            // initial 0 and never rise.
            if (mDefaultCount == 1)
            {
                mDefaultMaxValue = mDefaultMinValue = this.Rpm;
            }

            if (this.Rpm < mDefaultMinValue)
            {
                mDefaultMinValue = this.Rpm;
            }

            if (this.Rpm > mDefaultMaxValue)
            {
                mDefaultMaxValue = this.Rpm;
            }

            mDefaultTotal = mDefaultTotal + this.Rpm;

            // Integer division truncates: readings of 800 and 801 give a total of 1601 over a
            // count of 2, so the average is 800. A total of 0 leaves the average unchanged.
            if (mDefaultTotal != 0 && mDefaultCount > 0)
            {
                // Set the default average value
                mDefaultAverageValue = mDefaultTotal / mDefaultCount;
            }
        }

        public EngineRpm(byte[] q)
            : base(q)
        {
            // Layout: q[0] is the sensor number plus one, and q[1] and q[2] are the high and low
            // data bytes, so q needs at least three elements.
            this.sensor = (Sensor)(q[0] - 1);
            this.displayName = StringTable.GetString(6049);
            this.unitSymbol = StringTable.GetString(6068);
            this.dataByteA = q[1];
            this.dataByteB = q[2];
            // Example: A = 0x1A and B = 0xF8 give 6904, which Rpm turns into 1726.
            this.rawValue = this.dataByteA << 8 | this.dataByteB;
            mStoredRawValue = this.rawValue;
            this.scaleOffset = 16383.75;
            this.scaleMaximum = 7000d;
            this.scaleMinimum = 0d;
            this.scaleStep = 1000d;
            this.description = StringTable.GetString(5643);

            // Get the next available count, so we can determine how many updates occurred
            mDefaultCount = mDefaultCount + 1;
            if (mDefaultCount == 1)
            {
                mDefaultMaxValue = mDefaultMinValue = this.Rpm;
            }

            if (this.Rpm < mDefaultMinValue)
            {
                mDefaultMinValue = this.Rpm;
            }

            if (this.Rpm > mDefaultMaxValue)
            {
                mDefaultMaxValue = this.Rpm;
            }

            mDefaultTotal = mDefaultTotal + this.Rpm;

            if (mDefaultTotal != 0 && mDefaultCount > 0)
            {
                // Set the default average value
                mDefaultAverageValue = mDefaultTotal / mDefaultCount;
            }
        }
    }
}
