/*
 * Serves tab pages from two parallel lists, Fragments and Titles, which AddPage fills in step so
 * that index i holds a page and its tab title. Count follows Fragments, and GetPageTitleFormatted
 * reads Titles by the same index.
 */
using System.Collections.Generic;
using Android.Runtime;
using Java.Lang;
using Android.Views;
using Android.Support.V4.App;

namespace com.cynotec.OBDNow
{
    internal class TabPagerAdapter2 : FragmentPagerAdapter
    {
        internal List<string> Titles = new List<string>();
        internal List<Fragment> Fragments = new List<Fragment>();

        internal TabPagerAdapter2(FragmentManager fm)
            : base(fm)
        {

        }

        public override int Count
        {
            get
            {
                return Fragments.Count;
            }
        }

        public override Fragment GetItem(int position)
        {
            return Fragments[position];
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // The base call returns a fragment the FragmentManager already holds for this position
            // when one exists; storing it keeps Fragments pointing at the live instance.
            var fragment = (Fragment) base.InstantiateItem(container, position);
            Fragments[position] = fragment;
            return fragment;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(Titles[position]);
        }

        /// <summary>
        /// Adding both entries together keeps the two lists the same length, which the title lookup
        /// by position relies on.
        /// </summary>
        internal void AddPage(Fragment fragment, string title)
        {
            Fragments.Add(fragment);
            Titles.Add(title);
        }
    }
}
