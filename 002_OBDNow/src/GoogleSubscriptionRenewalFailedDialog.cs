using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class GoogleSubscriptionRenewalFailedDialog : DialogFragment
    {
        private static string renewalMessage;

        internal static GoogleSubscriptionRenewalFailedDialog Create(string message)
        {
            renewalMessage = message;
            GoogleSubscriptionRenewalFailedDialog fld = new GoogleSubscriptionRenewalFailedDialog();
            fld.RetainInstance = true;
            return fld;
        }

        internal GoogleSubscriptionRenewalFailedDialog()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(Resource.Layout.subscriptionRenewalFailed, null);

            TextView tvText = view.FindViewById<TextView>(Resource.Id.textview_subscriptionRenewalFailedExplanation);
            tvText.Text = GetString(Resource.String.subscriptionRenewalFailedExplantion) + "\n\n" + GetString(Resource.String.subscriptionRenewalFailedAdditionalInfo) + " " + renewalMessage;

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(Resource.String.subscriptionRenewalFailed);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, delegate
            {
                this.Dismiss();
            });
            return builder.Create();
        }
    }
}
