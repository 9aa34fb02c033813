/*
 * Turns sensor readings, raised as typed event arguments, into display rows for the fragment's
 * list. Each handler that adds a row titles it with resource string 9414 followed by the event's
 * Sensor value, gathers the name, unit and value texts, and passes the result to AddItemToAdapter.
 * ShowStatus, ShowInfo, ShowValue and ClearReading write their values into the fields of Display
 * before adding it, while the other handlers build an ItemDetails on each call. The flag-driven
 * handlers build their description and data strings piece by piece, appending one part per set
 * flag, so the order of the checks sets the order of the text.
 */
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Fills Display from the event and from the static MaximumText, MinimumText and
        /// AverageText values, which are read from the EngineOilTemperatureData type itself rather
        /// than from args, then adds Display to the adapter.
        /// </summary>
        internal void ShowStatus(object sender, EngineOilTemperatureData args)
        {
            string label = EngineOilTemperatureData.MaximumText.ToString();
            string status = EngineOilTemperatureData.MinimumText.ToString();
            string unit = EngineOilTemperatureData.AverageText.ToString();

            // All seven Display fields are assigned before the add, the same set that ShowInfo,
            // ShowValue and ClearReading write.
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.TemperatureCaption;
            Display.Unit = label;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Same steps as ShowStatus, with RailPressureLabel as the detail text and the static texts
        /// of EngineRpmKeys.
        /// </summary>
        internal void ShowInfo(object sender, EngineRpmKeys args)
        {
            string label = EngineRpmKeys.MaximumText.ToString();
            string status = EngineRpmKeys.MinimumText.ToString();
            string unit = EngineRpmKeys.AverageText.ToString();

            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.RailPressureLabel;
            Display.Unit = label;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Same steps as ShowStatus, using the localized volume text and the static volume texts of
        /// FuelEventArgs.
        /// </summary>
        internal void ShowValue(object sender, FuelEventArgs args)
        {
            string label = FuelEventArgs.MaximumVolumeText.ToString();
            string status = FuelEventArgs.MinimumVolumeText.ToString();
            string unit = FuelEventArgs.AverageVolumeText.ToString();

            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.LocalizedVolumeText;
            Display.Unit = label;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// This event has no maximum, minimum or average texts, so Unit, Code and Note are set to
        /// empty strings.
        /// </summary>
        internal void ClearReading(object sender, O2TestArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Name;
            Display.Summary = args.Unit;
            Display.Detail = args.StatusText;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        /// <summary>
        /// Builds a new seven-value ItemDetails instead of using Display; the last three values
        /// come from the static temperature texts of CoolantKeys.
        /// </summary>
        internal void ShowFault(object sender, CoolantKeys args)
        {
            string label = CoolantKeys.MaximumTemperatureText.ToString();
            string status = CoolantKeys.MinimumTemperatureText.ToString();
            string unit = CoolantKeys.AverageTemperatureText.ToString();

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name,
                args.Unit, args.TemperatureText, label, status, unit));
        }

        /// <summary>
        /// Same shape as ShowFault, taking the intake temperature texts of ActualTorqueData.
        /// </summary>
        internal void ShowTroubleCode(object sender, ActualTorqueData args)
        {
            string label = ActualTorqueData.MaximumIntakeTemperatureText.ToString();
            string status = ActualTorqueData.MinimumIntakeTemperatureText.ToString();
            string unit = ActualTorqueData.AverageIntakeTemperatureText.ToString();

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name,
                args.Unit, args.IntakeTemperatureText, label, status, unit));
        }

        /// <summary>
        /// Uses the four-value ItemDetails constructor (title, name, unit and pressure text), with
        /// no minimum, maximum or average.
        /// </summary>
        internal void ShowSimple(object sender, FaultRaisedArgs args)
        {
            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Name,
                args.Unit, args.PressureDisplayText));
        }

        /// <summary>
        /// The body is empty, so an IdleArgs event adds no row.
        /// </summary>
        internal void IgnoreEvent(object sender, IdleArgs args)
        {
        }

        /// <summary>
        /// Description starts as Name plus resource 11855 and gains one suffix for each set bit,
        /// from 0 to 4. Data collects the matching status texts joined by resource 10564, and the
        /// string.IsNullOrEmpty(data) test keeps the joiner off the first piece.
        /// </summary>
        internal void ShowFormatted(object sender, FormattedArgs args)
        {
            string description = args.Name + ResourceStrings.Lookup(11855);
            string data = string.Empty;

            if (args.IsBit0Set)
            {
                description = description + ResourceStrings.Lookup(10569);
                data += string.IsNullOrEmpty(data) ? args.Test1Status : ResourceStrings.Lookup(10564) + args.Test1Status;
            }
            if (args.IsBit1Set)
            {
                // The suffix depends on whether the marker string 10564's neighbour, resource
                // 10560, already appears in description, so the text chosen here depends on what
                // earlier bits appended. Example: with bits 0 and 2 set, description becomes
                // Name+11855+10569, then 10376 or 10425 by that check, and data becomes
                // Test1Status+10564+Test3Status.
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10412) : ResourceStrings.Lookup(10590);
                data += string.IsNullOrEmpty(data) ? args.Test2Status : ResourceStrings.Lookup(10564) + args.Test2Status;
            }
            if (args.IsBit2Set)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10376) : ResourceStrings.Lookup(10425);
                data += string.IsNullOrEmpty(data) ? args.Test3Status : ResourceStrings.Lookup(10564) + args.Test3Status;
            }
            if (args.IsBit3Set)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10476) : ResourceStrings.Lookup(10390);
                data += string.IsNullOrEmpty(data) ? args.Test4Status : ResourceStrings.Lookup(10564) + args.Test4Status;
            }
            if (args.IsBit4Set)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10465) : ResourceStrings.Lookup(10465);
                data += string.IsNullOrEmpty(data) ? args.ReadinessCode : ResourceStrings.Lookup(10564) + args.ReadinessCode;
            }

            // Cuts description at the last occurrence of resource 10560, dropping that marker and
            // everything after it. LastIndexOf returns -1 when the marker is absent, and in that
            // case the text is kept whole.
            int separatorIndex = description.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                description = description.Substring(0, separatorIndex);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.Unit, data));
        }

        /// <summary>
        /// Only one flag is used. The first flag wins when both are set, and when neither is set
        /// description stays empty but the row is still added.
        /// </summary>
        private void ShowPrefixed(object sender, PrefixedArgs args)
        {
            string description = string.Empty;

            if (args.IsFirstFlagSet)
            {
                description = args.Name + ResourceStrings.Lookup(10484);
            }
            else if (args.IsSecondFlagSet)
            {
                description = args.Name + ResourceStrings.Lookup(10481);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.Unit, args.DisplayValue));
        }

        /// <summary>
        /// Handles up to two temperature texts. If only the second flag is set, description starts
        /// empty, the Contains check fails, and description becomes just the 10435 text while data
        /// is SecondTemperatureText alone.
        /// </summary>
        internal void ShowValueDetail(object sender, LimitReachedArgs args)
        {
            string description = string.Empty;
            string data = string.Empty;

            if (args.FirstFlagSet)
            {
                description = args.Name + ResourceStrings.Lookup(10446);
                data = args.FirstTemperatureText;
            }
            if (args.SecondFlagSet)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                data += string.IsNullOrEmpty(data) ? args.SecondTemperatureText : ResourceStrings.Lookup(10564) + args.SecondTemperatureText;
            }

            // Applies the same trim at the last 10560 marker as ShowFormatted.
            int separatorIndex = description.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                description = description.Substring(0, separatorIndex);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.Unit, data));
        }

        /// <summary>
        /// Appends a description suffix for each set sensor flag, 1 through 6, and joins each
        /// sensor text onto data with resource 13638. Sensor1Text is the only one that replaces
        /// data instead of being joined onto it.
        /// </summary>
        private void ShowDetail(object sender, AlertRaisedArgs args)
        {
            string description = args.Name;
            string data = string.Empty;

            if (args.HasSensor1)
            {
                description = description + ResourceStrings.Lookup(10461);
                data = args.Sensor1Text;
            }
            if (args.HasSensor2)
            {
                description += ResourceStrings.Lookup(10455);
                // Example: with sensors 1 and 3 set, data becomes Sensor1Text+13638+Sensor3Text.
                data = data + ResourceStrings.Lookup(13638) + args.Sensor2Text;
            }
            if (args.HasSensor3)
            {
                description += ResourceStrings.Lookup(10449);
                data = data + ResourceStrings.Lookup(13638) + args.Sensor3Text;
            }
            if (args.HasSensor4)
            {
                description += ResourceStrings.Lookup(10283);
                data = data + ResourceStrings.Lookup(13638) + args.Sensor4Text;
            }
            if (args.HasSensor5)
            {
                description += ResourceStrings.Lookup(10277);
                data = data + ResourceStrings.Lookup(13638) + args.Sensor5Text;
            }
            if (args.HasSensor6)
            {
                description += ResourceStrings.Lookup(10303);
                data = data + ResourceStrings.Lookup(13638) + args.Sensor6Text;
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.Unit, data));
        }

        /// <summary>
        /// Chooses one of two flag groups. HasFlag1 (with flags 2 and 3) takes precedence over
        /// HasFlag4 (with flags 5 and 6), and the inner flags are read only within the chosen
        /// group.
        /// </summary>
        internal void ShowLabel(object sender, LabelArgs args)
        {
            string first = string.Empty;
            string second = string.Empty;
            string third = string.Empty;

            if (args.HasFlag1)
            {
                first = args.Flag1Text;
                if (args.HasFlag2)
                {
                    second = args.Flag2Text;
                }
                if (args.HasFlag3)
                {
                    third = args.FirstPercentText;
                }
            }
            else if (args.HasFlag4)
            {
                first = args.Flag4Text;
                if (args.HasFlag5)
                {
                    second = args.Flag5Text;
                }
                if (args.HasFlag6)
                {
                    third = args.SecondPercentText;
                }
            }
            else
            {
                // When neither leading flag is set, the method returns before any row is built, so
                // this event adds nothing to the adapter.
                return;
            }

            string description = args.Name + ResourceStrings.Lookup(10297);
            // Places the three parts into the resource 10271 pattern by position, with unset parts
            // passed as empty strings. Example: HasFlag4 and HasFlag6 alone give Flag4Text, an
            // empty string and SecondPercentText.
            string data = string.Format(ResourceStrings.Lookup(10271), first, second, third);

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.Unit, data));
        }
    }
}
