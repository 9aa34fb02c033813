/*
 * Scales a single byte to 0 to 100 like a level reading, and on each construction folds the new
 * value into minimum, maximum and average figures held in static fields. Because those fields are
 * static, all PercentReading3 instances in the process feed and read the same statistics, and the
 * static text properties report them without an instance.
 */
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class PercentReading3 : SensorReading {
        static double minimumPercent = 0;
        static double maximumPercent = 0;
        /// <summary>
        /// Kept as a double and incremented once per constructed instance; nothing in this class
        /// resets it.
        /// </summary>
        static double sampleCount = 0;
        static double averagePercent = 0;
        static double percentTotal;

        private double Percent {
            get {
                return (rawValue * 100.0 / 255.0);
            }
        }
        public string PercentText { get { return string.Format(StringTable.GetString(5797), Percent); } }
        public string ValueText { get { return string.Format(StringTable.GetString(5638), Percent); } }
        public double Value { get { return Percent; } }
        public static string MaximumText { get { return string.Format(StringTable.GetString(5638), maximumPercent); } }
        public static string MinimumText { get { return string.Format(StringTable.GetString(5638), minimumPercent); } }
        public static string AverageText { get { return string.Format(StringTable.GetString(5638), averagePercent); } }

        public PercentReading3(Sensor sensor, int pid) : base(sensor, pid) {
            this.displayName = StringTable.GetString(2157);
            this.unitSymbol = StringTable.GetString(5698);
            this.scaleMaximum = 100.0;
            this.scaleMinimum = 0.0;
            this.scaleStep = 10.0;
            this.description = StringTable.GetString(5703);
            UpdateStatistics();
        }
        public PercentReading3(byte[] bytes) : base(bytes) {
            this.sensor = (Sensor)(bytes[0] - 1);
            this.displayName = StringTable.GetString(2157);
            this.unitSymbol = StringTable.GetString(5698);
            this.dataByteA = bytes[1];
            this.rawValue = dataByteA;
            this.scaleMaximum = 100.0;
            this.scaleMinimum = 0.0;
            this.scaleStep = 10.0;
            this.description = StringTable.GetString(5703);
            UpdateStatistics();
        }

        private void UpdateStatistics() {
            sampleCount++;
            // The first sample seeds both extremes, so the comparisons below start from a real
            // value rather than the initial zeros.
            if (sampleCount == 1) {
                minimumPercent = Percent;
                maximumPercent = Percent;
            }
            if (Percent < minimumPercent) minimumPercent = Percent;
            if (Percent > maximumPercent) {
                maximumPercent = Percent;
            }
            percentTotal += Percent;
            // While every sample so far has been zero the total stays 0 and the average keeps its
            // previous value. For example, raw 255 then raw 0 give 100 and 0, a total of 100 over
            // 2 samples, and an average of 50.
            if (percentTotal != 0) {
                if (sampleCount > 0) {
                    averagePercent = percentTotal / sampleCount;
                }
            }
        }
    }
}
