/*
 * Gives a list preference three choices for the gauge display number and shows the chosen label,
 * or a default text, as its summary.
 */
using Android.Support.V7.Preferences;
using Android.Content;
using Android.Util;

namespace com.cynotec.OBDNow
{
    public class GaugeDisplayNumberListPreference : ListPreference
    {
        internal readonly string DisplayDefaultSummary = ResourceStrings.Lookup(6152);
        internal string[] DisplayLabels = { ResourceStrings.Lookup(6266), ResourceStrings.Lookup(6211), ResourceStrings.Lookup(7083) };
        internal string[] DisplayValues = { ResourceStrings.Lookup(13934), ResourceStrings.Lookup(13310), ResourceStrings.Lookup(13263) };

        public GaugeDisplayNumberListPreference(Context context) : base(context, null) { 
        }

        public GaugeDisplayNumberListPreference(Context context, IAttributeSet attrs) : base(context, attrs) { 
        }

        /// <summary>
        /// Entry values are set first because `FindIndexOfValue` searches them.
        /// </summary>
        internal void ConfigureDisplayEntries()
        {
            base.SetEntries(DisplayLabels);
            base.SetEntryValues(DisplayValues);

            // The matched index picks the label at the same position. A null or empty value shows
            // the default summary.
            if (!string.IsNullOrEmpty(Value))
	            Summary = DisplayLabels[FindIndexOfValue(Value)];
	        else
		        Summary = DisplayDefaultSummary;
        }
    }
}
