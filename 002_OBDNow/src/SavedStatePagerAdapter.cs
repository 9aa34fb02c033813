/*
 * Feeds a fixed set of fragments to a ViewPager through FragmentStatePagerAdapter, which can
 * destroy off-screen pages and keep only their saved state.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Util;

namespace com.cynotec.OBDNow
{
    class SavedStatePagerAdapter : FragmentStatePagerAdapter
    {
        readonly string TAG = typeof(SavedStatePagerAdapter).Name;

        List<Fragment> FragmentList = new List<Fragment>();

        internal SavedStatePagerAdapter(FragmentManager fm)
            : base(fm)
        {

        }

        public override int Count
        {
            get { return FragmentList.Count; }
        }

        /// <summary>
        /// Logs each request at verbose level and returns the stored fragment; positions beyond the
        /// list throw.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            Log.Verbose(TAG, "GetItem");
            return FragmentList[position];
        }

        /// <summary>
        /// Only appends to the list and does not notify the pager of the change.
        /// </summary>
        public void AddFragment(Fragment fragment)
        {
            FragmentList.Add(fragment);
        }
    }
} // namespace com.cynotec.OBDNow
