/*
 * Turns several kinds of sensor-reading argument objects into display items. Each method takes an
 * object sender and an args type, picks title suffixes and detail text from the args' flag
 * properties, builds an ItemDetails and passes it to ReportSink.UpsertItem. The first ItemDetails
 * argument is resource 9414 plus the sensor's ToString in every method, so readings for one sensor
 * produce the same first argument whichever method built them. All text fragments come from
 * ResourceStrings.Lookup, and the methods share no state besides ReportSink.
 */
using System;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class ObdDataFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Builds the title, detail and unit text from two independent flag groups. The StatusBit4
        /// block runs after the StatusBit1 block and reassigns all three strings, so when both bits
        /// are set only the second group shows. With neither bit set, the item carries an empty
        /// title, detail and unit.
        /// </summary>
        internal void ReportCodeReading(object sender, ReadingData72 args)
        {
            string title = string.Empty;
            string detail = string.Empty;
            string value = string.Empty;

            if (args.StatusBit1)
            {
                title = args.Name + ResourceStrings.Lookup(11206);
                detail = args.DisplayPressureA;
                title += ResourceStrings.Lookup(11054);
                detail = detail + ResourceStrings.Lookup(10564) + args.DisplayPressureB;
                value = args.Unit;

                // StatusBit2 is checked only inside the StatusBit1 block. It appends temperature A
                // to the detail and replaces Unit with UnitName.
                if (args.StatusBit2)
                {
                    title += ResourceStrings.Lookup(11046);
                    detail = detail + ResourceStrings.Lookup(10564) + args.DisplayTempA;
                    value = args.UnitName;
                }
            }

            if (args.StatusBit4)
            {
                title = args.Name + ResourceStrings.Lookup(11065);
                detail = args.DisplayPressureC;
                title += ResourceStrings.Lookup(11054);
                detail = detail + ResourceStrings.Lookup(10564) + args.DisplayPressureD;
                value = args.Unit;

                // StatusBit5 is likewise checked only inside the StatusBit4 block. It appends
                // temperature C to the detail and switches the unit text to UnitName.
                if (args.StatusBit5)
                {
                    title += ResourceStrings.Lookup(11046);
                    detail = detail + ResourceStrings.Lookup(10564) + args.DisplayTempC;
                    value = args.UnitName;
                }
            }

            // Passes the locally chosen value rather than args.Unit, unlike the other methods
            // here.
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, value, detail);
            ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// StatusBit0 takes priority over StatusBit3. StatusBit1 and StatusBit4 matter only inside
        /// their blocks, where they choose between the three-value format 11085 and the two-value
        /// format 11109. With neither StatusBit0 nor StatusBit3 set, the title is Name plus 11855
        /// and the detail stays empty.
        /// </summary>
        internal void ReportRangeReading(object sender, BoostEventArgs args)
        {
            string title = args.Name + ResourceStrings.Lookup(11855);
            string detail = string.Empty;

            if (args.StatusBit0)
            {
                title += ResourceStrings.Lookup(11009);

                if (args.StatusBit1)
                {
                    title += ResourceStrings.Lookup(11125);
                    detail = string.Format(ResourceStrings.Lookup(11085), args.DisplayPressureA, args.DisplayPressureB, args.DisplayStatusA);
                }
                else
                {
                    detail = string.Format(ResourceStrings.Lookup(11109), args.DisplayPressureA, args.DisplayPressureB);
                }
            }
            else if (args.StatusBit3)
            {
                title += ResourceStrings.Lookup(11095);

                if (args.StatusBit4)
                {
                    title += ResourceStrings.Lookup(11125);
                    // This branch passes pressure D before pressure C into the same format strings
                    // used by the first branch.
                    detail = string.Format(ResourceStrings.Lookup(11085), args.DisplayPressureD, args.DisplayPressureC, args.DisplayStatusB);
                }
                else
                {
                    detail = string.Format(ResourceStrings.Lookup(11109), args.DisplayPressureD, args.DisplayPressureC);
                }
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Unit, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportThresholdReading(object sender, PendingCodeArgs args)
        {
            string title = string.Empty;
            string detail = string.Empty;

            // PercentCapability1 wins over PercentCapability8. With neither set, the title and
            // detail stay empty, yet the item still goes to the sink with args.Unit.
            if (args.PercentCapability1)
            {
                title = args.Name + ResourceStrings.Lookup(10939);

                if (args.PercentCapability4)
                {
                    title += ResourceStrings.Lookup(11125);
                    detail = args.Channel0PercentText + ResourceStrings.Lookup(10564) + args.Channel1PercentText + ResourceStrings.Lookup(10564) + args.StatusDescription;
                }
                else
                {
                    // Without PercentCapability4, the two channel texts are joined with resource
                    // 13638 instead of 10564, and no status description is added.
                    detail = args.Channel0PercentText + ResourceStrings.Lookup(13638) + args.Channel1PercentText;
                }
            }
            else if (args.PercentCapability8)
            {
                title = args.Name + ResourceStrings.Lookup(10910);

                if (args.PercentCapability32)
                {
                    title += ResourceStrings.Lookup(11125);
                    detail = args.Channel2PercentText + ResourceStrings.Lookup(10564) + args.Channel3PercentText + ResourceStrings.Lookup(10564) + args.ExtendedStatusDescription;
                }
                else
                {
                    detail = args.Channel2PercentText + ResourceStrings.Lookup(13638) + args.Channel3PercentText;
                }
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Unit, detail);
            ReportSink.UpsertItem(item);
        }

        internal void ReportTimedReading(object sender, MonitorValueArgs args)
        {
            string detail = string.Empty;
            string title = args.Name + ResourceStrings.Lookup(11855);

            // Only the first set flag, checked in the order 1, 2, 3, 4, contributes a suffix and a
            // temperature. Later flags are ignored even when set.
            if (args.TempCapability1)
            {
                title += ResourceStrings.Lookup(10977);
                detail = args.Temperature0Display;
            }
            else if (args.TempCapability2)
            {
                title += ResourceStrings.Lookup(11004);
                detail = args.Temperature1Display;
            }
            else if (args.TempCapability3)
            {
                title += ResourceStrings.Lookup(10999);
                detail = args.Temperature2Display;
            }
            else if (args.TempCapability4)
            {
                title += ResourceStrings.Lookup(10994);
                detail = args.Temperature3Display;
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Unit, detail);
            ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Unlike the methods above, every set flag contributes here, so the title and detail can
        /// hold up to four parts. Each later part is placed according to what earlier parts left
        /// behind.
        /// </summary>
        internal void ReportFormattedReading(object sender, MonitorStatusArgs args)
        {
            string detail = string.Empty;
            string title = args.Name + ResourceStrings.Lookup(10957);

            if (args.WideCapability1)
            {
                title += ResourceStrings.Lookup(10949);
                detail = args.Wide0Display;
            }

            if (args.WideCapability2)
            {
                // Picks one of two suffixes depending on whether the title already contains
                // resource 10560. That in turn depends on Name, the base string and the suffixes
                // added by earlier flags.
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                // The separator 10564 is added only when the detail is already non-empty. For
                // example, with flags 1 and 4 set, the detail becomes Wide0Display, separator,
                // Wide2Display. If Wide0Display is empty, Wide2Display follows with no separator.
                detail += string.IsNullOrEmpty(detail) ? args.Wide1Display : ResourceStrings.Lookup(10564) + args.Wide1Display;
            }

            if (args.WideCapability4)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);
                detail += string.IsNullOrEmpty(detail) ? args.Wide2Display : ResourceStrings.Lookup(10564) + args.Wide2Display;
            }

            if (args.WideCapability8)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);
                detail += string.IsNullOrEmpty(detail) ? args.Wide3Display : ResourceStrings.Lookup(10564) + args.Wide3Display;
            }

            // Cuts the title at the last occurrence of resource 10560, dropping that marker and
            // everything after it. A title without the marker is kept whole.
            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Unit, detail);
            ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Follows the same steps as ReportFormattedReading but reads the Scaled properties instead
        /// of the Wide ones. The suffix and separator logic of the two methods must change together
        /// to keep their titles consistent.
        /// </summary>
        internal void ReportCalibratedReading(object sender, MonitorTestArgs args)
        {
            string detail = string.Empty;
            string title = args.Name + ResourceStrings.Lookup(10957);

            if (args.ScaledCapability1)
            {
                title += ResourceStrings.Lookup(10949);
                detail = args.Scaled0Display;
            }

            if (args.ScaledCapability2)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                detail += string.IsNullOrEmpty(detail) ? args.Scaled1Display : ResourceStrings.Lookup(10564) + args.Scaled1Display;
            }

            if (args.ScaledCapability4)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);
                detail += string.IsNullOrEmpty(detail) ? args.Scaled2Display : ResourceStrings.Lookup(10564) + args.Scaled2Display;
            }

            if (args.ScaledCapability8)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);
                detail += string.IsNullOrEmpty(detail) ? args.Scaled3Display : ResourceStrings.Lookup(10564) + args.Scaled3Display;
            }

            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Unit, detail);
            ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Applies the same pattern with three flags, a different set of title suffixes and the
        /// Pressure texts. The base title uses resource 11855 rather than 10957.
        /// </summary>
        internal void ReportScaledReading(object sender, DtcReport args)
        {
            string detail = string.Empty;
            string title = args.Name + ResourceStrings.Lookup(11855);

            if (args.Flag1Set)
            {
                title += ResourceStrings.Lookup(10965);
                // The detail starts empty, so += here has the same effect as assignment.
                detail += args.Pressure1Text;
            }

            if (args.Flag2Set)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                detail += string.IsNullOrEmpty(detail) ? args.Pressure2Text : ResourceStrings.Lookup(10564) + args.Pressure2Text;
            }

            if (args.Flag4Set)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                detail += string.IsNullOrEmpty(detail) ? args.Pressure3Text : ResourceStrings.Lookup(10564) + args.Pressure3Text;
            }

            // Applies the same last-marker trim as the four-flag methods, so any text after the
            // final 10560 is removed from the title.
            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Unit, detail);
            ReportSink.UpsertItem(item);
        }

        /// <summary>
        /// Mirrors ReportScaledReading step for step, reading the RailPressure texts in place of
        /// the Pressure texts.
        /// </summary>
        internal void ReportOffsetReading(object sender, PendingDtcReport args)
        {
            string detail = string.Empty;
            string title = args.Name + ResourceStrings.Lookup(11855);

            if (args.Flag1Set)
            {
                title += ResourceStrings.Lookup(10965);
                detail += args.RailPressure1Text;
            }

            if (args.Flag2Set)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10815) : ResourceStrings.Lookup(10789);
                detail += string.IsNullOrEmpty(detail) ? args.RailPressure2Text : ResourceStrings.Lookup(10564) + args.RailPressure2Text;
            }

            if (args.Flag4Set)
            {
                title += title.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10801) : ResourceStrings.Lookup(10808);
                detail += string.IsNullOrEmpty(detail) ? args.RailPressure3Text : ResourceStrings.Lookup(10564) + args.RailPressure3Text;
            }

            int separatorIndex = title.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                title = title.Substring(0, separatorIndex);
            }

            // The detail may be empty when no flag is set, and in that case the title is Name plus
            // 11855, trimmed at any 10560 marker it contains.
            ItemDetails item = new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), title, args.Unit, detail);
            ReportSink.UpsertItem(item);
        }
    }
}
