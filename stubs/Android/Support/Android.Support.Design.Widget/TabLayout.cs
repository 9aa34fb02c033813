// Stand-in for Android Support Design: Android.Support.Design.Widget.TabLayout, a row of tabs, one per page of a
// ViewPager (titled by its adapter); tapping a tab shows its page.
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    public partial class TabLayout : LinearLayout
    {
        public const int GravityFill = 0;
        public const int ModeScrollable = 0;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int TabGravity { get; set; }

        public int TabMode { get; set; }

        public void SetSelectedTabIndicatorColor(int color)
        {
        }

        public void SetTabTextColors(int normalColor, int selectedColor)
        {
        }

        public void SetupWithViewPager(ViewPager viewPager)
        {
            RemoveAllViews();
            int position = 0;
            foreach (var title in viewPager.PageTitles)
            {
                int page = position++;
                var tab = new TextView(Context) { Text = title };
                tab.Click += (sender, e) => viewPager.CurrentItem = page;
                AddView(tab);
            }
        }
    }
}
