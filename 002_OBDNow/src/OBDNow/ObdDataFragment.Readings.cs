using System;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        internal void ReportCodeReading(object sender, ReadingData72 args)
        {
            string title = string.Empty;
            string detail = string.Empty;
            string value = string.Empty;

            if (args.HasPrimary)
            {
                title = args.Label + ResourceStrings.Lookup(11206);
                detail = args.PrimaryField1;
                title += ResourceStrings.Lookup(11054);
                detail = detail + ResourceStrings.Lookup(10564) + args.PrimaryField2;
                value = args.Value;

                if (args.HasPrimaryExtended)
                {
                    title += ResourceStrings.Lookup(11046);
                    detail = detail + ResourceStrings.Lookup(10564) + args.PrimaryField3;
                    value = args.ExtendedValue;
                }
            }

            if (args.HasSecondary)
            {
                title = args.Label + ResourceStrings.Lookup(11065);
                detail = args.SecondaryField1;
                title += ResourceStrings.Lookup(11054);
                detail = detail + ResourceStrings.Lookup(10564) + args.SecondaryField2;
                value = args.Value;

                if (args.HasSecondaryExtended)
                {
                    title += ResourceStrings.Lookup(11046);
                    detail = detail + ResourceStrings.Lookup(10564) + args.SecondaryField3;
                    value = args.ExtendedValue;
                }
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, value, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportRangeReading(object sender, BoostEventArgs args)
        {
            string title = args.Label + ResourceStrings.Lookup(11855);
            string detail = string.Empty;

            if (args.HasFirst)
            {
                title += ResourceStrings.Lookup(11009);

                if (args.FirstHasExtra)
                {
                    title += ResourceStrings.Lookup(11125);
                    detail = string.Format(ResourceStrings.Lookup(11085), args.FirstValueA, args.FirstValueB, args.FirstValueC);
                }
                else
                {
                    detail = string.Format(ResourceStrings.Lookup(11109), args.FirstValueA, args.FirstValueB);
                }
            }
            else if (args.HasSecond)
            {
                title += ResourceStrings.Lookup(11095);

                if (args.SecondHasExtra)
                {
                    title += ResourceStrings.Lookup(11125);
                    detail = string.Format(ResourceStrings.Lookup(11085), args.SecondValueA, args.SecondValueB, args.SecondValueC);
                }
                else
                {
                    detail = string.Format(ResourceStrings.Lookup(11109), args.SecondValueA, args.SecondValueB);
                }
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Value, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportThresholdReading(object sender, PendingCodeArgs args)
        {
            string title = string.Empty;
            string detail = string.Empty;

            if (args.HasFirst)
            {
                title = args.Label + ResourceStrings.Lookup(10939);

                if (args.FirstHasExtra)
                {
                    title += ResourceStrings.Lookup(11125);
                    detail = args.FirstValueA + ResourceStrings.Lookup(10564) + args.FirstValueB + ResourceStrings.Lookup(10564) + args.FirstValueC;
                }
                else
                {
                    detail = args.FirstValueA + ResourceStrings.Lookup(13638) + args.FirstValueB;
                }
            }
            else if (args.HasSecond)
            {
                title = args.Label + ResourceStrings.Lookup(10910);

                if (args.SecondHasExtra)
                {
                    title += ResourceStrings.Lookup(11125);
                    detail = args.SecondValueA + ResourceStrings.Lookup(10564) + args.SecondValueB + ResourceStrings.Lookup(10564) + args.SecondValueC;
                }
                else
                {
                    detail = args.SecondValueA + ResourceStrings.Lookup(13638) + args.SecondValueB;
                }
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Value, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportTimedReading(object sender, MonitorValueArgs args)
        {
            string detail = string.Empty;
            string title = args.Label + ResourceStrings.Lookup(11855);

            if (args.IsFirst)
            {
                title += ResourceStrings.Lookup(10977);
                detail = args.FirstValue;
            }
            else if (args.IsSecond)
            {
                title += ResourceStrings.Lookup(11004);
                detail = args.SecondValue;
            }
            else if (args.IsThird)
            {
                title += ResourceStrings.Lookup(10999);
                detail = args.ThirdValue;
            }
            else if (args.IsFourth)
            {
                title += ResourceStrings.Lookup(10994);
                detail = args.FourthValue;
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Value, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportFormattedReading(object sender, MonitorStatusArgs args)
        {
            string detail = string.Empty;
            string title = args.Label + ResourceStrings.Lookup(10957);

            if (args.HasFirst)
            {
                title += ResourceStrings.Lookup(10949);
                detail = args.FirstValue;
            }

            if (args.HasSecond)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                detail += string.IsNullOrEmpty(detail) ? args.SecondValue : ResourceStrings.Lookup(10564) + args.SecondValue;
            }

            if (args.HasThird)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);
                detail += string.IsNullOrEmpty(detail) ? args.ThirdValue : ResourceStrings.Lookup(10564) + args.ThirdValue;
            }

            if (args.HasFourth)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);
                detail += string.IsNullOrEmpty(detail) ? args.FourthValue : ResourceStrings.Lookup(10564) + args.FourthValue;
            }

            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Value, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportCalibratedReading(object sender, MonitorTestArgs args)
        {
            string detail = string.Empty;
            string title = args.Label + ResourceStrings.Lookup(10957);

            if (args.HasFirst)
            {
                title += ResourceStrings.Lookup(10949);
                detail = args.FirstValue;
            }

            if (args.HasSecond)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                detail += string.IsNullOrEmpty(detail) ? args.SecondValue : ResourceStrings.Lookup(10564) + args.SecondValue;
            }

            if (args.HasThird)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);
                detail += string.IsNullOrEmpty(detail) ? args.ThirdValue : ResourceStrings.Lookup(10564) + args.ThirdValue;
            }

            if (args.HasFourth)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);
                detail += string.IsNullOrEmpty(detail) ? args.FourthValue : ResourceStrings.Lookup(10564) + args.FourthValue;
            }

            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Value, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportScaledReading(object sender, DtcReport args)
        {
            string detail = string.Empty;
            string title = args.Label + ResourceStrings.Lookup(11855);

            if (args.HasFirst)
            {
                title += ResourceStrings.Lookup(10965);
                detail += args.FirstValue;
            }

            if (args.HasSecond)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                detail += string.IsNullOrEmpty(detail) ? args.SecondValue : ResourceStrings.Lookup(10564) + args.SecondValue;
            }

            if (args.HasThird)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                detail += string.IsNullOrEmpty(detail) ? args.ThirdValue : ResourceStrings.Lookup(10564) + args.ThirdValue;
            }

            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Value, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportOffsetReading(object sender, PendingDtcReport args)
        {
            string detail = string.Empty;
            string title = args.Label + ResourceStrings.Lookup(11855);

            if (args.HasFirst)
            {
                title += ResourceStrings.Lookup(10965);
                detail += args.FirstValue;
            }

            if (args.HasSecond)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                detail += string.IsNullOrEmpty(detail) ? args.SecondValue : ResourceStrings.Lookup(10564) + args.SecondValue;
            }

            if (args.HasThird)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                detail += string.IsNullOrEmpty(detail) ? args.ThirdValue : ResourceStrings.Lookup(10564) + args.ThirdValue;
            }

            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Value, detail);
            ReportSink.UpsertItem(item);
        }
    }
}
