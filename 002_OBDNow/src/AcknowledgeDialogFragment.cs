/*
 * Builds a plain alert dialog with a resource title, a fixed inflated layout as its body and a
 * single OK button that dismisses the fragment.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class AcknowledgeDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.EvaluationExpired;
        private const int TitleStringId = Resource.String.evaluationExpired_dialog;

        public AcknowledgeDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Inflating with no parent is expected here, because the AlertDialog becomes the
            // view's container once SetView attaches it.
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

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
