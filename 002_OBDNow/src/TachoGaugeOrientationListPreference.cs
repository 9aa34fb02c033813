/*Calling our library*/

using Android.Content;
using Android.OS;
using Android.Support.V7.Preferences;
using Android.Util;

namespace com.cynotec.OBDNow
{
    /*This class TachoGaugeOrientationListPreference deals with choosing the orientation of the tacho gauge.*/

    public class TachoGaugeOrientationListPreference : ListPreference
    {
        internal readonly string EmptySummary = "Choose tacho gauge orientation";
        /// <summary>
        /// Index i here pairs with EntryLabels[i]; keep both arrays the same length and order.
        /// </summary>
        internal string[] EntryValues = {"0", "1", "2"};

        // This array holds the text displayed to user in a dropdown list
        internal string[] EntryLabels = {"Semicircular left", "Semicircular right", "Semicircular bottom"};

        public TachoGaugeOrientationListPreference(Context context) : base(context, null)
        {
        }

        public TachoGaugeOrientationListPreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal void InitializeEntries()
        {
            SetEntries(EntryLabels); //Assigning array value to the dropdown or listbox as a text
            SetEntryValues(EntryValues); //Assigning EntryValues to the options displayed in dropdown list

            // An unset preference shows the prompt text instead of a label.
            if (string.IsNullOrEmpty(Value))
            {
                Summary = EmptySummary; //No option chosen yet - Label Choose tacho gauge orientation
            }
            else
            {
                // The label is looked up by the index of the stored value, so Value must be one of
                // EntryValues.
                Summary = EntryLabels[FindIndexOfValue(Value)]; //Calling the array based on user selection
            }
        }
    }
}
