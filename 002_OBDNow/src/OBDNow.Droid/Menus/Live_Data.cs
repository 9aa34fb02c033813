using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void ShowStatus(object sender, EngineOilTemperatureData args)
        {
            string label = EngineOilTemperatureData.TroubleCodeLabel.ToString();
            string status = EngineOilTemperatureData.TroubleCodeStatus.ToString();
            string unit = EngineOilTemperatureData.TroubleCodeUnit.ToString();

            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Description;
            Display.Summary = args.RawResponse;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowInfo(object sender, EngineRpmKeys args)
        {
            string label = EngineRpmKeys.PendingCodeLabel.ToString();
            string status = EngineRpmKeys.PendingCodeStatus.ToString();
            string unit = EngineRpmKeys.PendingCodeUnit.ToString();

            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Description;
            Display.Summary = args.RawResponse;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ShowValue(object sender, FuelEventArgs args)
        {
            string label = FuelEventArgs.ReadinessLabel.ToString();
            string status = FuelEventArgs.ReadinessStatus.ToString();
            string unit = FuelEventArgs.ReadinessUnit.ToString();

            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Description;
            Display.Summary = args.RawResponse;
            Display.Detail = args.Value;
            Display.Unit = label;
            Display.Code = status;
            Display.Note = unit;
            AddItemToAdapter(Display);
        }

        internal void ClearReading(object sender, O2TestArgs args)
        {
            Display.Title = ResourceStrings.Lookup(9414) + args.Sensor.ToString();
            Display.Subtitle = args.Description;
            Display.Summary = args.RawResponse;
            Display.Detail = args.Value;
            Display.Unit = string.Empty;
            Display.Code = string.Empty;
            Display.Note = string.Empty;
            AddItemToAdapter(Display);
        }

        internal void ShowFault(object sender, CoolantKeys args)
        {
            string label = CoolantKeys.PermanentCodeLabel.ToString();
            string status = CoolantKeys.PermanentCodeStatus.ToString();
            string unit = CoolantKeys.PermanentCodeUnit.ToString();

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Description,
                args.RawResponse, args.Value, label, status, unit));
        }

        internal void ShowTroubleCode(object sender, ActualTorqueData args)
        {
            string label = ActualTorqueData.TorqueLabel.ToString();
            string status = ActualTorqueData.TorqueStatus.ToString();
            string unit = ActualTorqueData.TorqueUnit.ToString();

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Description,
                args.RawResponse, args.Value, label, status, unit));
        }

        internal void ShowSimple(object sender, FaultRaisedArgs args)
        {
            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), args.Description,
                args.RawResponse, args.Value));
        }

        internal void IgnoreEvent(object sender, IdleArgs args)
        {
        }

        internal void ShowFormatted(object sender, FormattedArgs args)
        {
            string description = args.Description + ResourceStrings.Lookup(11855);
            string data = string.Empty;

            if (args.HasFirst)
            {
                description = description + ResourceStrings.Lookup(10569);
                data += string.IsNullOrEmpty(data) ? args.FirstValue : ResourceStrings.Lookup(10564) + args.FirstValue;
            }
            if (args.HasSecond)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10412) : ResourceStrings.Lookup(10590);
                data += string.IsNullOrEmpty(data) ? args.SecondValue : ResourceStrings.Lookup(10564) + args.SecondValue;
            }
            if (args.HasThird)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10376) : ResourceStrings.Lookup(10425);
                data += string.IsNullOrEmpty(data) ? args.ThirdValue : ResourceStrings.Lookup(10564) + args.ThirdValue;
            }
            if (args.HasFourth)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10476) : ResourceStrings.Lookup(10390);
                data += string.IsNullOrEmpty(data) ? args.FourthValue : ResourceStrings.Lookup(10564) + args.FourthValue;
            }
            if (args.HasFifth)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10465) : ResourceStrings.Lookup(10465);
                data += string.IsNullOrEmpty(data) ? args.FifthValue : ResourceStrings.Lookup(10564) + args.FifthValue;
            }

            int separatorIndex = description.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                description = description.Substring(0, separatorIndex);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.RawResponse, data));
        }

        private void ShowPrefixed(object sender, PrefixedArgs args)
        {
            string description = string.Empty;

            if (args.HasFirst)
            {
                description = args.Description + ResourceStrings.Lookup(10484);
            }
            else if (args.HasSecond)
            {
                description = args.Description + ResourceStrings.Lookup(10481);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.RawResponse, args.Value));
        }

        internal void ShowValueDetail(object sender, LimitReachedArgs args)
        {
            string description = string.Empty;
            string data = string.Empty;

            if (args.HasFirst)
            {
                description = args.Description + ResourceStrings.Lookup(10446);
                data = args.FirstValue;
            }
            if (args.HasSecond)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);
                data += string.IsNullOrEmpty(data) ? args.SecondValue : ResourceStrings.Lookup(10564) + args.SecondValue;
            }

            int separatorIndex = description.LastIndexOf(ResourceStrings.Lookup(10560));
            if (separatorIndex != -1)
            {
                description = description.Substring(0, separatorIndex);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.RawResponse, data));
        }

        private void ShowDetail(object sender, AlertRaisedArgs args)
        {
            string description = args.Description;
            string data = string.Empty;

            if (args.HasFirst)
            {
                description = description + ResourceStrings.Lookup(10461);
                data = args.FirstValue;
            }
            if (args.HasSecond)
            {
                description += ResourceStrings.Lookup(10455);
                data = data + ResourceStrings.Lookup(13638) + args.SecondValue;
            }
            if (args.HasThird)
            {
                description += ResourceStrings.Lookup(10449);
                data = data + ResourceStrings.Lookup(13638) + args.ThirdValue;
            }
            if (args.HasFourth)
            {
                description += ResourceStrings.Lookup(10283);
                data = data + ResourceStrings.Lookup(13638) + args.FourthValue;
            }
            if (args.HasFifth)
            {
                description += ResourceStrings.Lookup(10277);
                data = data + ResourceStrings.Lookup(13638) + args.FifthValue;
            }
            if (args.HasSixth)
            {
                description += ResourceStrings.Lookup(10303);
                data = data + ResourceStrings.Lookup(13638) + args.SixthValue;
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.RawResponse, data));
        }

        internal void ShowLabel(object sender, LabelArgs args)
        {
            string first = string.Empty;
            string second = string.Empty;
            string third = string.Empty;

            if (args.UseFirstGroup)
            {
                first = args.FirstGroupFirst;
                if (args.HasFirstGroupSecond)
                {
                    second = args.FirstGroupSecond;
                }
                if (args.HasFirstGroupThird)
                {
                    third = args.ThirdValue;
                }
            }
            else if (args.UseSecondGroup)
            {
                first = args.SecondGroupFirst;
                if (args.HasSecondGroupSecond)
                {
                    second = args.SecondGroupSecond;
                }
                if (args.HasSecondGroupThird)
                {
                    third = args.ThirdValue;
                }
            }
            else
            {
                return;
            }

            string description = args.Description + ResourceStrings.Lookup(10297);
            string data = string.Format(ResourceStrings.Lookup(10271), first, second, third);

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.Sensor.ToString(), description,
                args.RawResponse, data));
        }
    }
}
