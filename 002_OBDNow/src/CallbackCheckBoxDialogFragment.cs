/*
 * Shows an explanatory layout containing a check box and sends the OK press back to a settings
 * fragment. Create2 records that fragment in a static field before the dialog exists, and callers
 * read the box's state through CheckBox.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace com.cynotec.OBDNow
{
    internal class CallbackCheckBoxDialogFragment : DialogFragment
    {
        private const int LayoutId = Resource.Layout.fuelGaugesExplanation;
        private const int CheckBoxViewId = Resource.Id.checkBox_showAgain;
        private const int TitleStringId = Resource.String.gauges_title;

        /// <summary>
        /// Static, so all instances share it and each Create2 call overwrites it; the
        /// null-conditional call in the button handler skips the notification if it was never set.
        /// </summary>
        private static GaugeSettingsFragment settingsFragment;

        private Android.Widget.CheckBox checkBox;

        internal Android.Widget.CheckBox CheckBox
        {
            get { return checkBox; }
        }

        internal static CallbackCheckBoxDialogFragment Create2(GaugeSettingsFragment fragment)
        {
            CallbackCheckBoxDialogFragment fld = new CallbackCheckBoxDialogFragment();
            fld.RetainInstance = true;
            settingsFragment = fragment;
            return fld;
        }

        public CallbackCheckBoxDialogFragment()
        {
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = LayoutInflater.From(Activity).Inflate(LayoutId, null);

            // Null until OnCreateDialog runs; each rebuild points it at the newly inflated box.
            checkBox = view.FindViewById<Android.Widget.CheckBox>(CheckBoxViewId);

            return new AlertDialog.Builder(Activity)
                .SetTitle(TitleStringId)
                .SetView(view)
                .SetPositiveButton(ResourceStrings.Lookup(12476), (o, args) => { settingsFragment?.DismissPromptDialog(); })
                .Create();
        }
    }
}
