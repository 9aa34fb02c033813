// Stand-in for Android Support v4: Android.Support.V4.View.PagerAdapter, what a ViewPager asks for its pages.
using System;
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object);

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }
}
