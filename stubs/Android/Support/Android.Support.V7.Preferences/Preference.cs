// Stand-in for Android Support v7: Android.Support.V7.Preferences.Preference, one setting of a preference screen:
// its key, title, summary, enabled state, its value kept in the shared preferences, and the change event.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Support.V7.Preferences
{
    public partial class Preference : Java.Lang.Object
    {
        bool enabled = true;

        public Preference(Context context) : this(context, null)
        {
        }

        public Preference(Context context, IAttributeSet attrs)
        {
            Context = context;
        }

        public Preference(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public Preference(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs)
        {
        }

        public Preference(IntPtr javaReference, JniHandleOwnership transfer) : this(Android.App.Application.Context, null)
        {
        }

        public Context Context { get; }

        public string Key { get; set; }

        public string Title { get; set; }

        public string Summary { get; set; }

        /// <summary>A preference is enabled when it and the group holding it are.</summary>
        public bool Enabled
        {
            get => enabled && (Parent == null || Parent.Enabled);
            set => enabled = value;
        }

        internal PreferenceGroup Parent { get; set; }

        /// <summary>The default value given in the XML (android:defaultValue), as OnGetDefaultValue made it.</summary>
        internal Java.Lang.Object DefaultValue { get; set; }

        public PreferenceManager PreferenceManager { get; internal set; }

        public ISharedPreferences SharedPreferences => PreferenceManager?.SharedPreferences;

        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;

        /// <summary>Tells the change listeners of a new value; false when one refuses it.</summary>
        internal bool CallChangeListener(Java.Lang.Object newValue)
        {
            if (PreferenceChange == null)
            {
                return true;
            }
            var e = new PreferenceChangeEventArgs(true, this, newValue);
            PreferenceChange(this, e);
            return e.Handled;
        }

        bool ShouldPersist => PreferenceManager != null && !string.IsNullOrEmpty(Key);

        protected bool PersistString(string value)
        {
            if (!ShouldPersist)
            {
                return false;
            }
            SharedPreferences.Edit().PutString(Key, value).Commit();
            return true;
        }

        protected string GetPersistedString(string defaultReturnValue) => ShouldPersist ? SharedPreferences.GetString(Key, defaultReturnValue) : defaultReturnValue;

        protected bool PersistBoolean(bool value)
        {
            if (!ShouldPersist)
            {
                return false;
            }
            SharedPreferences.Edit().PutBoolean(Key, value).Commit();
            return true;
        }

        protected bool GetPersistedBoolean(bool defaultReturnValue) => ShouldPersist ? SharedPreferences.GetBoolean(Key, defaultReturnValue) : defaultReturnValue;

        protected virtual Java.Lang.Object OnGetDefaultValue(TypedArray a, int index) => null;

        protected virtual void OnSetInitialValue(Java.Lang.Object defaultValue)
        {
        }

        internal Java.Lang.Object ReadDefaultValue(string text) => OnGetDefaultValue(new TypedArray(new[] { text }), 0);

        /// <summary>Joins the screen: Android sets the initial value then (from the store, else the default value).</summary>
        internal virtual void AttachedToHierarchy(PreferenceManager manager)
        {
            PreferenceManager = manager;
            if (!ShouldPersist || !((StandIn.SharedPreferences)SharedPreferences).Contains(Key))
            {
                if (DefaultValue != null)
                {
                    OnSetInitialValue(DefaultValue);
                }
            }
            else
            {
                OnSetInitialValue(null);
            }
        }

        /// <summary>A tap on the preference's row.</summary>
        internal virtual void PerformClick(PreferenceFragmentCompat fragment)
        {
        }

        public partial class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue)
            {
                Handled = handled;
                Preference = preference;
                NewValue = newValue;
            }

            /// <summary>Whether the new value is taken (the listener's answer).</summary>
            public bool Handled { get; set; }

            public Preference Preference { get; }

            public Java.Lang.Object NewValue { get; }
        }
    }
}
