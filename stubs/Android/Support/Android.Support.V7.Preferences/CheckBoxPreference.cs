// Stand-in for Android Support v7: Android.Support.V7.Preferences.CheckBoxPreference, an on/off setting kept as a boolean
// in the shared preferences; a tap on its row turns it over (when the change listeners take the new value).
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Support.V7.Preferences
{
    public partial class CheckBoxPreference : Preference
    {
        bool isChecked;

        public CheckBoxPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                PersistBoolean(value);
            }
        }

        protected override Java.Lang.Object OnGetDefaultValue(TypedArray a, int index) => new Java.Lang.Boxed(bool.Parse(a.GetString(index) ?? "false"));

        protected override void OnSetInitialValue(Java.Lang.Object defaultValue)
        {
            Checked = GetPersistedBoolean(defaultValue is Java.Lang.Boxed b && (bool)b.Value);
        }

        internal override void PerformClick(PreferenceFragmentCompat fragment)
        {
            bool newValue = !Checked;
            if (CallChangeListener(new Java.Lang.Boxed(newValue)))
            {
                Checked = newValue;
            }
        }
    }
}
