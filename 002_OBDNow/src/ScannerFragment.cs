/*
 * Shows a live list of OBD readings on a tab page, plus a toolbar spinner of command names. The
 * app-wide OBD interpreter raises reading events, and each handler turns its event data into a
 * FieldRecord that is appended to the list adapter. Tapping a row opens a modal detail dialog. The
 * requery menu item clears the list and asks MainActivity for values of the spinner's selected
 * category. Interpreter events are attached in OnResume and detached in OnPause, so while paused
 * no rows are added.
 */
using Android.Support.V4.App;
using Android.Views;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using System;
using Android.Support.V7.App;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    class ScannerFragment : Fragment
    {
        private ListView listView;
        /// <summary>
        /// Holds every row shown. It survives view re-creation because the instance is retained,
        /// and OnStart only builds it when it is null.
        /// </summary>
        private DetailListAdapter detailAdapter;
        private Android.Support.V7.Widget.Toolbar actionToolbar;
        private View spinnerContainer;
        private Spinner categorySpinner;
        private DropDownAdapter dropDownAdapter;

        /// <summary>
        /// Tag used for the Log.Debug calls in the page selection methods.
        /// </summary>
        protected readonly string logTag = "xwq";

        internal ScannerFragment()
        { }

        internal static ScannerFragment NewInstance(int position)
        {
            ScannerFragment a = new ScannerFragment();
            // The fragment is kept across configuration changes, so fields such as detailAdapter
            // keep their rows after a rotation.
            a.RetainInstance = true;
            a.Arguments = new Bundle();
            a.Arguments.PutInt("position", position);
            return a;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Handler removal runs here and handler setup runs in OnResume. Each subscription
            // therefore happens once per resume and is undone before the next one, so no handler
            // is attached twice.
            OnPageUnselected();
            UnsubscribeInterpreterEvents();
        }

        public override void OnResume()
        {
            base.OnResume();
            OnPageSelected();
            SubscribeInterpreterEvents();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View layout = inflater.Inflate(Resource.Layout.OBDIISupportedPIDsListLayout, container, false);
            // Without this flag the host never calls OnCreateOptionsMenu, and the requery item
            // would not appear.
            HasOptionsMenu = true;
            return layout;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            ActionBar.LayoutParams layoutParams;
            Context ctx;
            base.OnViewCreated(view, savedInstanceState);
            Android.Support.V7.Widget.Toolbar toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.obdnow_toolbar_view);
            this.actionToolbar = toolbar;
            // Inflating through the action bar's themed context makes the spinner take the
            // toolbar's theme instead of the fragment's theme.
            ctx = ((MainActivity)Activity).SupportActionBar.ThemedContext;
            // Inflated with attachToRoot false and added below with explicit WrapContent
            // parameters, so the toolbar sizes the spinner to its content.
            spinnerContainer = LayoutInflater.From(ctx).Inflate(Resource.Layout.OBDIISupportedPIDsDropdownSpinner, actionToolbar, false);
            this.categorySpinner = spinnerContainer.FindViewById<Spinner>(Resource.Id.sppidcategory);
            this.dropDownAdapter = CreateDropDownAdapter();
            this.categorySpinner.Adapter = dropDownAdapter;
            layoutParams = new ActionBar.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            actionToolbar.AddView(spinnerContainer, layoutParams);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.OBDNowMenu, menu);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.Menu_Requery_Item)
            {
                // A requery only makes sense once the session holds at least one entry. A null or
                // empty session shows a short toast instead.
                if (App.Current.OBDService.OBDInterpreter.ActiveSession != null && App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
                {
                    RequeryPids();
                }
                else
                {
                    Toast.MakeText(Activity, "No PIDs were read successfully!", ToastLength.Short).Show();
                }
                // The event is reported as handled on both paths, so the base class never sees the
                // requery item.
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnStart()
        {
            base.OnStart();
            // The list view is looked up again on every start, because the retained fragment may
            // have been given a new view.
            this.listView = View.FindViewById<ListView>(Resource.Id.ListViewOBDIISupportedPIDs);
            if (detailAdapter == null)
            {
                detailAdapter = new DetailListAdapter(Activity);
            }
            listView.ChoiceMode = ChoiceMode.None;
            listView.Adapter = detailAdapter;
            // OnStart runs each time the fragment becomes visible. Detaching before attaching
            // keeps exactly one click handler on the list.
            listView.ItemClick -= OnListItemClick;
            listView.ItemClick += OnListItemClick;
        }

        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            FieldRecord record;
            // e.Position indexes the adapter directly because the list has no header rows.
            record = (detailAdapter.GetItemAt(e.Position));
            ShowEntryDetails(record);
        }

        private void RequeryPids()
        {
            int selected;
            // This relies on enum ordering: Can11Bit500 and every protocol value ordered after it
            // are refused.
            if (App.Current.OBDService.OBDInterpreter.Protocol >= ObdProtocol.Can11Bit500)
            {
                Toast.MakeText(Activity, "Vehicle does not support requerying PIDs!", ToastLength.Long).Show();
                return;
            }
            // A null or empty ProtocolState means no PID support was recorded, so there is nothing
            // to requery.
            if (App.Current.OBDService.OBDInterpreter.ProtocolState == null || App.Current.OBDService.OBDInterpreter.ProtocolState.Count <= 0)
            {
                Toast.MakeText(Activity, "Requery found no support for PIDs!", ToastLength.Long).Show();
                return;
            }
            selected = categorySpinner.SelectedItemPosition;
            // A position of -1 means the spinner has nothing selected. In that case the list is
            // left untouched and no request is sent.
            if (selected != -1)
            {
                // Old rows are cleared first so that the readings coming back through the event
                // handlers replace them instead of being mixed with them.
                detailAdapter.ClearItems();
                ((MainActivity)Activity).RequestPidValue(selected);
            }
        }

        internal void AddLogEntry(FieldRecord record)
        {
            detailAdapter.AddItem(record);
        }

        internal void ShowEntryDetails(FieldRecord record)
        {
            InfoDialogFragment dialog = InfoDialogFragment.CreateWithInfo(record);
            // With Cancelable set to false, Back or an outside tap cannot dismiss the dialog.
            dialog.Cancelable = false;
            dialog.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(617));
        }

        private void OnPageUnselected()
        {
            Log.Debug(logTag, "On page unselected called.");
            ((MainActivity)Activity).UnregisterInterpreterHandlers();
        }

        private void OnPageSelected()
        {
            Log.Debug(logTag, "Onpage selected called.");
            ((MainActivity)Activity).ToggleCommandEvents();
        }

        /// <summary>
        /// This method also assigns the dropDownAdapter field itself. The caller assigns the
        /// returned value to the same field.
        /// </summary>
        private DropDownAdapter CreateDropDownAdapter()
        {
            int selected;
            dropDownAdapter = new DropDownAdapter(Activity);
            ObdInterpreter interpreter = App.Current.OBDService.OBDInterpreter;
            // The spinner stays empty unless the interpreter exists, is connected and reports one
            // of the two PID range flags. HasPidRange19 is checked first.
            if (interpreter != null && App.Current.OBDService.OBDInterpreter.IsConnected)
            {
                if (App.Current.OBDService.OBDInterpreter.HasPidRange19)
                {
                    for (int i = 0; i < App.Current.OBDService.OBDInterpreter.Commands.Count; i++)
                    {
                        // AddUniqueItem receives every command name. With commands named A, B and
                        // A, the spinner ends up with two entries, provided the adapter drops
                        // repeats as its name suggests.
                        dropDownAdapter.AddUniqueItem(new MessageHolder(App.Current.OBDService.OBDInterpreter.Commands[i].Name));
                    }
                }
                else if (App.Current.OBDService.OBDInterpreter.HasPidRange29)
                {
                    for (int i = 0; i < App.Current.OBDService.OBDInterpreter.Commands.Count; i++)
                    {
                        dropDownAdapter.AddUniqueItem(new MessageHolder(App.Current.OBDService.OBDInterpreter.Commands[i].Name));
                    }
                }
            }
            // An existing spinner position is kept. With no position (-1), the first entry is
            // chosen, so RequeryPids has a valid index.
            if (dropDownAdapter.Count > 0)
            {
                selected = categorySpinner.SelectedItemPosition;
                if (selected == -1)
                {
                    categorySpinner.SetSelection(0);
                }
                else
                {
                    categorySpinner.SetSelection(selected);
                }
            }
            return dropDownAdapter;
        }

        internal void SubscribeInterpreterEvents()
        {
            // Each interpreter event maps to one handler in this class. Every mapping must appear
            // with -= in UnsubscribeInterpreterEvents, or a handler stays attached after OnPause
            // and adds rows to a paused page.
            App.Current.OBDService.OBDInterpreter.ErrorRaised8 += OnPrimaryReading;
            App.Current.OBDService.OBDInterpreter.ConnectionOpened3 += OnSecondaryReading;
            App.Current.OBDService.OBDInterpreter.ConnectionClosed3 += OnTertiaryReading;
            App.Current.OBDService.OBDInterpreter.ReadCompleted += OnQuaternaryReading;
            App.Current.OBDService.OBDInterpreter.WriteCompleted += OnFaultReport;
            App.Current.OBDService.OBDInterpreter.TimeoutElapsed += OnStatusReport;
            App.Current.OBDService.OBDInterpreter.ProgressChanged6 += OnVoltageReport;
            App.Current.OBDService.OBDInterpreter.Disconnected3 += OnSpeedReport;
            App.Current.OBDService.OBDInterpreter.FirstEvent += OnTemperatureReport;
            App.Current.OBDService.OBDInterpreter.SecondEvent += OnPressureReport;
            App.Current.OBDService.OBDInterpreter.FourthEvent += OnMessageReport;
        }

        internal void UnsubscribeInterpreterEvents()
        {
            App.Current.OBDService.OBDInterpreter.ErrorRaised8 -= OnPrimaryReading;
            App.Current.OBDService.OBDInterpreter.ConnectionOpened3 -= OnSecondaryReading;
            App.Current.OBDService.OBDInterpreter.ConnectionClosed3 -= OnTertiaryReading;
            App.Current.OBDService.OBDInterpreter.ReadCompleted -= OnQuaternaryReading;
            App.Current.OBDService.OBDInterpreter.WriteCompleted -= OnFaultReport;
            App.Current.OBDService.OBDInterpreter.TimeoutElapsed -= OnStatusReport;
            App.Current.OBDService.OBDInterpreter.ProgressChanged6 -= OnVoltageReport;
            App.Current.OBDService.OBDInterpreter.Disconnected3 -= OnSpeedReport;
            App.Current.OBDService.OBDInterpreter.FirstEvent -= OnTemperatureReport;
            App.Current.OBDService.OBDInterpreter.SecondEvent -= OnPressureReport;
            App.Current.OBDService.OBDInterpreter.FourthEvent -= OnMessageReport;
        }

        internal void OnPrimaryReading(object sender, PrimaryReadingEventArgs e)
        {
            // The four single-value readings pass the fixed text "0-0" as the last two FieldRecord
            // arguments. The report handlers below pass the middle and low byte text in those
            // positions.
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.VoltageText, e.Unit, "0-0", "0-0"));
        }

        internal void OnSecondaryReading(object sender, SecondaryReadingEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.PressureText, e.Unit, "0-0", "0-0"));
        }

        internal void OnTertiaryReading(object sender, TertiaryReadingEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.TemperatureText, e.Unit, "0-0", "0-0"));
        }

        internal void OnQuaternaryReading(object sender, QuaternaryReadingEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.RatioText, e.Unit, "0-0", "0-0"));
        }

        internal void OnFaultReport(object sender, FaultReportEventArgs e)
        {
            // Report events carry three byte texts. The high byte goes in the value position and
            // the middle and low bytes fill the last two fields.
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.HighByteText, e.Unit, e.MiddleByteText, e.LowByteText));
        }

        internal void OnStatusReport(object sender, StatusReportEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.HighByteText, e.Unit, e.MiddleByteText, e.LowByteText));
        }

        internal void OnVoltageReport(object sender, VoltageReportEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.HighByteText, e.Unit, e.MiddleByteText, e.LowByteText));
        }

        internal void OnSpeedReport(object sender, SpeedReportEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.HighByteText, e.Unit, e.MiddleByteText, e.LowByteText));
        }

        internal void OnTemperatureReport(object sender, TemperatureReportEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.HighByteText, e.Unit, e.MiddleByteText, e.LowByteText));
        }

        internal void OnPressureReport(object sender, PressureReportEventArgs e)
        {
            AddLogEntry(new FieldRecord("PID: " + e.Sensor.ToString(), e.Name, e.HighByteText, e.Unit, e.MiddleByteText, e.LowByteText));
        }

        internal void OnMessageReport(object sender, MessageReportEventArgs e)
        {
            // Unlike the other handlers, this one does not add the "PID: " prefix. The message
            // fields are passed straight through in their own order.
            AddLogEntry(new FieldRecord(e.name, e.unit, e.value, e.format, e.rangeMin, e.rangeMax));
        }
    }
}
