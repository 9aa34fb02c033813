/*
 * Shows an end-of-session status message and, on OK, notifies the host fragment that is found by
 * tag and then closes. Create stores its two strings in static fields, which OnCreateDialog reads
 * when it builds the text.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class DiagnosisDialog : DialogFragment
	{
		internal static string mode;
		internal static string detail;

		internal static DiagnosisDialog Create(string message, string message2)
		{
			var dialog = new DiagnosisDialog
			{
				RetainInstance = true
			};

			// These fields are static, so a later Create call replaces the text for any instance
			// built after it.
			detail = message2;
			mode = message;

			return dialog;
		}

		internal DiagnosisDialog()
		{
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_save, null);

			var etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);

			// Only the exact string "PASSED" adds the extra line; any other mode, including null,
			// adds nothing.
			string shortMessage = mode == "PASSED" ? "\n\nPlease Present This On iOS Upon Connection" : string.Empty;

			// For example, detail "Uploaded" gives "...Reads: \n\nUploaded." followed by the extra
			// line when mode is "PASSED".
			etText.Text = "Application Ending. Upon Relaunch, OBDNow Upload Status Reads: \n\n" + detail + "." + shortMessage;

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.title_upload_incentive);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			return builder.Create();
		}

		internal void ApplyAndDismiss()
		{
			// The tag comes from ResourceStrings.Lookup. The diagnostic fragment is told that the
			// message was shown before the dialog is closed.
			var x = (DiagnosticFragment)FragmentManager.FindFragmentByTag(ResourceStrings.Lookup(12352));
			if (x != null)
			{
				x.EndIncentivePresented();
				Dismiss();
			}

			// The dialog also closes when a login fragment is present. If neither tag matches, no
			// Dismiss call is made here.
			if ((LoginFragment)FragmentManager.FindFragmentByTag(ResourceStrings.Lookup(13587)) != null)
			{
				Dismiss();
			}
		}

		void OkPressed(object sender, DialogClickEventArgs e)
		{
			ApplyAndDismiss();
		}

	}
}
