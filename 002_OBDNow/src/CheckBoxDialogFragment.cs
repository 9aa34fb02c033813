/*
 * Shows a fixed explanation layout with a check box, and on OK calls SaveSecondCheckbox on the
 * host activity. NewInstance marks the fragment retained so the same instance survives activity
 * recreation, and the CheckBox property exposes the box from the most recently built view.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class CheckBoxDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.BluetoothLeNotSupported;
        private const int CheckBoxViewId = Resource.Id.checkBox_showAgain;
        private const int TitleStringId = Resource.String.bluetoothLe_NotSupported;

        private Android.Widget.CheckBox checkBox;

        internal Android.Widget.CheckBox CheckBox
        {
            get { return checkBox; }
        }

        internal static CheckBoxDialogFragment NewInstance()
        {
            CheckBoxDialogFragment fld = new CheckBoxDialogFragment();
            fld.RetainInstance = true;
            return fld;
        }

        public CheckBoxDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            // Reassigned whenever the dialog is rebuilt, so CheckBox is null before the first
            // build.
            checkBox = view.FindViewById<Android.Widget.CheckBox>(CheckBoxViewId);

            // The host must be MainActivity; with any other activity the cast throws when OK is
            // pressed.
            return new AlertDialog.Builder(Activity)
                .SetTitle(TitleStringId)
                .SetView(view)
                .SetPositiveButton(ResourceStrings.Lookup(12476), (o, args) => { ((MainActivity)Activity).SaveSecondCheckbox(); })
                .Create();
        }
    }
}
