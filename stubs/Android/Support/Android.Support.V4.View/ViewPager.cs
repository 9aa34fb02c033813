// Stand-in for Android Support v4: Android.Support.V4.View.ViewPager, shows one page of its adapter at a time; it asks
// the adapter for the current page and its neighbours (OffscreenPageLimit) and tells PageSelected when the page changes.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public partial class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current;
        readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();
        bool populating;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Changed -= Populate;
                    foreach (var p in pages)
                    {
                        adapter.DestroyItem(this, p.Key, p.Value);
                    }
                    adapter.FinishUpdate(this);
                    pages.Clear();
                }
                adapter = value;
                current = 0;
                if (adapter != null)
                {
                    adapter.Changed += Populate;
                    Populate();
                }
            }
        }

        public int CurrentItem
        {
            get => current;
            set
            {
                int page = adapter == null ? 0 : Math.Max(0, Math.Min(value, adapter.Count - 1));
                bool changed = page != current;
                current = page;
                Populate();
                if (changed)
                {
                    PageSelected?.Invoke(this, new PageSelectedEventArgs(page));
                }
            }
        }

        public int OffscreenPageLimit { get; set; } = 1;

        public int PageMargin { get; set; }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>Asks the adapter for the pages around the current one and lets go of the others.</summary>
        void Populate()
        {
            if (adapter == null || populating)
            {
                return;
            }
            populating = true;
            try
            {
                int count = adapter.Count;
                int first = Math.Max(0, current - OffscreenPageLimit), last = Math.Min(count - 1, current + OffscreenPageLimit);
                foreach (var p in pages.Where(p => p.Key < first || p.Key > last).ToList())
                {
                    adapter.DestroyItem(this, p.Key, p.Value);
                    pages.Remove(p.Key);
                }
                for (int i = first; i <= last; i++)
                {
                    if (!pages.ContainsKey(i))
                    {
                        pages[i] = adapter.InstantiateItem(this, i);
                    }
                }
                adapter.FinishUpdate(this);
            }
            finally
            {
                populating = false;
            }
        }

        /// <summary>The title of each page (TabLayout shows them).</summary>
        internal IEnumerable<string> PageTitles => adapter == null ? Enumerable.Empty<string>() : Enumerable.Range(0, adapter.Count).Select(i => adapter.GetPageTitleFormatted(i)?.ToString() ?? "page " + i);

        internal override IEnumerable<Android.Views.View> ScreenChildren
        {
            get
            {
                if (adapter == null || !pages.TryGetValue(current, out var page))
                {
                    return Enumerable.Empty<Android.Views.View>();
                }
                return Children.Where(v => adapter.IsViewFromObject(v, page));
            }
        }

        public partial class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}
