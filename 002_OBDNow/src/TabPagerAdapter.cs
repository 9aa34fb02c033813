/*
 * Feeds fragments to a ViewPager through FragmentPagerAdapter, which keeps created pages in the
 * fragment manager instead of recreating them from saved state.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Util;

namespace com.cynotec.OBDNow
{
    class TabPagerAdapter : FragmentPagerAdapter
    {
        readonly string TAG = typeof(TabPagerAdapter).Name;

        List<Fragment> FragmentList = new List<Fragment>();

        internal TabPagerAdapter(FragmentManager fm)
            : base(fm)
        {

        }

        public override int Count
        {
            get { return FragmentList.Count; }
        }

        /// <summary>
        /// Called by the pager when it first needs a page; the fragment is taken directly from the
        /// list at that position.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            Log.Verbose(TAG, "GetItem");
            return FragmentList[position];
        }

        /// <summary>
        /// Logs the call and appends the fragment. The pager is not notified, so Count changes are
        /// only seen when the pager next queries it.
        /// </summary>
        public void AddFragment(Fragment fragment)
        {
            Log.Verbose(TAG, "AddFragment");
            FragmentList.Add(fragment);
        }
    }
} // namespace com.cynotec.OBDNow
