/*
 * Shows an informational alert built from a fixed layout and title resource, and on OK asks the
 * hosting MainActivity to close it through DismissVersionDialog. This dialog has no factory method
 * and does not set RetainInstance.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;

namespace com.cynotec.OBDNow
{
    class ActivityNotifyDialog : DialogFragment
    {
		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_extra_pid, null);

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.title_extra_pid);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			return builder.Create();
		}

		/// <summary>
		/// Closing is left to MainActivity, so the host activity must be of that type.
		/// </summary>
		void OkPressed(object sender, DialogClickEventArgs e)
		{
			((MainActivity)Activity).DismissVersionDialog();
		}

		public ActivityNotifyDialog()
        {
        }
    }
}
