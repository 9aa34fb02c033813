/*
 * Pages a list of fragments and labels each tab from a parallel title list. Titles must have an
 * entry for every fragment position.
 */
using System.Collections.Generic;
using Android.Runtime;
using Android.Support.V4.App;

namespace com.cynotec.OBDNow
{
    // Fragments holding monitors state fragment state pager adapter
    public class MonitorStatePagerAdapter : FragmentStatePagerAdapter
    {
        internal List<string> Titles = new List<string>();
        internal List<Fragment> Fragments = new List<Fragment>();

        internal MonitorStatePagerAdapter(FragmentManager fm, List<string> testIdList)
            : base(fm)
        {
            // Keeps a reference to the caller's list rather than a copy, so later changes to it
            // show up in the tab titles.
            Titles = testIdList;
        }

        public override int Count
        {
            // Page count follows the fragments, not the titles.
            get { return Fragments.Count; }
        }

        public override Fragment GetItem(int position)
        {
            return Fragments[position];
        }

        internal void AddFragment(Fragment fragment)
        {
            Fragments.Add(fragment);
        }

        // Overrides GetPageTitleFormatted to set the title of the tabs.
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(Titles[position]);
        }
    }
}
