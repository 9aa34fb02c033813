/*
 * Shows a dialog whose message is one of two string resources, picked by the value passed to
 * Create, and calls RestartApplication on the host MainActivity when OK is pressed.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class ChoiceDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.InternetRequired;
        private const int MessageViewId = Resource.Id.textview_internetRequiredExplanation;
        private const int MatchingMessageStringId = Resource.String.internetRequiredExplanationEvaluation;
        private const int OtherMessageStringId = Resource.String.internetRequiredExplanationPurchase;
        private const int TitleStringId = Resource.String.internetConnectionRequired;

        /// <summary>
        /// Static, so every instance reads the value from the most recent Create call; it is set
        /// before the fragment exists and lasts only as long as the process.
        /// </summary>
        internal static string selectedChoice;

        internal static ChoiceDialogFragment Create(string choice)
        {
            selectedChoice = choice;
            ChoiceDialogFragment fld = new ChoiceDialogFragment();
            fld.RetainInstance = true;
            return fld;
        }

        internal ChoiceDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvText = view.FindViewById<TextView>(MessageViewId);
            // String == compares by value, so an exact match selects the first message and
            // anything else, including null when Create was never called, selects the other.
            int messageId = selectedChoice == ResourceStrings.Lookup(12492) ? MatchingMessageStringId : OtherMessageStringId;
            tvText.SetText(messageId);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(TitleStringId);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, delegate
            {
                ((MainActivity)Activity).RestartApplication();
            });
            return builder.Create();
        }
    }
}
