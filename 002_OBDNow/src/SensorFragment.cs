/*
 * Shows the results of an OBD scan as a list in an Android fragment and lets the user open a graph
 * for a single PID. On resume it reads the reply or active session from the shared OBD
 * interpreter, fills the ScanResultAdapter, and may send PID codes on to MainActivity. The
 * wasSaved flag, kept in instance state, and a flag read from shared preferences decide whether
 * that resend happens. Clicking a list item passes one PID to MainActivity and opens
 * PidGraphActivity. Menu actions resend the current codes or clear interpreter state.
 */
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Microsoft.AppCenter.Analytics;

namespace com.cynotec.OBDNow
{
	internal partial class SensorFragment : Fragment
	{
		/// <summary>
		/// The session currently shown or exported. LoadTroubleCodes and ExportEcuData replace it,
		/// and the clear-codes menu item checks it.
		/// </summary>
		internal EcuCollection Ecus;
		internal ScanResultAdapter Logger;
		internal RecyclerView recyclerView;
		internal TextView statusText;
		internal LinearLayout statusLayout;
		/// <summary>
		/// The filtered copy of the reply session, which is also written back to the interpreter in
		/// OnResume.
		/// </summary>
		internal EcuCollection backupEcus;
		internal RecyclerView.LayoutManager layoutManager;
		internal bool hasStoredCodes;
		internal bool hasPendingCodes;
		/// <summary>
		/// Set after a graph is opened, and carried across recreation through the instance-state
		/// bundle. On the next resume it causes the codes to be sent again.
		/// </summary>
		internal bool wasSaved;
		/// <summary>
		/// Read from shared preferences on resume and written back as false on stop, so it can only
		/// trigger one export per start.
		/// </summary>
		bool clearOnStop;
		bool showHints;
		/// <summary>
		/// Becomes true once a resume has seen a non-null interpreter. It gates every export.
		/// </summary>
		bool isLive;
		string unitPreference;
		DisplayMode displayMode;

		protected readonly string LogTag = ResourceStrings.Lookup(3105);
		internal ItemDetails Display = new ItemDetails();

		/// <summary>
		/// Instantiates the sensor fragment.
		/// </summary>
		/// <param name="sectionNumber">The section this fragment belongs to.</param>
		/// <returns>A new instance of the <see cref="SensorFragment"/> class.</returns>
		internal static SensorFragment NewInstance(int sectionNumber) 
		{
			// RetainInstance keeps this object, and with it the adapter in Logger, across
			// configuration changes.
			var fragment = new SensorFragment()
			{
				RetainInstance = true
			};

			Bundle args = new Bundle();
			// The section number is stored in the arguments bundle under a looked-up key.
			args.PutInt(ResourceStrings.Lookup(11295), sectionNumber);
			fragment.Arguments = args;
			return fragment;
		}

		public SensorFragment()
		{
			
		}

		/// <summary>
		/// Instantiates the fragment display.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
									   Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Activity);
			// The default value passed here is the same string compared against on the next line.
			// A missing preference therefore selects Compact mode.
			unitPreference = prefs.GetString(ResourceStrings.Lookup(7262), ResourceStrings.Lookup(13934));
			displayMode = unitPreference == ResourceStrings.Lookup(13934) ? DisplayMode.Compact : DisplayMode.Full;
			// Compact mode and Full mode inflate different layouts. OnStart relies on the compact
			// layout to contain the status views.
			View rootView = inflater.Inflate(displayMode == DisplayMode.Compact ? Resource.Layout.main : Resource.Layout.main_list, container, false);
			HasOptionsMenu = true;
			return rootView;
		}

		/// <summary>
		/// Sets up the status area and the list of results.
		/// </summary>
		public override void OnStart()
		{
			base.OnStart();
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Activity);
			showHints = prefs.GetBoolean(ResourceStrings.Lookup(3083), true);

			if (displayMode == DisplayMode.Compact)
			{
				// The status views are looked up only in Compact mode. In Full mode statusText
				// stays null, and UpdateStatusText and ShowNoDataText check the mode before using
				// it.
				statusLayout = View.FindViewById<LinearLayout>(Resource.Id.vertical_progress);
				statusText = View.FindViewById<TextView>(Resource.Id.ff_codes);
				if (statusText != null)
				{
					if (showHints)
					{
						if (statusLayout != null)
							statusLayout.Visibility = ViewStates.Visible;
						statusText.Visibility = ViewStates.Visible;
					}
					else
					{
						if (statusLayout != null)
							statusLayout.Visibility = ViewStates.Gone;
						statusText.Visibility = ViewStates.Gone;
					}
				}
			}

			recyclerView = View.FindViewById<RecyclerView>(Resource.Id.recyclerView);
			recyclerView.HasFixedSize = true;
			layoutManager = new LinearLayoutManager(Activity);
			recyclerView.SetLayoutManager(layoutManager);
			if (displayMode == DisplayMode.Compact)
			{
				recyclerView.AddItemDecoration(new DividerItemDecoration(Activity));
			}

			// The adapter is created once and reused on later starts. Subscribing ItemClick only
			// here keeps the click handler from being attached more than once.
			if (Logger == null)
			{
				Logger = new ScanResultAdapter(Activity, displayMode);
				Logger.ItemClick += OnEcuItemClicked;
			}
			
			recyclerView.SetAdapter(Logger);

			// Passing null removes item animations, so upserted rows update in place.
			recyclerView.SetItemAnimator(null);
		}

		/// <summary>
		/// Resets the stored flag in preparation for the next time the fragment is shown.
		/// </summary>
		public override void OnStop()
		{
			base.OnStop();
			clearOnStop = false;
			// The flag is persisted with Commit, a synchronous write, so the next OnResume reads
			// false unless something else sets it.
			ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(Activity).Edit();
			editor.PutBoolean(ResourceStrings.Lookup(13088), clearOnStop);
			editor.Commit();
		}


		public override void OnPause()
		{
			base.OnPause();
			StartSession();
			DetachInterpreterHandlers();
			Log.Verbose(LogTag, ResourceStrings.Lookup(3103));
		}


		/// <summary>
		/// Gets the results from the current scan and displays them to the user.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			if (App.Current.OBDServiceConnection != null && App.Current.OBDServiceConnection.Binder != null)
			{
				// isLive is set only when an interpreter exists. Without it, menu actions show
				// toasts instead of exporting.
				if (App.Current.OBDService.OBDInterpreter != null)
				{
					isLive = true;
					Log.Debug(LogTag, ResourceStrings.Lookup(3148));
					// A non-empty reply session takes priority. It is filtered, stored back into
					// the interpreter, and then reported. The active session is loaded only when
					// no reply session has entries.
					if (App.Current.OBDService.OBDInterpreter.ReplySession != null && App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0)
					{
						backupEcus = FilterFaults(App.Current.OBDService.OBDInterpreter.ReplySession);
						App.Current.OBDService.OBDInterpreter.ReplySession = backupEcus;
						ReportFaults(App.Current.OBDService.OBDInterpreter.ReplySession);
					}
					else if (App.Current.OBDService.OBDInterpreter.ActiveSession != null && App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
					{
						LoadTroubleCodes(App.Current.OBDService.OBDInterpreter.ActiveSession);
					}
				}
			}
			else
			{
				Log.Debug(LogTag, ResourceStrings.Lookup(4010));
			}

			EndSession();
			SubscribeEvents();
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Activity);
			clearOnStop = prefs.GetBoolean(ResourceStrings.Lookup(13088), false);
			// isLive is checked before IsConnected, so the interpreter is dereferenced only after
			// a resume has seen it non-null.
			if ((wasSaved || clearOnStop) && isLive && App.Current.OBDService.OBDInterpreter.IsConnected)
			{
				ExportEcuData();
			}
		}

		/// <summary>
		/// Displays the toolbar menu.
		/// </summary>
		/// <param name="menu">A reference to the menu.</param>
		/// <param name="inflater">A reference to the MenuInflater class.</param>
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.toolbarmenu, menu);
		}

		/// <summary>
		/// Detect when an item in the menu has been selected.
		/// </summary>
		/// <param name="item">The item that was selected.</param>
		/// <returns>True for handled selections. Calls the base method for other selections.</returns>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.sync_codes:
					// Stored codes are taken from the reply session and pending codes from the
					// active session. The branches below pick a toast or an export from these two
					// flags.
					hasStoredCodes = App.Current.OBDService.OBDInterpreter.ReplySession != null && App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0;
					hasPendingCodes = App.Current.OBDService.OBDInterpreter.ActiveSession != null && App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0;

					if (!hasStoredCodes && !hasPendingCodes)
					{
						Toast.MakeText(Activity, ResourceStrings.Lookup(11337), ToastLength.Short).Show();
					}
					else if (!hasStoredCodes)
					{
						if (App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
						{
							if (isLive)
								ExportEcuData();
							else
								Toast.MakeText(Activity, ResourceStrings.Lookup(4034), ToastLength.Long).Show();
						}
					}
					else if (App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0)
					{
						if (isLive)
							ExportEcuData();
						else
							Toast.MakeText(Activity, ResourceStrings.Lookup(3938), ToastLength.Long).Show();
					}
					break;
				case Resource.Id.clear_codes:
					// Clearing requires displayed codes. NotifyActivityConnected then acts only
					// while the interpreter is connected.
					if (Ecus != null && Ecus.Count > 0)
						NotifyActivityConnected();
					break;
				default:
					return base.OnOptionsItemSelected(item);
			}
			return true;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// OnViewStateRestored reads wasSaved back under the same key.
			outState.PutBoolean(ResourceStrings.Lookup(3745), wasSaved);
		}

		public override void OnViewStateRestored(Bundle savedInstanceState)
		{
			base.OnViewStateRestored(savedInstanceState);
			if (savedInstanceState != null)
			{
				wasSaved = savedInstanceState.GetBoolean(ResourceStrings.Lookup(3745));
			}
		}

		void OnEcuItemClicked(object sender, int position)
		{
			var clickedItem = (sender as ScanResultAdapter).GetItemAt(position);
			// Items with an empty Detail cannot be graphed, so a click on them does nothing.
			if (string.IsNullOrEmpty(clickedItem.Detail))
				return;

			var pid = new byte[1];
			// The title is parsed as hex starting from its third character. For example, a title
			// ending in "0C" after the two-character prefix yields PID 12.
			pid[0] = byte.Parse(clickedItem.Title.Substring(2), NumberStyles.AllowHexSpecifier);

			// The helper names are negated. This branch runs when the PID is in the low list,
			// shows a toast built from the item's title and subtitle, and stops.
			if (!IsNotInLowPidList(pid[0]))
			{
				Toast.MakeText(Activity, ResourceStrings.Lookup(3765) + clickedItem.Title + ResourceStrings.Lookup(12417) + clickedItem.Subtitle + ResourceStrings.Lookup(3720), ToastLength.Long).Show();
				return;
			}

			// A PID in the high list is likewise rejected, with a separate message.
			if (!IsNotInHighPidList(pid[0]))
			{
				Toast.MakeText(Activity, ResourceStrings.Lookup(3836), ToastLength.Long).Show();
				return;
			}

			NotifyActivityConnected();

			// An analytics event is sent only when MainActivity reports analytics as enabled.
			if (((MainActivity)Activity).AnalyticsEnabled)
			{
				SettingsStore.LoadSettings();
				string user = string.IsNullOrEmpty(SettingsStore.SavedSecret) ? ResourceStrings.Lookup(12970) : SettingsStore.SavedSecret;
				var pidProperties = new Dictionary<string, string>
				{
					{ ResourceStrings.Lookup(12986), user },
					{ ResourceStrings.Lookup(12175), clickedItem.Subtitle },
				};
				Analytics.TrackEvent(ResourceStrings.Lookup(3609), pidProperties);
			}

			((MainActivity)Activity).OnDataReceived(pid);

			// The graph activity receives the clicked item's title as an extra.
			var graphIntent = new Intent(Activity, typeof(PidGraphActivity));
			graphIntent.PutExtra(ResourceStrings.Lookup(3711), clickedItem.Title);
			StartActivity(graphIntent);
			// Setting wasSaved makes the next OnResume send the full PID list again after the
			// graph activity returns.
			wasSaved = true;
		}
		
		/// <summary>
		/// Collects the supported PIDs of the current codes and sends them to the adapter.
		/// </summary>
		void ExportEcuData()
		{
			// The reply session is preferred whenever it is non-null, even if empty. The active
			// session is used only when it has entries. If neither applies, Ecus keeps its
			// previous value.
			if (App.Current.OBDService.OBDInterpreter.ReplySession != null)
			{
				Ecus = App.Current.OBDService.OBDInterpreter.ReplySession;
			}
			else if (App.Current.OBDService.OBDInterpreter.ActiveSession != null && App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
			{
				Ecus = App.Current.OBDService.OBDInterpreter.ActiveSession;
			}

			if (Ecus == null)
				return;

			var codes = new byte[Ecus.Count];
			// Each entry that is supported or enabled and has a command contributes its PidId at
			// the same index it has in Ecus.
			for (var i = 0; i < Ecus.Count; i++)
			{
				if (!Ecus[i].IsSupported && !Ecus[i].IsEnabled)
					continue;

				if (string.IsNullOrEmpty(Ecus[i].Command))
					continue;

				codes[i] = Ecus[i].PidId;
			}

			if (codes.Length != 0)
				((MainActivity)Activity).OnDataReceived(codes);
			else
				Toast.MakeText(Activity, ResourceStrings.Lookup(4034), ToastLength.Long).Show();
		}

		void NotifyActivityConnected()
		{
			// Interpreter state is cleared through MainActivity only while connected; otherwise
			// the call has no effect.
			if (App.Current.OBDService.OBDInterpreter.IsConnected)
			{
				((MainActivity)Activity).ClearInterpreterState();
			}
		}

		internal void AddItemToAdapter(ItemDetails item)
		{
			// UpsertItem is used here, whereas LoadTroubleCodes uses AddItem after clearing the
			// adapter.
			Logger.UpsertItem(item);
		}

		public void UpdateStatusText(PidEventArgs args)
		{
			if (displayMode == DisplayMode.Compact && showHints)
			{
				// The text is kept up to and including the first character of the looked-up
				// marker, then a separator and the per-second rate are appended. For example, a
				// marker found at index 5 keeps the first 6 characters.
				int index = statusText.Text.IndexOf(ResourceStrings.Lookup(15740));
				string text = statusText.Text.Substring(0, index + 1);
				text = text + ResourceStrings.Lookup(12417) + args.RatePerSecond + ResourceStrings.Lookup(3705);
				statusText.Text = text;
			}
		}

		public void ShowNoDataText()
		{
			// The text is replaced only in Compact mode with hints shown, which is the only case
			// where statusText was found.
			if (displayMode == DisplayMode.Compact && showHints)
			{
				statusText.Text = ResourceStrings.Lookup(3663);
			}
		}

		/// <summary>
		/// Displays the trouble codes found in the given collection.
		/// </summary>
		/// <param name="ecus">The collection holding the codes.</param>
		void LoadTroubleCodes(EcuCollection ecus)
		{
			Ecus = ecus;
			// The list is rebuilt from scratch, so the previous session's rows do not remain.
			Logger.ClearItems();
			for (var i = 0; i < Ecus.Count; i++)
			{
				if (Ecus[i].Command == string.Empty)
					continue;

				if (!Ecus[i].IsSupported && !Ecus[i].IsEnabled)
					continue;

				byte pid = Ecus[i].PidId;
				// Each row's title is a looked-up prefix followed by the PID in a looked-up number
				// format. OnEcuItemClicked later parses that title back from its third character.
				var details = new ItemDetails(ResourceStrings.Lookup(12481) + pid.ToString(ResourceStrings.Lookup(12510)), Ecus[i].Command, string.Empty, string.Empty);
				Logger.AddItem(details);
			}
		}
	}
}
