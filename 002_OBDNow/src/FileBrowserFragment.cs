/*
 * Lists the files of a folder under external storage, newest first, in a RecyclerView and hands
 * the one the user taps back to the hosting activity. NewInstance stores a string in the arguments
 * bundle, and OnStart reads it back as the folder path relative to external storage. OnStart also
 * wires up the list view and adapter. OnResume rebuilds the entries each time the fragment comes
 * to the front. Tapping a row returns the file's directory and name in a result intent and closes
 * the activity.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Analytics;

namespace com.cynotec.OBDNow
{
    class FileBrowserFragment : Android.Support.V4.App.Fragment
    {
		#region Properties

		protected readonly string LogTag = ResourceStrings.Lookup(12944);
		internal RecyclerView FileList;
		internal RecyclerView.LayoutManager mLayoutManager;
		internal LogListAdapter Adapter;
		internal string RelativePath = string.Empty;

		#endregion
		#region Constructors
		public FileBrowserFragment()
        {

        }

		/// <summary>
		/// The value passed in is read back in OnStart as the relative folder path, not used as an
		/// extension filter; RetainInstance keeps this fragment across configuration changes.
		/// </summary>
		internal static FileBrowserFragment NewInstance(string FileExt)
		{
			var frag = new FileBrowserFragment { RetainInstance = true, Arguments = new Bundle() };
			frag.Arguments.PutString(ResourceStrings.Lookup(13699), FileExt);
			return frag;
		}

		#endregion
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			var view = inflater.Inflate(Resource.Layout.ftu_backupscreen, container, false);

			string strFromOnCreate = (savedInstanceState == null) ? ResourceStrings.Lookup(13040) : ResourceStrings.Lookup(13052);
			Log.Verbose(LogTag, ResourceStrings.Lookup(13000) + strFromOnCreate);
			HasOptionsMenu = false;

			return view;
		}

		public override void OnStart()
		{
			base.OnStart();
			if (Arguments != null)
			{
				RelativePath = Arguments.GetString(ResourceStrings.Lookup(13699));
			}

			FileList = View.FindViewById<RecyclerView>(Resource.Id.lvSavedData);
			FileList.AddItemDecoration(new DividerItemDecoration(Activity));
			mLayoutManager = new LinearLayoutManager(Activity);
			FileList.SetLayoutManager(mLayoutManager);
			// The adapter is created only once and then kept, so OnFileSelected stays subscribed a
			// single time even when OnStart runs again.
			if (Adapter == null)
			{
				Adapter = new LogListAdapter(Activity);
				Adapter.ItemSelected += OnFileSelected;
			}
			FileList.HasFixedSize = true;
			FileList.SetAdapter(Adapter);
		}

		public override void OnResume()
		{
			base.OnResume();
			ReloadFileList();
		}

		internal void ReloadFileList()
		{
			// With an empty RelativePath, Path.Combine yields the external storage root itself.
			DirectoryInfo d = new DirectoryInfo(Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, RelativePath));
			if (d.Exists)
			{
				// Ordering by LastWriteTime descending puts the most recently written file at
				// position 0, so a file saved today lists above one saved yesterday.
				var Files = d.GetFiles(ResourceStrings.Lookup(12837)).OrderByDescending(el => el.LastWriteTime).ToList();

				int FileQty = Files.Count();
				if (FileQty > 0)
				{
					FileRecord TmpBackupInfo;
					LogListAdapter TmpAdapter = Adapter;
					// Entries are cleared only when at least one file matches, so on an empty or
					// missing folder the earlier list stays on screen behind the toast.
					TmpAdapter.ClearEntries();
					for (int i = 0; i < Files.Count; i++)
					{
						var FileKBytes = Files[i].Length / 1024d;
						if (FileKBytes < 0d)	// No Minimum size limit
						{
							// Skip files smaller than minimum limit.
							continue;
						}

						TmpBackupInfo = new FileRecord();

						TmpBackupInfo.Path = Files[i].Name;
						TmpBackupInfo.CreatedAt = Files[i].LastWriteTime;
						TmpBackupInfo.Size = Files[i].Length;
						// Description carries the full directory path, which OnFileSelected sends
						// back together with the file name held in Path.
						TmpBackupInfo.Description = Files[i].DirectoryName;

						Adapter.AddEntry(TmpBackupInfo);
					}
				}
				else
				{
					Toast.MakeText(Activity, ResourceStrings.Lookup(12862), ToastLength.Long).Show();
				}
			}
			else
			{
				Toast.MakeText(Activity, ResourceStrings.Lookup(12900) + d.FullName + ResourceStrings.Lookup(12920), ToastLength.Long).Show();
			}
		}

		/// <summary>
		/// The position indexes the adapter's entries in the newest-first order built by
		/// ReloadFileList.
		/// </summary>
		internal void OnFileSelected(object sender, int position)
		{
			FileRecord TmpItem = Adapter.GetEntry(position);

			Intent myIntent = new Intent();
			myIntent.PutExtra(ResourceStrings.Lookup(15769), TmpItem.Description);
			myIntent.PutExtra(ResourceStrings.Lookup(15851), TmpItem.Path);
			Activity.SetResult(Result.Ok, myIntent);
			Activity.Finish();
		}

	}
}
