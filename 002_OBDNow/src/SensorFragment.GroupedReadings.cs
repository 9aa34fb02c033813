/*
 * Turns each kind of report object into one list row that names only the readings the report marks
 * as present. Each handler builds a type text from the report name plus a fixed lookup string, and
 * adds one localized segment for each set flag. The matching reading text goes into the value
 * text, with the Lookup(10564) string between readings after the first. Segment wording depends on
 * whether the Lookup(10560) text already occurs, and the type text is cut at its last occurrence
 * before an ItemDetails is passed to AddItemToAdapter.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Fragment = Android.Support.V4.App.Fragment;

using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    partial class SensorFragment : Fragment
    {
        /// <summary>
        /// Builds one row from a DtcReport. It checks up to three flags, in the fixed order Flag1,
        /// Flag2, Flag4, so the value parts keep that order; the sender argument is not read.
        /// </summary>
        private void SendDtcReport(object sender, DtcReport report)
        {
            // Every row's type text starts with the report name followed by the Lookup(11855)
            // string, even when no flag is set.
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            // The value is still empty here, so the first reading needs no joining string.
            if(report.Flag1Set)
            {
                sSensorType += ResourceStrings.Lookup(10965);
                sSensorValue += report.Pressure1Text;
            }

            if(report.Flag2Set)
            {
                // Each segment has two wordings, and the choice depends on whether the
                // Lookup(10560) text is already anywhere in the type text, name prefix included.
                // Earlier segments can therefore change how later ones read.
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                // Example: with Flag1 and Flag2 set, the value becomes Pressure1Text +
                // Lookup(10564) + Pressure2Text. With only Flag2 set, it is just Pressure2Text.
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Pressure2Text : ResourceStrings.Lookup(10564) + report.Pressure2Text;
            }

            if(report.Flag4Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Pressure3Text : ResourceStrings.Lookup(10564) + report.Pressure3Text;
            }

            // LastIndexOf searches the whole type text, prefix included, and returns -1 when the
            // text is absent.
            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                // Drops the last Lookup(10560) occurrence and everything after it. When the text
                // is absent, the type text is kept as built.
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            // The row label is Lookup(9414) followed by the sensor, then come the assembled type
            // text, the report's unit and the joined value. If no flag is set, the value is an
            // empty string.
            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.Sensor, sSensorType, report.Unit, sSensorValue));
        }

        /// <summary>
        /// Same steps as SendDtcReport, but for a PendingDtcReport, reading the three rail pressure
        /// texts in place of the pressure texts.
        /// </summary>
        private void SendPendingDtcReport(object sender, PendingDtcReport report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.Flag1Set)
            {
                sSensorType += ResourceStrings.Lookup(10965);
                sSensorValue += report.RailPressure1Text;
            }

            if(report.Flag2Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.RailPressure2Text : ResourceStrings.Lookup(10564) + report.RailPressure2Text;
            }

            if(report.Flag4Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.RailPressure3Text : ResourceStrings.Lookup(10564) + report.RailPressure3Text;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.Sensor, sSensorType, report.Unit, sSensorValue));
        }

        /// <summary>
        /// Handles up to four channels, in the order 1 to 4. Each channel uses its own pair of
        /// segment wordings, picked by the same Contains test.
        /// </summary>
        private void SendFreezeFrameReport(object sender, FreezeFrameReport report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.Channel1Set)
            {
                sSensorType += ResourceStrings.Lookup(10761);
                // Plain assignment gives the same result as appending here, because the value is
                // still empty at this point.
                sSensorValue = report.Channel1Text;
            }

            if(report.Channel2Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(312) : ResourceStrings.Lookup(10311);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Channel2Text : ResourceStrings.Lookup(10564) + report.Channel2Text;
            }

            if(report.Channel3Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(263) : ResourceStrings.Lookup(11170);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Channel3Text : ResourceStrings.Lookup(10564) + report.Channel3Text;
            }

            if(report.Channel4Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(278) : ResourceStrings.Lookup(11165);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Channel4Text : ResourceStrings.Lookup(10564) + report.Channel4Text;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.Sensor, sSensorType, report.Unit, sSensorValue));
        }

        /// <summary>
        /// Handles four flags, in the order Flag1, Flag2, Flag4, Flag8. They map to Value1Text,
        /// Value2Text, PercentText and RuntimeText, in that order in the value.
        /// </summary>
        private void SendReadinessReport(object sender, EngineLoadEventArgs2 report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.Flag1Set)
            {
                sSensorType += ResourceStrings.Lookup(10818);
                sSensorValue = report.Value1Text;
            }

            if(report.Flag2Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10833) : ResourceStrings.Lookup(10840);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Value2Text : ResourceStrings.Lookup(10564) + report.Value2Text;
            }

            if(report.Flag4Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5566) : ResourceStrings.Lookup(5545);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.PercentText : ResourceStrings.Lookup(10564) + report.PercentText;
            }

            if(report.Flag8Set)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5505) : ResourceStrings.Lookup(5554);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.RuntimeText : ResourceStrings.Lookup(10564) + report.RuntimeText;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.Sensor, sSensorType, report.Unit, sSensorValue));
        }

        /// <summary>
        /// Adds at most one segment. Flag1Set wins over Flag2Set, and if neither is set, no segment
        /// is added.
        /// </summary>
        private void SendVinReport(object sender, ManifoldPressureEventArgs report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);

            if(report.Flag1Set)
            {
                sSensorType += ResourceStrings.Lookup(11256);
            }
            else if(report.Flag2Set)
            {
                sSensorType += ResourceStrings.Lookup(11215);
            }

            // The value is always Value1Text, whatever the flags say. No trimming step runs here,
            // so the type text is kept as built.
            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.Sensor, sSensorType, report.Unit, report.Value1Text));
        }

        /// <summary>
        /// Always adds exactly one of two segments, picked by Group1Bit0, and then the Lookup(5629)
        /// string. The value is always Reading1Text.
        /// </summary>
        private void SendCapabilityReport(object sender, CapabilityReport report)
        {
            string sSensorValue = string.Empty;
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);

            if(report.Group1Bit0)
            {
                sSensorType += ResourceStrings.Lookup(5615);
            }
            else
            {
                sSensorType += ResourceStrings.Lookup(5608);
            }

            sSensorType += ResourceStrings.Lookup(5629);
            sSensorValue = report.Reading1Text;

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.Sensor, sSensorType, report.Unit, sSensorValue));
        }

        /// <summary>
        /// Checks seven bits, Group1Bit0 to Group1Bit6, in order. Each one adds a segment and one
        /// of Status1Text to Status4Text, LoadText, RuntimeText or DistanceText.
        /// </summary>
        private void SendLiveDataReport(object sender, LiveDataReport report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.Group1Bit0)
            {
                sSensorType += ResourceStrings.Lookup(5589);
                // The IsNullOrEmpty test is always true for this first bit, so Status1Text is
                // stored without a joining string.
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Status1Text : ResourceStrings.Lookup(10564) + report.Status1Text;
            }

            if(report.Group1Bit1)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5436) : ResourceStrings.Lookup(5415);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Status2Text : ResourceStrings.Lookup(10564) + report.Status2Text;
            }

            if(report.Group1Bit2)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5379) : ResourceStrings.Lookup(5424);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Status3Text : ResourceStrings.Lookup(10564) + report.Status3Text;
            }

            if(report.Group1Bit3)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5479) : ResourceStrings.Lookup(5397);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.Status4Text : ResourceStrings.Lookup(10564) + report.Status4Text;
            }

            if(report.Group1Bit4)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5446) : ResourceStrings.Lookup(5496);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.LoadText : ResourceStrings.Lookup(10564) + report.LoadText;
            }

            if(report.Group1Bit5)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5311) : ResourceStrings.Lookup(5459);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.RuntimeText : ResourceStrings.Lookup(10564) + report.RuntimeText;
            }

            if(report.Group1Bit6)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5266) : ResourceStrings.Lookup(5258);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.DistanceText : ResourceStrings.Lookup(10564) + report.DistanceText;
            }

            // Like the other multi-flag handlers, this cuts the type text at the last
            // Lookup(10560) occurrence before the row is added.
            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.Sensor, sSensorType, report.Unit, sSensorValue));
        }
    }

    /// <summary>
    /// Holds the label and value TextViews of one row so they can be reused. Deriving from
    /// Java.Lang.Object lets an instance be passed to Android APIs that take Java objects.
    /// </summary>
    class SensorViewHolder : Java.Lang.Object
    {
        // Your adapter views to re-use
        public TextView LabelText { get; set; }
        public TextView ValueText { get; set; }
    }
}
