/*
 * Shows a one-button alert whose title and body text come from string resources, shown in a layout
 * inflated each time the dialog is built. Pressing OK hands control back to the hosting
 * MainActivity through CloseExpiryDialog. Create sets RetainInstance so the fragment is kept
 * across configuration changes.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class ActivityConfirmDialog : DialogFragment
	{
		internal static ActivityConfirmDialog Create()
		{
			var dialog = new ActivityConfirmDialog
			{
				RetainInstance = true
			};
			return dialog;
		}

		internal ActivityConfirmDialog()
		{
		}


		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// Inflated with a null root because AlertDialog.Builder.SetView attaches the view
			// itself.
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_go, null);
			var etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);
			etText.SetText(Resource.String.textview_go_go);

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.title_go_go);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			return builder.Create();

		}

		/// <summary>
		/// The cast requires the host activity to be MainActivity; with any other host this line
		/// throws InvalidCastException.
		/// </summary>
		void OkPressed(object sender, DialogClickEventArgs e)
		{
			((MainActivity)Activity).CloseExpiryDialog();
		}
	}
}
