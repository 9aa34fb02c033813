/*
 * Shows a dialog with the dtcAlertTitle heading, a message from AdapterEventArgs, and an OK button
 * that dismisses it. Create stores the arguments in a static field that OnCreateDialog reads
 * later, so the most recent Create call decides what any shown dialog displays.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    class InfoDialogFragment2 : DialogFragment
    {
        private static AdapterEventArgs _dTCObject;
        internal static InfoDialogFragment2 Create(AdapterEventArgs dTCObject)
        {
            // When the message contains "TEST", everything before its first occurrence is cut off
            // in the passed object itself, so "P0420 TEST FAILED" becomes "TEST FAILED".
            if ((dTCObject.Message.Contains("TEST")))
            {
            dTCObject.Message = dTCObject.
                Message.Substring(
                    dTCObject.Message.IndexOf("TEST"));
            }
            _dTCObject = dTCObject;
            InfoDialogFragment2 dialogFragment = new InfoDialogFragment2();
            return dialogFragment;
        }
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = LayoutInflater.From(Activity).Inflate(Resource.Layout.alertDialog, null);
            TextView tv = view.FindViewById<TextView>(Resource.Id.descrText);
            tv.Text = tv.Text + ": " + _dTCObject.Message;
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(Resource.String.dtcAlertTitle);
            builder.SetView(view);
            builder.SetPositiveButton(Android.Resource.String.Ok, OkAction);
            return builder.Create();
        }
        void OkAction(object sender, DialogClickEventArgs e)
        {
            Dismiss();
        }
    }
}
