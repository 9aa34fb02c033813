/*
 * Lists monitoring rows through an EntryListAdapter built once in OnStart and reused while the
 * instance is retained. Rows arrive through NotifyIfSelected, which passes a row on only while the
 * fragment is visible and the row's Note matches the parent's toolbar spinner selection;
 * ClearAdapter empties the list when an adapter exists.
 */
using Android.OS;
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Util;


namespace com.cynotec.OBDNow
{
	internal class DtcListFragment : Android.Support.V4.App.Fragment
	{
		private Android.Widget.ListView listView;

		private EntryListAdapter adapter;

		protected readonly string logTag = ResourceStrings.Lookup(1361);

		public DtcListFragment()
		{
		}

		internal static DtcListFragment CreateInstance()
		{
			return new DtcListFragment{RetainInstance = true};
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.ContinuousMonitoring, container, false);
		}

		public override void OnStart()
		{
			base.OnStart();
			listView = View.FindViewById<Android.Widget.ListView>(Resource.Id.listviewContinuousMonitor);

			if (adapter == null)
			{
				adapter = new EntryListAdapter(base.Activity);
			}

			listView.Adapter = adapter;
		}

		internal void NotifyIfSelected(DetailRow item)
		{
			bool flag = base.IsVisible;
			// The spinner position is zero-based and Note is one-based: Note 1 matches position 0.
			// The cast requires the parent to be an ObdTabsFragment, and a Note that does not
			// convert to an integer throws.
			if (flag && ((ObdTabsFragment)base.ParentFragment).ToolbarSpinnerControl.SelectedItemPosition == System.Convert.ToInt32(item.Note) - 1)
			{
				ForwardItem(item);
			}
		}

		internal void ForwardItem(DetailRow item)
		{
			// Adds the row without any visibility or selection check; calling it before OnStart
			// finds no adapter.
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
