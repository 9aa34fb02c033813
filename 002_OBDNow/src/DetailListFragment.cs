/*
 * Shows rows in a list backed by an EntryListAdapter that is created once and kept while the
 * retained instance lives. NotifyIfSelected forwards a row only while this fragment is visible and
 * the parent's toolbar spinner matches the row's Note; ForwardItem adds a row unconditionally;
 * ClearAdapter empties the list once an adapter exists.
 */
using System;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.App;

namespace com.cynotec.OBDNow
{
	internal class DetailListFragment : Android.Support.V4.App.Fragment
	{
		private Android.Widget.ListView listView;

		private EntryListAdapter adapter;

		protected readonly string logTag = ResourceStrings.Lookup(1112);

		public DetailListFragment()
		{
		}

		internal static DetailListFragment CreateInstance()
		{
			return new DetailListFragment{RetainInstance = true};
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.NonContinuousMonitoring, container, false);
		}

		public override void OnStart()
		{
			base.OnStart();
			listView = View.FindViewById<Android.Widget.ListView>(Resource.Id.listviewNonContinuousMonitor);

			if (adapter == null)
			{
				adapter = new EntryListAdapter(base.Activity);
			}

			listView.Adapter = adapter;
		}

		internal void NotifyIfSelected(DetailRow item)
		{
			bool flag = base.IsVisible;
			// Note is one-based and the spinner position zero-based, so a Note of 3 matches
			// position 2. ParentFragment must be an ObdTabsFragment, and a Note that does not
			// convert to an integer makes Convert.ToInt32 throw.
			if (flag && ((ObdTabsFragment)base.ParentFragment).ToolbarSpinnerControl.SelectedItemPosition == System.Convert.ToInt32(item.Note) - 1)
			{
				ForwardItem(item);
			}
		}

		internal void ForwardItem(DetailRow item)
		{
			// Skips the visibility and spinner checks; adapter is only set once OnStart has run.
			adapter.AddItem(item);
		}

		public void ClearAdapter()
		{
			if (adapter != null)
			{
				adapter.ClearItems();
			}
		}
	}
}
