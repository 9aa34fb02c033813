/*
 * Decodes a two-byte reading with an offset of 26880 and a step of 1/128 into a signed value,
 * formats it and sets gauge bounds. Both constructors also add each decoded value to static
 * minimum, maximum and average figures that all instances share. These figures are stored already
 * decoded, so the static text properties format them directly.
 */
using System;
using System.Text;

namespace com.cynotec.OBDIIAndroid
{
    public class FuelRailPressureSensor : SensorReading
    {
        /// <summary>
        /// Class-wide running statistics in decoded units; sampleCount is a double, so the average
        /// division is floating point.
        /// </summary>
        internal static double minimumObserved = 0d;
        internal static double maximumObserved = 0d;
        internal static double sampleCount = 0d;
        internal static double averageObserved = 0d;
        internal static double sampleTotal = 0d;
        /// <summary>
        /// Equal to 1/128.
        /// </summary>
        internal double scaleFactor = 0.0078125;
        internal double maximumKpa = 301.992;
        internal double minimumKpa = -210;

        internal double RailPressureValue
        {
            get
            {
                // Raw 26880 gives 0, raw 0 gives -26880 / 128 = -210, and raw 65535 gives 38655 /
                // 128 = 301.992, matching the scale bounds.
                return ((this.rawValue - 26880) * scaleFactor);
            }
        }

        public string RailPressureText
        {
            get
            {
                return string.Format(StringTable.GetString(1795), RailPressureValue);
            }
        }

        public string RailPressureLabel
        {
            get
            {
                return string.Format(StringTable.GetString(4313), RailPressureValue);
            }
        }
        public double RailPressureReading
        {
            get
            {
                return RailPressureValue;
            }
        }

        public static string MaximumText
        {
            get
            {
                return string.Format(StringTable.GetString(5638), maximumObserved);
            }
        }

        public static string MinimumText
        {
            get
            {
                return string.Format(StringTable.GetString(5638), minimumObserved);
            }
        }

        public static string AverageText
        {
            get
            {
                return string.Format(StringTable.GetString(5638), averageObserved);
            }
        }

        public FuelRailPressureSensor(Sensor sensorType, int value) : base(sensorType, value)
        {
            displayName = StringTable.GetString(1816);
            unitSymbol = System.Convert.ToString('°');
            // These literal bounds equal the decoded values of raw 65535 and raw 0.
            scaleMaximum = 301.992;
            scaleMinimum = -210;
            description = StringTable.GetString(5703);
            scaleStep = 20;
            sampleCount++;
            // The first sample seeds both extremes; without it the initial zero would persist as
            // the minimum or maximum whenever all readings fall on one side of zero.
            if (sampleCount == 1)
            {
                minimumObserved = RailPressureValue;
                maximumObserved = RailPressureValue;
            }
            if (RailPressureValue < minimumObserved)
                minimumObserved = RailPressureValue;
            if (RailPressureValue > maximumObserved)
                maximumObserved = RailPressureValue;
            sampleTotal += RailPressureValue;
            // While the running total is exactly zero, for example after readings of 5 and -5, the
            // average keeps its previous value.
            if (sampleTotal != 0)
                if (sampleCount > 0)
                    averageObserved = sampleTotal / sampleCount;
        }

        public FuelRailPressureSensor(byte[] data) : base(data)
        {
            sensor = (Sensor)(data[0] - 1);
            displayName = StringTable.GetString(1816);
            unitSymbol = System.Convert.ToString('°');
            dataByteA = data[1];
            dataByteB = data[2];
            // Shift binds tighter than OR, so this is (A << 8) | B; data needs at least three
            // elements.
            rawValue = dataByteA << 8 | dataByteB;
            scaleMaximum = 301.992;
            scaleMinimum = -210;
            description = StringTable.GetString(5703);
            scaleStep = 20;
            sampleCount++;
            if (sampleCount == 1)
            {
                minimumObserved = RailPressureValue;
                maximumObserved = RailPressureValue;
            }
            if (RailPressureValue < minimumObserved)
                minimumObserved = RailPressureValue;
            if (RailPressureValue > maximumObserved)
                maximumObserved = RailPressureValue;
            sampleTotal += RailPressureValue;
            if (sampleTotal != 0)
                if (sampleCount > 0)
                    averageObserved = sampleTotal / sampleCount;
        }
    }
}
