// Stand-in for Android Support v7: Android.Support.V7.Widget.Toolbar, the bar in the layout that the activity makes
// its action bar: it shows the title (and the home button) and holds the views the app adds.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public partial class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Title { get; set; }

        internal bool HomeAsUp { get; set; }

        internal override string ScreenText => (HomeAsUp ? "[home] " : "") + "\"" + Title + "\"";
    }
}
