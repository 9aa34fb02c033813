namespace com.cynotec.OBDNow
{
    using System;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Android.Support.V4.App;
    using Android.Support.V7.App;
    using OBDIIAndroid;

    class ObdDataFragment2 : Fragment
    {
        internal ItemListAdapter2 listAdapter;
        internal ListView listView;

        protected readonly string logTag = ResourceStrings.Lookup (1613);

        internal ObdDataFragment2 ()
        {
        }

        internal static ObdDataFragment2 CreateInstance (int sectionNumber)
        {
            var fragment = new ObdDataFragment2 { RetainInstance = true, Arguments = new Bundle () };
            fragment.Arguments.PutInt (ResourceStrings.Lookup (11295), sectionNumber);
            return fragment;
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView (inflater, container, savedInstanceState);

            View view = inflater.Inflate (Resource.Layout.DashFragment, container, false);
            HasOptionsMenu = true;

            return view;
        }

        public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu (menu, inflater);
            inflater.Inflate (Resource.Menu.dash_menu, menu);
        }

        public override void OnPrepareOptionsMenu (IMenu menu)
        {
            base.OnPrepareOptionsMenu (menu);
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {
            case Resource.Id.action_share:

                var interpreter = App.Current.OBDService.OBDInterpreter;

                if (interpreter.Ecus == null || interpreter.Ecus.Count <= 0) {
                    Toast.MakeText (Activity, ResourceStrings.Lookup (11337), ToastLength.Short).Show ();
                    break;
                }

                if (interpreter.DataCount > 0 && interpreter.DataRecords != null && interpreter.DataRecords.Count > 0)
                    ClearReadings ();
                else
                    Toast.MakeText (Activity, ResourceStrings.Lookup (1623), ToastLength.Long).Show ();

                break;
            default:
                return base.OnOptionsItemSelected (item);
            }
            return true;
        }

        public override void OnStart ()
        {
            base.OnStart ();

            listView = View.FindViewById<ListView> (Resource.Id.listView);

            if (listAdapter == null)
                listAdapter = new ItemListAdapter2 (Activity);

            listView.ChoiceMode = ChoiceMode.None;
            listView.Adapter = listAdapter;
        }

        public override void OnPause ()
        {
            base.OnPause ();

            LogPaused ();
            UnsubscribeReadings ();
        }

        public override void OnResume ()
        {
            base.OnResume ();

            LogResumed ();
            SubscribeReadings ();
        }

        internal void ClearReadings ()
        {
            listAdapter.ClearItems ();
            ((MainActivity)Activity).RequestSensorData ();
        }

        internal void LogPaused ()
        {
            Log.Debug (logTag, ResourceStrings.Lookup (511));
            ((MainActivity)Activity).UnregisterInterpreterHandlers ();
        }

        internal void LogResumed ()
        {
            Log.Debug (logTag, ResourceStrings.Lookup (1916));
            ((MainActivity)Activity).ToggleCommandEvents ();
        }

        internal void AddLogEntry (ItemDetails details)
        {
            listAdapter.AddItemIfAbsent (details);
        }

        #region Events

        internal void HandleReading01 (object sender, ReadingData01 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, string.Empty, args.Value));
        }

        internal void HandleReading02 (object sender, ErrorEventArgs2 args)
        {
        }

        internal void HandleReading03 (object sender, EngineLoadEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading04 (object sender, AlarmKind args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading05 (object sender, ReadingData05 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading06 (object sender, FaultEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading07 (object sender, ReadingData07 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading08 (object sender, ReadingData08 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading09 (object sender, DiagnosticArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading10 (object sender, BoostPressureEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading11 (object sender, RpmEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading12 (object sender, SpeedEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading13 (object sender, IgnitionTimingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading14 (object sender, AirIntakeEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading15 (object sender, AirFlowEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading16 (object sender, FifthReadingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading17 (object sender, DeviceArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading18 (object sender, ProtocolArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading19 (object sender, ReadingData19 args)
        {
        }

        internal void HandleReading20 (object sender, FuelLevelArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading21 (object sender, OdometerArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading22 (object sender, ReadingData22 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading23 (object sender, ErrorArgs2 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading24 (object sender, FuelRailPressureData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading25 (object sender, ReadingData25 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading26 (object sender, ReadingChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading27 (object sender, LoadArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading28 (object sender, BatteryArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading29 (object sender, FuelLevelData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading30 (object sender, CoolantArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading31 (object sender, AirFlowArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading32 (object sender, OxygenArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading33 (object sender, AlertArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading34 (object sender, FuelStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading35 (object sender, SensorEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading36 (object sender, ControlModuleVoltageData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading37 (object sender, AbsoluteLoadEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading38 (object sender, ReadingData38 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading39 (object sender, EmissionStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading40 (object sender, AmbientAirTemperatureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading41 (object sender, IntakeTempArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading42 (object sender, PressureStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading43 (object sender, FirstReadingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading44 (object sender, LoadStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading45 (object sender, MafArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading46 (object sender, FourthReadingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading47 (object sender, ReadingData47 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading48 (object sender, ReadingData48 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading49 (object sender, CoolantChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading50 (object sender, FifthReadingArgs2 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading51 (object sender, AmbientTempArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading52 (object sender, BarometricPressureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading53 (object sender, EvapPressureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading54 (object sender, FuelPressureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading55 (object sender, FuelChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading56 (object sender, IntakeChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading57 (object sender, ReadingData57 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading58 (object sender, DistanceArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading59 (object sender, ObdEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading60 (object sender, EngineOilTemperatureData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading61 (object sender, EngineRpmKeys args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading62 (object sender, FuelEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading63 (object sender, O2TestArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading64 (object sender, CoolantKeys args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading65 (object sender, ActualTorqueData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading66 (object sender, FaultRaisedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Units, args.Value));
        }

        internal void HandleReading67 (object sender, IdleArgs args)
        {
        }

        internal void HandleReading68 (object sender, FormattedArgs args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.HasFirst) {
                label += ResourceStrings.Lookup (10569);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10412) : ResourceStrings.Lookup (10590);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }
            if (args.HasThird) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10376) : ResourceStrings.Lookup (10425);
                value += string.IsNullOrEmpty (value) ? args.ThirdText : ResourceStrings.Lookup (10564) + args.ThirdText;
            }
            if (args.HasFourth) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10476) : ResourceStrings.Lookup (10390);
                value += string.IsNullOrEmpty (value) ? args.FourthText : ResourceStrings.Lookup (10564) + args.FourthText;
            }
            if (args.HasFifth) {
                label += ResourceStrings.Lookup (10465);
                value += string.IsNullOrEmpty (value) ? args.FifthText : ResourceStrings.Lookup (10564) + args.FifthText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        internal void HandleReading69 (object sender, LimitReachedArgs args)
        {
            string value = string.Empty;
            string label = string.Empty;

            if (args.HasFirst) {
                label = args.Name + ResourceStrings.Lookup (10446);
                value = args.FirstText;
            }

            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10432) : ResourceStrings.Lookup (10435);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        internal void HandleReading70 (object sender, LabelArgs args)
        {
            string label = string.Empty;
            string value = string.Empty;
            string first = string.Empty;
            string second = string.Empty;
            string third = string.Empty;

            if (args.HasFirst) {
                first = args.FirstValueA;
                if (args.HasFirstB)
                    second = args.FirstValueB;
                if (args.HasFirstC)
                    third = args.ValueC;

                label = args.Name + ResourceStrings.Lookup (10297);
                value = string.Format (ResourceStrings.Lookup (10271), first, second, third);
                AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
            } else if (args.HasSecond) {
                first = args.SecondValueA;
                if (args.HasSecondB)
                    second = args.SecondValueB;
                if (args.HasSecondC)
                    third = args.ValueC;

                label = args.Name + ResourceStrings.Lookup (10297);
                value = string.Format (ResourceStrings.Lookup (10271), first, second, third);
                AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
            }
        }

        internal void HandleReading71 (object sender, DtcStatusArgs args)
        {
            string value = string.Empty;
            string label = string.Empty;

            if (args.HasFirstA || args.HasFirstB) {
                value = args.FirstText;
                if (args.HasFirstA) {
                    label = args.Name + ResourceStrings.Lookup (10348);
                } else if (args.HasFirstB) {
                    label = args.Name + ResourceStrings.Lookup (10363);
                }
            }

            if (args.HasSecondA || args.HasSecondB) {
                value = args.SecondText;
                if (args.HasSecondA) {
                    label = args.Name + ResourceStrings.Lookup (10311);
                } else {
                    label = args.Name + ResourceStrings.Lookup (10326);
                }
            }

            if (args.HasThirdA || args.HasThirdB) {
                value = args.ThirdText;
                if (args.HasThirdA) {
                    label = args.Name + ResourceStrings.Lookup (11170);
                } else if (args.HasThirdB) {
                    label = args.Name + ResourceStrings.Lookup (11185);
                }
            }

            if (args.HasFourthA || args.HasFourthB) {
                value = args.FourthText;
                if (args.HasFourthA) {
                    label = args.Name + ResourceStrings.Lookup (11165);
                } else if (args.HasFourthB) {
                    label = args.Name + ResourceStrings.Lookup (11244);
                }
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        internal void HandleReading72 (object sender, ReadingData72 args)
        {
            string label = string.Empty;
            string value = string.Empty;
            string units = string.Empty;

            if (args.HasFirst) {
                label = args.Name + ResourceStrings.Lookup (11206);
                value = args.FirstText;

                if (args.HasFirstDetail) {
                    label += ResourceStrings.Lookup (11054);
                    value = value + ResourceStrings.Lookup (10564) + args.FirstDetailText;
                    units = args.Units;
                }

                if (args.HasFirstExtra) {
                    label += ResourceStrings.Lookup (11046);
                    value = value + ResourceStrings.Lookup (10564) + args.FirstExtraText;
                    units = args.AlternateUnits;
                }
            }

            if (args.HasSecond) {
                label = args.Name + ResourceStrings.Lookup (11065);
                value = args.SecondText;

                if (args.HasSecondDetail) {
                    label += ResourceStrings.Lookup (11054);
                    value = value + ResourceStrings.Lookup (10564) + args.SecondDetailText;
                    units = args.Units;
                }

                if (args.HasSecondExtra) {
                    label += ResourceStrings.Lookup (11046);
                    value = value + ResourceStrings.Lookup (10564) + args.SecondExtraText;
                    units = args.AlternateUnits;
                }
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, units, value));
        }

        internal void HandleReading73 (object sender, BoostEventArgs args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.HasFirst) {
                label += ResourceStrings.Lookup (11009);
                if (args.HasFirstDetail) {
                    label += ResourceStrings.Lookup (11125);
                    value = string.Format (ResourceStrings.Lookup (11085), args.FirstValueA, args.FirstValueB, args.FirstValueC);
                } else {
                    value = string.Format (ResourceStrings.Lookup (11109), args.FirstValueA, args.FirstValueB);
                }
            } else if (args.HasSecond) {
                label += ResourceStrings.Lookup (11095);
                if (args.HasSecondDetail) {
                    label += ResourceStrings.Lookup (11125);
                    value = string.Format (ResourceStrings.Lookup (11085), args.SecondValueA, args.SecondValueB, args.SecondValueC);
                } else {
                    value = string.Format (ResourceStrings.Lookup (11109), args.SecondValueA, args.SecondValueB);
                }
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading74 (object sender, PendingCodeArgs args)
        {
            string label = string.Empty;
            string value = string.Empty;

            if (args.HasFirst) {
                label = args.Name + ResourceStrings.Lookup (10939);
                if (args.HasFirstDetail) {
                    label += ResourceStrings.Lookup (11125);
                    value = args.FirstValueA + ResourceStrings.Lookup (10564) + args.FirstValueB + ResourceStrings.Lookup (10564) + args.FirstValueC;
                } else {
                    value = args.FirstValueA + ResourceStrings.Lookup (13638) + args.FirstValueB;
                }
            } else if (args.HasSecond) {
                label = args.Name + ResourceStrings.Lookup (10910);
                if (args.HasSecondDetail) {
                    label += ResourceStrings.Lookup (11125);
                    value = args.SecondValueA + ResourceStrings.Lookup (10564) + args.SecondValueB + ResourceStrings.Lookup (10564) + args.SecondValueC;
                } else {
                    value = args.SecondValueA + ResourceStrings.Lookup (13638) + args.SecondValueB;
                }
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading75 (object sender, MonitorStatusArgs args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (10957);

            if (args.HasHeader) {
                label += ResourceStrings.Lookup (10949);
                value = args.HeaderText;
            }

            if (args.HasFirst) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10432) : ResourceStrings.Lookup (10435);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10974) : ResourceStrings.Lookup (10945);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }
            if (args.HasThird) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10968) : ResourceStrings.Lookup (10971);
                value += string.IsNullOrEmpty (value) ? args.ThirdText : ResourceStrings.Lookup (10564) + args.ThirdText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading76 (object sender, MonitorTestArgs args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (10957);

            if (args.HasHeader) {
                label += ResourceStrings.Lookup (10949);
                value = args.HeaderText;
            }

            if (args.HasFirst) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10432) : ResourceStrings.Lookup (10435);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10974) : ResourceStrings.Lookup (10945);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }
            if (args.HasThird) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10968) : ResourceStrings.Lookup (10971);
                value += string.IsNullOrEmpty (value) ? args.ThirdText : ResourceStrings.Lookup (10564) + args.ThirdText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading77 (object sender, DtcReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.HasHeader) {
                label += ResourceStrings.Lookup (10965);
                value += args.HeaderText;
            }

            if (args.HasFirst) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10815) : ResourceStrings.Lookup (10789);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10801) : ResourceStrings.Lookup (10808);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading78 (object sender, PendingDtcReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.HasHeader) {
                label += ResourceStrings.Lookup (10965);
                value += args.HeaderText;
            }

            if (args.HasFirst) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10815) : ResourceStrings.Lookup (10789);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10801) : ResourceStrings.Lookup (10808);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading79 (object sender, FreezeFrameReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.HasHeader) {
                label += ResourceStrings.Lookup (10761);
                value = args.HeaderText;
            }

            if (args.HasFirst) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (312) : ResourceStrings.Lookup (10311);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (263) : ResourceStrings.Lookup (11170);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }
            if (args.HasThird) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (278) : ResourceStrings.Lookup (11165);
                value += string.IsNullOrEmpty (value) ? args.ThirdText : ResourceStrings.Lookup (10564) + args.ThirdText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading80 (object sender, EngineLoadEventArgs2 args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.HasHeader) {
                label += ResourceStrings.Lookup (10818);
                value = args.HeaderText;
            }

            if (args.HasFirst) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10833) : ResourceStrings.Lookup (10840);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5566) : ResourceStrings.Lookup (5545);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }
            if (args.HasThird) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5505) : ResourceStrings.Lookup (5554);
                value += string.IsNullOrEmpty (value) ? args.ThirdText : ResourceStrings.Lookup (10564) + args.ThirdText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading81 (object sender, CapabilityReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.IsSupported) {
                label += ResourceStrings.Lookup (5615);
            } else {
                label += ResourceStrings.Lookup (5608);
            }

            label += ResourceStrings.Lookup (5629);
            value = args.Summary;

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }

        private void HandleReading82 (object sender, LiveDataReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.HasHeader) {
                label += ResourceStrings.Lookup (5589);
                value += string.IsNullOrEmpty (value) ? args.HeaderText : ResourceStrings.Lookup (10564) + args.HeaderText;
            }

            if (args.HasFirst) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5436) : ResourceStrings.Lookup (5415);
                value += string.IsNullOrEmpty (value) ? args.FirstText : ResourceStrings.Lookup (10564) + args.FirstText;
            }
            if (args.HasSecond) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5379) : ResourceStrings.Lookup (5424);
                value += string.IsNullOrEmpty (value) ? args.SecondText : ResourceStrings.Lookup (10564) + args.SecondText;
            }
            if (args.HasThird) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5479) : ResourceStrings.Lookup (5397);
                value += string.IsNullOrEmpty (value) ? args.ThirdText : ResourceStrings.Lookup (10564) + args.ThirdText;
            }
            if (args.HasFourth) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5446) : ResourceStrings.Lookup (5496);
                value += string.IsNullOrEmpty (value) ? args.FourthText : ResourceStrings.Lookup (10564) + args.FourthText;
            }
            if (args.HasFifth) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5311) : ResourceStrings.Lookup (5459);
                value += string.IsNullOrEmpty (value) ? args.FifthText : ResourceStrings.Lookup (10564) + args.FifthText;
            }
            if (args.HasSixth) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5266) : ResourceStrings.Lookup (5258);
                value += string.IsNullOrEmpty (value) ? args.SixthText : ResourceStrings.Lookup (10564) + args.SixthText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Units, value));
        }
        #endregion

        internal void SubscribeReadings ()
        {
            var interpreter = App.Current.OBDService.OBDInterpreter;
            interpreter.Reading01Received += new EventHandler01 (HandleReading01);
            interpreter.Reading02Received += new EventHandler10 (HandleReading02);
            interpreter.Reading03Received += new EngineLoadHandler (HandleReading03);
            interpreter.Reading04Received += new CoolantTemperatureHandler (HandleReading04);
            interpreter.Reading05Received += new EventHandler13 (HandleReading05);
            interpreter.Reading06Received += new EventHandler70 (HandleReading06);
            interpreter.Reading07Received += new EventHandler71 (HandleReading07);
            interpreter.Reading08Received += new EventHandler72 (HandleReading08);
            interpreter.Reading09Received += new FuelPressureHandler (HandleReading09);
            interpreter.Reading10Received += new IntakeManifoldPressureHandler (HandleReading10);
            interpreter.Reading11Received += new EventHandler80 (HandleReading11);
            interpreter.Reading12Received += new EventHandler81 (HandleReading12);
            interpreter.Reading13Received += new IgnitionTimingHandler (HandleReading13);
            interpreter.Reading14Received += new AirIntakeTemperatureHandler (HandleReading14);
            interpreter.Reading15Received += new AirFlowHandler (HandleReading15);
            interpreter.Reading16Received += new ThrottlePositionHandler (HandleReading16);
            interpreter.Reading17Received += new EventHandler09 (HandleReading17);
            interpreter.Reading18Received += new EventHandler46 (HandleReading18);
            interpreter.Reading19Received += new EventHandler47 (HandleReading19);
            interpreter.Reading20Received += new EventHandler48 (HandleReading20);
            interpreter.Reading21Received += new EventHandler49 (HandleReading21);
            interpreter.Reading22Received += new EventHandler38 (HandleReading22);
            interpreter.Reading23Received += new EventHandler39 (HandleReading23);
            interpreter.Reading24Received += new EventHandler40 (HandleReading24);
            interpreter.Reading25Received += new EventHandler41 (HandleReading25);
            interpreter.Reading26Received += new EventHandler18 (HandleReading26);
            interpreter.Reading27Received += new EventHandler19 (HandleReading27);
            interpreter.Reading28Received += new EventHandler20 (HandleReading28);
            interpreter.Reading29Received += new FuelLevelHandler (HandleReading29);
            interpreter.Reading30Received += new EventHandler30 (HandleReading30);
            interpreter.Reading31Received += new EventHandler31 (HandleReading31);
            interpreter.Reading32Received += new EventHandler32 (HandleReading32);
            interpreter.Reading33Received += new BarometricPressureHandler (HandleReading33);
            interpreter.Reading34Received += new EventHandler54 (HandleReading34);
            interpreter.Reading35Received += new SensorDataHandler (HandleReading35);
            interpreter.Reading36Received += new ControlModuleVoltageHandler (HandleReading36);
            interpreter.Reading37Received += new AbsoluteLoadHandler (HandleReading37);
            interpreter.Reading38Received += new EventHandler66 (HandleReading38);
            interpreter.Reading39Received += new EventHandler67 (HandleReading39);
            interpreter.Reading40Received += new AmbientAirTemperatureHandler (HandleReading40);
            interpreter.Reading41Received += new EventHandler68 (HandleReading41);
            interpreter.Reading42Received += new EventHandler34 (HandleReading42);
            interpreter.Reading43Received += new EventHandler35 (HandleReading43);
            interpreter.Reading44Received += new EventHandler36 (HandleReading44);
            interpreter.Reading45Received += new EventHandler37 (HandleReading45);
            interpreter.Reading46Received += new EventHandler14 (HandleReading46);
            interpreter.Reading47Received += new EventHandler15 (HandleReading47);
            interpreter.Reading48Received += new EventHandler16 (HandleReading48);
            interpreter.Reading49Received += new EventHandler17 (HandleReading49);
            interpreter.Reading50Received += new EventHandler58 (HandleReading50);
            interpreter.Reading51Received += new EventHandler59 (HandleReading51);
            interpreter.Reading52Received += new EventHandler60 (HandleReading52);
            interpreter.Reading53Received += new EventHandler61 (HandleReading53);
            interpreter.Reading55Received += new EventHandler62 (HandleReading55);
            interpreter.Reading54Received += new EventHandler63 (HandleReading54);
            interpreter.Reading56Received += new EventHandler64 (HandleReading56);
            interpreter.Reading57Received += new EventHandler65 (HandleReading57);
            interpreter.Reading58Received += new EventHandler02 (HandleReading58);
            interpreter.Reading59Received += new EventHandler03 (HandleReading59);
            interpreter.Reading60Received += new EngineOilTemperatureHandler (HandleReading60);
            interpreter.Reading62Received += new EventHandler05 (HandleReading62);
            interpreter.Reading61Received += new EventHandler50 (HandleReading61);
            interpreter.Reading63Received += new EventHandler51 (HandleReading63);
            interpreter.Reading64Received += new DemandedTorqueHandler (HandleReading64);
            interpreter.Reading65Received += new ActualTorqueHandler (HandleReading65);
            interpreter.Reading66Received += new EventHandler42 (HandleReading66);
            interpreter.Reading67Received += new EventHandler43 (HandleReading67);
            interpreter.Reading68Received += new EventHandler44 (HandleReading68);
            interpreter.Reading69Received += new EventHandler45 (HandleReading69);
            interpreter.Reading70Received += new EventHandler75 (HandleReading70);
            interpreter.Reading71Received += new EventHandler76 (HandleReading71);
            interpreter.Reading72Received += new EventHandler77 (HandleReading72);
            interpreter.Reading73Received += new BoostEventHandler (HandleReading73);
            interpreter.Reading74Received += new EventHandler26 (HandleReading74);
            interpreter.Reading75Received += new EventHandler27 (HandleReading75);
            interpreter.Reading76Received += new EventHandler28 (HandleReading76);
            interpreter.Reading77Received += new EventHandler29 (HandleReading77);
            interpreter.Reading78Received += new EventHandler22 (HandleReading78);
            interpreter.Reading79Received += new EventHandler23 (HandleReading79);
            interpreter.Reading80Received += new EventHandler24 (HandleReading80);
            interpreter.Reading81Received += new EventHandler25 (HandleReading81);
            interpreter.Reading82Received += new EventHandler74 (HandleReading82);
        }

        internal void UnsubscribeReadings ()
        {
            var interpreter = App.Current.OBDService.OBDInterpreter;
            interpreter.Reading01Received -= new EventHandler01 (HandleReading01);
            interpreter.Reading02Received -= new EventHandler10 (HandleReading02);
            interpreter.Reading03Received -= new EngineLoadHandler (HandleReading03);
            interpreter.Reading04Received -= new CoolantTemperatureHandler (HandleReading04);
            interpreter.Reading05Received -= new EventHandler13 (HandleReading05);
            interpreter.Reading06Received -= new EventHandler70 (HandleReading06);
            interpreter.Reading07Received -= new EventHandler71 (HandleReading07);
            interpreter.Reading08Received -= new EventHandler72 (HandleReading08);
            interpreter.Reading09Received -= new FuelPressureHandler (HandleReading09);
            interpreter.Reading10Received -= new IntakeManifoldPressureHandler (HandleReading10);
            interpreter.Reading11Received -= new EventHandler80 (HandleReading11);
            interpreter.Reading12Received -= new EventHandler81 (HandleReading12);
            interpreter.Reading13Received -= new IgnitionTimingHandler (HandleReading13);
            interpreter.Reading14Received -= new AirIntakeTemperatureHandler (HandleReading14);
            interpreter.Reading15Received -= new AirFlowHandler (HandleReading15);
            interpreter.Reading16Received -= new ThrottlePositionHandler (HandleReading16);
            interpreter.Reading17Received -= new EventHandler09 (HandleReading17);
            interpreter.Reading18Received -= new EventHandler46 (HandleReading18);
            interpreter.Reading19Received -= new EventHandler47 (HandleReading19);
            interpreter.Reading20Received -= new EventHandler48 (HandleReading20);
            interpreter.Reading21Received -= new EventHandler49 (HandleReading21);
            interpreter.Reading22Received -= new EventHandler38 (HandleReading22);
            interpreter.Reading23Received -= new EventHandler39 (HandleReading23);
            interpreter.Reading24Received -= new EventHandler40 (HandleReading24);
            interpreter.Reading25Received -= new EventHandler41 (HandleReading25);
            interpreter.Reading26Received -= new EventHandler18 (HandleReading26);
            interpreter.Reading27Received -= new EventHandler19 (HandleReading27);
            interpreter.Reading28Received -= new EventHandler20 (HandleReading28);
            interpreter.Reading29Received -= new FuelLevelHandler (HandleReading29);
            interpreter.Reading30Received -= new EventHandler30 (HandleReading30);
            interpreter.Reading31Received -= new EventHandler31 (HandleReading31);
            interpreter.Reading32Received -= new EventHandler32 (HandleReading32);
            interpreter.Reading33Received -= new BarometricPressureHandler (HandleReading33);
            interpreter.Reading34Received -= new EventHandler54 (HandleReading34);
            interpreter.Reading35Received -= new SensorDataHandler (HandleReading35);
            interpreter.Reading36Received -= new ControlModuleVoltageHandler (HandleReading36);
            interpreter.Reading37Received -= new AbsoluteLoadHandler (HandleReading37);
            interpreter.Reading38Received -= new EventHandler66 (HandleReading38);
            interpreter.Reading39Received -= new EventHandler67 (HandleReading39);
            interpreter.Reading40Received -= new AmbientAirTemperatureHandler (HandleReading40);
            interpreter.Reading41Received -= new EventHandler68 (HandleReading41);
            interpreter.Reading42Received -= new EventHandler34 (HandleReading42);
            interpreter.Reading43Received -= new EventHandler35 (HandleReading43);
            interpreter.Reading44Received -= new EventHandler36 (HandleReading44);
            interpreter.Reading45Received -= new EventHandler37 (HandleReading45);
            interpreter.Reading46Received -= new EventHandler14 (HandleReading46);
            interpreter.Reading47Received -= new EventHandler15 (HandleReading47);
            interpreter.Reading48Received -= new EventHandler16 (HandleReading48);
            interpreter.Reading49Received -= new EventHandler17 (HandleReading49);
            interpreter.Reading50Received -= new EventHandler58 (HandleReading50);
            interpreter.Reading51Received -= new EventHandler59 (HandleReading51);
            interpreter.Reading52Received -= new EventHandler60 (HandleReading52);
            interpreter.Reading53Received -= new EventHandler61 (HandleReading53);
            interpreter.Reading55Received -= new EventHandler62 (HandleReading55);
            interpreter.Reading54Received -= new EventHandler63 (HandleReading54);
            interpreter.Reading56Received -= new EventHandler64 (HandleReading56);
            interpreter.Reading57Received -= new EventHandler65 (HandleReading57);
            interpreter.Reading58Received -= new EventHandler02 (HandleReading58);
            interpreter.Reading59Received -= new EventHandler03 (HandleReading59);
            interpreter.Reading60Received -= new EngineOilTemperatureHandler (HandleReading60);
            interpreter.Reading61Received -= new EventHandler50 (HandleReading61);
            interpreter.Reading62Received -= new EventHandler05 (HandleReading62);
            interpreter.Reading63Received -= new EventHandler51 (HandleReading63);
            interpreter.Reading64Received -= new DemandedTorqueHandler (HandleReading64);
            interpreter.Reading65Received -= new ActualTorqueHandler (HandleReading65);
            interpreter.Reading66Received -= new EventHandler42 (HandleReading66);
            interpreter.Reading67Received -= new EventHandler43 (HandleReading67);
            interpreter.Reading68Received -= new EventHandler44 (HandleReading68);
            interpreter.Reading69Received -= new EventHandler45 (HandleReading69);
            interpreter.Reading70Received -= new EventHandler75 (HandleReading70);
            interpreter.Reading71Received -= new EventHandler76 (HandleReading71);
            interpreter.Reading72Received -= new EventHandler77 (HandleReading72);
            interpreter.Reading73Received -= new BoostEventHandler (HandleReading73);
            interpreter.Reading74Received -= new EventHandler26 (HandleReading74);
            interpreter.Reading75Received -= new EventHandler27 (HandleReading75);
            interpreter.Reading76Received -= new EventHandler28 (HandleReading76);
            interpreter.Reading77Received -= new EventHandler29 (HandleReading77);
            interpreter.Reading78Received -= new EventHandler22 (HandleReading78);
            interpreter.Reading79Received -= new EventHandler23 (HandleReading79);
            interpreter.Reading80Received -= new EventHandler24 (HandleReading80);
            interpreter.Reading81Received -= new EventHandler25 (HandleReading81);
            interpreter.Reading82Received -= new EventHandler74 (HandleReading82);
        }
    }
}
