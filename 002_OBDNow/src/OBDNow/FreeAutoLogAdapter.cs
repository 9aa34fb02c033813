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
        private void SendDtcReport(object sender, DtcReport report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.HasFirstGroup)
            {
                sSensorType += ResourceStrings.Lookup(10965);
                sSensorValue += report.FirstGroupText;
            }

            if(report.HasSecondGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.SecondGroupText : ResourceStrings.Lookup(10564) + report.SecondGroupText;
            }

            if(report.HasThirdGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.ThirdGroupText : ResourceStrings.Lookup(10564) + report.ThirdGroupText;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.SensorType, sSensorType, report.TimeStart, sSensorValue));
        }

        private void SendPendingDtcReport(object sender, PendingDtcReport report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.HasFirstGroup)
            {
                sSensorType += ResourceStrings.Lookup(10965);
                sSensorValue += report.FirstGroupText;
            }

            if(report.HasSecondGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.SecondGroupText : ResourceStrings.Lookup(10564) + report.SecondGroupText;
            }

            if(report.HasThirdGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.ThirdGroupText : ResourceStrings.Lookup(10564) + report.ThirdGroupText;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.SensorType, sSensorType, report.TimeStart, sSensorValue));
        }

        private void SendFreezeFrameReport(object sender, FreezeFrameReport report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.HasFirstGroup)
            {
                sSensorType += ResourceStrings.Lookup(10761);
                sSensorValue = report.FirstGroupText;
            }

            if(report.HasSecondGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(312) : ResourceStrings.Lookup(10311);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.SecondGroupText : ResourceStrings.Lookup(10564) + report.SecondGroupText;
            }

            if(report.HasThirdGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(263) : ResourceStrings.Lookup(11170);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.ThirdGroupText : ResourceStrings.Lookup(10564) + report.ThirdGroupText;
            }

            if(report.HasFourthGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(278) : ResourceStrings.Lookup(11165);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.FourthGroupText : ResourceStrings.Lookup(10564) + report.FourthGroupText;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.SensorType, sSensorType, report.TimeStart, sSensorValue));
        }

        private void SendReadinessReport(object sender, EngineLoadEventArgs2 report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.HasFirstGroup)
            {
                sSensorType += ResourceStrings.Lookup(10818);
                sSensorValue = report.FirstGroupText;
            }

            if(report.HasSecondGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10833) : ResourceStrings.Lookup(10840);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.SecondGroupText : ResourceStrings.Lookup(10564) + report.SecondGroupText;
            }

            if(report.HasThirdGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5566) : ResourceStrings.Lookup(5545);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.ThirdGroupText : ResourceStrings.Lookup(10564) + report.ThirdGroupText;
            }

            if(report.HasFourthGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5505) : ResourceStrings.Lookup(5554);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.FourthGroupText : ResourceStrings.Lookup(10564) + report.FourthGroupText;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.SensorType, sSensorType, report.TimeStart, sSensorValue));
        }

        private void SendVinReport(object sender, ManifoldPressureEventArgs report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);

            if(report.IsFirstCondition)
            {
                sSensorType += ResourceStrings.Lookup(11256);
            }
            else if(report.IsSecondCondition)
            {
                sSensorType += ResourceStrings.Lookup(11215);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.SensorType, sSensorType, report.TimeStart, report.Text));
        }

        private void SendCapabilityReport(object sender, CapabilityReport report)
        {
            string sSensorValue = string.Empty;
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);

            if(report.IsSupported)
            {
                sSensorType += ResourceStrings.Lookup(5615);
            }
            else
            {
                sSensorType += ResourceStrings.Lookup(5608);
            }

            sSensorType += ResourceStrings.Lookup(5629);
            sSensorValue = report.Text;

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.SensorType, sSensorType, report.TimeStart, sSensorValue));
        }

        private void SendLiveDataReport(object sender, LiveDataReport report)
        {
            string sSensorType = report.Name + ResourceStrings.Lookup(11855);
            string sSensorValue = string.Empty;

            if(report.HasFirstGroup)
            {
                sSensorType += ResourceStrings.Lookup(5589);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.FirstGroupText : ResourceStrings.Lookup(10564) + report.FirstGroupText;
            }

            if(report.HasSecondGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5436) : ResourceStrings.Lookup(5415);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.SecondGroupText : ResourceStrings.Lookup(10564) + report.SecondGroupText;
            }

            if(report.HasThirdGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5379) : ResourceStrings.Lookup(5424);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.ThirdGroupText : ResourceStrings.Lookup(10564) + report.ThirdGroupText;
            }

            if(report.HasFourthGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5479) : ResourceStrings.Lookup(5397);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.FourthGroupText : ResourceStrings.Lookup(10564) + report.FourthGroupText;
            }

            if(report.HasFifthGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5446) : ResourceStrings.Lookup(5496);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.FifthGroupText : ResourceStrings.Lookup(10564) + report.FifthGroupText;
            }

            if(report.HasSixthGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5311) : ResourceStrings.Lookup(5459);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.SixthGroupText : ResourceStrings.Lookup(10564) + report.SixthGroupText;
            }

            if(report.HasSeventhGroup)
            {
                sSensorType += sSensorType.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(5266) : ResourceStrings.Lookup(5258);
                sSensorValue += string.IsNullOrEmpty(sSensorValue) ? report.SeventhGroupText : ResourceStrings.Lookup(10564) + report.SeventhGroupText;
            }

            int nIndexSensorType = sSensorType.LastIndexOf(ResourceStrings.Lookup(10560));

            if(nIndexSensorType != -1)
            {
                sSensorType = sSensorType.Substring(0, nIndexSensorType);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + report.SensorType, sSensorType, report.TimeStart, sSensorValue));
        }
    }

    class SensorViewHolder : Java.Lang.Object
    {
        // Your adapter views to re-use
        public TextView LabelText { get; set; }
        public TextView ValueText { get; set; }
    }
}
