/*
 * Gives a list preference three gauge animation choices and sets its summary to the chosen label,
 * or a default text when no value is set.
 */
using Android.Support.V7.Preferences;
using Android.Content;
using Android.Util;

namespace com.cynotec.OBDNow
{
    public class GaugeAnimationsListPreference : ListPreference
    {
        internal readonly string AnimationDefaultSummary = ResourceStrings.Lookup(6358);
        internal string[] AnimationLabels = { ResourceStrings.Lookup(12526), ResourceStrings.Lookup(6194), ResourceStrings.Lookup(6157) };
        internal string[] AnimationValues = { ResourceStrings.Lookup(13934), ResourceStrings.Lookup(13310), ResourceStrings.Lookup(13263) };

        public GaugeAnimationsListPreference(Context context) : base(context, null) { 
        }

        public GaugeAnimationsListPreference(Context context, IAttributeSet attrs) : base(context, attrs) { 
        }

        /// <summary>
        /// Entry values are set first because `FindIndexOfValue` searches them. A null or empty
        /// value shows the default summary.
        /// </summary>
        internal void ConfigureAnimationEntries()
        {
            base.SetEntries(AnimationLabels);
            base.SetEntryValues(AnimationValues);

            // The matched index picks the label at the same position in the paired array.
            if (!string.IsNullOrEmpty(Value))
                Summary = AnimationLabels[FindIndexOfValue(Value)];
            else
	            Summary = AnimationDefaultSummary;
        }
    }
}
