// Stand-in for Android Support v4: Android.Support.V4.Widget.DrawerLayout, the screen's content (first child) with a
// navigation drawer (the next child) that opens and closes; the screen dump shows the drawer only while it is open.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public partial class DrawerLayout : ViewGroup
    {
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        bool open;

        Android.Views.View Drawer => ChildCount > 1 ? GetChildAt(1) : null;

        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);

        public bool IsDrawerOpen(int gravity) => open;

        public bool IsDrawerOpen(Android.Views.View drawer) => open && drawer == Drawer;

        public void OpenDrawer(int gravity) => Set(true);

        public void CloseDrawer(int gravity) => Set(false);

        public void CloseDrawer(Android.Views.View drawerView) => Set(false);

        void Set(bool value)
        {
            if (open == value || Drawer == null)
            {
                return;
            }
            open = value;
            foreach (var l in listeners.ToArray())
            {
                if (open)
                {
                    l.OnDrawerOpened(Drawer);
                }
                else
                {
                    l.OnDrawerClosed(Drawer);
                }
            }
            RequestLayout();
        }

        internal override IEnumerable<Android.Views.View> ScreenChildren => open ? Children : Children.Take(1);

        internal override string ScreenText => open ? "(drawer open)" : "(drawer closed)";

        public partial interface IDrawerListener
        {
            void OnDrawerOpened(Android.Views.View drawerView);

            void OnDrawerClosed(Android.Views.View drawerView);
        }
    }
}
