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
    // Permanent trouble codes ($0A): the twin of TroubleCodesFragment for the codes the ECU keeps until it clears them itself
    internal class TroubleCodesFragment2 : Android.Support.V4.App.Fragment
    {
        public List<LabelPair> PermanentCodes { get { return adptrPermanentDtcs.Records; } }
        protected readonly string LogTag = "OBDNow.PermanentCodes";
        RecyclerView mrvwPermanentDtcs = null;
        RecyclerView.LayoutManager mlytmrPermanentDtcs;
        private RecordAdapter adptrPermanentDtcs = null;
        internal TroubleCodesFragment2()
        {
        }
        internal static TroubleCodesFragment2 NewInstance(int dummy)
        {
            TroubleCodesFragment2 fragment = new TroubleCodesFragment2() { };
            fragment.RetainInstance = true;
            fragment.Arguments = new Bundle();
            fragment.Arguments.PutInt("dummy", dummy);
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.ReadPermanentDiagnosticTroubleCodes, container, false);
            HasOptionsMenu = true;
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            mrvwPermanentDtcs = View.FindViewById<RecyclerView>(Resource.Id.dtcPermanent_RecyclerView);

            mlytmrPermanentDtcs = new Android.Support.V7.Widget.LinearLayoutManager(Activity);
            mrvwPermanentDtcs.SetLayoutManager(mlytmrPermanentDtcs);
            mrvwPermanentDtcs.AddItemDecoration(new DividerItemDecoration(Activity));
            mrvwPermanentDtcs.HasFixedSize = true;
            if (adptrPermanentDtcs == null)
                adptrPermanentDtcs = new RecordAdapter();

            mrvwPermanentDtcs.SetAdapter(adptrPermanentDtcs);
        }

        public override void OnPause()
        {
            base.OnPause();

            UnregisterActivityHandlers();
            UnsubscribeInterpreterEvents();
        }

        public override void OnResume()
        {
            base.OnResume();
            ToggleActivityCommandEvents();
            SubscribeInterpreterEvents();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.MenuReadDtcs, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_read)
            {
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
            return base.OnOptionsItemSelected(item);
        }

        private void RefreshData()
        {
            adptrPermanentDtcs.ClearRecords();

            (Activity as MainActivity).RequestDtcCodes();
        }

        public void AddPermanentCode(LabelPair dtc)
        {
            adptrPermanentDtcs.AddRecord(dtc);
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
            App.Current.OBDService.OBDInterpreter.ConnectionOpened += new DiagnosticResponseHandler(OnDiagnosticResponse);
            App.Current.OBDService.OBDInterpreter.DataReceived8 += new TroubleCodeHandler(OnTroubleCodeReceived);
        }
        internal void UnsubscribeInterpreterEvents()
        {
            App.Current.OBDService.OBDInterpreter.ConnectionOpened -= new DiagnosticResponseHandler(OnDiagnosticResponse);
            App.Current.OBDService.OBDInterpreter.DataReceived8 -= new TroubleCodeHandler(OnTroubleCodeReceived);
        }
        internal void OnDiagnosticResponse(object sender, ModeEventArgs e)
        {
            LabelPair dtc;
            switch (e.Mode)
            {
                case OBDMode.READ_TROUBLESCODES_0A_READCOMPLETE:
                    if (PermanentCodes.Count == 0)
                    {
                        dtc = new LabelPair();
                        dtc.Code = "OK";
                        dtc.Description = "No permanent trouble codes";
                        AddPermanentCode(dtc);
                    }
                    break;
            }
        }

        internal void OnTroubleCodeReceived(object sender, TroubleCodeEventArgs e)
        {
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

            if (e.Message.Label == "Permanent")
                AddPermanentCode(dtc);
        }
    }
}
