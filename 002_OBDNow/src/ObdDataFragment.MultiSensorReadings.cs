/*
 * Turns sensor events into report rows. Each handler except OnIdle builds an ItemDetails and
 * passes it to ReportSink.UpsertItem. The row key is always Lookup(9414) plus the event's sensor
 * id. The label usually starts from the event name and gains one looked-up fragment per set flag.
 * The value text joins the matching readings with a looked-up separator. OnStatusChanged and
 * OnLimitReached then cut the label back at the last occurrence of the marker Lookup(10560).
 * OnSummaryUpdated is the only handler that can return without sending a row.
 */
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Uses the seven-argument ItemDetails form. The three mode strings are read through the
        /// ActualTorqueData type rather than from e, so they come from static members and are the
        /// same for every event.
        /// </summary>
        internal void OnModeChanged(object sender, ActualTorqueData e)
        {
            string firstMode = ActualTorqueData.MaximumIntakeTemperatureText.ToString();
            string secondMode = ActualTorqueData.MinimumIntakeTemperatureText.ToString();
            string thirdMode = ActualTorqueData.AverageIntakeTemperatureText.ToString();
            // This key is built the same way in every handler, so all events from one sensor reach
            // UpsertItem under one key.
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.IntakeTemperatureText, firstMode, secondMode, thirdMode);
            ReportSink.UpsertItem(item);
        }

        internal void OnFaultRaised(object sender, FaultRaisedArgs e)
        {
            // Uses the four-argument form, with the pressure display text as the value column.
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Name, e.Unit, e.PressureDisplayText);
            ReportSink.UpsertItem(item);
        }

        internal void OnStatusChanged(object sender, FormattedArgs e)
        {
            // The label starts as the name plus a suffix and gains one fragment per set bit,
            // checked in order from bit 0 to bit 4.
            string text = e.Name + ResourceStrings.Lookup(11855);
            string text2 = string.Empty;
            if (e.IsBit0Set)
            {
                text += ResourceStrings.Lookup(10569);
                // text2 is still empty at this point, so the first status is taken without a
                // separator.
                text2 += string.IsNullOrEmpty(text2) ? e.Test1Status : ResourceStrings.Lookup(10564) + e.Test1Status;
            }
            if (e.IsBit1Set)
            {
                // The fragment chosen depends on whether the label built so far already contains
                // the marker Lookup(10560). The result therefore depends on which earlier bits
                // were set.
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10412) : ResourceStrings.Lookup(10590);
                // Later values are prefixed with the separator Lookup(10564). With bits 0 and 2
                // set, the value is Test1Status, separator, Test3Status.
                text2 += string.IsNullOrEmpty(text2) ? e.Test2Status : ResourceStrings.Lookup(10564) + e.Test2Status;
            }
            if (e.IsBit2Set)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10376) : ResourceStrings.Lookup(10425);
                text2 += string.IsNullOrEmpty(text2) ? e.Test3Status : ResourceStrings.Lookup(10564) + e.Test3Status;
            }
            if (e.IsBit3Set)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10476) : ResourceStrings.Lookup(10390);
                text2 += string.IsNullOrEmpty(text2) ? e.Test4Status : ResourceStrings.Lookup(10564) + e.Test4Status;
            }
            if (e.IsBit4Set)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10465) : ResourceStrings.Lookup(10465);
                text2 += string.IsNullOrEmpty(text2) ? e.ReadinessCode : ResourceStrings.Lookup(10564) + e.ReadinessCode;
            }
            // Drops the last marker and everything after it. For a label Name+S+F1+M+F2+M, where M
            // is the marker, the result is Name+S+F1+M+F2. If no marker is present, the label is
            // left whole.
            int index = text.LastIndexOf(ResourceStrings.Lookup(10560));
            if (index != -1)
            {
                text = text.Substring(0, index);
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Unit, text2);
            ReportSink.UpsertItem(item);
        }

        private void OnTimeoutRaised(object sender, PrefixedArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            // The first flag takes priority over the second. If neither is set, a row with an
            // empty label is still upserted. text2 is never assigned, so the value column is
            // empty.
            if (e.IsFirstFlagSet)
            {
                text = e.Name + ResourceStrings.Lookup(10484);
            }
            else if (e.IsSecondFlagSet)
            {
                text = e.Name + ResourceStrings.Lookup(10481);
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Unit, text2);
            ReportSink.UpsertItem(item);
        }

        internal void OnIdle(object sender, IdleArgs e)
        {
        }

        internal void OnLimitReached(object sender, LimitReachedArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            // Follows the same pattern as OnStatusChanged, but with two flags and two temperature
            // readings.
            if (e.FirstFlagSet)
            {
                text = e.Name + ResourceStrings.Lookup(10446);
                text2 = e.FirstTemperatureText;
            }
            if (e.SecondFlagSet)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                // When both flags are set, the value is FirstTemperatureText, separator,
                // SecondTemperatureText.
                text2 += string.IsNullOrEmpty(text2) ? e.SecondTemperatureText : ResourceStrings.Lookup(10564) + e.SecondTemperatureText;
            }
            // Uses the same marker trim as OnStatusChanged, so any trailing marker segment is
            // removed before the row is sent.
            int index = text.LastIndexOf(ResourceStrings.Lookup(10560));
            if (index != -1)
            {
                text = text.Substring(0, index);
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Unit, text2);
            ReportSink.UpsertItem(item);
        }

        private void OnAlertRaised(object sender, AlertRaisedArgs e)
        {
            // The label is the name plus one fragment for each sensor present, checked in order
            // from sensor 1 to sensor 6.
            string text = e.Name;
            string text2 = string.Empty;
            if (e.HasSensor1)
            {
                text += ResourceStrings.Lookup(10461);
                text2 = e.Sensor1Text;
            }
            if (e.HasSensor2)
            {
                text += ResourceStrings.Lookup(10455);
                // From sensor 2 onward, each reading is appended after the separator
                // Lookup(13638), whether or not text2 is still empty at that point.
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Sensor2Text;
            }
            if (e.HasSensor3)
            {
                text += ResourceStrings.Lookup(10449);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Sensor3Text;
            }
            if (e.HasSensor4)
            {
                text += ResourceStrings.Lookup(10283);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Sensor4Text;
            }
            if (e.HasSensor5)
            {
                text += ResourceStrings.Lookup(10277);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Sensor5Text;
            }
            if (e.HasSensor6)
            {
                text += ResourceStrings.Lookup(10303);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Sensor6Text;
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Unit, text2);
            ReportSink.UpsertItem(item);
        }

        internal void OnSummaryUpdated(object sender, LabelArgs e)
        {
            string primary = string.Empty;
            string detail = string.Empty;
            string extra = string.Empty;
            // The Flag1 group takes priority over the Flag4 group. The sub-flags are read only
            // inside the chosen group, and any that are not set leave their slot as an empty
            // string.
            if (e.HasFlag1)
            {
                primary = e.Flag1Text;
                if (e.HasFlag2)
                {
                    detail = e.Flag2Text;
                }
                if (e.HasFlag3)
                {
                    extra = e.FirstPercentText;
                }
            }
            else if (e.HasFlag4)
            {
                primary = e.Flag4Text;
                if (e.HasFlag5)
                {
                    detail = e.Flag5Text;
                }
                if (e.HasFlag6)
                {
                    extra = e.SecondPercentText;
                }
            }
            else
            {
                // With neither group flag set, no ItemDetails is built and UpsertItem is not
                // called for this event.
                return;
            }
            string text = e.Name + ResourceStrings.Lookup(10297);
            // primary, detail and extra are format arguments 0, 1 and 2 of the looked-up format
            // string. How they are laid out depends on that string.
            string text2 = string.Format(ResourceStrings.Lookup(10271), primary, detail, extra);
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Unit, text2);
            ReportSink.UpsertItem(item);
        }

        internal void OnRangeChanged(object sender, DtcStatusArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            // Each of the four slots pairs a low bit (1, 2, 4 or 8) with a high bit (16, 32, 64 or
            // 128). Either bit adds that slot's temperature to the value text, and the low bit
            // takes priority when choosing the label fragment.
            if (e.HasStatusBit1 || e.HasStatusBit16)
            {
                text2 = e.Temperature1Text;
                if (e.HasStatusBit1)
                {
                    text = e.Name + ResourceStrings.Lookup(10348);
                }
                else if (e.HasStatusBit16)
                {
                    text = e.Name + ResourceStrings.Lookup(10363);
                }
            }
            if (e.HasStatusBit2 || e.HasStatusBit32)
            {
                text2 += string.IsNullOrEmpty(text2) ? e.Temperature2Text : ResourceStrings.Lookup(10564) + e.Temperature2Text;
                if (e.HasStatusBit2)
                {
                    // The first fragment added is preceded by the name, and later ones by the
                    // separator. With bits 2 and 64 set, the label is Name, L(10311), separator,
                    // L(11185), and the value is Temperature2Text, separator, Temperature3Text.
                    text += (string.IsNullOrEmpty(text) ? e.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(10311);
                }
                else
                {
                    text += (string.IsNullOrEmpty(text) ? e.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(10326);
                }
            }
            if (e.HasStatusBit4 || e.HasStatusBit64)
            {
                text2 += string.IsNullOrEmpty(text2) ? e.Temperature3Text : ResourceStrings.Lookup(10564) + e.Temperature3Text;
                if (e.HasStatusBit4)
                {
                    text += (string.IsNullOrEmpty(text) ? e.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11170);
                }
                else if (e.HasStatusBit64)
                {
                    text += (string.IsNullOrEmpty(text) ? e.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11185);
                }
            }
            if (e.HasStatusBit8 || e.HasStatusBit128)
            {
                text2 += string.IsNullOrEmpty(text2) ? e.Temperature4Text : ResourceStrings.Lookup(10564) + e.Temperature4Text;
                if (e.HasStatusBit8)
                {
                    text += (string.IsNullOrEmpty(text) ? e.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11165);
                }
                else if (e.HasStatusBit128)
                {
                    text += (string.IsNullOrEmpty(text) ? e.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11244);
                }
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Unit, text2);
            ReportSink.UpsertItem(item);
        }

        private void OnDiagnosticRaised(object sender, DiagnosticRaisedArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            // The non-short-circuit | evaluates both flags, but the boolean result is the same as
            // with ||.
            if (e.HasPercentFlag1 | e.HasPercentFlag2)
            {
                text = e.Name + ResourceStrings.Lookup(11256);
                text2 = e.Percent1Text + ResourceStrings.Lookup(13638) + e.Percent2Text;
            }
            // When both groups are set, this assignment replaces the label and value from the
            // first group. If neither group is set, the row is upserted with an empty label and
            // value.
            if (e.HasPercentFlag4 | e.HasPercentFlag8)
            {
                text = e.Name + ResourceStrings.Lookup(11215);
                text2 = e.Percent3Text + ResourceStrings.Lookup(13638) + e.Percent4Text;
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Unit, text2);
            ReportSink.UpsertItem(item);
        }
    }
}
