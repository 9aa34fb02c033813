/*
 * Shows a fixed explanation dialog: the layout's message view is filled from one string resource
 * and the title from another, and OK dismisses the fragment. Create marks it retained so the
 * instance outlives activity recreation.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class NoticeDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.incorrectWifiDeviceSetup;
        private const int MessageViewId = Resource.Id.textview_incorrectWifiDeviceSetupExplanation;
        private const int MessageStringId = Resource.String.incorrectWifiDeviceSetupExplantion;
        private const int TitleStringId = Resource.String.incorrectWifiSetupTitle;

        internal static NoticeDialogFragment Create()
        {
            NoticeDialogFragment fld = new NoticeDialogFragment();
            fld.RetainInstance = true;
            return fld;
        }

        internal NoticeDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvText = view.FindViewById<TextView>(MessageViewId);
            // GetString needs the fragment attached to an activity, which is the case inside
            // OnCreateDialog.
            tvText.Text = GetString(MessageStringId);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(TitleStringId);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, delegate
            {
                // Dismissing the fragment, not only the dialog, also removes it from the fragment
                // manager.
                this.Dismiss();
            });
            return builder.Create();
        }
    }
}
