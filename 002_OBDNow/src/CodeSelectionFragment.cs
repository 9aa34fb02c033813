/*
 * Shows a multi-choice list of command items built from the OBD interpreter's sessions and hands
 * the user's selection back on pause. On resume the adapter is filled from ReplySession if it has
 * entries, otherwise from ActiveSession. On pause the adapter builds an EcuCollection that becomes
 * the new ReplySession, so the next resume reloads that selection through AddStoredCodes. The
 * allSelected flag survives re-creation in the saved-state bundle, drives the select-all toggle
 * and enables the reselect-all menu item.
 */
using System;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.App;
using com.cynotec.OBDIIAndroid;


namespace com.cynotec.OBDNow
{
	internal class CodeSelectionFragment : Android.Support.V4.App.Fragment
	{
		private Android.Widget.ListView listView;

		private CommandListAdapter adapter;

		/// <summary>
		/// Selection built by the adapter in OnPause, which is also given to the interpreter as
		/// ReplySession.
		/// </summary>
		private EcuCollection selectedEcus;

		/// <summary>
		/// Set by SelectAll, cleared by DeselectAll and ReloadPendingCodes; saved in
		/// OnSaveInstanceState and read back in OnCreateView.
		/// </summary>
		private bool allSelected;

		private readonly string logTag = ResourceStrings.Lookup(1157);

		internal CodeSelectionFragment()
		{
		}

		internal static CodeSelectionFragment CreateInstance(int position)
		{
			CodeSelectionFragment fragment = new CodeSelectionFragment{RetainInstance = true, Arguments = new Android.OS.Bundle()};
			fragment.Arguments.PutInt(ResourceStrings.Lookup(11295), position);
			return fragment;
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			if (savedInstanceState != null)
			{
				allSelected = savedInstanceState.GetBoolean(ResourceStrings.Lookup(1169));
				Android.Util.Log.Verbose(logTag, ResourceStrings.Lookup(1250) + allSelected);
			}

			Android.Views.View view = inflater.Inflate(Resource.Layout.SupportedPids, container, false);
			// Without this the host never calls OnCreateOptionsMenu or OnPrepareOptionsMenu for
			// this fragment.
			base.HasOptionsMenu = true;
			return view;
		}

		public override void OnSaveInstanceState(Android.OS.Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBoolean(ResourceStrings.Lookup(1169), allSelected);
			Android.Util.Log.Verbose(logTag, ResourceStrings.Lookup(1216) + allSelected);
		}

		public override void OnPause()
		{
			base.OnPause();
			// OnStart always precedes OnPause, so adapter is set here. The selection is built even
			// with no interpreter, but is only handed on when one exists.
			selectedEcus = adapter.BuildRequest();
			if (App.Current.OBDService.OBDInterpreter != null)
			{
				App.Current.OBDService.OBDInterpreter.ReplySession = selectedEcus;
			}
		}

		public override void OnResume()
		{
			base.OnResume();
			// Stored replies win: ActiveSession is used only when ReplySession is null or empty.
			// If neither has entries the adapter keeps what it already held.
			if (App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.ReplySession != null && App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0)
			{
				AddStoredCodes(App.Current.OBDService.OBDInterpreter.ReplySession);
				Android.Util.Log.Verbose(logTag, ResourceStrings.Lookup(1079) + App.Current.OBDService.OBDInterpreter.ReplySession.Count);
			}
			else if (App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.ActiveSession != null && App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
			{
				AddPendingCodes(App.Current.OBDService.OBDInterpreter.ActiveSession);
				Android.Util.Log.Verbose(logTag, ResourceStrings.Lookup(1134) + App.Current.OBDService.OBDInterpreter.ActiveSession.Count);
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			Bundle arguments = base.Arguments;
			listView = View.FindViewById<Android.Widget.ListView>(Resource.Id.listviewSupportedPids);
			// Because the fragment is retained, the existing adapter and its checked state are
			// reused across OnStart calls.
			if (adapter == null)
			{
				adapter = new CommandListAdapter(base.Activity);
			}

			listView.ChoiceMode = ChoiceMode.Multiple;
			// Removing before adding keeps exactly one subscription when OnStart runs again on the
			// same list view.
			listView.ItemClick -= OnItemClick;
			listView.ItemClick += OnItemClick;
			listView.Adapter = adapter;
		}

		public override void OnCreateOptionsMenu(Android.Views.IMenu menu, Android.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.MenuSupportedPids, menu);
		}

		public override void OnPrepareOptionsMenu(Android.Views.IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);
			Android.Views.IMenuItem menuItem = menu.FindItem(Resource.Id.action_reselect_all);
			// Reselect-all is enabled only while allSelected is true, which is after SelectAll and
			// before anything clears the flag.
			if (allSelected)
			{
				menuItem.SetEnabled(true);
			}
			else
			{
				menuItem.SetEnabled(false);
			}
		}

		public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
		{
			if (item.ItemId == Resource.Id.action_select_all)
			{
				if (allSelected)
				{
					DeselectAll();
				}
				else
				{
					SelectAll();
				}

				return true;
			}

			if (item.ItemId == Resource.Id.action_reselect_all)
			{
				ReloadPendingCodes();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		internal void OnItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			Android.Widget.ListView listView = this.listView;
			int position = e.Position;
			bool value = true;
			// The list view marks the row checked on every click, but the checkbox and the
			// adapter's state toggle only when the padlock image is invisible; rows with a visible
			// padlock keep their checkbox unchanged.
			listView.SetItemChecked(position, value);
			LinearLayout linearLayout = (Android.Widget.LinearLayout)e.View;
			Android.Widget.ImageView imageView = linearLayout.FindViewById<Android.Widget.ImageView>(Resource.Id.padlockImageView);
			Android.Widget.CheckBox checkBox = linearLayout.FindViewById<Android.Widget.CheckBox>(Resource.Id.pidSelectedCheckBox);
			if (imageView.Visibility == ViewStates.Invisible)
			{
				checkBox.Checked = !checkBox.Checked;
				adapter.SetChecked(e.Position, checkBox.Checked);
			}
		}

		internal void DeselectAll()
		{
			int count = adapter.Count;
			int num = 0;
			// With an empty adapter nothing happens and allSelected keeps its value; SelectAll
			// follows the same rule.
			if (count > num)
			{
				adapter.CheckHiddenItems();
				allSelected = false;
			}
		}

		internal void SelectAll()
		{
			int count = adapter.Count;
			int num = 0;
			if (count > num)
			{
				adapter.UncheckAll();
				allSelected = true;
			}
		}

		internal void ReloadPendingCodes()
		{
			if (App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.ActiveSession != null)
			{
				AddPendingCodes(App.Current.OBDService.OBDInterpreter.ActiveSession);
			}

			// The flag is cleared even when no active session exists, so reselect-all is disabled
			// the next time the menu is prepared.
			allSelected = false;
		}

		internal void AddPendingCodes(EcuCollection ecus)
		{
			// Clearing first makes the list show only this collection. Entries with a null or
			// empty Command are skipped. Each label is a looked-up prefix followed by PidId
			// formatted with a looked-up format string.
			adapter.Clear3();
			int num2 = 0;
			checked
			{
				while (true)
				{
					if (num2 >= ((System.Collections.CollectionBase)ecus).Count)
					{
						break;
					}

					if (!string.IsNullOrEmpty(ecus[num2].Command))
					{
						CommandItem item = new CommandItem(ResourceStrings.Lookup(12481) + ecus[num2].PidId.ToString(ResourceStrings.Lookup(12510)), ecus[num2].Command);
						// Enabled or read-only entries become checked and hidden; all others
						// become unchecked and visible.
						if (ecus[num2].IsEnabled || ecus[num2].IsReadOnly)
						{
							item.IsChecked = true;
							item.IsHidden = true;
						}
						else
						{
							item.IsChecked = false;
							item.IsHidden = false;
						}

						adapter.Add2(item);
					}

					num2++;
				}
			}
		}

		internal void AddStoredCodes(EcuCollection ecus)
		{
			adapter.Clear3();
			int num2 = 0;
			checked
			{
				while (true)
				{
					if (num2 >= ((System.Collections.CollectionBase)ecus).Count)
					{
						break;
					}

					if (!string.IsNullOrEmpty(ecus[num2].Command))
					{
						CommandItem item = new CommandItem(ResourceStrings.Lookup(12481) + ecus[num2].PidId.ToString(ResourceStrings.Lookup(12510)), ecus[num2].Command);
						// Unlike AddPendingCodes, hidden follows IsEnabled and checked follows
						// IsSupported. Entries that are neither enabled nor read-only keep
						// CommandItem's constructor defaults.
						if (ecus[num2].IsEnabled || ecus[num2].IsReadOnly)
						{
							item.IsHidden = ecus[num2].IsEnabled;
							item.IsChecked = ecus[num2].IsSupported;
						}

						adapter.Add2(item);
					}

					num2++;
				}
			}
		}
	}
}
