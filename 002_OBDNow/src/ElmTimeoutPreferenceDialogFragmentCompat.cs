/*
 * Shows the preference's entries as a single-choice radio list in a dialog, with the current value
 * checked. Tapping a row records its position and closes the dialog as if the positive button were
 * pressed. OnDialogClosed then writes the chosen entry back into the ElmTimeoutListPreference,
 * persists it and updates the summary. Cancel closes the dialog without changing anything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Android.App;
using Android.Support.V7.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    public class ElmTimeoutPreferenceDialogFragmentCompat : Android.Support.V7.Preferences.PreferenceDialogFragmentCompat
    {
        internal readonly string LogTag = ResourceStrings.Lookup(11494);
        /// <summary>
        /// -1 means no entry is chosen; OnDialogClosed then shows TimeoutEmptySummary instead of a
        /// formatted entry label.
        /// </summary>
        internal int SelectedIndex = -1;

        /// <summary>
        /// The key goes into the Arguments bundle before the fragment is shown, so it survives when
        /// the fragment is re-created.
        /// </summary>
        internal static ElmTimeoutPreferenceDialogFragmentCompat NewInstance(string key)
        {
            var fragment = new ElmTimeoutPreferenceDialogFragmentCompat
            {
                Arguments = new Bundle()
            };
            fragment.Arguments.PutString(ResourceStrings.Lookup(14120), key);
            return fragment;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(11547));
            Dialog result = base.OnCreateDialog(savedInstanceState);
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(11643));
            return result;
        }

        protected override View OnCreateDialogView(Context context)
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(11437));
            return base.OnCreateDialogView(context);
        }

        protected override void OnBindDialogView(View view)
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(11446));

            base.OnBindDialogView(view);

            ListView listView = view.FindViewById<ListView>(Android.Resource.Id.List);
            TextView summary = view.FindViewById<TextView>(Resource.Id.summary);

            // If the bound preference is another type, the view stays as the base class bound it,
            // with no adapter or click handler.
            ElmTimeoutListPreference list = Preference as ElmTimeoutListPreference;

            if (list == null)
            {
                return;
            }

            ElmTimeoutPreferenceDialogFragmentCompat instance = this;

            // FindIndexOfValue gives -1 when Value matches no entry, the same value SelectedIndex
            // uses for "nothing chosen".
            int selected = list.FindIndexOfValue(list.Value);

            instance.SelectedIndex = selected;

            summary.Text = list.TimeoutFallbackSummary;

            RadioListAdapter vehicleListAdapter;

            listView.Adapter = vehicleListAdapter = new RadioListAdapter(Activity, list.GetEntries(), selected);

            listView.ChoiceMode = ChoiceMode.Single;

            listView.SetItemChecked(selected, true);

            listView.SetSelection(selected);

            // A tap saves the row position, sends a positive click so the base class records a
            // positive result, then dismisses, which leads to OnDialogClosed(true). For example,
            // tapping the third row sets SelectedIndex to 2.
            listView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
            {
                SelectedIndex = e.Position;

                // Redirect the click to the "OK" button of the dialog
                OnClick(Dialog, (int)DialogButtonType.Positive);
                Dismiss();
            };
        }

        protected override void OnPrepareDialogBuilder(Android.Support.V7.App.AlertDialog.Builder builder)
        {
            Android.Util.Log.Debug(LogTag, ResourceStrings.Lookup(11393));

            base.OnPrepareDialogBuilder(builder);

            builder.SetNegativeButton(Android.Resource.String.Cancel, delegate { });
            // The positive button gets an empty label, so a row tap confirms a choice while Cancel
            // stays visible.
            builder.SetPositiveButton(string.Empty, delegate { });
        }

        public override void OnClick(IDialogInterface dialog, int which)
        {
            base.OnClick(dialog, which);
        }

        public override void OnDialogClosed(bool positiveResult)
        {
            ElmTimeoutListPreference list;

            if (positiveResult)
            {
                if ((list = Preference as ElmTimeoutListPreference) != null)
                {
                    // SetValueIndex must run first, because both Persist and the summary read the
                    // updated list.Value.
                    list.SetValueIndex(SelectedIndex);
                    list.Persist(list.Value);

                    // With SelectedIndex 2, the summary becomes FormatLabel of the entry at index
                    // 2. With -1, it becomes TimeoutEmptySummary.
                    list.Summary = SelectedIndex != -1 ? list.FormatLabel(list.GetEntries()[SelectedIndex]) : list.TimeoutEmptySummary;
                }
            }
        }
    }
}
