/*
 * Gives a list preference two fixed choices and sets its summary. The summary is taken from the
 * stored value, read as a 1-based number, where -1 stands for no choice.
 */
using System;
using Android.Support.V7.Preferences;
using Android.Content;
using Android.Util;

namespace com.cynotec.OBDNow
{
    public class ContinuousReadFormatListPreference : ListPreference
    {
        internal readonly string DefaultSummary = ResourceStrings.Lookup(7920);
        internal string[] LabelItems = { ResourceStrings.Lookup(7725), ResourceStrings.Lookup(7738) };
        internal string[] ValueItems = { ResourceStrings.Lookup(13934), ResourceStrings.Lookup(13310) };

        /// <summary>
        /// Kept from whichever constructor ran.
        /// </summary>
        internal Context HostContext;
        public ContinuousReadFormatListPreference(Context context) : base(context, null) {  
            this.HostContext = context;
        }

        public ContinuousReadFormatListPreference(Context context, IAttributeSet attrs) : base(context, attrs) { 
            this.HostContext = context;
        }

        internal void ConfigureFormatEntries()
        {
            base.SetEntries(LabelItems);
            base.SetEntryValues(ValueItems);

            // The stored value is parsed as a 16-bit integer, so it must hold a number such as "1"
            // or "-1".
            var value = Convert.ToInt16(this.Value.ToString());

	        // Values count from 1, so "2" picks entry index 1, the second label; -1 shows the
	        // default summary.
	        base.Summary = value != -1? base.GetEntries()[(int)value - 1] : DefaultSummary;
        }
    }
}
