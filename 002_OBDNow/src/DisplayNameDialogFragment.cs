/*
 * Shows a message built from a string resource with a name substituted into it. Create stores the
 * name in a static field that OnCreateDialog reads, so each new Create call changes what every
 * later build shows.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class DisplayNameDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.emailSent;
        private const int MessageViewId = Resource.Id.textview_emailSentExplanation;
        private const int MessageStringId = Resource.String.emailSentExplantion;
        private const int TitleStringId = Resource.String.emailSent;

        internal static string displayName;

        internal static DisplayNameDialogFragment Create(string name)
        {
            DisplayNameDialogFragment fld = new DisplayNameDialogFragment();
            fld.RetainInstance = true;
            displayName = name;
            return fld;
        }

        internal DisplayNameDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvText = view.FindViewById<TextView>(MessageViewId);
            string message = GetString(MessageStringId);
            // Finds the first occurrence of the marker; if it is absent, IndexOf returns -1 and
            // the Substring call below throws.
            int index = message.IndexOf(ResourceStrings.Lookup(12447));
            // Splices the name plus a suffix in place of the marker. For a message "AB{M}CD" with
            // marker "{M}" at index 2, the result is "AB" + name + suffix + "CD".
            message = string.Concat(message.Substring(0, index), displayName, ResourceStrings.Lookup(12433), message.Substring(index + ResourceStrings.Lookup(12447).Length));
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
