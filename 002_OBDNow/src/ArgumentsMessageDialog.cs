/*
 * Displays two caller-supplied strings in an alert that cannot be cancelled. Create packs the
 * message and a second label into the fragment's Arguments bundle, and OnCreateDialog reads them
 * back, so the text survives fragment recreation. The alert has an empty title and a positive
 * button with empty text and a no-op handler.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class ArgumentsMessageDialog : DialogFragment
	{
		/// <summary>
		/// The keys "OEM" and "MSG" must match the keys read in OnCreateDialog. Setting Cancelable
		/// to false stops back presses and outside taps from closing the dialog.
		/// </summary>
		internal static ArgumentsMessageDialog Create(string message, string oem)
		{
			var bundle = new Android.OS.Bundle();
			bundle.PutString("OEM", oem);
			bundle.PutString("MSG", message);

			return new ArgumentsMessageDialog()
			{
				RetainInstance = true,
				Cancelable = false,
				Arguments = bundle
			};
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_easteregg, null);

			var textMSG = textEntryView.FindViewById<TextView>(Resource.Id.tvText);
			var textOEM = textEntryView.FindViewById<TextView>(Resource.Id.tvText1);

			// The "OEM" value goes to tvText1 and the message goes to tvText.
			textOEM.Text = Arguments.GetString("OEM");
			textMSG.Text = Arguments.GetString("MSG");

			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(string.Empty);
			builder.SetPositiveButton(string.Empty, delegate { });
			builder.SetView(textEntryView);

			var z = builder.Create();


			return z;
		}

		public override void OnStart()
		{
			base.OnStart();
		}

		/// <summary>
		/// With RetainInstance set, clearing the dismiss message before the base call keeps the
		/// dialog from being dismissed when its view is torn down during a configuration change.
		/// </summary>
		public override void OnDestroyView()
		{
			if (Dialog != null && RetainInstance)
			{
				Dialog.SetDismissMessage(null);
			}

			base.OnDestroyView();
		}

		public ArgumentsMessageDialog()
		{
		}
	}
}
