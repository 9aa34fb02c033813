// Stand-in for Android Support v7: PreferenceDialogFragmentCompat, the dialog of a DialogPreference (its title, the
// view from DialogLayoutResource, OK and Cancel), which tells OnDialogClosed whether OK closed it; and
// ListPreferenceDialogFragmentCompat, the list of a ListPreference's entries.
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Android.Support.V7.Preferences
{
    using View = Android.Views.View;

    public abstract partial class PreferenceDialogFragmentCompat : Android.Support.V4.App.DialogFragment
    {
        protected const string ARG_KEY = "key";

        int whichButtonClicked;

        /// <summary>The preference the dialog is for: found by the key argument in the target fragment.</summary>
        public DialogPreference Preference => (TargetFragment as PreferenceFragmentCompat)?.FindPreference(Arguments?.GetString(ARG_KEY)) as DialogPreference;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            whichButtonClicked = (int)DialogButtonType.Negative;
            var builder = new AlertDialog.Builder(Activity)
                .SetTitle(Preference?.Title)
                .SetButton(DialogButtonType.Positive, Activity.GetString(Android.Resource.String.Ok), OnClick)
                .SetButton(DialogButtonType.Negative, Activity.GetString(Android.Resource.String.Cancel), OnClick);
            var contentView = OnCreateDialogView(Activity);
            if (contentView != null)
            {
                OnBindDialogView(contentView);
                builder.SetView(contentView);
            }
            OnPrepareDialogBuilder(builder);
            return builder.Create();
        }

        protected virtual View OnCreateDialogView(Context context)
        {
            int layout = Preference?.DialogLayoutResource ?? 0;
            return layout == 0 ? null : LayoutInflater.From(context).Inflate(layout, null);
        }

        protected virtual void OnBindDialogView(View view)
        {
        }

        protected virtual void OnPrepareDialogBuilder(AlertDialog.Builder builder)
        {
        }

        public virtual void OnClick(IDialogInterface dialog, int which)
        {
            whichButtonClicked = which;
        }

        public abstract void OnDialogClosed(bool positiveResult);

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            OnDialogClosed(whichButtonClicked == (int)DialogButtonType.Positive);
        }
    }

    internal sealed class ListPreferenceDialogFragmentCompat : PreferenceDialogFragmentCompat
    {
        int clickedIndex = -1;

        internal static ListPreferenceDialogFragmentCompat NewInstance(string key)
        {
            var fragment = new ListPreferenceDialogFragmentCompat { Arguments = new Bundle() };
            fragment.Arguments.PutString(ARG_KEY, key);
            return fragment;
        }

        ListPreference List => (ListPreference)Preference;

        protected override View OnCreateDialogView(Context context)
        {
            clickedIndex = List.FindIndexOfValue(List.Value);
            var view = new ListView(context) { Adapter = new TextListAdapter(List.GetEntries()), ChoiceMode = ChoiceMode.Single };
            if (clickedIndex >= 0)
            {
                view.SetItemChecked(clickedIndex, true);
            }
            view.ItemClick += (sender, e) =>
            {
                clickedIndex = e.Position;
                OnClick(Dialog, (int)DialogButtonType.Positive);
                Dismiss();
            };
            return view;
        }

        protected override void OnPrepareDialogBuilder(AlertDialog.Builder builder)
        {
            builder.SetButton(DialogButtonType.Positive, null, null);
        }

        public override void OnDialogClosed(bool positiveResult)
        {
            var list = List;
            if (positiveResult && clickedIndex >= 0 && list != null)
            {
                string value = list.GetEntryValues()[clickedIndex];
                if (list.CallChangeListener(value))
                {
                    list.Value = value;
                }
            }
        }
    }
}
