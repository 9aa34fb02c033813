/*
 * Shows a fixed layout with a title, and on OK looks itself up by tag so it can disconnect the
 * service and close the dialog.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class ReexamineDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.ClearedDTCs;
        private const int TitleStringId = Resource.String.clearedDTCsTitle;

        public ReexamineDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(TitleStringId);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, delegate
            {
                DismissExistingDialog();
            });
            return builder.Create();
        }

        internal void DismissExistingDialog()
        {
            // Relies on the fragment having been shown under this tag; if no fragment carries it,
            // nothing happens and DisconnectService is not called.
            var existing = (ReexamineDialogFragment)FragmentManager.FindFragmentByTag(ResourceStrings.Lookup(12473));

            // The IsShowing check skips the disconnect when the dialog that was found is already
            // hidden.
            if (existing != null && existing.Dialog.IsShowing)
            {
                ((MainActivity)Activity).DisconnectService();
                // The service is disconnected before the dialog is dismissed.
                existing.Dialog.Dismiss();
            }
        }
    }
}
