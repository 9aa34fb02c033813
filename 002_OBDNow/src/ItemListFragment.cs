/*
 * Shows summary rows in a list backed by a SummaryListAdapter, which is created on the first
 * OnStart and kept for the life of the retained instance. NotifyIfSelected passes a row on only
 * when this fragment is visible and the parent's toolbar spinner is at the row's Note minus one;
 * ForwardItem adds a row directly, and ClearAdapter empties the list once an adapter exists.
 */
using System;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Util;
using IOException = Java.IO.IOException;
using com.cynotec.OBDIIAndroid;
using Android.Database;
using Android.Database.Sqlite;


namespace com.cynotec.OBDNow
{
	internal class ItemListFragment : Android.Support.V4.App.Fragment
	{
		private Android.Widget.ListView listView;

		private SummaryListAdapter adapter;

		protected readonly string logTag = ResourceStrings.Lookup(1102);

		public ItemListFragment()
		{
		}

		internal static ItemListFragment CreateInstance()
		{
			return new ItemListFragment{RetainInstance = true};
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.Monitor, container, false);
		}

		public override void OnStart()
		{
			base.OnStart();
			listView = View.FindViewById<Android.Widget.ListView>(Resource.Id.listviewMonitorStatus);

			if (adapter == null)
			{
				adapter = new SummaryListAdapter(base.Activity);
			}

			listView.Adapter = adapter;
		}

		internal void NotifyIfSelected(DetailRow item)
		{
			bool flag = base.IsVisible;
			// Note counts from one and the spinner from zero, so Note 4 matches position 3. The
			// parent must be an ObdTabsFragment, and Convert.ToInt32 throws if Note does not
			// convert to an integer.
			if (flag && ((ObdTabsFragment)base.ParentFragment).ToolbarSpinnerControl.SelectedItemPosition == System.Convert.ToInt32(item.Note) - 1)
			{
				ForwardItem(item);
			}
		}

		internal void ForwardItem(DetailRow item)
		{
			// No visibility or selection check here; the adapter only exists after OnStart.
			adapter.AddItem(item);
		}

		internal void ClearAdapter()
		{
			if (adapter != null)
			{
				adapter.ClearItems();
			}
		}
	}
}
