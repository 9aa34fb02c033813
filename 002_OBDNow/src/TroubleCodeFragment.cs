/*
 * A support-library fragment that shows two lists fed by the OBD interpreter: vehicle-info rows
 * built from ThirdEvent data, and trouble-code rows built from Reset event payloads. OnCreateView
 * picks a layout from the connection state and protocol, and OnStart attaches adapters to
 * whichever list views that layout holds. OnResume and OnPause bind and unbind the activity's
 * interpreter handlers and add and remove the event subscriptions. The Read menu action clears the
 * shown adapter and asks the activity for data, which then arrives through the event handlers.
 * Tapping a row opens a dialog for that item.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
	class TroubleCodeFragment : Android.Support.V4.App.Fragment
	{
		private ListView troubleCodeListView;
		private ListView freezeFrameListView;

		private ReportListAdapter troubleCodeAdapter;
		private ResultListAdapter freezeFrameAdapter;

		protected readonly string logTag = ResourceStrings.Lookup(629);

		internal TroubleCodeFragment()
		{
		}

		/// <summary>
		/// RetainInstance keeps this instance, and so its adapters and their rows, when the
		/// activity is recreated. The section number is stored in Arguments under a key taken from
		/// ResourceStrings.
		/// </summary>
		internal static TroubleCodeFragment Create(int sectionNumber)
		{
			var fragment = new TroubleCodeFragment()
			{
				RetainInstance = true,
				Arguments = new Bundle()
			};
			fragment.Arguments.PutInt(ResourceStrings.Lookup(11295), sectionNumber);
			return fragment;
		}

		/// <summary>
		/// Undoes what OnResume set up. Each resume adds one subscription per event, so without
		/// this removal a handler would run once more after every pause and resume.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();
			UnbindInterpreter();
			UnsubscribeEvents();
		}

		public override void OnResume()
		{
			base.OnResume();
			BindInterpreter();
			SubscribeEvents();
		}

		public override View OnCreateView(LayoutInflater inflater,
								 ViewGroup container,
								 Bundle savedInstanceState)
		{
			int layoutId = -1;

			// When there is no binder, no interpreter or no connection, the CAN layout is used.
			// When connected, the protocol decides, for example a protocol ordered below
			// Can11Bit500 gives OnBoardMonitoring.
			if (App.Current.OBDServiceConnection.Binder == null ||
				 App.Current.OBDService.OBDInterpreter == null ||
				 !App.Current.OBDService.OBDInterpreter.IsConnected)
			{
				layoutId = Resource.Layout.OnBoardMonitoringCan;
			}
			else if (App.Current.OBDService.OBDInterpreter.Protocol < ObdProtocol.Can11Bit500)
			{
				layoutId = Resource.Layout.OnBoardMonitoring;
			}
			else if (App.Current.OBDService.OBDInterpreter.Protocol >= ObdProtocol.Can11Bit500)
			{
				layoutId = Resource.Layout.OnBoardMonitoringCan;
			}

			base.OnCreateView(inflater, container, savedInstanceState);
			View view = inflater.Inflate(layoutId, container, false);

			// Setting this lets the framework call OnCreateOptionsMenu for this fragment.
			HasOptionsMenu = true;

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.MenuRead, menu);
		}

		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;

			if (id == Resource.Id.action_read)
			{
				// Reading goes ahead only when the active session has at least one entry.
				// Otherwise a short toast is shown and nothing is cleared.
				if (App.Current.OBDService.OBDInterpreter.ActiveSession != null &&
					 App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
				{
					RefreshCodes();
				}
				else
				{
					Toast.MakeText(Activity, ResourceStrings.Lookup(11337), ToastLength.Short).Show();
				}
			}
			else
			{
				return base.OnOptionsItemSelected(item);
			}

			// Returning true marks the read item as handled.
			return true;
		}

		public override void OnStart()
		{
			base.OnStart();

			// Each lookup finds only the list the inflated layout contains. A list that is missing
			// gives null, and the null checks below skip it.
			freezeFrameListView = View.FindViewById<ListView>(Resource.Id.listviewOnBoardMonitoring);
			troubleCodeListView = View.FindViewById<ListView>(Resource.Id.listviewOnBoardMonitoringCan);

			// The adapters are built once and reused on later OnStart calls, so rows already added
			// stay in place.
			if (freezeFrameAdapter == null)
			{
				freezeFrameAdapter = new ResultListAdapter(Activity);
			}

			if (troubleCodeAdapter == null)
			{
				troubleCodeAdapter = new ReportListAdapter(Activity);
			}

			if (freezeFrameListView != null)
			{
				freezeFrameListView.ChoiceMode = ChoiceMode.None;
				freezeFrameListView.Adapter = freezeFrameAdapter;

				// Removing the handler before adding it keeps repeated OnStart calls from
				// attaching it twice. Removing a handler that is not attached does nothing.
				freezeFrameListView.ItemClick -= OnFreezeFrameItemClick;
				freezeFrameListView.ItemClick += OnFreezeFrameItemClick;
			}

			if (troubleCodeListView != null)
			{
				troubleCodeListView.ChoiceMode = ChoiceMode.None;
				troubleCodeListView.Adapter = troubleCodeAdapter;

				troubleCodeListView.ItemClick -= OnTroubleCodeItemClick;
				troubleCodeListView.ItemClick += OnTroubleCodeItemClick;
			}
		}

		void OnFreezeFrameItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var info = freezeFrameAdapter.GetItemAt(e.Position);
			ShowFreezeFrameDialog(info);
		}

		void OnTroubleCodeItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var record = troubleCodeAdapter.GetItemAt(e.Position);
			ShowTroubleCodeDialog(record);
		}

		void UnbindInterpreter()
		{
			Log.Debug(logTag, ResourceStrings.Lookup(1835));
			((MainActivity)Activity).UnregisterInterpreterHandlers();
		}

		void BindInterpreter()
		{
			Log.Debug(logTag, ResourceStrings.Lookup(1916));
			((MainActivity)Activity).ToggleCommandEvents();
		}

		/// <summary>
		/// Uses the same Can11Bit500 boundary as OnCreateView, then clears the adapter for that
		/// protocol before RequestFreezeFrame. In this class, new rows come only from the event
		/// handlers subscribed in SubscribeEvents.
		/// </summary>
		void RefreshCodes()
		{
			if (App.Current.OBDService.OBDInterpreter.Protocol < ObdProtocol.Can11Bit500)
			{
				var codes = App.Current.OBDService.OBDInterpreter.OnboardMonitorTids;

				// Needs OnboardMonitorTids to be non-null and non-empty. Otherwise a long toast
				// appears and the list keeps its rows.
				if (codes != null && App.Current.OBDService.OBDInterpreter.OnboardMonitorTids.Count > 0)
				{
					freezeFrameAdapter.ClearItems();
					((MainActivity)Activity).RequestFreezeFrame();
				}
				else
				{
					Toast.MakeText(Activity, ResourceStrings.Lookup(605), ToastLength.Long).Show();
				}
			}
			else if (App.Current.OBDService.OBDInterpreter.Protocol >= ObdProtocol.Can11Bit500)
			{
				if (App.Current.OBDService.OBDInterpreter.OnboardMonitorTids != null &&
					 App.Current.OBDService.OBDInterpreter.OnboardMonitorTids.Count > 0)
				{
					troubleCodeAdapter.ClearItems();
					((MainActivity)Activity).RequestFreezeFrame();
				}
				else
				{
					Toast.MakeText(Activity, ResourceStrings.Lookup(605), ToastLength.Long).Show();
				}
			}
		}

		internal void AddTroubleCode(ObdRecord record)
		{
			troubleCodeAdapter.AddItem(record);
		}

		internal void AddFreezeFrame(ObdVehicleInfo info)
		{
			freezeFrameAdapter.AddItem(info);
		}

		internal void ShowTroubleCodeDialog(ObdRecord record)
		{
			var fragment = ReportDialogFragment.CreateWithReport(record);
			// A non-cancelable dialog is not closed by the back key or a touch outside it.
			fragment.Cancelable = false;
			fragment.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(3507));
		}

		internal void ShowFreezeFrameDialog(ObdVehicleInfo info)
		{
			var fragment = SummaryDialogFragment.CreateWithSummary(info);
			fragment.Cancelable = false;
			fragment.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(3475));
		}

		internal void SubscribeEvents()
		{
			// Returns without subscribing when there is no binder or no interpreter.
			// UnsubscribeEvents uses the same guard.
			if (App.Current.OBDServiceConnection.Binder == null ||
				 App.Current.OBDService.OBDInterpreter == null)
			{
				return;
			}
			App.Current.OBDService.OBDInterpreter.ThirdEvent += OnInterpreterData;
			App.Current.OBDService.OBDInterpreter.Reset += OnCodesReceived;
		}

		internal void UnsubscribeEvents()
		{
			if (App.Current.OBDServiceConnection.Binder == null ||
				 App.Current.OBDService.OBDInterpreter == null)
			{
				return;
			}
			App.Current.OBDService.OBDInterpreter.ThirdEvent -= OnInterpreterData;
			App.Current.OBDService.OBDInterpreter.Reset -= OnCodesReceived;
		}

		internal void OnInterpreterData(object sender, DataReceivedEventArgs e)
		{
			string region = e.Region;

			// Copies the vehicle fields from the event into a new entry. Each event appends one
			// row, and nothing is checked for duplicates.
			var info = new ObdVehicleInfo();
			info.Make = e.Make;
			info.Year = e.Year;
			info.Model = e.Model;
			info.Engine = e.Engine;
			info.Fuel = e.Fuel;
			info.Transmission = e.Transmission;
			info.Region = region;

			AddFreezeFrame(info);
		}

		internal void OnCodesReceived(object sender, CodesReceivedEventArgs e)
		{
			// Turns each reading into one ObdRecord and appends it in list order. Earlier rows
			// stay until RefreshCodes clears them.
			ObdReadingList codes = e.Records;

			for (int i = 0; i < codes.Count; i++)
			{
				PidDefinition2 codeInfo = null;

				if (codes[i].Info != null)
				{
					codeInfo = codes[i].Info;
				}

				var record = new ObdRecord();
				record.Code = codes[i].Code;
				record.Title = codes[i].Title;
				record.Category = codes[i].Category;
				record.Source = codes[i].Source;

				// A null current value is shown as a ResourceStrings placeholder. The min and max
				// values are copied as they are, even when null.
				if (codes[i].FormattedCurrentValue == null)
				{
					record.Detail = ResourceStrings.Lookup(3574);
				}
				else
				{
					record.Detail = codes[i].FormattedCurrentValue;
				}

				record.Label = codes[i].FormattedMinValue;
				record.Note = codes[i].FormattedMaxValue;

				// Mode and Status come from Info's PrimaryValue and SecondaryValue as strings.
				// They fall back to the same placeholder when the reading has no Info.
				if (codeInfo == null)
				{
					record.Mode = ResourceStrings.Lookup(3574);
					record.Status = ResourceStrings.Lookup(3574);
				}
				else
				{
					record.Mode = codeInfo.PrimaryValue.ToString();
					record.Status = codeInfo.SecondaryValue.ToString();
				}

				record.Reading = codes[i].Reading;

				AddTroubleCode(record);
			}
		}
	}
}
