/*
 * Shows a one-button alert built from a layout, a title resource and a body string read with
 * GetString; pressing OK dismisses the fragment. Create marks the instance retained, so it is kept
 * across configuration changes instead of being rebuilt.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    class NoticeDialog : DialogFragment
    {
		internal static NoticeDialog Create()
		{
			var dialog = new NoticeDialog
			{
				RetainInstance = true
			};
			return dialog;
		}


		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // A null root is passed because the builder attaches the view, so the dialog supplies
            // its layout parameters.
            View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_load, null);
            var etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);

            string t = GetString(Resource.String.oemload);
            etText.Text = t;

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.menu_oemcustom_count);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			return builder.Create();
		}

		void OkPressed(object sender, DialogClickEventArgs e)
		{
			Dismiss();
		}

		/// <summary>
		/// Callers use Create, which sets RetainInstance on the new instance.
		/// </summary>
		internal NoticeDialog()
		{

		}
    }
}
