/*
 * Shows a retained support-library alert dialog built from an inflated layout, with a title and
 * one OK button. The layout's checkbox is cached in a field and exposed through ConfirmCheckBox so
 * the host can read its state. Clicking OK calls SaveReminderChoice on the hosting MainActivity.
 * ConfirmCheckBox stays null until OnCreateDialog has run.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    class ConfirmDialogFragment2 : Android.Support.V4.App.DialogFragment
    {
        CheckBox confirmCheckBox;

        internal CheckBox ConfirmCheckBox
        {
            get
            {
                return confirmCheckBox;
            }
        }

        internal ConfirmDialogFragment2()
        {
        }

        internal static ConfirmDialogFragment2 CreateInstance()
        {
            // RetainInstance keeps this fragment object across configuration changes such as
            // rotation, so the dialog is rebuilt on the same instance.
            return new ConfirmDialogFragment2() { RetainInstance = true };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.SuccessfulConnection, null);
            confirmCheckBox = view.FindViewById<CheckBox>(Resource.Id.checkBox_showAgain);

            var builder = new Android.Support.V7.App.AlertDialog.Builder(Activity);
            builder.SetTitle(Resource.String.successfulConnection_dialog);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, OnPositiveClicked);
            return builder.Create();
        }

        /// <summary>
        /// The cast requires the host to be a MainActivity; any other host throws
        /// InvalidCastException here.
        /// </summary>
        void OnPositiveClicked(object sender, Android.Content.DialogClickEventArgs e)
        {
            ((MainActivity)Activity).SaveReminderChoice();
        }
    }
}
