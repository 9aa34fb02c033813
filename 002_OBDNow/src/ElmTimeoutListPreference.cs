/*
 * Shows a list preference of timeout choices in a custom dialog layout. When Android reads the XML
 * default or the stored value, the preference fills its fourteen label/value pairs and builds its
 * summary from the chosen label. `Persist` lets outside code store a value directly through the
 * preference's persistence.
 */
using Android.Support.V7.Preferences;
using Android.Content;
using Android.Util;
using Android.Content.Res;
using Java.Lang;

namespace com.cynotec.OBDNow
{
    public class ElmTimeoutListPreference : ListPreference
    {
        internal readonly string TimeoutEmptySummary = ResourceStrings.Lookup(7683);
        internal readonly string TimeoutFallbackSummary = ResourceStrings.Lookup(7782);

        /// <summary>
        /// Paired by position with `TimeoutValues`: the label at index i is shown for the value at
        /// index i.
        /// </summary>
        internal string[] TimeoutLabels = { ResourceStrings.Lookup(6625), ResourceStrings.Lookup(6654), ResourceStrings.Lookup(6651),
                ResourceStrings.Lookup(6648), ResourceStrings.Lookup(6620), ResourceStrings.Lookup(6616), ResourceStrings.Lookup(6612),
                ResourceStrings.Lookup(6608), ResourceStrings.Lookup(6444), ResourceStrings.Lookup(6440), ResourceStrings.Lookup(6436),
                ResourceStrings.Lookup(6432), ResourceStrings.Lookup(6460), ResourceStrings.Lookup(6456) };

        internal string[] TimeoutValues = { ResourceStrings.Lookup(6451), ResourceStrings.Lookup(6448), ResourceStrings.Lookup(6413),
                ResourceStrings.Lookup(6410), ResourceStrings.Lookup(6407), ResourceStrings.Lookup(6625), ResourceStrings.Lookup(6404),
                ResourceStrings.Lookup(6401), ResourceStrings.Lookup(6430), ResourceStrings.Lookup(6427), ResourceStrings.Lookup(6424),
                ResourceStrings.Lookup(6421), ResourceStrings.Lookup(6418), ResourceStrings.Lookup(6511) };
        /// <summary>
        /// Writes the string through the preference's storage without changing `Value` or the
        /// summary.
        /// </summary>
        public void Persist(string value)
        {
            PersistString(value);
        }
        public ElmTimeoutListPreference(Context context) : base(context, null) { 
        }

        /// <summary>
        /// Uses the dialog preference style as the default style attribute when only attributes are
        /// given.
        /// </summary>
        public ElmTimeoutListPreference(Context context, IAttributeSet attrs) : base(context, attrs,
                        Resource.Attribute.dialogPreferenceStyle){ 
        }

        /// <summary>
        /// Passes the same id as both the default style attribute and the default style resource.
        /// </summary>
        public ElmTimeoutListPreference(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
                                   defStyleAttr, defStyleAttr){ 
        }

        public ElmTimeoutListPreference(Context context, IAttributeSet attrs, int defStyleAttr,
                        int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes){ 
        }

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java object.
        /// </summary>
        public ElmTimeoutListPreference(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer){ 
        }

        protected override Object OnGetDefaultValue(TypedArray a, int index)
        {
            base.OnGetDefaultValue(a, index);

            // The default is read as a string, so a value such as "200" stays text rather than
            // becoming a number.
            return a.GetString(index);
        }

        protected override void OnSetInitialValue(Object defaultValue)
        {
            base.OnSetInitialValue(defaultValue);
	        // A default supplied by Android wins. Otherwise the stored string is loaded, and the
	        // current `Value` serves as the fallback if nothing has been stored.
	        if (defaultValue != null) {
		        Value = (string) defaultValue;
            } else {
		        Value = this.GetPersistedString(Value);
            }

	        // Entries and summary are set up only after `Value` is settled, because the summary
	        // depends on it.
	        ApplyConfiguration();
        }

        internal void ApplyConfiguration()
        {
            // The layout is applied here, so dialogs opened before the initial value has been set
            // use the base layout.
            DialogLayoutResource = Resource.Layout.TimeOutPreferenceDialog;
            base.SetEntries(TimeoutLabels);
            base.SetEntryValues(TimeoutValues);
            // A null or empty value shows the fixed empty summary. Otherwise the value's index
            // picks the matching label, which is then reformatted.
            if (!string.IsNullOrEmpty(Value))
            {
                Summary = FormatLabel(TimeoutLabels[FindIndexOfValue(Value)]);
        }
        else
        {
                Summary = TimeoutEmptySummary;
        }
        }

        /// <summary>
        /// Inserts one looked-up string just before the first occurrence of a marker string in the
        /// label, keeping the rest of the label. If the marker is absent, a different looked-up
        /// string is appended to the end.
        /// </summary>
        internal string FormatLabel(string value)
        {   
            var leftParenthesisIndex = value.IndexOf(ResourceStrings.Lookup(6508));
            if(leftParenthesisIndex == -1)
	            return value + ResourceStrings.Lookup(6506);

            return value.Substring(0, leftParenthesisIndex) + ResourceStrings.Lookup(6502) + value.Substring(leftParenthesisIndex);
        }
    }
}
