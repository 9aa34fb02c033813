/*
 * Asks the user how to proceed after a change in the command connection and routes both buttons to
 * MainActivity. Create records the message kind both in a static field and in the Arguments
 * bundle, and OnCreateDialog picks the body text from it; "COMMAND_DISCONNECT" and
 * "COMMAND_CONNECT" are the two kinds handled. Acknowledged records which button restarted
 * initialization: true for the force-exit button, false for the negative one.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class YesNoDialog : DialogFragment
	{
		/// <summary>
		/// This field is static, so all instances share it and the latest Create call sets it.
		/// </summary>
		internal static string messageKind;

		internal bool Acknowledged { get; set; }

		internal static YesNoDialog Create(string amsg)
		{
			// The kind is also stored in Arguments so a recreated instance can recover it when the
			// static field is null.
			messageKind = amsg;
			var dialog = new YesNoDialog
			{
				RetainInstance = true,
				Cancelable = false
			};
			var args = new Bundle();
			args.PutString("messageKind", amsg);
			dialog.Arguments = args;
			return dialog;
		}

		internal YesNoDialog()
		{
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_command, null);
			TextView etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);

			// The bundle is read only when the static value is null; a non-null static value wins.
			if (messageKind == null && Arguments != null)
			{
				messageKind = Arguments.GetString("messageKind");
			}

			int id = -1;
			int afewthoughts = -1;

			// Both kinds use the platform Cancel label for the negative button and differ only in
			// their body text.
			if (messageKind == "COMMAND_DISCONNECT")
			{
				id = Android.Resource.String.Cancel;
				afewthoughts = Resource.String.textview_command_disconnected;
			}
			else if (messageKind == "COMMAND_CONNECT")
			{
				id = Android.Resource.String.Cancel;
				afewthoughts = Resource.String.textview_command_reconnect;
			}

			etText.SetText(afewthoughts);

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.title_command);
			builder.SetView(textEntryView);

			builder.SetNegativeButton(id, NegPressed);
			// The positive button gets the force-exit label for every kind.
			builder.SetPositiveButton(Resource.String.force_exit, ForcePressed);

			return builder.Create();
		}

		/// <summary>
		/// Clearing the dismiss message on a retained instance keeps the dialog from being
		/// dismissed when its view is destroyed during a configuration change.
		/// </summary>
		public override void OnDestroyView()
		{
			if (Dialog != null && RetainInstance)
			{
				Dialog.SetDismissMessage(null);
			}

			base.OnDestroyView();
		}

		public override void OnDismiss(Android.Content.IDialogInterface dialog)
		{
			base.OnDismiss(dialog);
		}

		/// <summary>
		/// For "COMMAND_DISCONNECT" the negative button only closes the dialog. For any other kind
		/// it sets Acknowledged to false and restarts MainActivity initialization.
		/// </summary>
		void NegPressed(object sender, DialogClickEventArgs e)
		{
			bool isDisconnect = messageKind == "COMMAND_DISCONNECT";

			if (!isDisconnect)
			{
				Acknowledged = false;
				((MainActivity)Activity).InitializeAsync();
			}
			else
			{
				Dismiss();
			}
		}

		/// <summary>
		/// Acknowledged is set before the call, so it is already true when InitializeAsync starts.
		/// </summary>
		void ForcePressed(object sender, DialogClickEventArgs e)
		{
			Acknowledged = true;
			((MainActivity)Activity).InitializeAsync();
		}
	}
}
