/*
 * A retained fragment shows a dashboard layout with two list views and binds each one to its own
 * adapter. It fills them one row at a time from RequestRecord values passed to ApplyPrimaryData
 * and ApplySecondaryData. There are two options menu items. One runs a preference check and a
 * runtime permission check, then clears both lists and resets the host's connection title. The
 * other asks the host activity to disconnect. A granted permission result with code DefaultMode
 * resumes that clearing path, and every call that uses the host's own methods assumes the host is
 * a MainActivity.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Java.IO;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;

namespace com.cynotec.OBDNow
{
    internal class ObdDataFragment3 : Fragment
    {
        /// <summary>
        /// Resolved once per instance and used as the tag for the verbose log written in OnResume.
        /// </summary>
        protected readonly string LogTag = ResourceStrings.Lookup(3408);

        internal ListView primaryList;
        internal ListView secondaryList;
        /// <summary>
        /// The adapters are kept in fields, so their rows outlive the ListView they are attached
        /// to.
        /// </summary>
        internal EntryListAdapter3 primaryAdapter;
        internal MessageListAdapter secondaryAdapter;

        /// <summary>
        /// The request code passed to RequestPermissions, which OnRequestPermissionsResult matches
        /// to route the answer back to RefreshAdapters.
        /// </summary>
        internal const int DefaultMode = 0;

        public ObdDataFragment3()
        {
        }

        internal static ObdDataFragment3 CreateInstance(int val)
        {
            ObdDataFragment3 comFrag = new ObdDataFragment3();
            // With RetainInstance set, the same fragment object and its adapter fields survive
            // activity recreation, so existing rows are not lost on rotation.
            comFrag.RetainInstance = true;

            Bundle args = new Bundle();
            // The integer is stored in Arguments under a looked-up key, but nothing in this class
            // reads it back.
            args.PutInt(ResourceStrings.Lookup(11295), val);

            comFrag.Arguments = args;
            return comFrag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without this flag Android never calls OnCreateOptionsMenu or OnOptionsItemSelected
            // for this fragment.
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Passing attachToRoot false is needed because the fragment manager adds the returned
            // view to the container itself.
            View view = inflater.Inflate(Resource.Layout.DashboardLayout, container, attachToRoot: false);
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            primaryList = View.FindViewById<ListView>(Resource.Id.gauges_list);

            // If OnStart runs again on a new view, the null check keeps the existing adapter and
            // its rows, and the new ListView is bound to it.
            if (primaryAdapter == null)
                primaryAdapter = new EntryListAdapter3(Activity);

            primaryList.Adapter = primaryAdapter;

            secondaryList = View.FindViewById<ListView>(Resource.Id.troubleCodes_list);

            if (secondaryAdapter == null)
                secondaryAdapter = new MessageListAdapter(Activity);

            secondaryList.Adapter = secondaryAdapter;
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnResume()
        {
            Log.Verbose(LogTag, ResourceStrings.Lookup(3255));

            base.OnResume();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.main, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;

            // Both handled items return true so the host does not process them too, and any other
            // item goes to the base class.
            switch (itemId)
            {
                case Resource.Id.action_exit:
                    EnsurePermission();
                    return true;
                case Resource.Id.mode_flash:
                    ShowDisconnected();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        internal void EnsurePermission()
        {
            // The default value equals the value compared next, so a missing preference behaves as
            // that value: the toast is shown and nothing else happens.
            string typeOfApp = PreferenceManager.GetDefaultSharedPreferences(Activity).GetString(ResourceStrings.Lookup(7188), ResourceStrings.Lookup(3211));

            if (typeOfApp == ResourceStrings.Lookup(3211))
            {
                Toast.MakeText(Activity, Resources.GetString(Resource.String.do_not_exit), ToastLength.Long).Show();
                return;
            }

            // The request is asynchronous, so the return here leaves the clearing to
            // OnRequestPermissionsResult once the user answers.
            if (ContextCompat.CheckSelfPermission(Activity, ResourceStrings.Lookup(7834)) == Permission.Denied)
            {
                RequestPermissions(new string[] { ResourceStrings.Lookup(7834) }, DefaultMode);
                return;
            }

            // Permission has already been granted
            RefreshAdapters();
        }

        internal void RefreshAdapters()
        {
            // When CheckConnection returns true, only a toast is shown and both lists keep their
            // rows.
            if (ScanToolConnectionMonitor.CheckConnection())
            {
                Toast.MakeText(Activity, Resources.GetString(Resource.String.no_sdCard), ToastLength.Long).Show();
                return;
            }

            // Both adapters must already exist, which requires OnStart to have run.
            primaryAdapter.Clear4();
            secondaryAdapter.ClearMessages();

            // Reset the title to "No Adapter"
            ((MainActivity)Activity).ProcessConnectionState(default(ConnectionArgs), Resources.GetString(Resource.String.no_adapter));
        }

        internal void ShowDisconnected()
        {
            ((MainActivity)Activity).DisconnectService();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            switch (requestCode)
            {
                case DefaultMode:
                    {
                        // If the request had been cancelled, the array would be empty.
                        // Cancelling can be interpreted as a denial of privileges.
                        if (grantResults != null && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                        {
                            RefreshAdapters();
                            return;
                        }

                        Toast.MakeText(Activity, ResourceStrings.Lookup(3208), ToastLength.Long).Show();
                        return;
                    }
            }

            // Only request codes other than DefaultMode reach the base handler.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Forwards the record's Source, FirstText and SecondText unchanged, and throws a
        /// NullReferenceException if it is called before OnStart has created the adapter.
        /// </summary>
        internal void ApplyPrimaryData(RequestRecord checkboxState)
        {
            primaryAdapter.AddItem(checkboxState.Source, checkboxState.FirstText, checkboxState.SecondText);
        }

        internal void ApplySecondaryData(RequestRecord checkboxState)
        {
            secondaryAdapter.AddMessage(checkboxState.Source, checkboxState.FirstText, checkboxState.SecondText);
        }
    }
}
