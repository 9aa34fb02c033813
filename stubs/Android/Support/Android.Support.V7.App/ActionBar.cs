// Stand-in for Android Support v7: Android.Support.V7.App.ActionBar, the bar at the top with the screen's title
// (shown in its Toolbar when the activity gave one).
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;

namespace Android.Support.V7.App
{
    public partial class ActionBar : Java.Lang.Object
    {
        readonly Toolbar toolbar;
        string title;

        internal ActionBar(Android.App.Activity activity, Toolbar toolbar)
        {
            this.toolbar = toolbar;
            ThemedContext = activity;
            Title = activity.Title;
        }

        public string Title
        {
            get => toolbar != null ? toolbar.Title : title;
            set
            {
                title = value;
                if (toolbar != null)
                {
                    toolbar.Title = value;
                }
            }
        }

        public Context ThemedContext { get; }

        internal bool IsShowing { get; private set; } = true;

        internal bool HomeAsUp { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            HomeAsUp = showHomeAsUp;
            if (toolbar != null)
            {
                toolbar.HomeAsUp = showHomeAsUp;
            }
        }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void Hide()
        {
            IsShowing = false;
            if (toolbar != null)
            {
                toolbar.Visibility = ViewStates.Gone;
            }
        }

        public void Show()
        {
            IsShowing = true;
            if (toolbar != null)
            {
                toolbar.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>The window's own action bar in the screen dump (a Toolbar shows itself among the views).</summary>
        internal string ScreenText => toolbar != null || !IsShowing ? null : (HomeAsUp ? "[home] " : "") + Title;

        public partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}
