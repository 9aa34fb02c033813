/*
 * Shows an alert with a checkbox and hands the OK press to a GaugeFragment supplied at creation,
 * which is kept in a static field. The CheckBox property exposes the checkbox so that fragment can
 * read its state.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class CheckboxConfirmDialog : DialogFragment
	{
		static GaugeFragment _dismisser;
		private CheckBox _dontDisplay;

		internal static CheckboxConfirmDialog Create3(GaugeFragment dismisser)
		{
			var dialog = new CheckboxConfirmDialog
			{
				RetainInstance = true
			};

			// Because the field is static, the most recent Create3 call decides which fragment
			// receives every OK press.
			_dismisser = dismisser;
			return dialog;
		}

		/// <summary>
		/// Returns null until OnCreateDialog has inflated the layout and looked up the checkbox.
		/// </summary>
		internal CheckBox CheckBox
		{
			get
			{
				return _dontDisplay;
			}
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_checkbox_1, null);

			_dontDisplay = textEntryView.FindViewById<CheckBox>(Resource.Id.cbDo);

			return new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.title_table_fields)
				.SetView(textEntryView)
				.SetPositiveButton("OK", (sender, args) => { _dismisser.DismissDialog(); })
				.Create();
		}

		public CheckboxConfirmDialog()
		{
		}
	}
}
