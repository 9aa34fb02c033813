/*
 * Shows a single-button informational alert. Its body text is read with GetString from a string
 * resource and placed in the inflated layout's text view. Create sets RetainInstance, and OK
 * simply dismisses the fragment.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class InfoDialog : DialogFragment
	{
		internal static InfoDialog Create()
		{
			var dialog = new InfoDialog
			{
				RetainInstance = true
			};
			return dialog;
		}

		internal InfoDialog()
		{
		}


		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_give, null);
			var etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);

			// GetString needs the fragment to be attached to an activity, which is the case inside
			// OnCreateDialog.
			string t = GetString(Resource.String.textview_history_give_name);
			etText.Text = t;

			var builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.history_give_name);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			return builder.Create();

		}

		/// <summary>
		/// Dismissing the fragment closes the dialog and also removes the fragment from the
		/// fragment manager.
		/// </summary>
		void OkPressed(object sender, DialogClickEventArgs e)
		{
			Dismiss();
		}
	}
}
