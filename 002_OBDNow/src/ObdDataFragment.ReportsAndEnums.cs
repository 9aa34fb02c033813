/*
 * Turns typed report event arguments into display entries. Each handler builds a one-line label
 * from the report name plus resource fragments picked by the report's flag bits, and joins the
 * matching per-flag texts into a detail string. It then passes an ItemDetails built from these to
 * ReportSink.UpsertItem. All wording comes from ResourceStrings.Lookup by number. The multi-flag
 * handlers share one pattern: the fragment appended for a flag depends on whether the lookup 10560
 * text is already in the label, and at the end the label is cut at its last occurrence of that
 * text.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using com.cynotec.OBDIIAndroid;
using System;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Handles a report with up to four channel flags, checked in order 1 to 4 so label
        /// fragments and detail texts appear in channel order. With no flag set, the label is just
        /// the name plus the lookup 11855 text and the details stay empty.
        /// </summary>
        internal void OnFuelReading(object sender, FreezeFrameReport report)
        {
            string details = string.Empty;
            // The label starts as the report name followed by the lookup 11855 text; each set flag
            // appends to it.
            string value = report.Name + ResourceStrings.Lookup(11855);
            if (report.Channel1Set)
            {
                // Channel 1 is checked first, so it appends without testing the label, and its
                // text simply replaces the empty details.
                value = value + ResourceStrings.Lookup(10761);
                details = report.Channel1Text;
            }
            if (report.Channel2Set)
            {
                // Each later channel has two possible fragments; which one is appended depends on
                // whether an earlier fragment already put the lookup 10560 text into the label.
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(10776) : ResourceStrings.Lookup(10311));
                // Detail texts are joined with the lookup 10564 text only between entries.
                // Channels 1 and 2 set give Channel1Text, separator, Channel2Text; only channel 2
                // set gives Channel2Text alone. If Channel1Text was empty, no separator precedes
                // Channel2Text either.
                details = details + ((String.IsNullOrEmpty(details)) ? report.Channel2Text : ResourceStrings.Lookup(10564) + report.Channel2Text);
            }
            if (report.Channel3Set)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(10854) : ResourceStrings.Lookup(11170));
                details = details + ((String.IsNullOrEmpty(details)) ? report.Channel3Text : ResourceStrings.Lookup(10564) + report.Channel3Text);
            }
            if (report.Channel4Set)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(10868) : ResourceStrings.Lookup(11165));
                details = details + ((String.IsNullOrEmpty(details)) ? report.Channel4Text : ResourceStrings.Lookup(10564) + report.Channel4Text);
            }
            // Cuts the label at the last lookup 10560 occurrence, dropping it and everything after
            // it. LastIndexOf returns -1 when the text is absent, and the label is then kept
            // whole.
            int num = value.LastIndexOf(ResourceStrings.Lookup(10560));
            if (num != -1)
            {
                value = value.Substring(0, num);
            }
            Sensor sensor = report.Sensor;
            // The item key is the lookup 9414 text plus the sensor's ToString, so reports for the
            // same sensor produce the same key; the unit is taken straight from the report.
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(9414) + sensor.ToString(), value, report.Unit, details);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Same build as OnFuelReading for a report whose flags are named 1, 2, 4 and 8, checked in
        /// that order. Their texts are Value1Text, Value2Text, PercentText and RuntimeText, joined
        /// in that order.
        /// </summary>
        internal void OnEngineLoadReading(object sender, EngineLoadEventArgs2 report)
        {
            string txt = string.Empty;
            string value = report.Name + ResourceStrings.Lookup(11855);
            if (report.Flag1Set)
            {
                value = value + ResourceStrings.Lookup(10818);
                txt = report.Value1Text;
            }
            if (report.Flag2Set)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(10833) : ResourceStrings.Lookup(10840));
                txt = txt + ((string.IsNullOrEmpty(txt)) ? report.Value2Text : ResourceStrings.Lookup(10564) + report.Value2Text);
            }
            if (report.Flag4Set)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5566) : ResourceStrings.Lookup(5545));
                txt = txt + ((string.IsNullOrEmpty(txt)) ? report.PercentText : ResourceStrings.Lookup(10564) + report.PercentText);
            }
            if (report.Flag8Set)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5505) : ResourceStrings.Lookup(5554));
                txt = txt + ((string.IsNullOrEmpty(txt)) ? report.RuntimeText : ResourceStrings.Lookup(10564) + report.RuntimeText);
            }
            int num = value.LastIndexOf(ResourceStrings.Lookup(10560));
            if (num != -1)
            {
                value = value.Substring(0, num);
            }
            Sensor sensor = report.Sensor;
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(9414) + sensor.ToString(), value, report.Unit, txt);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Appends at most one fragment. Flag1Set wins over Flag2Set because of the else-if, and
        /// with neither set the label is only the name and prefix. No trimming follows. Details are
        /// always Value1Text, whatever the flags.
        /// </summary>
        private void OnVoltageReading(object sender, ManifoldPressureEventArgs report)
        {
            string details = string.Empty;
            string txt = report.Name + ResourceStrings.Lookup(11855);
            if (report.Flag1Set)
            {
                txt = txt + ResourceStrings.Lookup(11256);
            }
            else if (report.Flag2Set)
            {
                txt = txt + ResourceStrings.Lookup(11215);
            }
            details = report.Value1Text;
            Sensor sensor = report.Sensor;
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(9414) + sensor.ToString(), txt, report.Unit, details);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Always appends exactly two fragments after the prefix: one of two chosen by Group1Bit0,
        /// then the lookup 5629 text. No trimming step follows, so the label keeps everything
        /// appended. Details are Reading1Text.
        /// </summary>
        internal void OnDiagnosticReading(object sender, CapabilityReport report)
        {
            string details = string.Empty;
            string txt = report.Name + ResourceStrings.Lookup(11855);
            if (report.Group1Bit0)
            {
                txt = txt + ResourceStrings.Lookup(5615);
            }
            else
            {
                txt = txt + ResourceStrings.Lookup(5608);
            }
            txt = txt + ResourceStrings.Lookup(5629);
            details = report.Reading1Text;
            Sensor sensor = report.Sensor;
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(9414) + sensor.ToString(), txt, report.Unit, details);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Same build as OnFuelReading across seven bits, Group1Bit0 to Group1Bit6. Each bit
        /// contributes its own text (Status1Text to Status4Text, LoadText, RuntimeText,
        /// DistanceText) in bit order.
        /// </summary>
        internal void OnSpeedReading(object sender, LiveDataReport report)
        {
            string txt = string.Empty;
            string value = report.Name + ResourceStrings.Lookup(11855);
            if (report.Group1Bit0)
            {
                value = value + ResourceStrings.Lookup(5589);
                // Details are still empty at this point, so this always yields Status1Text with no
                // separator.
                txt = txt + ((String.IsNullOrEmpty(txt)) ? report.Status1Text : ResourceStrings.Lookup(10564) + report.Status1Text);
            }
            if (report.Group1Bit1)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5436) : ResourceStrings.Lookup(5415));
                txt = txt + ((String.IsNullOrEmpty(txt)) ? report.Status2Text : ResourceStrings.Lookup(10564) + report.Status2Text);
            }
            if (report.Group1Bit2)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5379) : ResourceStrings.Lookup(5424));
                txt = txt + ((String.IsNullOrEmpty(txt)) ? report.Status3Text : ResourceStrings.Lookup(10564) + report.Status3Text);
            }
            if (report.Group1Bit3)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5479) : ResourceStrings.Lookup(5397));
                txt = txt + ((String.IsNullOrEmpty(txt)) ? report.Status4Text : ResourceStrings.Lookup(10564) + report.Status4Text);
            }
            if (report.Group1Bit4)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5446) : ResourceStrings.Lookup(5496));
                txt = txt + ((String.IsNullOrEmpty(txt)) ? report.LoadText : ResourceStrings.Lookup(10564) + report.LoadText);
            }
            if (report.Group1Bit5)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5311) : ResourceStrings.Lookup(5459));
                txt = txt + ((String.IsNullOrEmpty(txt)) ? report.RuntimeText : ResourceStrings.Lookup(10564) + report.RuntimeText);
            }
            if (report.Group1Bit6)
            {
                value = value + ((value.Contains(ResourceStrings.Lookup(10560))) ? ResourceStrings.Lookup(5266) : ResourceStrings.Lookup(5258));
                txt = txt + ((String.IsNullOrEmpty(txt)) ? report.DistanceText : ResourceStrings.Lookup(10564) + report.DistanceText);
            }
            // Same trim as in OnFuelReading; if no appended fragment contains the lookup 10560
            // text, the label stays as built.
            int num = value.LastIndexOf(ResourceStrings.Lookup(10560));
            if (num != -1)
            {
                value = value.Substring(0, num);
            }
            Sensor sensor = report.Sensor;
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(9414) + sensor.ToString(), value, report.Unit, txt);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Builds one text from the report's instant figure, the lookup 13638 text and a static
        /// average, each number placed through its own format string. The lookup 11957 key and
        /// lookup 5369 label are fixed.
        /// </summary>
        private void OnAdapterVersionReport(object sender, AdapterVersionArgs report)
        {
            // These two assignments change state held outside the report, so they persist after
            // this handler returns and apply on every receipt of this report.
            ObdInterpreter.Offset = 65.0;
            ObdInterpreter.ScaleFactor = 2.9;
            string txt = string.Format(ResourceStrings.Lookup(14951), report.InstantPer100Flow);
            // The average is read from a static member of AdapterVersionArgs, not from the report
            // instance passed in.
            txt = txt + ResourceStrings.Lookup(13638) + string.Format(ResourceStrings.Lookup(5336), AdapterVersionArgs.AverageFlowProp);
            // The seven-argument ItemDetails gets the key, the label, an empty unit, the formatted
            // text and three empty strings; the other two fuel-rate handlers pass the same key and
            // label.
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(11957), ResourceStrings.Lookup(5369), string.Empty, txt, string.Empty, string.Empty, string.Empty);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Same formatting as OnAdapterVersionReport, using InstantLitresPer100Km and the static
        /// FuelRateMafEventArgs.AverageLitresPer100Km. It does not touch the ObdInterpreter
        /// settings.
        /// </summary>
        private void OnProtocolReport(object sender, FuelRateMafEventArgs report)
        {
            string txt = string.Empty;
            txt = string.Format(ResourceStrings.Lookup(14951), report.InstantLitresPer100Km);
            txt = txt + ResourceStrings.Lookup(13638) + string.Format(ResourceStrings.Lookup(5336), FuelRateMafEventArgs.AverageLitresPer100Km);
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(11957), ResourceStrings.Lookup(5369), string.Empty, txt, string.Empty, string.Empty, string.Empty);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Third variant of the same item, using InstantPer100 and the static
        /// FuelRate5EEventArgs.AverageRateValue. It also leaves ObdInterpreter unchanged.
        /// </summary>
        private void OnStatusReport(object sender, FuelRate5EEventArgs report)
        {
            string txt = string.Empty;
            txt = string.Format(ResourceStrings.Lookup(14951), report.InstantPer100);
            txt = txt + ResourceStrings.Lookup(13638) + string.Format(ResourceStrings.Lookup(5336), FuelRate5EEventArgs.AverageRateValue);
            ItemDetails obj = new ItemDetails(ResourceStrings.Lookup(11957), ResourceStrings.Lookup(5369), string.Empty, txt, string.Empty, string.Empty, string.Empty);
            ReportSink.UpsertItem(obj);
        }
        /// <summary>
        /// Explicit values are 1, 10, 20, 30 and 40. The four aliases reuse the first four values,
        /// so Fastest equals ReadingModeSlot1 (1) and Slowest equals ReadingModeSlot4 (30), while
        /// ReadingModeSlot5 (40) has no alias. Because aliases share values, Enum.ToString on such
        /// a value may return either name, so compare values rather than names.
        /// </summary>
        internal enum ReadingMode
        {
            ReadingModeSlot1 = 0x1,
            ReadingModeSlot2 = 0xA,
            ReadingModeSlot3 = 0x14,
            ReadingModeSlot4 = 0x1E,
            ReadingModeSlot5 = 0x28,
            Slowest = ReadingModeSlot4, Slow2 = ReadingModeSlot3, Fast2 = ReadingModeSlot2, Fastest = ReadingModeSlot1
        }
        /// <summary>
        /// Members take implicit int values 0 to 32 in declaration order, 33 in all. Inserting or
        /// reordering members shifts the number of every later member, which matters wherever these
        /// values are stored or cast from integers.
        /// </summary>
        public enum SensorIdentifier//int
        {
            SensorId0,
            SensorId1,
            SensorId2,
            SensorId3,
            SensorId4,
            SensorId5,
            SensorId6,
            SensorId7,
            SensorId8,
            SensorId9,
            SensorId10,
            SensorId11,
            SensorId12,
            SensorId13,
            SensorId14,
            SensorId15,
            SensorId16,
            SensorId17,
            SensorId18,
            SensorId19,
            SensorId20,
            SensorId21,
            SensorId22,
            SensorId23,
            SensorId24,
            SensorId25,
            SensorId26,
            SensorId27,
            SensorId28,
            SensorId29,
            SensorId30,
            SensorId31,
            SensorId32
        }
        /// <summary>
        /// Same layout as SensorIdentifier: 33 members numbered 0 to 32 by position, so the
        /// declaration order fixes each value.
        /// </summary>
        public enum ParameterCode//int
        {
            ParameterCode0,
            ParameterCode1,
            ParameterCode2,
            ParameterCode3,
            ParameterCode4,
            ParameterCode5,
            ParameterCode6,
            ParameterCode7,
            ParameterCode8,
            ParameterCode9,
            ParameterCode10,
            ParameterCode11,
            ParameterCode12,
            ParameterCode13,
            ParameterCode14,
            ParameterCode15,
            ParameterCode16,
            ParameterCode17,
            ParameterCode18,
            ParameterCode19,
            ParameterCode20,
            ParameterCode21,
            ParameterCode22,
            ParameterCode23,
            ParameterCode24,
            ParameterCode25,
            ParameterCode26,
            ParameterCode27,
            ParameterCode28,
            ParameterCode29,
            ParameterCode30,
            ParameterCode31,
            ParameterCode32
        }
        /// <summary>
        /// Also 33 members valued 0 to 32 by position; adding a member anywhere but the end
        /// renumbers those after it.
        /// </summary>
        public enum FaultCode//int
        {
            FaultCode0,
            FaultCode1,
            FaultCode2,
            FaultCode3,
            FaultCode4,
            FaultCode5,
            FaultCode6,
            FaultCode7,
            FaultCode8,
            FaultCode9,
            FaultCode10,
            FaultCode11,
            FaultCode12,
            FaultCode13,
            FaultCode14,
            FaultCode15,
            FaultCode16,
            FaultCode17,
            FaultCode18,
            FaultCode19,
            FaultCode20,
            FaultCode21,
            FaultCode22,
            FaultCode23,
            FaultCode24,
            FaultCode25,
            FaultCode26,
            FaultCode27,
            FaultCode28,
            FaultCode29,
            FaultCode30,
            FaultCode31,
            FaultCode32
        }
        /// <summary>
        /// Implicit values 0 to 32 again; CommandCode0 is 0, the default of an uninitialised field
        /// of this type.
        /// </summary>
        public enum CommandCode//int
        {
            CommandCode0,
            CommandCode1,
            CommandCode2,
            CommandCode3,
            CommandCode4,
            CommandCode5,
            CommandCode6,
            CommandCode7,
            CommandCode8,
            CommandCode9,
            CommandCode10,
            CommandCode11,
            CommandCode12,
            CommandCode13,
            CommandCode14,
            CommandCode15,
            CommandCode16,
            CommandCode17,
            CommandCode18,
            CommandCode19,
            CommandCode20,
            CommandCode21,
            CommandCode22,
            CommandCode23,
            CommandCode24,
            CommandCode25,
            CommandCode26,
            CommandCode27,
            CommandCode28,
            CommandCode29,
            CommandCode30,
            CommandCode31,
            CommandCode32
        }
        /// <summary>
        /// Same positional numbering, 0 to 32, as the other code enums here.
        /// </summary>
        public enum ResponseCode//int
        {
            ResponseCode0,
            ResponseCode1,
            ResponseCode2,
            ResponseCode3,
            ResponseCode4,
            ResponseCode5,
            ResponseCode6,
            ResponseCode7,
            ResponseCode8,
            ResponseCode9,
            ResponseCode10,
            ResponseCode11,
            ResponseCode12,
            ResponseCode13,
            ResponseCode14,
            ResponseCode15,
            ResponseCode16,
            ResponseCode17,
            ResponseCode18,
            ResponseCode19,
            ResponseCode20,
            ResponseCode21,
            ResponseCode22,
            ResponseCode23,
            ResponseCode24,
            ResponseCode25,
            ResponseCode26,
            ResponseCode27,
            ResponseCode28,
            ResponseCode29,
            ResponseCode30,
            ResponseCode31,
            ResponseCode32
        }
    }
}
