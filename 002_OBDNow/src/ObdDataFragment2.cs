/*
 * Fills a list with live readings from the OBD interpreter. The hosting Android lifecycle drives
 * it: OnCreateView inflates the layout, OnStart binds the ListView to one ItemListAdapter2,
 * OnResume subscribes the HandleReadingNN methods to the interpreter's events, and OnPause removes
 * them again. Each handler reads the event's arguments and builds an ItemDetails row: a key from
 * lookup 9414 plus the sensor, a label, a unit and display text. It passes that row to the shared
 * adapter through AddLogEntry. The share menu item empties the adapter and asks MainActivity for
 * fresh sensor data, so the list fills again from later events.
 */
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

    /// <summary>
    /// Support-library fragment that assumes its host is a MainActivity. Several methods cast
    /// Activity to that type, so any other host throws InvalidCastException on pause, resume or
    /// share.
    /// </summary>
    class ObdDataFragment2 : Fragment
    {
        /// <summary>
        /// Shared sink for every handler. It is created only in OnStart and is never reset, so with
        /// RetainInstance the same adapter and its rows survive configuration changes. Handlers are
        /// attached in OnResume, which Android calls after OnStart, so the adapter exists by the
        /// time any event reaches AddLogEntry.
        /// </summary>
        internal ItemListAdapter2 listAdapter;
        /// <summary>
        /// Looked up again on every OnStart from the current View, because a retained fragment gets
        /// a new view hierarchy after each OnCreateView.
        /// </summary>
        internal ListView listView;

        /// <summary>
        /// Tag passed to Log.Debug by LogPaused and LogResumed.
        /// </summary>
        protected readonly string logTag = ResourceStrings.Lookup (1613);

        /// <summary>
        /// Empty constructor; CreateInstance is the path that sets the retain flag and the
        /// arguments bundle.
        /// </summary>
        internal ObdDataFragment2 ()
        {
        }

        /// <summary>
        /// Factory used in place of the constructor. It returns a fragment marked for retention
        /// whose Arguments carry the given section number.
        /// </summary>
        internal static ObdDataFragment2 CreateInstance (int sectionNumber)
        {
            // RetainInstance keeps this object, and with it listAdapter, alive when the activity
            // is recreated. Arguments is set here, before the PutInt below, because a new fragment
            // has no bundle of its own.
            var fragment = new ObdDataFragment2 { RetainInstance = true, Arguments = new Bundle () };
            // Stores the section number under the key from lookup 11295; no member shown here
            // reads it back.
            fragment.Arguments.PutInt (ResourceStrings.Lookup (11295), sectionNumber);
            return fragment;
        }

        /// <summary>
        /// Only inflates the layout and turns on the options menu. Binding the list waits for
        /// OnStart, where View is already set.
        /// </summary>
        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is not used; the returned view comes from the inflate call below.
            base.OnCreateView (inflater, container, savedInstanceState);

            // attachToRoot is false because the fragment manager adds the returned view to
            // container itself. The layout must contain a ListView with id listView, or the lookup
            // in OnStart returns null.
            View view = inflater.Inflate (Resource.Layout.DashFragment, container, false);
            // Without this flag Android never calls OnCreateOptionsMenu or OnOptionsItemSelected
            // for this fragment.
            HasOptionsMenu = true;

            return view;
        }

        /// <summary>
        /// Adds the dash_menu items, including action_share, to the menu the host activity is
        /// building.
        /// </summary>
        public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu (menu, inflater);
            inflater.Inflate (Resource.Menu.dash_menu, menu);
        }

        public override void OnPrepareOptionsMenu (IMenu menu)
        {
            base.OnPrepareOptionsMenu (menu);
        }

        /// <summary>
        /// Handles only action_share and hands every other id to the base class. A true return
        /// tells Android the click was consumed, including the share case that only shows a toast.
        /// </summary>
        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {
            case Resource.Id.action_share:

                // The interpreter is read from the application-wide service, the same object
                // SubscribeReadings attaches to.
                var interpreter = App.Current.OBDService.OBDInterpreter;

                // No session, or an empty one, stops here with a short toast from lookup 11337.
                // The null check comes first, so Count is never read on a null session.
                if (interpreter.ActiveSession == null || interpreter.ActiveSession.Count <= 0) {
                    Toast.MakeText (Activity, ResourceStrings.Lookup (11337), ToastLength.Short).Show ();
                    break;
                }

                // Clearing happens only when all three hold: TotalDataLength is above zero,
                // FreezeFramePids is not null and FreezeFramePids is not empty. For example, data
                // present but an empty FreezeFramePids list shows the long toast from lookup 1623
                // and leaves the rows unchanged.
                if (interpreter.TotalDataLength > 0 && interpreter.FreezeFramePids != null && interpreter.FreezeFramePids.Count > 0)
                    ClearReadings ();
                else
                    Toast.MakeText (Activity, ResourceStrings.Lookup (1623), ToastLength.Long).Show ();

                // Falls through to return true, so a share click that was blocked still counts as
                // handled.
                break;
            default:
                // Items this fragment doesn't know go to the base, which by default returns false
                // so the activity or other fragments can handle them.
                return base.OnOptionsItemSelected (item);
            }
            return true;
        }

        /// <summary>
        /// Runs on each start, so the ListView is bound again after a recreated view.
        /// </summary>
        public override void OnStart ()
        {
            base.OnStart ();

            // Relies on OnCreateView having inflated a view; View is null before that and this
            // line would throw.
            listView = View.FindViewById<ListView> (Resource.Id.listView);

            // Created only once, so rows gathered before a configuration change stay visible in
            // the new ListView.
            if (listAdapter == null)
                listAdapter = new ItemListAdapter2 (Activity);

            // Rows are display-only; no selection state is kept.
            listView.ChoiceMode = ChoiceMode.None;
            listView.Adapter = listAdapter;
        }

        /// <summary>
        /// Pause order: log and tell MainActivity to unregister its interpreter handlers, then
        /// detach this fragment's handlers, so no reading reaches the adapter while the fragment is
        /// paused.
        /// </summary>
        public override void OnPause ()
        {
            base.OnPause ();

            LogPaused ();
            // Must pair with the SubscribeReadings call in OnResume. A skipped removal leaves a
            // second copy of every handler attached after the next resume.
            UnsubscribeReadings ();
        }

        /// <summary>
        /// Resume mirrors OnPause: log, call ToggleCommandEvents on MainActivity, then attach this
        /// fragment's handlers.
        /// </summary>
        public override void OnResume ()
        {
            base.OnResume ();

            LogResumed ();
            // Adds one subscription per event. Android pairs each OnResume with an OnPause, so the
            // count returns to zero between resumes.
            SubscribeReadings ();
        }

        /// <summary>
        /// Empties the adapter first and then asks MainActivity for sensor data, so rows for the
        /// new request are added to an empty list rather than left beside stale ones.
        /// </summary>
        internal void ClearReadings ()
        {
            listAdapter.ClearItems ();
            ((MainActivity)Activity).RequestSensorData ();
        }

        /// <summary>
        /// Despite the name, it also calls UnregisterInterpreterHandlers on the host, which is its
        /// only non-logging effect.
        /// </summary>
        internal void LogPaused ()
        {
            Log.Debug (logTag, ResourceStrings.Lookup (511));
            ((MainActivity)Activity).UnregisterInterpreterHandlers ();
        }

        /// <summary>
        /// Also calls ToggleCommandEvents on the host after logging; OnResume calls this before
        /// SubscribeReadings.
        /// </summary>
        internal void LogResumed ()
        {
            Log.Debug (logTag, ResourceStrings.Lookup (1916));
            ((MainActivity)Activity).ToggleCommandEvents ();
        }

        /// <summary>
        /// Single entry point from every handler into the adapter. Whether a repeated key replaces,
        /// skips or adds a row is decided by AddItemIfAbsent in ItemListAdapter2.
        /// </summary>
        internal void AddLogEntry (ItemDetails details)
        {
            listAdapter.AddItemIfAbsent (details);
        }

        #region Events

        /// <summary>
        /// Each simple handler builds the same four-part row: the key is lookup 9414 joined with
        /// the sensor's ToString text, then Name, Unit and one display property of the arguments.
        /// This one passes string.Empty as the unit and uses TroubleCode as the value text.
        /// </summary>
        internal void HandleReading01 (object sender, ReadingData01 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, string.Empty, args.TroubleCode));
        }

        internal void HandleReading02 (object sender, ErrorEventArgs2 args)
        {
        }

        /// <summary>
        /// Same row shape; the value is the PercentText property.
        /// </summary>
        internal void HandleReading03 (object sender, EngineLoadEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PercentText));
        }

        /// <summary>
        /// The value is TemperatureDisplayText.
        /// </summary>
        internal void HandleReading04 (object sender, AlarmKind args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.TemperatureDisplayText));
        }

        /// <summary>
        /// The value is ShortTermTrimText.
        /// </summary>
        internal void HandleReading05 (object sender, ReadingData05 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ShortTermTrimText));
        }

        /// <summary>
        /// The value is LongTermTrimText.
        /// </summary>
        internal void HandleReading06 (object sender, FaultEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LongTermTrimText));
        }

        internal void HandleReading07 (object sender, ReadingData07 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PercentText));
        }

        /// <summary>
        /// The value is LongPercentText rather than PercentText.
        /// </summary>
        internal void HandleReading08 (object sender, ReadingData08 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LongPercentText));
        }

        /// <summary>
        /// This handler and HandleReading10 both take LocalizedPressureText from their own argument
        /// types.
        /// </summary>
        internal void HandleReading09 (object sender, DiagnosticArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LocalizedPressureText));
        }

        internal void HandleReading10 (object sender, BoostPressureEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LocalizedPressureText));
        }

        /// <summary>
        /// The value is RpmUnitText.
        /// </summary>
        internal void HandleReading11 (object sender, RpmEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.RpmUnitText));
        }

        /// <summary>
        /// The value is PreferredSpeedText.
        /// </summary>
        internal void HandleReading12 (object sender, SpeedEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PreferredSpeedText));
        }

        /// <summary>
        /// The value is AdvanceDisplay.
        /// </summary>
        internal void HandleReading13 (object sender, IgnitionTimingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.AdvanceDisplay));
        }

        internal void HandleReading14 (object sender, AirIntakeEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.TemperatureDisplay));
        }

        /// <summary>
        /// The value is PressureDisplay.
        /// </summary>
        internal void HandleReading15 (object sender, AirFlowEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PressureDisplay));
        }

        internal void HandleReading16 (object sender, FifthReadingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PercentLabel));
        }

        /// <summary>
        /// The value is FlagsText.
        /// </summary>
        internal void HandleReading17 (object sender, DeviceArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.FlagsText));
        }

        internal void HandleReading18 (object sender, ProtocolArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DisplayText));
        }

        internal void HandleReading19 (object sender, ReadingData19 args)
        {
        }

        /// <summary>
        /// The value is StateText.
        /// </summary>
        internal void HandleReading20 (object sender, FuelLevelArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.StateText));
        }

        /// <summary>
        /// The value is DurationTimeText.
        /// </summary>
        internal void HandleReading21 (object sender, OdometerArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DurationTimeText));
        }

        /// <summary>
        /// The value is DistanceText.
        /// </summary>
        internal void HandleReading22 (object sender, ReadingData22 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DistanceText));
        }

        internal void HandleReading23 (object sender, ErrorArgs2 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PressureText));
        }

        /// <summary>
        /// The value is PressureReadout.
        /// </summary>
        internal void HandleReading24 (object sender, FuelRailPressureData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PressureReadout));
        }

        /// <summary>
        /// The value is WordsText.
        /// </summary>
        internal void HandleReading25 (object sender, ReadingData25 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.WordsText));
        }

        internal void HandleReading26 (object sender, ReadingChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PercentFormatted));
        }

        internal void HandleReading27 (object sender, LoadArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.TrimFormatted));
        }

        internal void HandleReading28 (object sender, BatteryArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LoadFormatted));
        }

        internal void HandleReading29 (object sender, FuelLevelData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PercentDisplay));
        }

        /// <summary>
        /// Handlers 30 through 34 all read a DisplayText property, each from a different argument
        /// type.
        /// </summary>
        internal void HandleReading30 (object sender, CoolantArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DisplayText));
        }

        internal void HandleReading31 (object sender, AirFlowArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DisplayText));
        }

        internal void HandleReading32 (object sender, OxygenArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DisplayText));
        }

        internal void HandleReading33 (object sender, AlertArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DisplayText));
        }

        internal void HandleReading34 (object sender, FuelStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.DisplayText));
        }

        /// <summary>
        /// The value is LocalizedTemperatureText.
        /// </summary>
        internal void HandleReading35 (object sender, SensorEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LocalizedTemperatureText));
        }

        /// <summary>
        /// The value is VoltageText.
        /// </summary>
        internal void HandleReading36 (object sender, ControlModuleVoltageData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.VoltageText));
        }

        internal void HandleReading37 (object sender, AbsoluteLoadEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PercentDisplay));
        }

        internal void HandleReading38 (object sender, ReadingData38 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PressureDisplay));
        }

        /// <summary>
        /// The value is ThrottleDisplay.
        /// </summary>
        internal void HandleReading39 (object sender, EmissionStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ThrottleDisplay));
        }

        internal void HandleReading40 (object sender, AmbientAirTemperatureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.TemperatureText));
        }

        internal void HandleReading41 (object sender, IntakeTempArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PercentText));
        }

        internal void HandleReading42 (object sender, PressureStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ScaledPercentText));
        }

        /// <summary>
        /// The value is ByteRatioText.
        /// </summary>
        internal void HandleReading43 (object sender, FirstReadingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ByteRatioText));
        }

        internal void HandleReading44 (object sender, LoadStateArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LevelPercentText));
        }

        internal void HandleReading45 (object sender, MafArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.GaugePercentText));
        }

        /// <summary>
        /// This handler and HandleReading50 and HandleReading53 use ValueText.
        /// </summary>
        internal void HandleReading46 (object sender, FourthReadingArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ValueText));
        }

        /// <summary>
        /// HandleReading47 and HandleReading48 use LongTimeText and LongClockText.
        /// </summary>
        internal void HandleReading47 (object sender, ReadingData47 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LongTimeText));
        }

        internal void HandleReading48 (object sender, ReadingData48 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LongClockText));
        }

        /// <summary>
        /// The value is the Description property.
        /// </summary>
        internal void HandleReading49 (object sender, CoolantChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.Description));
        }

        internal void HandleReading50 (object sender, FifthReadingArgs2 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ValueText));
        }

        /// <summary>
        /// HandleReading51 and HandleReading52 use ShortDisplayText from their own argument types.
        /// </summary>
        internal void HandleReading51 (object sender, AmbientTempArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ShortDisplayText));
        }

        internal void HandleReading52 (object sender, BarometricPressureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ShortDisplayText));
        }

        internal void HandleReading53 (object sender, EvapPressureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ValueText));
        }

        /// <summary>
        /// Handlers 54 through 59 use label-style properties (TrimLabel, LongTrimLabel,
        /// ShortBank2Label, PressureLabel, ThrottleLabel, EngineLoadLabel) as the value text.
        /// </summary>
        internal void HandleReading54 (object sender, FuelPressureArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.TrimLabel));
        }

        internal void HandleReading55 (object sender, FuelChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LongTrimLabel));
        }

        internal void HandleReading56 (object sender, IntakeChangedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ShortBank2Label));
        }

        internal void HandleReading57 (object sender, ReadingData57 args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PressureLabel));
        }

        internal void HandleReading58 (object sender, DistanceArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.ThrottleLabel));
        }

        internal void HandleReading59 (object sender, ObdEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.EngineLoadLabel));
        }

        internal void HandleReading60 (object sender, EngineOilTemperatureData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.TemperatureCaption));
        }

        /// <summary>
        /// The value is RailPressureLabel.
        /// </summary>
        internal void HandleReading61 (object sender, EngineRpmKeys args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.RailPressureLabel));
        }

        /// <summary>
        /// The value is LocalizedVolumeText.
        /// </summary>
        internal void HandleReading62 (object sender, FuelEventArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.LocalizedVolumeText));
        }

        internal void HandleReading63 (object sender, O2TestArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.StatusText));
        }

        internal void HandleReading64 (object sender, CoolantKeys args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.TemperatureText));
        }

        /// <summary>
        /// The value is IntakeTemperatureText.
        /// </summary>
        internal void HandleReading65 (object sender, ActualTorqueData args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.IntakeTemperatureText));
        }

        /// <summary>
        /// The value is PressureDisplayText.
        /// </summary>
        internal void HandleReading66 (object sender, FaultRaisedArgs args)
        {
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), args.Name, args.Unit, args.PressureDisplayText));
        }

        internal void HandleReading67 (object sender, IdleArgs args)
        {
        }

        /// <summary>
        /// Builds one combined row from up to five flagged sub-readings. Each set bit adds a label
        /// part and a value part, and after all bits the label is cut at the last lookup-10560
        /// marker. All bits are checked in order 0 to 4, so the parts always appear in that order.
        /// </summary>
        internal void HandleReading68 (object sender, FormattedArgs args)
        {
            // Starts empty so the first flagged part is added without a leading joiner.
            string value = string.Empty;
            // The label always begins with Name and lookup 11855, even when no bit is set. In that
            // case the row's value is empty.
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.IsBit0Set) {
                label += ResourceStrings.Lookup (10569);
                // value is still empty here, so the test always picks Test1Status alone. The same
                // guarded form in the later blocks adds the lookup-10564 joiner only when
                // something came before. For example, bits 1 and 3 alone give Test2Status, joiner,
                // Test4Status.
                value += string.IsNullOrEmpty (value) ? args.Test1Status : ResourceStrings.Lookup (10564) + args.Test1Status;
            }
            if (args.IsBit1Set) {
                // The suffix depends on whether the label built so far already holds the
                // lookup-10560 marker: one of two variants is appended. The choice only depends on
                // earlier parts, so flipping an earlier bit can change the text of a later part.
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10412) : ResourceStrings.Lookup (10590);
                value += string.IsNullOrEmpty (value) ? args.Test2Status : ResourceStrings.Lookup (10564) + args.Test2Status;
            }
            if (args.IsBit2Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10376) : ResourceStrings.Lookup (10425);
                value += string.IsNullOrEmpty (value) ? args.Test3Status : ResourceStrings.Lookup (10564) + args.Test3Status;
            }
            if (args.IsBit3Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10476) : ResourceStrings.Lookup (10390);
                value += string.IsNullOrEmpty (value) ? args.Test4Status : ResourceStrings.Lookup (10564) + args.Test4Status;
            }
            if (args.IsBit4Set) {
                // Bit 4 always appends lookup 10465 without the marker test, and its value part is
                // ReadinessCode rather than a test status.
                label += ResourceStrings.Lookup (10465);
                value += string.IsNullOrEmpty (value) ? args.ReadinessCode : ResourceStrings.Lookup (10564) + args.ReadinessCode;
            }

            // The last occurrence of the marker is found after all parts are appended.
            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                // Everything from the last marker onward is dropped, including the marker itself.
                // A label with no marker is left whole, because LastIndexOf returns -1.
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Two-part variant of the same pattern, but the label starts empty rather than with Name.
        /// </summary>
        internal void HandleReading69 (object sender, LimitReachedArgs args)
        {
            string value = string.Empty;
            string label = string.Empty;

            // Only this branch puts Name into the label. With just SecondFlagSet the label is only
            // the suffix chosen below, and with neither flag the row has an empty label and value.
            if (args.FirstFlagSet) {
                label = args.Name + ResourceStrings.Lookup (10446);
                value = args.FirstTemperatureText;
            }

            if (args.SecondFlagSet) {
                // When the first flag was not set the label is empty, Contains is false and lookup
                // 10435 is used.
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10432) : ResourceStrings.Lookup (10435);
                // With only the second flag set, value is empty, so it becomes
                // SecondTemperatureText with no joiner.
                value += string.IsNullOrEmpty (value) ? args.SecondTemperatureText : ResourceStrings.Lookup (10564) + args.SecondTemperatureText;
            }

            // The trim rule is the same as in HandleReading68: cut from the last marker if one
            // exists.
            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Unlike the other multi-part handlers, this one adds a row only when HasFlag1 or HasFlag4
        /// is set. If neither is set, the event produces no entry.
        /// </summary>
        internal void HandleReading70 (object sender, LabelArgs args)
        {
            string label = string.Empty;
            string value = string.Empty;
            // These three slots are format arguments. Any flag that is not set leaves its slot as
            // an empty string rather than dropping the argument, so the format always receives
            // three values.
            string first = string.Empty;
            string second = string.Empty;
            string third = string.Empty;

            // HasFlag1 takes precedence: when both it and HasFlag4 are set, only the first group
            // is shown.
            if (args.HasFlag1) {
                first = args.Flag1Text;
                if (args.HasFlag2)
                    second = args.Flag2Text;
                if (args.HasFlag3)
                    third = args.FirstPercentText;

                label = args.Name + ResourceStrings.Lookup (10297);
                // With HasFlag1 and HasFlag3 but not HasFlag2, the call is Format(lookup 10271,
                // Flag1Text, "", FirstPercentText).
                value = string.Format (ResourceStrings.Lookup (10271), first, second, third);
                AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
            } else if (args.HasFlag4) {
                first = args.Flag4Text;
                if (args.HasFlag5)
                    second = args.Flag5Text;
                if (args.HasFlag6)
                    third = args.SecondPercentText;

                label = args.Name + ResourceStrings.Lookup (10297);
                value = string.Format (ResourceStrings.Lookup (10271), first, second, third);
                AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
            }
        }

        /// <summary>
        /// Combines up to four temperature readings, one per bit pair: 1/16, 2/32, 4/64 and 8/128.
        /// The lower bit of a pair picks one label suffix and the higher bit picks another. Either
        /// bit adds that pair's temperature text.
        /// </summary>
        internal void HandleReading71 (object sender, DtcStatusArgs args)
        {
            string value = string.Empty;
            string label = string.Empty;

            // First pair: the value starts as Temperature1Text and the label is assigned, not
            // appended, so it always starts with Name.
            if (args.HasStatusBit1 || args.HasStatusBit16) {
                value = args.Temperature1Text;
                // If both bits of a pair are set, the lower bit's suffix wins. The value still
                // gets only one temperature for that pair.
                if (args.HasStatusBit1) {
                    label = args.Name + ResourceStrings.Lookup (10348);
                } else if (args.HasStatusBit16) {
                    label = args.Name + ResourceStrings.Lookup (10363);
                }
            }

            if (args.HasStatusBit2 || args.HasStatusBit32) {
                value += string.IsNullOrEmpty (value) ? args.Temperature2Text : ResourceStrings.Lookup (10564) + args.Temperature2Text;
                if (args.HasStatusBit2) {
                    // The first contributing pair prefixes Name; any later pair prefixes the
                    // lookup-10564 joiner instead. For example, with only bits 2 and 8 set, the
                    // label is Name + lookup 10311 + joiner + lookup 11165, and the value is
                    // Temperature2Text + joiner + Temperature4Text.
                    label += (string.IsNullOrEmpty (label) ? args.Name : ResourceStrings.Lookup (10564)) + ResourceStrings.Lookup (10311);
                } else {
                    label += (string.IsNullOrEmpty (label) ? args.Name : ResourceStrings.Lookup (10564)) + ResourceStrings.Lookup (10326);
                }
            }

            if (args.HasStatusBit4 || args.HasStatusBit64) {
                value += string.IsNullOrEmpty (value) ? args.Temperature3Text : ResourceStrings.Lookup (10564) + args.Temperature3Text;
                if (args.HasStatusBit4) {
                    label += (string.IsNullOrEmpty (label) ? args.Name : ResourceStrings.Lookup (10564)) + ResourceStrings.Lookup (11170);
                } else if (args.HasStatusBit64) {
                    label += (string.IsNullOrEmpty (label) ? args.Name : ResourceStrings.Lookup (10564)) + ResourceStrings.Lookup (11185);
                }
            }

            if (args.HasStatusBit8 || args.HasStatusBit128) {
                value += string.IsNullOrEmpty (value) ? args.Temperature4Text : ResourceStrings.Lookup (10564) + args.Temperature4Text;
                if (args.HasStatusBit8) {
                    label += (string.IsNullOrEmpty (label) ? args.Name : ResourceStrings.Lookup (10564)) + ResourceStrings.Lookup (11165);
                } else if (args.HasStatusBit128) {
                    label += (string.IsNullOrEmpty (label) ? args.Name : ResourceStrings.Lookup (10564)) + ResourceStrings.Lookup (11244);
                }
            }

            // No marker trimming happens here, unlike HandleReading68. With no bits set, the row
            // is added with an empty label and value.
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Builds the label, unit and value from two blocks. Each block starts a fresh label from
        /// Name and the value from a base pressure text. The unit is whichever Unit or UnitName was
        /// assigned last.
        /// </summary>
        internal void HandleReading72 (object sender, ReadingData72 args)
        {
            string label = string.Empty;
            string value = string.Empty;
            // Stays empty when neither StatusBit1 nor StatusBit4 is set, and then the row also has
            // an empty label and value.
            string units = string.Empty;

            if (args.StatusBit1) {
                // Assignment, not append: this block starts its own label and value.
                label = args.Name + ResourceStrings.Lookup (11206);
                value = args.DisplayPressureA;

                if (args.StatusBit1) {
                    label += ResourceStrings.Lookup (11054);
                    value = value + ResourceStrings.Lookup (10564) + args.DisplayPressureB;
                    // Unit is set with the second pressure. If StatusBit2 is also set, the next
                    // block replaces it with UnitName.
                    units = args.Unit;
                }

                if (args.StatusBit2) {
                    label += ResourceStrings.Lookup (11046);
                    value = value + ResourceStrings.Lookup (10564) + args.DisplayTempA;
                    units = args.UnitName;
                }
            }

            // This block reassigns label and value. When StatusBit1 and StatusBit4 are both set,
            // only this block's text reaches the row. The unit ends as Unit, or as UnitName when
            // StatusBit5 is also set.
            if (args.StatusBit4) {
                label = args.Name + ResourceStrings.Lookup (11065);
                value = args.DisplayPressureC;

                if (args.StatusBit4) {
                    label += ResourceStrings.Lookup (11054);
                    value = value + ResourceStrings.Lookup (10564) + args.DisplayPressureD;
                    units = args.Unit;
                }

                if (args.StatusBit5) {
                    label += ResourceStrings.Lookup (11046);
                    value = value + ResourceStrings.Lookup (10564) + args.DisplayTempC;
                    units = args.UnitName;
                }
            }

            // Uses the computed units, not args.Unit, which is the only difference in row shape
            // from the other handlers.
            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, units, value));
        }

        /// <summary>
        /// Shows one of two rate groups. StatusBit1 takes precedence over StatusBit4, and the
        /// second flag of each group picks a three-argument format over a two-argument one.
        /// </summary>
        internal void HandleReading73 (object sender, BoostEventArgs args)
        {
            string value = string.Empty;
            // With neither StatusBit1 nor StatusBit4 set, the row keeps this base label and an
            // empty value.
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.StatusBit1) {
                label += ResourceStrings.Lookup (11009);
                if (args.StatusBit2) {
                    label += ResourceStrings.Lookup (11125);
                    // Three-argument format lookup 11085 gets rate A, rate B and status A. The
                    // two-argument format lookup 11109 in the else branch drops the status.
                    value = string.Format (ResourceStrings.Lookup (11085), args.DisplayRateA, args.DisplayRateB, args.DisplayStatusA);
                } else {
                    value = string.Format (ResourceStrings.Lookup (11109), args.DisplayRateA, args.DisplayRateB);
                }
            } else if (args.StatusBit4) {
                label += ResourceStrings.Lookup (11095);
                if (args.StatusBit5) {
                    label += ResourceStrings.Lookup (11125);
                    // The second group passes rate D before rate C, in that order, into the same
                    // two formats.
                    value = string.Format (ResourceStrings.Lookup (11085), args.DisplayRateD, args.DisplayRateC, args.DisplayStatusB);
                } else {
                    value = string.Format (ResourceStrings.Lookup (11109), args.DisplayRateD, args.DisplayRateC);
                }
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Same shape as HandleReading73, driven by capability flags. Capability 1 wins over
        /// capability 8. It also joins values by concatenation rather than a format string.
        /// </summary>
        private void HandleReading74 (object sender, PendingCodeArgs args)
        {
            string label = string.Empty;
            string value = string.Empty;

            if (args.PercentCapability1) {
                label = args.Name + ResourceStrings.Lookup (10939);
                if (args.PercentCapability4) {
                    label += ResourceStrings.Lookup (11125);
                    // With the status flag the three parts are joined by the lookup-10564 joiner.
                    // The else branch joins only the two channel texts with lookup 13638.
                    value = args.Channel0PercentText + ResourceStrings.Lookup (10564) + args.Channel1PercentText + ResourceStrings.Lookup (10564) + args.StatusDescription;
                } else {
                    value = args.Channel0PercentText + ResourceStrings.Lookup (13638) + args.Channel1PercentText;
                }
            } else if (args.PercentCapability8) {
                // Only reached when PercentCapability1 is not set. If neither capability is set,
                // the row has an empty label and value.
                label = args.Name + ResourceStrings.Lookup (10910);
                if (args.PercentCapability32) {
                    label += ResourceStrings.Lookup (11125);
                    value = args.Channel2PercentText + ResourceStrings.Lookup (10564) + args.Channel3PercentText + ResourceStrings.Lookup (10564) + args.ExtendedStatusDescription;
                } else {
                    value = args.Channel2PercentText + ResourceStrings.Lookup (13638) + args.Channel3PercentText;
                }
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Up to four wide readings in fixed order. The label starts from Name and lookup 10957,
        /// each flag appends a part chosen by the marker test, and the result is cut at the last
        /// marker as in HandleReading68.
        /// </summary>
        private void HandleReading75 (object sender, MonitorStatusArgs args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (10957);

            if (args.WideCapability1) {
                label += ResourceStrings.Lookup (10949);
                // First reading is assigned rather than appended; value is empty at this point in
                // every case.
                value = args.Wide0Display;
            }

            if (args.WideCapability2) {
                // The 10432/10435 pair is the same one HandleReading69 uses for its second part.
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10432) : ResourceStrings.Lookup (10435);
                value += string.IsNullOrEmpty (value) ? args.Wide1Display : ResourceStrings.Lookup (10564) + args.Wide1Display;
            }
            if (args.WideCapability4) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10974) : ResourceStrings.Lookup (10945);
                value += string.IsNullOrEmpty (value) ? args.Wide2Display : ResourceStrings.Lookup (10564) + args.Wide2Display;
            }
            if (args.WideCapability8) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10968) : ResourceStrings.Lookup (10971);
                value += string.IsNullOrEmpty (value) ? args.Wide3Display : ResourceStrings.Lookup (10564) + args.Wide3Display;
            }

            // Trim runs after every flag has been applied, so it cuts relative to whichever part
            // added the last marker.
            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Same label and value rules as HandleReading75, with the same lookup strings, fed from
        /// the Scaled properties instead of the Wide ones.
        /// </summary>
        private void HandleReading76 (object sender, MonitorTestArgs args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (10957);

            if (args.ScaledCapability1) {
                label += ResourceStrings.Lookup (10949);
                value = args.Scaled0Display;
            }

            if (args.ScaledCapability2) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10432) : ResourceStrings.Lookup (10435);
                value += string.IsNullOrEmpty (value) ? args.Scaled1Display : ResourceStrings.Lookup (10564) + args.Scaled1Display;
            }
            if (args.ScaledCapability4) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10974) : ResourceStrings.Lookup (10945);
                value += string.IsNullOrEmpty (value) ? args.Scaled2Display : ResourceStrings.Lookup (10564) + args.Scaled2Display;
            }
            if (args.ScaledCapability8) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10968) : ResourceStrings.Lookup (10971);
                value += string.IsNullOrEmpty (value) ? args.Scaled3Display : ResourceStrings.Lookup (10564) + args.Scaled3Display;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Up to three pressure parts, flags 1, 2 and 4, joined with the lookup-10564 joiner. The
        /// label is cut at the last lookup-10560 marker.
        /// </summary>
        private void HandleReading77 (object sender, DtcReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.Flag1Set) {
                label += ResourceStrings.Lookup (10965);
                // value is empty before this line, so the append is the same as an assignment.
                value += args.Pressure1Text;
            }

            if (args.Flag2Set) {
                // Suffix choice follows the same marker test as in the other multi-part handlers,
                // here with the 10815/10789 pair.
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10815) : ResourceStrings.Lookup (10789);
                value += string.IsNullOrEmpty (value) ? args.Pressure2Text : ResourceStrings.Lookup (10564) + args.Pressure2Text;
            }
            if (args.Flag4Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10801) : ResourceStrings.Lookup (10808);
                value += string.IsNullOrEmpty (value) ? args.Pressure3Text : ResourceStrings.Lookup (10564) + args.Pressure3Text;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Same strings and joining as HandleReading77, using the RailPressure texts.
        /// </summary>
        private void HandleReading78 (object sender, PendingDtcReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.Flag1Set) {
                label += ResourceStrings.Lookup (10965);
                value += args.RailPressure1Text;
            }

            if (args.Flag2Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10815) : ResourceStrings.Lookup (10789);
                value += string.IsNullOrEmpty (value) ? args.RailPressure2Text : ResourceStrings.Lookup (10564) + args.RailPressure2Text;
            }
            if (args.Flag4Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10801) : ResourceStrings.Lookup (10808);
                value += string.IsNullOrEmpty (value) ? args.RailPressure3Text : ResourceStrings.Lookup (10564) + args.RailPressure3Text;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Up to four channel parts with the usual marker-based suffix choice, joiner and final
        /// trim. Channel 2 reuses suffix 10311 and channels 3 and 4 reuse 11170 and 11165 from
        /// HandleReading71 when the marker is absent.
        /// </summary>
        private void HandleReading79 (object sender, FreezeFrameReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.Channel1Set) {
                label += ResourceStrings.Lookup (10761);
                value = args.Channel1Text;
            }

            if (args.Channel2Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (312) : ResourceStrings.Lookup (10311);
                value += string.IsNullOrEmpty (value) ? args.Channel2Text : ResourceStrings.Lookup (10564) + args.Channel2Text;
            }
            if (args.Channel3Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (263) : ResourceStrings.Lookup (11170);
                value += string.IsNullOrEmpty (value) ? args.Channel3Text : ResourceStrings.Lookup (10564) + args.Channel3Text;
            }
            if (args.Channel4Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (278) : ResourceStrings.Lookup (11165);
                value += string.IsNullOrEmpty (value) ? args.Channel4Text : ResourceStrings.Lookup (10564) + args.Channel4Text;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Four flagged parts in fixed order (two values, a percent and a runtime), built and
        /// trimmed the same way as HandleReading75.
        /// </summary>
        private void HandleReading80 (object sender, EngineLoadEventArgs2 args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.Flag1Set) {
                label += ResourceStrings.Lookup (10818);
                value = args.Value1Text;
            }

            if (args.Flag2Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (10833) : ResourceStrings.Lookup (10840);
                value += string.IsNullOrEmpty (value) ? args.Value2Text : ResourceStrings.Lookup (10564) + args.Value2Text;
            }
            if (args.Flag4Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5566) : ResourceStrings.Lookup (5545);
                value += string.IsNullOrEmpty (value) ? args.PercentText : ResourceStrings.Lookup (10564) + args.PercentText;
            }
            if (args.Flag8Set) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5505) : ResourceStrings.Lookup (5554);
                value += string.IsNullOrEmpty (value) ? args.RuntimeText : ResourceStrings.Lookup (10564) + args.RuntimeText;
            }

            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Always adds one row holding Reading1Text. Group1Bit0 only picks which of two suffixes
        /// follows the base label, and lookup 5629 is then appended in both cases.
        /// </summary>
        private void HandleReading81 (object sender, CapabilityReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.Group1Bit0) {
                label += ResourceStrings.Lookup (5615);
            } else {
                label += ResourceStrings.Lookup (5608);
            }

            // No marker trimming here, so the label keeps every appended part.
            label += ResourceStrings.Lookup (5629);
            value = args.Reading1Text;

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }

        /// <summary>
        /// Up to seven flagged parts: four statuses, then load, runtime and distance, in that
        /// order. They are joined with the lookup-10564 joiner, and the label is cut at the last
        /// marker.
        /// </summary>
        private void HandleReading82 (object sender, LiveDataReport args)
        {
            string value = string.Empty;
            string label = args.Name + ResourceStrings.Lookup (11855);

            if (args.Group1Bit0) {
                label += ResourceStrings.Lookup (5589);
                // The emptiness test always passes here because value starts empty, so Status1Text
                // is added without a joiner.
                value += string.IsNullOrEmpty (value) ? args.Status1Text : ResourceStrings.Lookup (10564) + args.Status1Text;
            }

            if (args.Group1Bit1) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5436) : ResourceStrings.Lookup (5415);
                value += string.IsNullOrEmpty (value) ? args.Status2Text : ResourceStrings.Lookup (10564) + args.Status2Text;
            }
            if (args.Group1Bit2) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5379) : ResourceStrings.Lookup (5424);
                value += string.IsNullOrEmpty (value) ? args.Status3Text : ResourceStrings.Lookup (10564) + args.Status3Text;
            }
            if (args.Group1Bit3) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5479) : ResourceStrings.Lookup (5397);
                value += string.IsNullOrEmpty (value) ? args.Status4Text : ResourceStrings.Lookup (10564) + args.Status4Text;
            }
            if (args.Group1Bit4) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5446) : ResourceStrings.Lookup (5496);
                value += string.IsNullOrEmpty (value) ? args.LoadText : ResourceStrings.Lookup (10564) + args.LoadText;
            }
            if (args.Group1Bit5) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5311) : ResourceStrings.Lookup (5459);
                value += string.IsNullOrEmpty (value) ? args.RuntimeText : ResourceStrings.Lookup (10564) + args.RuntimeText;
            }
            if (args.Group1Bit6) {
                label += label.Contains (ResourceStrings.Lookup (10560)) ? ResourceStrings.Lookup (5266) : ResourceStrings.Lookup (5258);
                value += string.IsNullOrEmpty (value) ? args.DistanceText : ResourceStrings.Lookup (10564) + args.DistanceText;
            }

            // With no bit set the label is Name plus lookup 11855, cut only if that text itself
            // holds the marker.
            int lastSeparator = label.LastIndexOf (ResourceStrings.Lookup (10560));

            if (lastSeparator != -1) {
                label = label.Substring (0, lastSeparator);
            }

            AddLogEntry (new ItemDetails (ResourceStrings.Lookup (9414) + args.Sensor.ToString (), label, args.Unit, value));
        }
        #endregion

        /// <summary>
        /// Attaches one new delegate per interpreter event to the matching handler, including the
        /// private ones, which are reachable because this code is in the same class. Calling it
        /// twice without UnsubscribeReadings in between attaches two copies, so each event then
        /// calls its handler twice.
        /// </summary>
        internal void SubscribeReadings ()
        {
            // Fetched from App.Current at call time. UnsubscribeReadings fetches it the same way,
            // so both must see the same interpreter instance for removal to take effect.
            var interpreter = App.Current.OBDService.OBDInterpreter;
            // Event names and handler numbers don't follow a common order; the argument type of
            // each handler is what has to match the delegate type.
            interpreter.ConnectionChanged += new EventHandler01 (HandleReading01);
            interpreter.DataReceived += new EventHandler10 (HandleReading02);
            interpreter.ErrorRaised2 += new EngineLoadHandler (HandleReading03);
            interpreter.ProtocolChanged += new CoolantTemperatureHandler (HandleReading04);
            interpreter.ResponseParsed += new EventHandler13 (HandleReading05);
            interpreter.PollCompleted += new EventHandler70 (HandleReading06);
            interpreter.TroubleCodeFound += new EventHandler71 (HandleReading07);
            interpreter.ReadingUpdated += new EventHandler72 (HandleReading08);
            interpreter.SessionStarted += new FuelPressureHandler (HandleReading09);
            interpreter.SessionEnded += new IntakeManifoldPressureHandler (HandleReading10);
            interpreter.DataReceived2 += new EventHandler80 (HandleReading11);
            interpreter.StatusChanged2 += new EventHandler81 (HandleReading12);
            interpreter.ErrorOccurred += new IgnitionTimingHandler (HandleReading13);
            interpreter.TimeoutOccurred2 += new AirIntakeTemperatureHandler (HandleReading14);
            interpreter.Connected += new AirFlowHandler (HandleReading15);
            interpreter.Disconnected += new ThrottlePositionHandler (HandleReading16);
            interpreter.MessageReceived += new EventHandler09 (HandleReading17);
            interpreter.RequestSent += new EventHandler46 (HandleReading18);
            interpreter.ResponseReceived2 += new EventHandler47 (HandleReading19);
            interpreter.DataReceived3 += new EventHandler48 (HandleReading20);
            interpreter.ConnectionLost += new EventHandler49 (HandleReading21);
            interpreter.TimedOut += new EventHandler38 (HandleReading22);
            interpreter.ResponseReceived3 += new EventHandler39 (HandleReading23);
            interpreter.ProgressChanged3 += new EventHandler40 (HandleReading24);
            interpreter.Completed += new EventHandler41 (HandleReading25);
            interpreter.Cancelled += new EventHandler18 (HandleReading26);
            interpreter.ResultReady += new EventHandler19 (HandleReading27);
            interpreter.ErrorRaised3 += new EventHandler20 (HandleReading28);
            interpreter.DataReceived4 += new FuelLevelHandler (HandleReading29);
            interpreter.ConnectionChanged2 += new EventHandler30 (HandleReading30);
            interpreter.ErrorRaised4 += new EventHandler31 (HandleReading31);
            interpreter.StatusChanged4 += new EventHandler32 (HandleReading32);
            interpreter.ReadingUpdated2 += new BarometricPressureHandler (HandleReading33);
            interpreter.CommandCompleted += new EventHandler54 (HandleReading34);
            interpreter.TimeoutOccurred3 += new SensorDataHandler (HandleReading35);
            interpreter.ResponseReceived4 += new ControlModuleVoltageHandler (HandleReading36);
            interpreter.AdapterChanged += new AbsoluteLoadHandler (HandleReading37);
            interpreter.ProtocolChanged2 += new EventHandler66 (HandleReading38);
            interpreter.DataReceived5 += new EventHandler67 (HandleReading39);
            interpreter.ConnectionChanged3 += new AmbientAirTemperatureHandler (HandleReading40);
            interpreter.ErrorRaised5 += new EventHandler68 (HandleReading41);
            interpreter.ProgressChanged4 += new EventHandler34 (HandleReading42);
            interpreter.TimedOut2 += new EventHandler35 (HandleReading43);
            interpreter.ResponseReceived5 += new EventHandler36 (HandleReading44);
            interpreter.StatusChanged5 += new EventHandler37 (HandleReading45);
            interpreter.CommandSent += new EventHandler14 (HandleReading46);
            interpreter.DeviceFound += new EventHandler15 (HandleReading47);
            interpreter.ShutdownRequested += new EventHandler16 (HandleReading48);
            interpreter.Disconnected2 += new EventHandler17 (HandleReading49);
            interpreter.ErrorRaised6 += new EventHandler58 (HandleReading50);
            interpreter.DataReady += new EventHandler59 (HandleReading51);
            interpreter.ProgressChanged5 += new EventHandler60 (HandleReading52);
            interpreter.ResponseReceived6 += new EventHandler61 (HandleReading53);
            interpreter.StatusChanged6 += new EventHandler62 (HandleReading55);
            interpreter.TimedOut3 += new EventHandler63 (HandleReading54);
            interpreter.Completed2 += new EventHandler64 (HandleReading56);
            interpreter.ConnectionChanged4 += new EventHandler65 (HandleReading57);
            interpreter.DataReceived6 += new EventHandler02 (HandleReading58);
            interpreter.ErrorOccurred2 += new EventHandler03 (HandleReading59);
            interpreter.ProtocolChanged3 += new EngineOilTemperatureHandler (HandleReading60);
            interpreter.EngineFuelRateSensorReceived += new EventHandler05 (HandleReading62);
            interpreter.ReadingUpdated3 += new EventHandler50 (HandleReading61);
            interpreter.StatusChanged7 += new EventHandler51 (HandleReading63);
            interpreter.TroubleCodeFound2 += new DemandedTorqueHandler (HandleReading64);
            interpreter.SensorValueUpdated += new ActualTorqueHandler (HandleReading65);
            interpreter.DeviceDetected += new EventHandler42 (HandleReading66);
            interpreter.SessionEnded2 += new EventHandler43 (HandleReading67);
            interpreter.DataReceived7 += new EventHandler44 (HandleReading68);
            interpreter.ErrorRaised7 += new EventHandler45 (HandleReading69);
            interpreter.ConnectionClosed2 += new EventHandler75 (HandleReading70);
            interpreter.ReadingUpdated4 += new EventHandler76 (HandleReading71);
            interpreter.ResponseReceived7 += new EventHandler77 (HandleReading72);
            interpreter.TimeoutRaised += new BoostEventHandler (HandleReading73);
            interpreter.DeviceFound2 += new EventHandler26 (HandleReading74);
            interpreter.Channel2Updated += new EventHandler27 (HandleReading75);
            interpreter.Channel3Updated += new EventHandler28 (HandleReading76);
            interpreter.Channel4Updated += new EventHandler29 (HandleReading77);
            interpreter.Channel5Updated += new EventHandler22 (HandleReading78);
            interpreter.Channel6Updated += new EventHandler23 (HandleReading79);
            interpreter.Channel7Updated += new EventHandler24 (HandleReading80);
            interpreter.Channel9Updated += new EventHandler25 (HandleReading81);
            interpreter.Channel10Updated += new EventHandler74 (HandleReading82);
        }

        /// <summary>
        /// Removes exactly the pairs SubscribeReadings adds. Removal works with a freshly created
        /// delegate because C# delegates compare equal when they wrap the same method on the same
        /// target.
        /// </summary>
        internal void UnsubscribeReadings ()
        {
            // Must resolve to the same object that SubscribeReadings used. Removing from a
            // different interpreter leaves the old handlers attached and writing into listAdapter.
            var interpreter = App.Current.OBDService.OBDInterpreter;
            // Each line must use the same delegate type and handler as its partner in
            // SubscribeReadings. Removing a delegate that is not attached is a silent no-op, so a
            // mismatched line gives no error and leaves the original subscription in place.
            interpreter.ConnectionChanged -= new EventHandler01 (HandleReading01);
            interpreter.DataReceived -= new EventHandler10 (HandleReading02);
            interpreter.ErrorRaised2 -= new EngineLoadHandler (HandleReading03);
            interpreter.ProtocolChanged -= new CoolantTemperatureHandler (HandleReading04);
            interpreter.ResponseParsed -= new EventHandler13 (HandleReading05);
            interpreter.PollCompleted -= new EventHandler70 (HandleReading06);
            interpreter.TroubleCodeFound -= new EventHandler71 (HandleReading07);
            interpreter.ReadingUpdated -= new EventHandler72 (HandleReading08);
            interpreter.SessionStarted -= new FuelPressureHandler (HandleReading09);
            interpreter.SessionEnded -= new IntakeManifoldPressureHandler (HandleReading10);
            interpreter.DataReceived2 -= new EventHandler80 (HandleReading11);
            interpreter.StatusChanged2 -= new EventHandler81 (HandleReading12);
            interpreter.ErrorOccurred -= new IgnitionTimingHandler (HandleReading13);
            interpreter.TimeoutOccurred2 -= new AirIntakeTemperatureHandler (HandleReading14);
            interpreter.Connected -= new AirFlowHandler (HandleReading15);
            interpreter.Disconnected -= new ThrottlePositionHandler (HandleReading16);
            interpreter.MessageReceived -= new EventHandler09 (HandleReading17);
            interpreter.RequestSent -= new EventHandler46 (HandleReading18);
            interpreter.ResponseReceived2 -= new EventHandler47 (HandleReading19);
            interpreter.DataReceived3 -= new EventHandler48 (HandleReading20);
            interpreter.ConnectionLost -= new EventHandler49 (HandleReading21);
            interpreter.TimedOut -= new EventHandler38 (HandleReading22);
            interpreter.ResponseReceived3 -= new EventHandler39 (HandleReading23);
            interpreter.ProgressChanged3 -= new EventHandler40 (HandleReading24);
            interpreter.Completed -= new EventHandler41 (HandleReading25);
            interpreter.Cancelled -= new EventHandler18 (HandleReading26);
            interpreter.ResultReady -= new EventHandler19 (HandleReading27);
            interpreter.ErrorRaised3 -= new EventHandler20 (HandleReading28);
            interpreter.DataReceived4 -= new FuelLevelHandler (HandleReading29);
            interpreter.ConnectionChanged2 -= new EventHandler30 (HandleReading30);
            interpreter.ErrorRaised4 -= new EventHandler31 (HandleReading31);
            interpreter.StatusChanged4 -= new EventHandler32 (HandleReading32);
            interpreter.ReadingUpdated2 -= new BarometricPressureHandler (HandleReading33);
            interpreter.CommandCompleted -= new EventHandler54 (HandleReading34);
            interpreter.TimeoutOccurred3 -= new SensorDataHandler (HandleReading35);
            interpreter.ResponseReceived4 -= new ControlModuleVoltageHandler (HandleReading36);
            interpreter.AdapterChanged -= new AbsoluteLoadHandler (HandleReading37);
            interpreter.ProtocolChanged2 -= new EventHandler66 (HandleReading38);
            interpreter.DataReceived5 -= new EventHandler67 (HandleReading39);
            interpreter.ConnectionChanged3 -= new AmbientAirTemperatureHandler (HandleReading40);
            interpreter.ErrorRaised5 -= new EventHandler68 (HandleReading41);
            interpreter.ProgressChanged4 -= new EventHandler34 (HandleReading42);
            interpreter.TimedOut2 -= new EventHandler35 (HandleReading43);
            interpreter.ResponseReceived5 -= new EventHandler36 (HandleReading44);
            interpreter.StatusChanged5 -= new EventHandler37 (HandleReading45);
            interpreter.CommandSent -= new EventHandler14 (HandleReading46);
            interpreter.DeviceFound -= new EventHandler15 (HandleReading47);
            interpreter.ShutdownRequested -= new EventHandler16 (HandleReading48);
            interpreter.Disconnected2 -= new EventHandler17 (HandleReading49);
            interpreter.ErrorRaised6 -= new EventHandler58 (HandleReading50);
            interpreter.DataReady -= new EventHandler59 (HandleReading51);
            interpreter.ProgressChanged5 -= new EventHandler60 (HandleReading52);
            interpreter.ResponseReceived6 -= new EventHandler61 (HandleReading53);
            interpreter.StatusChanged6 -= new EventHandler62 (HandleReading55);
            interpreter.TimedOut3 -= new EventHandler63 (HandleReading54);
            interpreter.Completed2 -= new EventHandler64 (HandleReading56);
            interpreter.ConnectionChanged4 -= new EventHandler65 (HandleReading57);
            interpreter.DataReceived6 -= new EventHandler02 (HandleReading58);
            interpreter.ErrorOccurred2 -= new EventHandler03 (HandleReading59);
            interpreter.ProtocolChanged3 -= new EngineOilTemperatureHandler (HandleReading60);
            interpreter.ReadingUpdated3 -= new EventHandler50 (HandleReading61);
            interpreter.EngineFuelRateSensorReceived -= new EventHandler05 (HandleReading62);
            interpreter.StatusChanged7 -= new EventHandler51 (HandleReading63);
            interpreter.TroubleCodeFound2 -= new DemandedTorqueHandler (HandleReading64);
            interpreter.SensorValueUpdated -= new ActualTorqueHandler (HandleReading65);
            interpreter.DeviceDetected -= new EventHandler42 (HandleReading66);
            interpreter.SessionEnded2 -= new EventHandler43 (HandleReading67);
            interpreter.DataReceived7 -= new EventHandler44 (HandleReading68);
            interpreter.ErrorRaised7 -= new EventHandler45 (HandleReading69);
            interpreter.ConnectionClosed2 -= new EventHandler75 (HandleReading70);
            interpreter.ReadingUpdated4 -= new EventHandler76 (HandleReading71);
            interpreter.ResponseReceived7 -= new EventHandler77 (HandleReading72);
            interpreter.TimeoutRaised -= new BoostEventHandler (HandleReading73);
            interpreter.DeviceFound2 -= new EventHandler26 (HandleReading74);
            interpreter.Channel2Updated -= new EventHandler27 (HandleReading75);
            interpreter.Channel3Updated -= new EventHandler28 (HandleReading76);
            interpreter.Channel4Updated -= new EventHandler29 (HandleReading77);
            interpreter.Channel5Updated -= new EventHandler22 (HandleReading78);
            interpreter.Channel6Updated -= new EventHandler23 (HandleReading79);
            interpreter.Channel7Updated -= new EventHandler24 (HandleReading80);
            interpreter.Channel9Updated -= new EventHandler25 (HandleReading81);
            interpreter.Channel10Updated -= new EventHandler74 (HandleReading82);
        }
    }
}
