/*
 * Shows a vehicle's current and stored diagnostic trouble codes in two RecyclerView lists and lets
 * the user refresh them or clear them. OnStart binds the lists to adapters that live on the
 * retained fragment, and OnResume/OnPause attach and detach the interpreter event handlers.
 * Arriving codes are looked up in OBDRepository and routed to one list by their label. A
 * read-complete event fills any empty list with an "OK" placeholder. The clear-codes menu item
 * stays disabled until a real, non-"OK" code has been added.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal class TroubleCodesFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Reads straight from the adapter, so it is only valid after OnStart has created
        /// adptrReadyTests; before that the getter throws on the null field.
        /// </summary>
        public List<LabelPair> CurrentCodes { get { return adptrReadyTests.Items; } }
        public List<LabelPair> StoredCodes { get { return adptrDtcs.Records; } }
        protected readonly string LogTag = "OBDNow.Diagnostics";
        RecyclerView mrvwDtcs = null;
        RecyclerView mrvwReadyTests = null;
        RecyclerView.LayoutManager mlytmrDtcs;
        RecyclerView.LayoutManager mlytmrReadyTests;
        private PairListAdapter adptrReadyTests = null;
        private RecordAdapter adptrDtcs = null;
        /// <summary>
        /// Backs the enabled state of the clear-codes menu item in OnPrepareOptionsMenu; it is only
        /// ever set to true, by AddCurrentCode or AddStoredCode.
        /// </summary>
        private bool _bIsDtcMonitorStatusRetrieved = false;
        internal TroubleCodesFragment()
        {
        }
        internal static TroubleCodesFragment NewInstance(int dummy)
        {
            TroubleCodesFragment fragment = new TroubleCodesFragment() { };
            // Retaining the instance keeps the adapter fields and their code lists alive when the
            // activity is recreated, so OnStart reuses them rather than starting empty.
            fragment.RetainInstance = true;
            fragment.Arguments = new Bundle();
            fragment.Arguments.PutInt("dummy", dummy);
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.Diagnostics, container, false);
            String desc = (savedInstanceState == null) ? "New State" : "Saved State";
            Log.Verbose(LogTag, "OnCreateView " + desc);
            // Without this flag the fragment's OnCreateOptionsMenu and OnPrepareOptionsMenu would
            // not be called, and the refresh and clear items would not appear.
            HasOptionsMenu = true;
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // View is the layout inflated in OnCreateView, so these lookups depend on that method
            // having run first.
            mrvwDtcs = View.FindViewById<RecyclerView>(Resource.Id.lvwDiagnosticsDtcs);

            mrvwReadyTests = View.FindViewById<RecyclerView>(Resource.Id.lvwReadyTests);
            mrvwReadyTests.HasFixedSize = true;

            mlytmrReadyTests = new Android.Support.V7.Widget.LinearLayoutManager(Activity);
            mrvwReadyTests.SetLayoutManager(mlytmrReadyTests);
            mrvwReadyTests.HasFixedSize = true;

            mlytmrDtcs = new Android.Support.V7.Widget.LinearLayoutManager(Activity);
            mrvwDtcs.SetLayoutManager(mlytmrDtcs);
            mrvwDtcs.AddItemDecoration(new DividerItemDecoration(Activity));
            mrvwDtcs.HasFixedSize = true;
            // The null checks create each adapter once per fragment instance, so codes collected
            // before a stop/start cycle remain listed when the lists are rebound below.
            if (adptrDtcs == null)
                adptrDtcs = new RecordAdapter();

            if (adptrReadyTests == null)
                adptrReadyTests = new PairListAdapter();

            mrvwReadyTests.AddItemDecoration(new DividerItemDecoration(Activity));
            mrvwReadyTests.SetAdapter(adptrReadyTests);
            mrvwDtcs.SetAdapter(adptrDtcs);
        }

        public override void OnPause()
        {
            base.OnPause();

            // Detaching here mirrors the attach in OnResume, so each resume adds exactly one set
            // of handlers and interpreter events cannot reach a paused fragment.
            UnregisterActivityHandlers();
            UnsubscribeInterpreterEvents();
        }

        public override void OnResume()
        {
            base.OnResume();
            ((MainActivity)Activity).SupportActionBar.Title = Resources.GetString(Resource.String.Diagnostics_FragName);
            ToggleActivityCommandEvents();
            SubscribeInterpreterEvents();
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            IMenuItem menuItemClearCodes = menu.FindItem(Resource.Id.LoadClearCodes);

            // For example, after only an "OK" placeholder has been added the flag is still false
            // and the item stays greyed out; the first real code enables it.
            menuItemClearCodes.SetEnabled(_bIsDtcMonitorStatusRetrieved);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.DiagnosticsMenu, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Resource.Id.miRefreshSummary)
            {
                // A refresh is only attempted when the interpreter has an active session with at
                // least one entry; otherwise the user just sees a toast.
                if ((App.Current.OBDService.OBDInterpreter.ActiveSession != null) &&
                    (App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0))
                {
                    RefreshData();
                }
                else
                {
                    Toast toast = Toast.MakeText(Activity, "No DTCs Present", ToastLength.Short);
                    toast.Show();
                }

                return true;
            }

            if (id == Resource.Id.LoadClearCodes)
            {
                if ((App.Current.OBDService.OBDInterpreter != null) &&
                    (App.Current.OBDService.OBDInterpreter.ActiveSession != null) &&
                    (App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0))
                {
                    // With a live session, a positive TotalDataLength leads to the confirmation
                    // dialog, and zero gives a toast instead; every handled branch returns true to
                    // consume the menu click.
                    if (App.Current.OBDService.OBDInterpreter.TotalDataLength > 0)
                        ShowClearWarning();
                    else
                        Toast.MakeText(Activity, "No trouble codes to clear", ToastLength.Short).Show();
                    return true;
                }
                else
                {
                    Toast toast = Toast.MakeText(Activity, "No DTCs Present", ToastLength.Short);
                    toast.Show();
                }
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void RefreshData()
        {
            (Activity as MainActivity).SupportActionBar.Title = "Refreshing Diagnostics...";

            // Both lists are emptied before new data is requested, so the codes that arrive next
            // replace the old ones instead of being appended to them.
            adptrReadyTests.ClearEntries();
            adptrDtcs.ClearRecords();

            (Activity as MainActivity).RequestVinInfo();
        }

        private void ShowClearWarning()
        {
            ConfirmDialogFragment dlgClear = new ConfirmDialogFragment
            {
                Cancelable = false
            };

            // The dialog is not cancelable, so the user has to answer it; the tag is how the
            // FragmentManager identifies it.
            dlgClear.Show(FragmentManager, "clearcodeswarning");
        }

        private void ShowOBDSerialRetry()
        {
            ReexamineDialogFragment dlgClear = new ReexamineDialogFragment
            {
                Cancelable = false
            };

            // Shown when a clear is reported but the interpreter holds no data.
            dlgClear.Show(FragmentManager, "objserialretry");
        }

        public void AddCurrentCode(LabelPair dtc)
        {
            adptrReadyTests.AddEntry(dtc);

            // A real trouble code makes the clear codes menu item available
            if (dtc.Code != "OK")
            {
                _bIsDtcMonitorStatusRetrieved = true;
                // Asking the activity to rebuild its menu makes OnPrepareOptionsMenu run again and
                // read the updated flag.
                Activity.InvalidateOptionsMenu();
            }
        }

        public void AddStoredCode(LabelPair dtc)
        {
            adptrDtcs.AddRecord(dtc);

            // A real trouble code makes the clear codes menu item available
            if (dtc.Code != "OK")
            {
                _bIsDtcMonitorStatusRetrieved = true;
                Activity.InvalidateOptionsMenu();
            }
        }

        public void ClearCurrentCodes()
        {
            adptrReadyTests.ClearEntries();
        }

        public void ClearStoredCodes()
        {
            adptrDtcs.ClearRecords();
        }

        private void UnregisterActivityHandlers()
        {
            Log.Debug(LogTag, "Unregistering interpreter handlers");
            ((MainActivity)Activity).UnregisterInterpreterHandlers();
        }

        private void ToggleActivityCommandEvents()
        {
            Log.Debug(LogTag, "Toggling command events");
            ((MainActivity)Activity).ToggleCommandEvents();
        }

        internal void SubscribeInterpreterEvents()
        {
            // Each event is paired with an unsubscribe below; C# removes a delegate that matches
            // on target and method, so the new delegate instances created there still detach these
            // handlers.
            App.Current.OBDService.OBDInterpreter.ConnectionOpened += new DiagnosticResponseHandler(OnDiagnosticResponse);
            App.Current.OBDService.OBDInterpreter.DataReceived8 += new TroubleCodeHandler(OnTroubleCodeReceived);
            App.Current.OBDService.OBDInterpreter.FifthEvent += new CodesClearedHandler(OnCodesCleared);
        }
        internal void UnsubscribeInterpreterEvents()
        {
            App.Current.OBDService.OBDInterpreter.ConnectionOpened -= new DiagnosticResponseHandler(OnDiagnosticResponse);
            App.Current.OBDService.OBDInterpreter.DataReceived8 -= new TroubleCodeHandler(OnTroubleCodeReceived);
            App.Current.OBDService.OBDInterpreter.FifthEvent -= new CodesClearedHandler(OnCodesCleared);
        }
        internal void OnDiagnosticResponse(object sender, ModeEventArgs e)
        {
            LabelPair dtc;
            switch (e.Mode)
            {
                case OBDMode.READ_TROUBLESCODESREADCOMPLETE:
                case OBDMode.READ_TROUBLESCODESREADCOMPLETE_CAN:
                    // Placeholders are only added to a list that is still empty when the read
                    // completes, so a list with real codes never also shows "OK".
                    if (CurrentCodes.Count == 0)
                    {
                        dtc = new LabelPair();
                        dtc.Code = "OK";
                        dtc.Description = "No current trouble codes";
                        AddCurrentCode(dtc);
                    }
                    if (StoredCodes.Count == 0)
                    {
                        dtc = new LabelPair();
                        dtc.Code = "OK";
                        dtc.Description = "No stored trouble codes";
                        AddStoredCode(dtc);
                    }
                    break;
                case OBDMode.OBD_TROUBLECODESCLEARED:
                    // A zero data length after a clear report opens the retry dialog and returns
                    // before the success toast.
                    if (App.Current.OBDService.OBDInterpreter.TotalDataLength == 0)
                    {
                        ShowOBDSerialRetry();
                        return;
                    }

                    Toast toast = Toast.MakeText(Activity, "SUCCESS! DTCs Erased! (Note, you may not be erasing ALL in the future - if you need to erase ALL - try the official app)", ToastLength.Long);
                    toast.Show();
                    break;
            }
        }

        internal void OnTroubleCodeReceived(object sender, TroubleCodeEventArgs e)
        {
            // A code missing from the repository still shows up under its raw key with "Not
            // Supported", and a repository entry with an empty description gets the same text.
            LabelPair dtc = OBDRepository.GetDTC(e.Message.Key);
            if (dtc == null)
            {
                dtc = new LabelPair();
                dtc.Code = e.Message.Key;
                dtc.Description = "Not Supported";
            }
            else if (string.IsNullOrEmpty(dtc.Description))
            {
                dtc.Description = "Not Supported";
            }

            // The label decides which list gets the code; a code whose label is neither "Pending"
            // nor "Stored" is looked up but never added.
            if (e.Message.Label == "Pending")
                AddCurrentCode(dtc);
            else if (e.Message.Label == "Stored")
                AddStoredCode(dtc);
        }

        internal void OnCodesCleared(object sender, CodesClearedEventArgs e)
        {
            // Both lists are emptied, but the clear-codes flag is left as it was, so the menu item
            // stays enabled after a clear.
            ClearCurrentCodes();
            ClearStoredCodes();
        }
    }
}
