/*
 * Shows details from a DataEventArgs and a ServerEndpoint: a reason appended to the layout's
 * message, plus an address and a port. Create converts these values to strings and stores them in
 * Arguments, which OnCreateDialog reads, so the text is restored when the fragment is recreated.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal class VehicleInfoDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.ConnectionFailureWifi;
        private const int InfoViewId = Resource.Id.textview_message1;
        private const int AddressViewId = Resource.Id.textview_deviceIPAddress;
        private const int PortViewId = Resource.Id.textview_devicePortNumber;
        private const int TitleStringId = Resource.String.connectionFailure_dialog;

        /// <summary>
        /// Static, so each Create call overwrites them for all instances.
        /// </summary>
        private static DataEventArgs currentData;
        private static ServerEndpoint currentEndpoint;

        internal static VehicleInfoDialogFragment Create(DataEventArgs currentData, ServerEndpoint currentEndpoint)
        {
            VehicleInfoDialogFragment.currentData = currentData;
            VehicleInfoDialogFragment.currentEndpoint = currentEndpoint;
            VehicleInfoDialogFragment fragment = new VehicleInfoDialogFragment();
            Bundle args = new Bundle();
            // ToString is called on the inputs, so currentData, its Reason, currentEndpoint and
            // its Address must all be non-null here.
            args.PutString("reason", currentData.Reason.ToString());
            args.PutString("address", currentEndpoint.Address.ToString());
            args.PutString("port", currentEndpoint.Port.ToString());
            fragment.Arguments = args;
            return fragment;
        }

        public VehicleInfoDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            TextView tvInfo = view.FindViewById<TextView>(InfoViewId);
            string infoText = tvInfo.Text;
            // Appends to the inflated layout's text rather than replacing it. Each build inflates
            // a fresh view, so the reason is added only once: layout text "T" and reason "R" give
            // "T" + separator + "R".
            infoText = infoText + ResourceStrings.Lookup(12417) + Arguments.GetString("reason");
            tvInfo.Text = infoText;

            TextView tvAddress = view.FindViewById<TextView>(AddressViewId);
            tvAddress.Text = Arguments.GetString("address");

            TextView tvPort = view.FindViewById<TextView>(PortViewId);
            tvPort.Text = Arguments.GetString("port");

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
