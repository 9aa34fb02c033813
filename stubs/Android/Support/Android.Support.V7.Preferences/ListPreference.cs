// Stand-in for Android Support v7: Android.Support.V7.Preferences.ListPreference, a choice among entries whose chosen
// entry value is kept in the shared preferences.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Support.V7.Preferences
{
    public partial class ListPreference : DialogPreference
    {
        string[] entries = new string[0];
        string[] entryValues = new string[0];
        string value;

        public ListPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ListPreference(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ListPreference(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public ListPreference(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Value
        {
            get => value;
            set
            {
                this.value = value;
                PersistString(value);
            }
        }

        public string Entry
        {
            get
            {
                int index = FindIndexOfValue(value);
                return index >= 0 && index < entries.Length ? entries[index] : null;
            }
        }

        public string[] GetEntries() => entries;

        public void SetEntries(string[] entries) => this.entries = entries ?? new string[0];

        internal string[] GetEntryValues() => entryValues;

        public void SetEntryValues(string[] entryValues) => this.entryValues = entryValues ?? new string[0];

        public int FindIndexOfValue(string value) => value == null ? -1 : Array.LastIndexOf(entryValues, value);

        public void SetValueIndex(int index) => Value = entryValues[index];

        protected override Java.Lang.Object OnGetDefaultValue(TypedArray a, int index) => a.GetString(index);

        protected override void OnSetInitialValue(Java.Lang.Object defaultValue)
        {
            Value = GetPersistedString((string)defaultValue);
        }

        /// <summary>Without an app's own dialog (OnDisplayPreferenceDialog), Android shows the entries to choose from.</summary>
        internal PreferenceDialogFragmentCompat CreateDialog() => ListPreferenceDialogFragmentCompat.NewInstance(Key);
    }
}
