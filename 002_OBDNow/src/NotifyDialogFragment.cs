/*
 * Shows a fixed dialog with a resource title whose message view is filled in code from a string
 * resource, and OK dismisses the fragment. Create returns a retained instance, so the same object
 * is kept across activity recreation while OnCreateDialog rebuilds the view from the resources
 * each time.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class NotifyDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.LicenseDeclined;
        private const int MessageViewId = Resource.Id.textview_licenseDeclinedExplanation;
        private const int MessageStringId = Resource.String.licenseDeclinedExplantion;
        private const int TitleStringId = Resource.String.licenseDeclined;

        internal static NotifyDialogFragment Create()
        {
            NotifyDialogFragment fld = new NotifyDialogFragment();
            fld.RetainInstance = true;
            return fld;
        }

        internal NotifyDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvText = view.FindViewById<TextView>(MessageViewId);
            // The text is set on every build, so it overrides whatever the layout declares for
            // this view.
            string message = GetString(MessageStringId);
            tvText.Text = message;

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(TitleStringId);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, delegate
            {
                this.Dismiss();
            });
            return builder.Create();
        }
    }
}
