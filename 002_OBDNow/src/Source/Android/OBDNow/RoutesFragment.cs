using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        internal void OnModeChanged(object sender, ActualTorqueData e)
        {
            string firstMode = ActualTorqueData.FirstMode.ToString();
            string secondMode = ActualTorqueData.SecondMode.ToString();
            string thirdMode = ActualTorqueData.ThirdMode.ToString();
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Description, e.Units, e.Torque, firstMode, secondMode, thirdMode);
            ReportSink.UpsertItem(item);
        }

        internal void OnFaultRaised(object sender, FaultRaisedArgs e)
        {
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), e.Description, e.Units, e.Fault);
            ReportSink.UpsertItem(item);
        }

        internal void OnStatusChanged(object sender, FormattedArgs e)
        {
            string text = e.Description + ResourceStrings.Lookup(11855);
            string text2 = string.Empty;
            if (e.HasPart1)
            {
                text += ResourceStrings.Lookup(10569);
                text2 += string.IsNullOrEmpty(text2) ? e.Part1 : ResourceStrings.Lookup(10564) + e.Part1;
            }
            if (e.HasPart2)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10412) : ResourceStrings.Lookup(10590);
                text2 += string.IsNullOrEmpty(text2) ? e.Part2 : ResourceStrings.Lookup(10564) + e.Part2;
            }
            if (e.HasPart3)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10376) : ResourceStrings.Lookup(10425);
                text2 += string.IsNullOrEmpty(text2) ? e.Part3 : ResourceStrings.Lookup(10564) + e.Part3;
            }
            if (e.HasPart4)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10476) : ResourceStrings.Lookup(10390);
                text2 += string.IsNullOrEmpty(text2) ? e.Part4 : ResourceStrings.Lookup(10564) + e.Part4;
            }
            if (e.HasPart5)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10465) : ResourceStrings.Lookup(10465);
                text2 += string.IsNullOrEmpty(text2) ? e.Part5 : ResourceStrings.Lookup(10564) + e.Part5;
            }
            int index = text.LastIndexOf(ResourceStrings.Lookup(10560));
            if (index != -1)
            {
                text = text.Substring(0, index);
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Units, text2);
            ReportSink.UpsertItem(item);
        }

        private void OnTimeoutRaised(object sender, PrefixedArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            if (e.FirstFlag)
            {
                text = e.Description + ResourceStrings.Lookup(10484);
            }
            else if (e.SecondFlag)
            {
                text = e.Description + ResourceStrings.Lookup(10481);
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Units, text2);
            ReportSink.UpsertItem(item);
        }

        internal void OnIdle(object sender, IdleArgs e)
        {
        }

        internal void OnLimitReached(object sender, LimitReachedArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            if (e.HasFirstLimit)
            {
                text = e.Description + ResourceStrings.Lookup(10446);
                text2 = e.FirstLimit;
            }
            if (e.HasSecondLimit)
            {
                text += text.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                text2 += string.IsNullOrEmpty(text2) ? e.SecondLimit : ResourceStrings.Lookup(10564) + e.SecondLimit;
            }
            int index = text.LastIndexOf(ResourceStrings.Lookup(10560));
            if (index != -1)
            {
                text = text.Substring(0, index);
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Units, text2);
            ReportSink.UpsertItem(item);
        }

        private void OnAlertRaised(object sender, AlertRaisedArgs e)
        {
            string text = e.Description;
            string text2 = string.Empty;
            if (e.HasAlert1)
            {
                text += ResourceStrings.Lookup(10461);
                text2 = e.Alert1;
            }
            if (e.HasAlert2)
            {
                text += ResourceStrings.Lookup(10455);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Alert2;
            }
            if (e.HasAlert3)
            {
                text += ResourceStrings.Lookup(10449);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Alert3;
            }
            if (e.HasAlert4)
            {
                text += ResourceStrings.Lookup(10283);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Alert4;
            }
            if (e.HasAlert5)
            {
                text += ResourceStrings.Lookup(10277);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Alert5;
            }
            if (e.HasAlert6)
            {
                text += ResourceStrings.Lookup(10303);
                text2 = text2 + ResourceStrings.Lookup(13638) + e.Alert6;
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Units, text2);
            ReportSink.UpsertItem(item);
        }

        internal void OnSummaryUpdated(object sender, LabelArgs e)
        {
            string primary = string.Empty;
            string detail = string.Empty;
            string extra = string.Empty;
            if (e.HasPrimary)
            {
                primary = e.PrimaryText;
                if (e.HasPrimaryDetail)
                {
                    detail = e.PrimaryDetail;
                }
                if (e.HasPrimaryExtra)
                {
                    extra = e.ExtraText;
                }
            }
            else if (e.HasSecondary)
            {
                primary = e.SecondaryText;
                if (e.HasSecondaryDetail)
                {
                    detail = e.SecondaryDetail;
                }
                if (e.HasSecondaryExtra)
                {
                    extra = e.ExtraText;
                }
            }
            else
            {
                return;
            }
            string text = e.Description + ResourceStrings.Lookup(10297);
            string text2 = string.Format(ResourceStrings.Lookup(10271), primary, detail, extra);
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Units, text2);
            ReportSink.UpsertItem(item);
        }

        internal void OnRangeChanged(object sender, DtcStatusArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            if (e.FirstActive || e.FirstAlternate)
            {
                text2 = e.FirstText;
                if (e.FirstActive)
                {
                    text = e.Description + ResourceStrings.Lookup(10348);
                }
                else if (e.FirstAlternate)
                {
                    text = e.Description + ResourceStrings.Lookup(10363);
                }
            }
            if (e.SecondActive || e.SecondAlternate)
            {
                text2 = e.SecondText;
                if (e.SecondActive)
                {
                    text = e.Description + ResourceStrings.Lookup(10311);
                }
                else
                {
                    text = e.Description + ResourceStrings.Lookup(10326);
                }
            }
            if (e.ThirdActive || e.ThirdAlternate)
            {
                text2 = e.ThirdText;
                if (e.ThirdActive)
                {
                    text = e.Description + ResourceStrings.Lookup(11170);
                }
                else if (e.ThirdAlternate)
                {
                    text = e.Description + ResourceStrings.Lookup(11185);
                }
            }
            if (e.FourthActive || e.FourthAlternate)
            {
                text2 = e.FourthText;
                if (e.FourthActive)
                {
                    text = e.Description + ResourceStrings.Lookup(11165);
                }
                else if (e.FourthAlternate)
                {
                    text = e.Description + ResourceStrings.Lookup(11244);
                }
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Units, text2);
            ReportSink.UpsertItem(item);
        }

        private void OnDiagnosticRaised(object sender, DiagnosticRaisedArgs e)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            if (e.FirstA | e.FirstB)
            {
                text = e.Description + ResourceStrings.Lookup(11256);
                text2 = e.FirstLeft + ResourceStrings.Lookup(13638) + e.FirstRight;
            }
            if (e.SecondA | e.SecondB)
            {
                text = e.Description + ResourceStrings.Lookup(11215);
                text2 = e.SecondLeft + ResourceStrings.Lookup(13638) + e.SecondRight;
            }
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + e.Sensor.ToString(), text, e.Units, text2);
            ReportSink.UpsertItem(item);
        }
    }
}
