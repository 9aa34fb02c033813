/*
 * Shows a fixed explanation layout with a resource title and message, and on OK calls
 * CloseUpgradeDialog on the host activity. NewInstance marks the fragment retained so the same
 * instance is reused when the activity is recreated.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class ConfirmationDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.BadShutdown;
        private const int MessageViewId = Resource.Id.textview_badShutdownExplanation;
        private const int MessageStringId = Resource.String.badShutdown_Explanation;
        private const int TitleStringId = Resource.String.badShutdown_Heading;

        internal static ConfirmationDialogFragment NewInstance()
        {
            ConfirmationDialogFragment cdg = new ConfirmationDialogFragment();
            cdg.RetainInstance = true;
            return cdg;
        }

        internal ConfirmationDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvText = view.FindViewById<TextView>(MessageViewId);

            // The message is filled in code from a string resource, overwriting whatever text the
            // layout defines for this view.
            tvText.Text = GetString(MessageStringId);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(TitleStringId);
            builder.SetView(view);
            // The cast requires the host to be MainActivity; with another host it throws when OK
            // is pressed.
            builder.SetPositiveButton(Android.Resource.String.Ok, delegate
            {
                ((MainActivity)Activity).CloseUpgradeDialog();
            });
            return builder.Create();
        }
    }
}
