/*
 * Shows a one-button completion notice. The body string is read with GetString into the inflated
 * layout's text view, the title comes from a resource, and OK dismisses the fragment. Create
 * returns a retained instance.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class WarningDialog : DialogFragment
	{
		internal static WarningDialog Create()
		{
			var dialog = new WarningDialog
			{
				RetainInstance = true
			};
			return dialog;
		}

		internal WarningDialog()
		{
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// The view is inflated with a null root because the builder attaches it to the dialog.
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_oil, null);
			var etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);

			string t = GetString(Resource.String.textview_oil_reset_complete);
			etText.Text = t;

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.oil_reset_complete);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			return builder.Create();
		}

		/// <summary>
		/// Dismissing the fragment closes the dialog and also removes the retained fragment from
		/// the fragment manager.
		/// </summary>
		void OkPressed(object sender, DialogClickEventArgs e)
		{
			Dismiss();
		}
	}
}
