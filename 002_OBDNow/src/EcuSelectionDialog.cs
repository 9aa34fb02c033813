/*
 * Lets the user pick two entries from the current OBD session's detected list and passes both
 * picks to the live plot fragment. OnCreateDialog builds the two spinners and wires their
 * selection handlers. OnStart then fills one shared adapter from the interpreter's ReplySession,
 * or from ActiveSession when that is empty, and skips entries by their command text and by two
 * byte tables. The selection handlers store the picked items, and OK forwards them through
 * DoDismiss.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
	class EcuSelectionDialog : DialogFragment
	{
		/// <summary>
		/// Items picked in the first and second spinners; each stays null until the matching
		/// ItemSelected handler runs.
		/// </summary>
		private ItemDetails ecuSourceUS;
		private Spinner spinnerSourceUS;
		private ItemDetails ecuSourceThem;
		private Spinner spinnerSourceThem;
		/// <summary>
		/// Holds the filtered copy of ReplySession; OnStart also writes this copy back into the
		/// interpreter's ReplySession.
		/// </summary>
		internal EcuCollection filteredEcus;
		ItemListAdapter adapterSourceUS;

		internal static EcuSelectionDialog Create()
		{
			var dialog = new EcuSelectionDialog
			{
				RetainInstance = true
			};
			return dialog;
		}

		internal EcuSelectionDialog()
		{
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var inflater = Activity.LayoutInflater;
			var v = inflater.Inflate(Resource.Layout.dialog_continuous_heartbeat, null);

			spinnerSourceUS = v.FindViewById<Spinner>(Resource.Id.spinnerSourceUS);
			spinnerSourceUS.ItemSelected += SpinnerSourceUS_ItemSelected;

			spinnerSourceThem = v.FindViewById<Spinner>(Resource.Id.spinnerSourceThem);
			spinnerSourceThem.ItemSelected += SpinnerSourceThem_ItemSelected;

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.title_continuous_line);
			builder.SetView(v);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			builder.SetNegativeButton(Android.Resource.String.Cancel, CancelPressed);
			return builder.Create();
		}

		/// <summary>
		/// The adapter is built here rather than in OnCreateDialog, so the list is rebuilt from the
		/// current session every time the dialog starts.
		/// </summary>
		public override void OnStart()
		{
			base.OnStart();

			//Load ECU Lists
			adapterSourceUS = new ItemListAdapter(Activity);

			// ReplySession takes priority. ActiveSession is used only when ReplySession is null or
			// empty, and when both are empty the spinners get an empty adapter.
			if (App.Current.OBDService.OBDInterpreter.ReplySession != null && App.Current.OBDService.OBDInterpreter.ReplySession.Count > 0)
			{
				// Writing the filtered collection back means later code sees only supported or
				// read-only entries, and the loop below reads that filtered list.
				filteredEcus = FilterDetectedEcus(App.Current.OBDService.OBDInterpreter.ReplySession);
				App.Current.OBDService.OBDInterpreter.ReplySession = filteredEcus;

				for (var i = 0; i < App.Current.OBDService.OBDInterpreter.ReplySession.Count; i++)
				{
					// An entry is skipped when its Command is null or empty, when its PidId is in
					// the first table, or when its PidId is in the second table.
					if (string.IsNullOrEmpty(App.Current.OBDService.OBDInterpreter.ReplySession[i].Command))
						continue;

					if (!IsUnderstood(App.Current.OBDService.OBDInterpreter.ReplySession[i].PidId))
						continue;
					if (IsOldLincoln(App.Current.OBDService.OBDInterpreter.ReplySession[i].PidId))
						continue;
					// Title is the PidId in two-digit uppercase hex, so PidId 10 becomes "0x0A";
					// Subtitle is the command text.
					ItemDetails ecu = new ItemDetails()
					{
						Title = "0x" + App.Current.OBDService.OBDInterpreter.ReplySession[i].PidId.ToString("X2"),
						Subtitle = App.Current.OBDService.OBDInterpreter.ReplySession[i].Command
					};
					adapterSourceUS.AddItem(ecu);
				}
			}
			//Now load the known useful ecus
			else if (App.Current.OBDService.OBDInterpreter.ActiveSession != null && App.Current.OBDService.OBDInterpreter.ActiveSession.Count > 0)
			{
				// Unlike ReplySession, ActiveSession is not passed through FilterDetectedEcus and
				// is only read here, never reassigned.
				for (var i = 0; i < App.Current.OBDService.OBDInterpreter.ActiveSession.Count; i++)
				{
					if (string.IsNullOrEmpty(App.Current.OBDService.OBDInterpreter.ActiveSession[i].Command))
						continue;

					if (!IsUnderstood(App.Current.OBDService.OBDInterpreter.ActiveSession[i].PidId))
						continue;
					if (IsOldLincoln(App.Current.OBDService.OBDInterpreter.ActiveSession[i].PidId))
						continue;

					ItemDetails ecu = new ItemDetails()
					{
						Title = "0x" + App.Current.OBDService.OBDInterpreter.ActiveSession[i].PidId.ToString("X2"),
						Subtitle = App.Current.OBDService.OBDInterpreter.ActiveSession[i].Command
					};
					adapterSourceUS.AddItem(ecu);
				}
			}

			//Load Spinners
			spinnerSourceUS.Adapter = adapterSourceUS;
			// Both spinners share one adapter, so they list the same entries and the same position
			// maps to the same item.
			spinnerSourceThem.Adapter = adapterSourceUS;
		}

		void SpinnerSourceUS_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			// The position indexes the shared adapter, so the same lookup works for both spinners.
			ecuSourceUS = adapterSourceUS.GetItemAt(e.Position);
		}

		void SpinnerSourceThem_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			ecuSourceThem = adapterSourceUS.GetItemAt(e.Position);
		}

		void DoDismiss()
		{
			// The selections are handed over only if the live plot fragment is found under its
			// looked-up tag, and Dismiss is called only in that case.
			var work = (LivePlotFragment)FragmentManager.FindFragmentByTag(ResourceStrings.Lookup(12507));
			if (work != null)
			{
				work.HandleSensorValues(ecuSourceUS, ecuSourceThem);
				Dismiss();
			}
		}

		/// <summary>
		/// Returns false when the byte appears in the table, so an entry with that PidId is left
		/// out of the list.
		/// </summary>
		private bool IsUnderstood(byte prot)
		{
			byte[] skippers = { 0x01, 0x02, 0x03, 0x12, 0x13, 0x1C, 0x1D, 0x1E, 0x1F, 0x21, 0x30, 0x31, 0x41, 0x4D, 0x4E, 0x4F, 0x50, 0x51, 0x5F, 0x63 };

			foreach (byte b in skippers)
			{
				if (b == prot)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true when the byte appears in the table, and the caller then skips that entry.
		/// </summary>
		private bool IsOldLincoln(byte prot)
		{
			byte[] skippers = {
				0x64,0x65,0x66,0x67,0x68,0x69,0x6A,0x6B,0x6C,0x6D,0x6E,0x6F,
				0x70,0x71,0x72,0x73,0x74,0x75,0x76,0x77,0x78,0x79,0x7A,0x7B,
				0x7C,0x7D,0x7E,0x7F,0x80,0x81,0x82,0x83,0x84,0x85,0x86,0x87,
				0x88,0x89,0x90
			};

			foreach (byte b in skippers)
			{
				if (b == prot)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps the entries marked supported or read-only, in their original order; an empty input
		/// gives an empty collection.
		/// </summary>
		private EcuCollection FilterDetectedEcus(EcuCollection ecus)
		{
			var newEcus = new EcuCollection();

			for (var i = 0; i < ecus.Count; i++)
			{
				if (ecus[i].IsSupported || ecus[i].IsReadOnly)
					newEcus.Add(ecus[i]);
			}

			return newEcus;
		}

		void OkPressed(object sender, DialogClickEventArgs e)
		{
			DoDismiss();
		}

		/// <summary>
		/// Closes without touching the stored selections or the live plot fragment.
		/// </summary>
		void CancelPressed(object sender, DialogClickEventArgs e)
		{
			Dismiss();
		}
	}
}
