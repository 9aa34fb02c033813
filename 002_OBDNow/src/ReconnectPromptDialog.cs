/*
 * Prompts with two buttons. OK looks up the tagged instance of this dialog and, if its dialog is
 * showing, asks MainActivity to open the app settings screen and then dismisses it. The neutral
 * button only dismisses. Create sets RetainInstance.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class ReconnectPromptDialog : DialogFragment
	{
		internal static ReconnectPromptDialog Create()
		{
			var dialog = new ReconnectPromptDialog
			{
				RetainInstance = true
			};
			return dialog;
		}

		internal ReconnectPromptDialog()
		{
		}


		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_cpid, null);
			var etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);

			string t = GetString(Resource.String.textview_request_cpid_exceed);
			etText.Text = t;

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.bluetooth_not_allowed);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			builder.SetNeutralButton(Resource.String.go_back, GoBack);
			return builder.Create();
		}

		/// <summary>
		/// The lookup goes through FragmentManager using a tag from ResourceStrings.Lookup, so this
		/// method acts only when the dialog was shown under that tag; otherwise it does nothing.
		/// </summary>
		internal void CloseIfShowing()
		{
			var work = (ReconnectPromptDialog)FragmentManager.FindFragmentByTag(ResourceStrings.Lookup(12334));

			if (work != null)
			{
				// Settings are opened before the dismiss, and only while the dialog is visible.
				if (work.Dialog.IsShowing)
				{
					((MainActivity)Activity).OpenAppSettings();
					work.Dialog.Dismiss();
				}
			}
		}


		void OkPressed(object sender, DialogClickEventArgs e)
		{
			CloseIfShowing();
		}

		/// <summary>
		/// Closes without opening settings.
		/// </summary>
		void GoBack(object sender, DialogClickEventArgs e)
		{
			Dismiss();
		}
	}
}
