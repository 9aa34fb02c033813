/*
 * Shows diagnostic results from the OBD interpreter as rows in a list, and offers a menu item that
 * starts a new trouble-code read. On resume it hooks the activity's interpreter handlers and
 * subscribes eleven of its own handlers to interpreter events. On pause it undoes both, so rows
 * are only added while the fragment is in the foreground. Most handlers wrap the event data in a
 * TroubleCodeInfo and pass it to AppendLog, and four handlers do nothing. OnStart runs before
 * OnResume and creates the adapter that AppendLog writes to, so that adapter exists before any
 * event can arrive.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using System;

namespace com.cynotec.OBDNow
{
    class DiagnosticsFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Created once in OnStart and then kept, so rows collected earlier stay in the list across
        /// stop and start.
        /// </summary>
        private ItemListAdapter3 _listAdapter;
        /// <summary>
        /// Looked up again in every OnStart because the fragment's view may have been recreated
        /// since the last start.
        /// </summary>
        private Android.Widget.ListView _dtcListView;
        /// <summary>
        /// Variable to hold the debug tag for application
        /// </summary>
        protected readonly string logTag = "OBDNow: TroubleCodesFragment";

        internal DiagnosticsFragment()
        { }

        /// <summary>
        /// RetainInstance keeps this instance, and so its adapter and rows, when the host activity
        /// is recreated; the section number is stored under "section_number" in the arguments.
        /// </summary>
        internal static DiagnosticsFragment NewInstance(int sectionNumber)
        {
            DiagnosticsFragment fragment = new DiagnosticsFragment
            {
                RetainInstance = true,
                Arguments = new Bundle()
            };
            fragment.Arguments.PutInt("section_number", sectionNumber);
            return fragment;
        }
        public override Android.Views.View OnCreateView(
            LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment framework adds the returned view to the
            // container itself.
            View V2 = inflater.Inflate(Resource.Layout.fragment_trouble_codes, container, false);

            // Without this flag the framework would not call OnCreateOptionsMenu for this
            // fragment.
            HasOptionsMenu = true;

            return V2;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.fragment_trouble_codes_menu, menu);    
        }
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only one menu item is handled here, and it is always reported as consumed; any other
            // item goes to the base class.
            switch (item.ItemId)
            {
                case 0x7f0c01c6:
                    if (App.Current.OBDService.OBDInterpreter.ActiveSession != null &&
                        App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
                    {
                        // ReadCodes checks the same session condition again before clearing the
                        // list.
                        ReadCodes();
                    }
                    else
                    {
                        Toast.MakeText(base.Activity, ResourceStrings.Lookup(11337), ToastLength.Short).Show();
                    }
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }


        public override void OnStart()
        {
            base.OnStart();

            // Get DTC list view control to display trouble codes
            _dtcListView = View.FindViewById<Android.Widget.ListView>
                (Resource.Id.lvDtc);

            // The null check keeps the same adapter and its rows when the fragment is started
            // again.
            if ((_listAdapter == null))
            {
                _listAdapter = new ItemListAdapter3(Activity);
            }
            // Rows are display-only, so list selection is turned off before the adapter is
            // attached.
            _dtcListView.ChoiceMode = Android.Widget.ChoiceMode.None;
            _dtcListView.Adapter = _listAdapter;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Pairs with OnResume, so handlers are removed whenever the fragment leaves the
            // foreground and added again when it returns.
            UnHookBlueToothEvents();
            UnsubscribeEvents();
        }
        public override void OnResume()
        {
            base.OnResume();
            HookBlueToothEvents();
            SubscribeEvents();
        }

        #region EventDelegate methods
        /// <summary>
        /// Every handler that adds a row goes through this method, which uses the adapter's
        /// AddUnique rather than a plain add.
        /// </summary>
        internal void AppendLog(TroubleCodeInfo dtcItem)
        {
            _listAdapter.AddUnique(dtcItem);
        }

        /// <summary>
        /// Method to retreive stored trouble codes and display
        /// </summary>
        internal void ReadCodes()
        {
            if (App.Current.OBDService.OBDInterpreter.ActiveSession != null &&
                App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
            {
                // The list is cleared first because results from the request arrive later through
                // the subscribed events, not as a return value.
                _listAdapter.ClearItems();
                ((MainActivity)base.Activity).RequestEcuInfo();
            }
            else
            {
                // Uses a different resource string and a longer toast than the menu path when
                // there is no active session.
                Toast.MakeText(base.Activity, ResourceStrings.Lookup(3279),
                ToastLength.Long).Show();
            }
        }

        private void UnHookBlueToothEvents()
        {
            Log.Debug(logTag, "Unhooked from events");
            ((MainActivity)base.Activity).UnregisterInterpreterHandlers();
        }

        private void HookBlueToothEvents()
        {
            Log.Debug(logTag, "Hooked into events");
            ((MainActivity)base.Activity).ToggleCommandEvents();
        }

        internal void SubscribeEvents()
        {
            // Each call adds one handler per event, so calling this twice without
            // UnsubscribeEvents in between would register every handler twice.
            App.Current.OBDService.OBDInterpreter.SixthEvent +=
                new StatusChangedHandler(OnStatusChanged);
            App.Current.OBDService.OBDInterpreter.SeventhEvent +=
                new FrameHandler(OnErrorArgsReceived);
            App.Current.OBDService.OBDInterpreter.EighthEvent +=
                new PidHandler(OnStateChanged);
            App.Current.OBDService.OBDInterpreter.NinthEvent +=
                new DtcHandler(OnMessageReceived);
            App.Current.OBDService.OBDInterpreter.TenthEvent +=
                new ClearHandler(OnClearedEvent);
            App.Current.OBDService.OBDInterpreter.Connected3 +=
                new ErrorHandler(OnErrorFrame);
            App.Current.OBDService.OBDInterpreter.Disconnected4 +=
                new ResponseHandler(OnSignalReceived);
            App.Current.OBDService.OBDInterpreter.DataReceived9 +=
                new ReadinessHandler(OnDtcReceived);
            App.Current.OBDService.OBDInterpreter.ErrorRaised9 +=
                new DataHandler(OnDataReceived);
            App.Current.OBDService.OBDInterpreter.StatusChanged9 +=
                new ProtocolHandler(OnCodeListReceived);
            App.Current.OBDService.OBDInterpreter.TimedOut4 +=
                new PidListHandler(OnPidListReceived);
        }

        /// <summary>
        /// Removing a newly created delegate still detaches the earlier one, because delegates
        /// compare equal when their target and method match.
        /// </summary>
        internal void UnsubscribeEvents()
        {
            App.Current.OBDService.OBDInterpreter.SixthEvent -=
                new StatusChangedHandler(OnStatusChanged);
            App.Current.OBDService.OBDInterpreter.SeventhEvent -=
                new FrameHandler(OnErrorArgsReceived);
            App.Current.OBDService.OBDInterpreter.EighthEvent -=
                new PidHandler(OnStateChanged);
            App.Current.OBDService.OBDInterpreter.NinthEvent -=
                new DtcHandler(OnMessageReceived);
            App.Current.OBDService.OBDInterpreter.TenthEvent -=
                new ClearHandler(OnClearedEvent);
            App.Current.OBDService.OBDInterpreter.Connected3 -=
                new ErrorHandler(OnErrorFrame);
            App.Current.OBDService.OBDInterpreter.Disconnected4 -=
                new ResponseHandler(OnSignalReceived);
            App.Current.OBDService.OBDInterpreter.DataReceived9 -=
                new ReadinessHandler(OnDtcReceived);
            App.Current.OBDService.OBDInterpreter.ErrorRaised9 -=
                new DataHandler(OnDataReceived);
            App.Current.OBDService.OBDInterpreter.StatusChanged9 -=
                new ProtocolHandler(OnCodeListReceived);
            App.Current.OBDService.OBDInterpreter.TimedOut4 -=
                new PidListHandler(OnPidListReceived);
        }

        #endregion

        #region EventHandler methods

        /// <summary>
        /// Unlike the other row-adding handlers, this one adds a row even when Label or Text is
        /// empty.
        /// </summary>
        internal void OnErrorFrame(object sender, ReportArgs e)
        {
            AppendLog(new TroubleCodeInfo("GET PID: " + e.SensorKind.ToString(),
                                                        ResourceStrings.Lookup(3109), 
                                                        e.Label, 
                                                        e.Text));
        }

        /// <summary>
        /// This handler and the other empty ones are subscribed but add nothing to the list.
        /// </summary>
        internal void OnClearedEvent(object sender, ClearArgs e)
        {
        }

        internal void OnMessageReceived(object sender, MessageArgs e)
        {
            // Messages with null or empty text are skipped, so no blank rows are added.
            if (!String.IsNullOrEmpty(e.Text))
            {
                AddLogLine(e.SensorKind, e.Label, e.Text);
            }
        }

        internal void OnStateChanged(object sender, StateArgs e)
        {
        }

        internal void OnErrorArgsReceived(object sender, ErrorArgs e)
        {
            // Only events carrying packed data produce a row, and that data becomes the value
            // column.
            if (!String.IsNullOrEmpty(e.PackedData))
            {
                AddLogLine(e.SensorKind, e.Label, e.PackedData);
            }
        }

        internal void OnStatusChanged(object sender, StatusArgs e)
        {
        }

        internal void OnSignalReceived(object sender, SignalArgs e)
        {
        }

        /// <summary>
        /// Adds up to two rows: Name paired with CombinedFirst, and Detail paired with
        /// CombinedSecond. For example, an event with only Detail set adds one row, and one with
        /// both set adds two.
        /// </summary>
        internal void OnDtcReceived(object sender, DtcArgs e)
        {
            if (!String.IsNullOrEmpty(e.Name))
            {
                AppendLog(new TroubleCodeInfo("GET PID: " + e.SensorKind.ToString(),
                                                            ResourceStrings.Lookup(3109),
                                                            e.Name, 
                                                            e.CombinedFirst.ToString()));

            }
            if (!String.IsNullOrEmpty(e.Detail))
            {
                AppendLog(new TroubleCodeInfo("GET PID: " + e.SensorKind.ToString(),
                                                            ResourceStrings.Lookup(3109), 
                                                            e.Detail,
                                                            e.CombinedSecond.ToString()));

            }
        }

        /// <summary>
        /// Adds a row for every event, with no empty check, and uses SourceSensor instead of
        /// SensorKind for the first column.
        /// </summary>
        internal void OnDataReceived(object sender, DataArgs e)
        {
            AppendLog(new TroubleCodeInfo("GET PID: " + e.SourceSensor.ToString(),
                                                        ResourceStrings.Lookup(3109), 
                                                        e.Label,
                                                        e.Text));
        }

        /// <summary>
        /// Adds one row per result entry: each entry's Name takes the place of the looked-up string
        /// and its Value becomes the value column. An empty collection adds nothing.
        /// </summary>
        internal void OnCodeListReceived(object sender, CodeListArgs e)
        {
            HttpHeaderCollection codes = e.Results;
            for (int i = 0; i < codes.Count; i++)
            {
                AppendLog(new TroubleCodeInfo("GET PID: " + e.SourceSensor.ToString(),
                                                            codes[i].Name,
                                                            e.Label,
                                                            codes[i].Value));
            }

        }

        /// <summary>
        /// Works like OnCodeListReceived but over a parameter collection, adding one row per entry
        /// and nothing when it is empty.
        /// </summary>
        internal void OnPidListReceived(object sender, PidListArgs e)
        {
            HttpParameterCollection pids = e.Results;
            for (int i = 0; i < pids.Count; i++)
            {
                AppendLog(new TroubleCodeInfo("GET PID: " + e.SourceSensor.ToString(),
                                                            pids[i].Name,
                                                            e.Label,
                                                            pids[i].Value));
            }
        }

        /// <summary>
        /// Builds the standard row shape shared by several handlers: the prefix "GET PID: " plus
        /// the sensor's text, a fixed looked-up string, the description and the value.
        /// </summary>
        private void AddLogLine(Sensor pid, string description, string value)
        {
            AppendLog(new TroubleCodeInfo("GET PID: " + pid.ToString(),
                                                        ResourceStrings.Lookup(3109),
                                                        description,
                                                        value));
        }
        #endregion

    }
}
