// Stand-in for Android Support v7: Android.Support.V7.Preferences.DialogPreference, a preference that opens a dialog
// (the fragment's OnDisplayPreferenceDialog decides which).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Support.V7.Preferences
{
    public abstract partial class DialogPreference : Preference
    {
        protected DialogPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected DialogPreference(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected DialogPreference(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected DialogPreference(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int DialogLayoutResource { get; set; }

        internal override void PerformClick(PreferenceFragmentCompat fragment) => fragment.OnDisplayPreferenceDialog(this);
    }
}
