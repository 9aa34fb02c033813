/*
 * Shows the title and message passed to Create in a dialog the user cannot close, because it is
 * non-cancelable and its only button has empty text. The strings are kept in Arguments so a
 * recreated fragment restores them, and the dialog must be closed from code by dismissing the
 * fragment.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class MessageDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.Connecting;
        private const int TitleViewId = Resource.Id.dialogTitle;
        private const int MessageViewId = Resource.Id.textViewMessage;

        internal MessageDialogFragment()
        {
        }

        internal static MessageDialogFragment Create(string title, string message)
        {
            Bundle args = new Bundle();
            args.PutString(ResourceStrings.Lookup(12423), title);
            args.PutString(ResourceStrings.Lookup(14108), message);

            MessageDialogFragment fld = new MessageDialogFragment();
            fld.RetainInstance = true;
            fld.Cancelable = false;
            fld.Arguments = args;
            return fld;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvMessage = view.FindViewById<TextView>(MessageViewId);
            view.FindViewById<TextView>(TitleViewId).Text = Arguments.GetString(ResourceStrings.Lookup(12423));
            tvMessage.Text = Arguments.GetString(ResourceStrings.Lookup(14108));

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(string.Empty);
            // An empty label makes AlertDialog hide the button, so no button is visible at all.
            builder.SetPositiveButton(string.Empty, (o, args) => { });
            builder.SetView(view);
            return builder.Create();
        }

        /// <summary>
        /// Only forwards to the base class and adds no behavior.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnDestroyView()
        {
            if (Dialog != null && RetainInstance)
            {
                // Stops view teardown from sending a dismiss for the retained dialog, so the
                // dialog survives rotation instead of removing the fragment.
                Dialog.SetDismissMessage(null);
            }

            base.OnDestroyView();
        }
    }
}
