/*
 * Lists the log files in a subfolder of external storage, newest first, in a RecyclerView. The
 * user can toggle row selection and delete the selected files. The FileRecord list lives in
 * LannelioApp.ObdRecords across the lifecycle. OnStart loads it from disk only when it is null,
 * and OnPause copies the adapter's rows into it. OnResume rebuilds the adapter from it, and
 * OnDestroy drops it once the activity finishes. NewInstance supplies the subfolder.
 * RetainInstance keeps the fragment and its adapter across configuration changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Android.OS;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Content;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Preferences;
using Android.Util;

namespace com.cynotec.OBDNow
{
    internal class LogFilesFragment : Android.Support.V4.App.Fragment
    {
        internal RecyclerView ListView;
        internal RecyclerView.LayoutManager ListLayoutManager;
        /// <summary>
        /// Created once in OnStart and reused afterwards; the retained instance keeps it across
        /// recreation.
        /// </summary>
        internal FileListAdapter Adapter;

        protected readonly string LogTag = ResourceStrings.Lookup(11719);
        /// <summary>
        /// Relative to the external storage root. It is read from Arguments in OnStart before
        /// LoadLogFiles runs.
        /// </summary>
        internal string StorageSubPath = string.Empty;

        internal LogFilesFragment() : base()
        {

        }

        internal static LogFilesFragment NewInstance(string pz)
        {
            LogFilesFragment fragment = new LogFilesFragment
            {
                RetainInstance = true,
                Arguments = new Bundle()
            };
            // Stored under the same looked-up key that OnStart reads back into StorageSubPath.
            fragment.Arguments.PutString(ResourceStrings.Lookup(13699), pz);
            return fragment;
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater,
            Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.screen_recyclerview_full, container, false);

            string message = savedInstanceState == null
                ? ResourceStrings.Lookup(13040)
                : ResourceStrings.Lookup(13052);
            Log.Verbose(LogTag, ResourceStrings.Lookup(13000) + message);

            // Needed so the framework calls OnCreateOptionsMenu for this fragment.
            HasOptionsMenu = true;

            return view;
        }

        public override void OnCreateOptionsMenu(Android.Views.IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.defaultback, menu);
        }

        public override void OnPrepareOptionsMenu(Android.Views.IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Activity.Finish();
                    return true;
                case Resource.Id.deleteselectedtrips:
                    DeleteSelectedLogs();
                    return true;
                case Resource.Id.deleteAllTrips:
                    // This item flips the selection of every row. Files are removed only through
                    // DeleteSelectedLogs.
                    ToggleAllItems();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnStart()
        {
            base.OnStart();
            View view = base.View;

            ListView = view.FindViewById<RecyclerView>(Resource.Id.recyclerview);

            if (Arguments != null)
            {
                StorageSubPath = Arguments.GetString(ResourceStrings.Lookup(13699));
            }

            ListView.AddItemDecoration(new DividerItemDecoration(Activity));

            ListLayoutManager = new LinearLayoutManager(Activity);
            ListView.SetLayoutManager(ListLayoutManager);
            ListView.HasFixedSize = true;

            if (Adapter == null)
            {
                Adapter = new FileListAdapter(Activity);
                Adapter.ItemClicked += Adapter_ItemClicked;
            }

            ListView.SetAdapter(Adapter);

            ListView.SetItemAnimator(null);

            // The directory is read only when no shared list exists, so returning to the screen
            // reuses the cached records. OnResume, which runs after OnStart, then fills the
            // adapter from them.
            if (LannelioApp.ObdRecords == null)
            {
                LoadLogFiles();
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            if (LannelioApp.ObdRecords != null)
            {
                LannelioApp.ObdRecords.Clear();
            }

            // Copies the adapter's current rows back into the shared list, keeping their order and
            // record state until OnResume.
            for (int i = 0; i < Adapter.ItemCount; i++)
            {
                LannelioApp.ObdRecords.Add(Adapter.GetItemAt(i));
            }
            
        }

        public override void OnResume()
        {
            base.OnResume();

            // The adapter is cleared first so refilling from the shared list does not duplicate
            // rows.
            Adapter.ClearItems();

            if (LannelioApp.ObdRecords != null)
            {
                for (int i = 0; i < LannelioApp.ObdRecords.Count; i++)
                {
                    Adapter.AddItem(LannelioApp.ObdRecords[i]);
                }
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // The cache is dropped only when the activity is finishing, so the next visit re-reads
            // the directory. A rotation keeps it.
            if (Activity.IsFinishing)
            {

                if (LannelioApp.ObdRecords != null)
                {
                    LannelioApp.ObdRecords.Clear();

                    LannelioApp.ObdRecords = null;
                }
            }
        }

        internal void LoadLogFiles()
        {
            DirectoryInfo directory = new DirectoryInfo(Path.Combine
                (Android.OS.Environment.ExternalStorageDirectory.Path, StorageSubPath));

            List<FileRecord> allTripsData = new List<FileRecord>();

            if (directory != null)
            {
                if (directory.Exists)
                {
                    // Files are matched by a looked-up pattern and sorted by LastWriteTime, newest
                    // first.
                    List<FileInfo> dataFiles = directory.GetFiles(ResourceStrings.Lookup(12837))
                                     .OrderByDescending(f => f.LastWriteTime).ToList();

                    if (dataFiles.Count > 0)
                    {
                        int i = 0;
                        while (i < dataFiles.Count)
                        {
                            // FileInfo.Length is never negative, so this check passes for each
                            // file.
                            double filesizek = (dataFiles[i].Length / 1024.0);

                            if (filesizek >= 0)
                            {
                                FileRecord data = new FileRecord();

                                data.Size = dataFiles[i].Length;
                                data.CreatedAt = dataFiles[i].LastWriteTime;
                                // Path holds the bare file name and Name the full path.
                                // DeleteSelectedLogs deletes by Name.
                                data.Path = dataFiles[i].Name;
                                data.IsActive = false;
                                data.Name = dataFiles[i].FullName;
                                allTripsData.Add(data);
                            }
                            i++;
                        }

                        // The shared list is replaced only when at least one file exists.
                        // Otherwise a toast is shown and ObdRecords keeps its previous value.
                        LannelioApp.ObdRecords = allTripsData;
                    }
                    else
                    {
                        Toast.MakeText(Activity, ResourceStrings.Lookup(11560), ToastLength.Long).Show();
                    }

                }
                else
                {
                    // The toast embeds the directory's full path between two looked-up strings.
                    Toast.MakeText(Activity, ResourceStrings.Lookup(12900) + directory.FullName + ResourceStrings.Lookup(12920), ToastLength.Long).Show();
                }
            }
        }


        void Adapter_ItemClicked(object sender, int e)
        {
            // The adapter receives the tapped row's position. DeleteSelectedLogs later decides by
            // each record's IsActive flag.
            Adapter.ToggleSelection(e);
        }

        internal void ToggleAllItems()
        {

            for (var a = 0; a < Adapter.ItemCount; ++a)
            {
                Adapter.ToggleSelection(a);
            }
        }

        internal void DeleteSelectedLogs()
        {
            // Records are split by IsActive into those to delete and those to keep. For example, 5
            // records with 2 active give 2 deletions and 3 survivors.
            List<FileRecord> deletedTrips = new List<FileRecord>();
            List<FileRecord> allTrips = new List<FileRecord>();

            if (LannelioApp.ObdRecords != null)
            {
            
            int i = 0;
            while (i < LannelioApp.ObdRecords.Count)
            {
                if (LannelioApp.ObdRecords[i].IsActive)
                {
                    deletedTrips.Add(LannelioApp.ObdRecords[i]);
                }
                else
                {
                    allTrips.Add(LannelioApp.ObdRecords[i]);
                }

                i++;
            }

            for (int a = 0; a < deletedTrips.Count; a++)
            {
                // Deletion uses the full path. If File.Delete throws, the method stops before the
                // shared list and adapter are updated.
                System.IO.File.Delete(deletedTrips[a].Name);
            }


            // The survivors replace the shared list, and the adapter is rebuilt from it so only
            // the kept files remain on screen.
            LannelioApp.ObdRecords = allTrips;

                Adapter.ClearItems();

                for (var n = 0; n < LannelioApp.ObdRecords.Count; ++n)
                {
                    Adapter.AddItem(LannelioApp.ObdRecords[n]);
                }
            }
        }
    }
}
