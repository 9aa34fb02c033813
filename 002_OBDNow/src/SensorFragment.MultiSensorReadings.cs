/*
 * Turns several kinds of sensor event arguments into display rows for the fragment's list. Each
 * handler tests the flag properties on its argument object and builds a description from the
 * reading's Name plus text fetched with ResourceStrings.Lookup. It builds a value string from the
 * argument's preformatted display text. It then makes one call to AddItemToAdapter with an
 * ItemDetails whose first field is the text for lookup 9414 followed by the sensor number. No
 * fields are read or written, so the handlers keep no state between calls and can run in any
 * order.
 */
using System;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Handles four slots, each guarded by a pair of flags (1/16, 2/32, 4/64, 8/128); in each
        /// pair the lower bit takes priority for the description text, and either bit shows the
        /// same temperature text. The first slot that contributes starts both strings with Name;
        /// later slots append with the lookup 10564 text placed before them. For example, with only
        /// bits 2 and 8 set, value is Temperature2Text + separator + Temperature4Text and
        /// description is Name + L(10311) + separator + L(11165). With no bits set, an item with
        /// empty description and value is still added.
        /// </summary>
        internal void ShowDtcStatus(object sender, DtcStatusArgs args)
        {
            string description = string.Empty;
            string value = string.Empty;

            if (args.HasStatusBit1)
            {
                value = args.Temperature1Text;
                description = args.Name + ResourceStrings.Lookup(10348);
            }
            else if (args.HasStatusBit16)
            {
                value = args.Temperature1Text;
                description = args.Name + ResourceStrings.Lookup(10363);
            }

            if (args.HasStatusBit2 || args.HasStatusBit32)
            {
                // Value and description are checked for emptiness separately, so an empty
                // Temperature1Text means no separator is put before this value even though the
                // description does get one.
                value += string.IsNullOrEmpty(value) ? args.Temperature2Text : ResourceStrings.Lookup(10564) + args.Temperature2Text;

                if (args.HasStatusBit2)
                {
                    description += (string.IsNullOrEmpty(description) ? args.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(10311);
                }
                else
                {
                    description += (string.IsNullOrEmpty(description) ? args.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(10326);
                }
            }

            if (args.HasStatusBit4 || args.HasStatusBit64)
            {
                value += string.IsNullOrEmpty(value) ? args.Temperature3Text : ResourceStrings.Lookup(10564) + args.Temperature3Text;

                if (args.HasStatusBit4)
                {
                    description += (string.IsNullOrEmpty(description) ? args.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11170);
                }
                else if (args.HasStatusBit64)
                {
                    description += (string.IsNullOrEmpty(description) ? args.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11185);
                }
            }

            if (args.HasStatusBit8 || args.HasStatusBit128)
            {
                value += string.IsNullOrEmpty(value) ? args.Temperature4Text : ResourceStrings.Lookup(10564) + args.Temperature4Text;

                if (args.HasStatusBit8)
                {
                    description += (string.IsNullOrEmpty(description) ? args.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11165);
                }
                else if (args.HasStatusBit128)
                {
                    description += (string.IsNullOrEmpty(description) ? args.Name : ResourceStrings.Lookup(10564)) + ResourceStrings.Lookup(11244);
                }
            }

            // The row is added whether or not any flag matched.
            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description, args.Unit, value));
        }

        /// <summary>
        /// Both blocks assign rather than append, so when a flag from each pair is set, only the
        /// second pair (Percent3 and Percent4) reaches the row.
        /// </summary>
        private void ShowLiveData(object sender, DiagnosticRaisedArgs args)
        {
            string description = string.Empty;
            string value = string.Empty;

            if (args.HasPercentFlag1 || args.HasPercentFlag2)
            {
                description = args.Name + ResourceStrings.Lookup(11256);

                // Either flag of the pair shows both percentages, joined by the lookup 13638 text.
                value = args.Percent1Text + ResourceStrings.Lookup(13638) + args.Percent2Text;
            }

            if (args.HasPercentFlag4 || args.HasPercentFlag8)
            {
                description = args.Name + ResourceStrings.Lookup(11215);

                value = args.Percent3Text + ResourceStrings.Lookup(13638) + args.Percent4Text;
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description, args.Unit, value));
        }

        /// <summary>
        /// Unlike the other handlers, the third ItemDetails field comes from the local detail
        /// rather than directly from args.Unit. That field stays empty when neither StatusBit1 nor
        /// StatusBit4 is set.
        /// </summary>
        internal void ShowTripInfo(object sender, ReadingData72 args)
        {
            string description = string.Empty;
            string value = string.Empty;
            string detail = string.Empty;

            if (args.StatusBit1)
            {
                // Assignment here, followed by appends on the next lines, gives Name + L(11206) +
                // L(11054) for the pressure pair.
                description = args.Name + ResourceStrings.Lookup(11206);
                value = args.DisplayPressureA;
                description += ResourceStrings.Lookup(11054);
                value = value + ResourceStrings.Lookup(10564) + args.DisplayPressureB;
                detail = args.Unit;

                // StatusBit2 is only consulted inside the StatusBit1 block. When set, it appends
                // the temperature and switches the detail from Unit to UnitName. For example, bits
                // 1 and 2 give PressureA, PressureB and TempA joined by two separators.
                if (args.StatusBit2)
                {
                    description += ResourceStrings.Lookup(11046);
                    value = value + ResourceStrings.Lookup(10564) + args.DisplayTempA;
                    detail = args.UnitName;
                }
            }

            // This block replaces description, value and detail wholesale, so when StatusBit1 and
            // StatusBit4 are both set, only the C/D readings are shown.
            if (args.StatusBit4)
            {
                description = args.Name + ResourceStrings.Lookup(11065);
                value = args.DisplayPressureC;
                description += ResourceStrings.Lookup(11054);
                value = value + ResourceStrings.Lookup(10564) + args.DisplayPressureD;
                detail = args.Unit;

                if (args.StatusBit5)
                {
                    description += ResourceStrings.Lookup(11046);
                    value = value + ResourceStrings.Lookup(10564) + args.DisplayTempC;
                    detail = args.UnitName;
                }
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description, detail, value));
        }

        /// <summary>
        /// The description always begins with Name + L(11855), even when neither StatusBit0 nor
        /// StatusBit3 is set. In that case the value stays empty.
        /// </summary>
        internal void ShowFreezeFrame(object sender, BoostEventArgs args)
        {
            string tmpPendingDTC = args.Name + ResourceStrings.Lookup(11855);

            string tmpValue = string.Empty;

            if (args.StatusBit0)
            {
                tmpPendingDTC += ResourceStrings.Lookup(11009);

                if (args.StatusBit1)
                {
                    tmpPendingDTC += ResourceStrings.Lookup(11125);
                    // The looked-up text is used as a composite format with three arguments.
                    // string.Format throws FormatException if it refers to an index beyond the
                    // supplied arguments.
                    tmpValue = string.Format(ResourceStrings.Lookup(11085), args.DisplayPressureA, args.DisplayPressureB, args.DisplayStatusA);
                }
                else
                {
                    // Without StatusBit1, the two-argument format from lookup 11109 is used and no
                    // status text is shown.
                    tmpValue = string.Format(ResourceStrings.Lookup(11109), args.DisplayPressureA, args.DisplayPressureB);
                }
            }
            else if (args.StatusBit3)
            {
                tmpPendingDTC += ResourceStrings.Lookup(11095);

                if (args.StatusBit4)
                {
                    tmpPendingDTC += ResourceStrings.Lookup(11125);
                    // PressureD is passed before PressureC, so in this branch the format's first
                    // placeholder receives D.
                    tmpValue = string.Format(ResourceStrings.Lookup(11085), args.DisplayPressureD, args.DisplayPressureC, args.DisplayStatusB);
                }
                else
                {
                    tmpValue = string.Format(ResourceStrings.Lookup(11109), args.DisplayPressureD, args.DisplayPressureC);
                }
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), tmpPendingDTC, args.Unit, tmpValue));
        }

        /// <summary>
        /// Capability1 wins over Capability8. Capability4 is only checked under Capability1, and
        /// Capability32 only under Capability8.
        /// </summary>
        private void ShowPendingCodes(object sender, PendingCodeArgs args)
        {
            string description = string.Empty;
            string value = string.Empty;

            if (args.PercentCapability1)
            {
                description = args.Name + ResourceStrings.Lookup(10939);

                if (args.PercentCapability4)
                {
                    description += ResourceStrings.Lookup(11125);
                    // With the status text, three pieces are joined by the lookup 10564 text.
                    // Without it, the two percentages are joined by the lookup 13638 text instead.
                    value = args.Channel0PercentText + ResourceStrings.Lookup(10564) + args.Channel1PercentText + ResourceStrings.Lookup(10564) + args.StatusDescription;
                }
                else
                {
                    value = args.Channel0PercentText + ResourceStrings.Lookup(13638) + args.Channel1PercentText;
                }
            }
            else if (args.PercentCapability8)
            {
                description = args.Name + ResourceStrings.Lookup(10910);

                if (args.PercentCapability32)
                {
                    description += ResourceStrings.Lookup(11125);
                    value = args.Channel2PercentText + ResourceStrings.Lookup(10564) + args.Channel3PercentText + ResourceStrings.Lookup(10564) + args.ExtendedStatusDescription;
                }
                else
                {
                    value = args.Channel2PercentText + ResourceStrings.Lookup(13638) + args.Channel3PercentText;
                }
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description, args.Unit, value));
        }

        /// <summary>
        /// The else-if chain means only the first set capability, in order 1 to 4, contributes a
        /// suffix and a temperature. The others are ignored even if set.
        /// </summary>
        private void ShowMonitorValues(object sender, MonitorValueArgs args)
        {
            string description = args.Name + ResourceStrings.Lookup(11855);
            string value = string.Empty;

            if (args.TempCapability1)
            {
                description += ResourceStrings.Lookup(10977);

                value = args.Temperature0Display;
            }
            else if (args.TempCapability2)
            {
                description += ResourceStrings.Lookup(11004);

                value = args.Temperature1Display;
            }
            else if (args.TempCapability3)
            {
                description += ResourceStrings.Lookup(10999);

                value = args.Temperature2Display;
            }
            else if (args.TempCapability4)
            {
                description += ResourceStrings.Lookup(10994);

                value = args.Temperature3Display;
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description, args.Unit, value));
        }

        /// <summary>
        /// Up to four readings are accumulated in order. The value string gets the separator text
        /// before every reading after the first non-empty one.
        /// </summary>
        private void ShowMonitorStatus(object sender, MonitorStatusArgs args)
        {
            string description = args.Name + ResourceStrings.Lookup(10957);
            string value = string.Empty;

            if (args.WideCapability1)
            {
                description += ResourceStrings.Lookup(10949);

                value = args.Wide0Display;
            }

            if (args.WideCapability2)
            {
                // The suffix chosen for capabilities 2, 4 and 8 depends on whether the description
                // built so far already contains the lookup 10560 text. The same text is then the
                // marker used for trimming below.
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);

                value += string.IsNullOrEmpty(value) ? args.Wide1Display : ResourceStrings.Lookup(10564) + args.Wide1Display;
            }

            if (args.WideCapability4)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);

                value += string.IsNullOrEmpty(value) ? args.Wide2Display : ResourceStrings.Lookup(10564) + args.Wide2Display;
            }

            if (args.WideCapability8)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);

                value += string.IsNullOrEmpty(value) ? args.Wide3Display : ResourceStrings.Lookup(10564) + args.Wide3Display;
            }

            // Everything from the last occurrence of the lookup 10560 text onward is cut from the
            // description. If it never occurs, the description is kept whole.
            int lastValueDelimiter = description.LastIndexOf(ResourceStrings.Lookup(10560));

            if (lastValueDelimiter != -1)
            {
                description = description.Substring(0, lastValueDelimiter);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description, args.Unit, value));
        }

        /// <summary>
        /// Mirrors ShowMonitorStatus step for step, using the Scaled capability flags and display
        /// texts in place of the Wide ones.
        /// </summary>
        private void ShowMonitorTests(object sender, MonitorTestArgs args)
        {
            string description = args.Name + ResourceStrings.Lookup(10957);
            string value = string.Empty;

            if (args.ScaledCapability1)
            {
                description += ResourceStrings.Lookup(10949);

                value = args.Scaled0Display;
            }

            if (args.ScaledCapability2)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);

                value += string.IsNullOrEmpty(value) ? args.Scaled1Display : ResourceStrings.Lookup(10564) + args.Scaled1Display;
            }

            if (args.ScaledCapability4)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);

                value += string.IsNullOrEmpty(value) ? args.Scaled2Display : ResourceStrings.Lookup(10564) + args.Scaled2Display;
            }

            if (args.ScaledCapability8)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);

                value += string.IsNullOrEmpty(value) ? args.Scaled3Display : ResourceStrings.Lookup(10564) + args.Scaled3Display;
            }

            // Same trimming as in ShowMonitorStatus: the tail from the last lookup 10560 text is
            // dropped, and a description without it is left unchanged.
            int lastValueDelimiter = description.LastIndexOf(ResourceStrings.Lookup(10560));

            if (lastValueDelimiter != -1)
            {
                description = description.Substring(0, lastValueDelimiter);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description, args.Unit, value));
        }
    }
}
