/*
 * Gives a list preference six fuel-consumption method choices and sets its summary from the
 * current value, or a default text when none is set.
 */
using Android.Support.V7.Preferences;
using Android.Content;
using Android.Util;

namespace com.cynotec.OBDNow
{
    public class FuelConsumptionMethodsListPreference : ListPreference
    {
        internal readonly string FuelDefaultSummary = ResourceStrings.Lookup(6497);
        /// <summary>
        /// Paired by position with `MethodValues`. The first four value keys are the same ones the
        /// other list preferences use.
        /// </summary>
        internal string[] MethodLabels = { ResourceStrings.Lookup(12526), ResourceStrings.Lookup(6466), ResourceStrings.Lookup(6313),
                ResourceStrings.Lookup(6276), ResourceStrings.Lookup(6383), ResourceStrings.Lookup(6347) };
        internal string[] MethodValues = { ResourceStrings.Lookup(13934), ResourceStrings.Lookup(13310), ResourceStrings.Lookup(13263),
                ResourceStrings.Lookup(15714), ResourceStrings.Lookup(15712), ResourceStrings.Lookup(15742) };

        public FuelConsumptionMethodsListPreference(Context context) : base(context, null) { 
        }

        public FuelConsumptionMethodsListPreference(Context context, IAttributeSet attrs) : base(context, attrs) { 
        }

        internal void ConfigureMethodEntries()
        {
            // Entry values must be set before `FindIndexOfValue`, because that method searches
            // them.
            base.SetEntries(MethodLabels);
            base.SetEntryValues(MethodValues);

            // The index found among the values picks the label at the same position. A null or
            // empty value shows the default summary.
            if (!string.IsNullOrEmpty(Value))
                Summary = MethodLabels[FindIndexOfValue(Value)];
            else
	            Summary = FuelDefaultSummary;
        }
    }
}
