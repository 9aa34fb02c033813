/*
 * Shows a fixed informational alert: the body text and title come from string resources set on the
 * inflated layout, and OK dismisses the fragment. Create marks the instance retained.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class TextViewDialog : DialogFragment
	{
		internal static TextViewDialog Create()
		{
			var dialog = new TextViewDialog
			{
				RetainInstance = true
			};
			return dialog;
		}

		internal TextViewDialog()
		{
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			View textEntryView = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_text_entry_oemx, null);

			// The resource id itself is passed to SetText, which resolves the string, instead of
			// being read first with GetString.
			int age = Resource.String.oems_menu_itemX_module_chevy_gm_c0475_sdf_prompt1;

			var etText = textEntryView.FindViewById<TextView>(Resource.Id.tvText);
			etText.SetText(age);


			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			builder.SetTitle(Resource.String.oems_menu_itemX_module_chevy_gm_c0475);
			builder.SetView(textEntryView);
			builder.SetPositiveButton(Android.Resource.String.Ok, OkPressed);
			return builder.Create();
		}

		/// <summary>
		/// Dismiss closes the dialog and removes the fragment, so a retained instance is not shown
		/// again later.
		/// </summary>
		void OkPressed(object sender, DialogClickEventArgs e)
		{
			Dismiss();
		}
	}
}
