// Stand-in for Android Support v4: FragmentPagerAdapter and FragmentStatePagerAdapter, the pages of a ViewPager as
// fragments added to the given FragmentManager in the pager's container.
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public abstract partial class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;
        FragmentTransaction current;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position) => position;

        /// <summary>FragmentStatePagerAdapter removes the pages it leaves; this one keeps them by tag and shows them again.</summary>
        internal virtual bool KeepsPages => true;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            current = current ?? manager.BeginTransaction();
            string tag = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = KeepsPages ? manager.FindFragmentByTag(tag) : null;
            if (fragment == null)
            {
                fragment = GetItem(position);
                current.Add(container.Id, fragment, tag);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (!KeepsPages)
            {
                current = current ?? manager.BeginTransaction();
                current.Remove((Fragment)@object);
            }
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;

        public override void FinishUpdate(ViewGroup container)
        {
            if (current != null)
            {
                var t = current;
                current = null;
                t.Commit();
                manager.ExecutePendingTransactions();
            }
        }
    }

    public abstract partial class FragmentStatePagerAdapter : FragmentPagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) : base(fm)
        {
        }

        internal override bool KeepsPages => false;
    }
}
