// Stand-in for Android Support v7: Android.Support.V7.Preferences.PreferenceFragmentCompat, a fragment showing a
// preference screen: one row per preference (title and summary); tapping a row opens its dialog.
using System;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Preferences
{
    using View = Android.Views.View;

    public abstract partial class PreferenceFragmentCompat : Android.Support.V4.App.Fragment
    {
        const string DialogFragmentTag = "android.support.v7.preference.PreferenceFragment.DIALOG";
        LinearLayout list;

        public PreferenceManager PreferenceManager { get; private set; }

        public PreferenceScreen PreferenceScreen
        {
            get => PreferenceManager?.PreferenceScreen;
            set
            {
                PreferenceManager.PreferenceScreen = value;
                Bind();
            }
        }

        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            PreferenceManager = new PreferenceManager(Activity);
            OnCreatePreferences(savedInstanceState, null);
        }

        public void AddPreferencesFromResource(int preferencesResId)
        {
            var screen = PreferenceManager.Inflate(preferencesResId);
            if (PreferenceScreen == null)
            {
                PreferenceScreen = screen;
            }
            else
            {
                foreach (var p in screen.Children.ToArray())
                {
                    PreferenceScreen.Add(p);
                }
                Bind();
            }
        }

        public Preference FindPreference(string key) => PreferenceManager?.FindPreference(key);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            list = new LinearLayout(Activity);
            Bind();
            return list;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            list = null;
        }

        /// <summary>Shows the dialog of a preference (a ListPreference's entries); the app overrides it for its own dialogs.</summary>
        public virtual void OnDisplayPreferenceDialog(Preference preference)
        {
            if (FragmentManager.FindFragmentByTag(DialogFragmentTag) != null)
            {
                return;
            }
            if (!(preference is ListPreference listPreference))
            {
                throw new ArgumentException("Tried to display dialog for unknown preference type. Did you forget to override onDisplayPreferenceDialog()?");
            }
            var f = listPreference.CreateDialog();
            f.SetTargetFragment(this, 0);
            f.Show(FragmentManager, DialogFragmentTag);
        }

        void Bind()
        {
            if (list == null)
            {
                return;
            }
            list.RemoveAllViews();
            if (PreferenceScreen != null)
            {
                foreach (var p in PreferenceScreen.Children)
                {
                    AddRows(p, list);
                }
            }
        }

        void AddRows(Preference p, ViewGroup parent)
        {
            parent.AddView(new PreferenceView(Activity, this, p));
            if (p is PreferenceGroup group)
            {
                var children = new LinearLayout(Activity);
                parent.AddView(children);
                foreach (var child in group.Children)
                {
                    AddRows(child, children);
                }
            }
        }

        /// <summary>A preference's row: shows its title and summary as they are now; a tap on an enabled row clicks it.</summary>
        sealed class PreferenceView : View
        {
            readonly Preference preference;

            public PreferenceView(Android.Content.Context context, PreferenceFragmentCompat fragment, Preference preference) : base(context)
            {
                this.preference = preference;
                DefaultClick = () =>
                {
                    if (this.preference.Enabled)
                    {
                        this.preference.PerformClick(fragment);
                    }
                };
            }

            internal override string Label => preference.Title;

            internal override string ScreenText => (preference is PreferenceGroup ? "[" + preference.Title + "]" : "\"" + preference.Title + "\"")
                + (string.IsNullOrEmpty(preference.Summary) ? "" : " - " + preference.Summary)
                + (preference is ListPreference l && l.Entry != null && l.Entry != preference.Summary ? " = " + l.Entry : "")
                + (preference is CheckBoxPreference c ? (c.Checked ? " [x]" : " [ ]") : "")
                + (preference.Enabled ? "" : " (disabled)");
        }
    }
}
