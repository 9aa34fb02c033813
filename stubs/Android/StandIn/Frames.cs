// Stand-in for Android's view root (host-only): the layout pass, run on the UI thread after a view asks for it.
// It gives each view of the shown windows a size (OnSizeChanged) and lets list views ask their adapters for their items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Views;

namespace Android.StandIn
{
    public static class Frames
    {
        public static int ScreenWidth { get; set; } = 1080;
        public static int ScreenHeight { get; set; } = 1920;

        static int scheduled;

        /// <summary>Roots of the windows attached (activities not yet destroyed, dialogs shown); only the shown ones are laid out.</summary>
        internal static readonly List<View> Windows = new List<View>();

        internal static void Schedule()
        {
            if (Android.OS.Looper.MainLooper != null && Interlocked.Exchange(ref scheduled, 1) == 0)
            {
                Host.Post(Run);
            }
        }

        /// <summary>Lays out every shown window now.</summary>
        public static void Run()
        {
            Interlocked.Exchange(ref scheduled, 0);
            foreach (var root in Screen.Windows().ToArray())
            {
                Layout(root, 0, 0, ScreenWidth, ScreenHeight);
            }
        }

        internal static void Attach(View root)
        {
            if (!Windows.Contains(root))
            {
                Windows.Add(root);
                root.DispatchAttached(true);
                Schedule();
            }
        }

        internal static void Detach(View root)
        {
            if (Windows.Remove(root))
            {
                root.DispatchAttached(false);
            }
        }

        /// <summary>The height of a text row, a toolbar or a bar (48 dp).</summary>
        const int RowHeight = 144;

        /// <summary>Gives a view its frame, then its children theirs: in a FrameLayout, DrawerLayout or ViewPager they lie on top of
        /// each other; elsewhere they stand in a column, text rows and bars one row high, the other views sharing the rest.</summary>
        static void Layout(View view, int left, int top, int width, int height)
        {
            if (view.Visibility == ViewStates.Gone)
            {
                width = height = 0;
            }
            view.SetFrame(left, top, width, height);
            view.OnLayoutPass();
            if (!(view is ViewGroup group))
            {
                return;
            }
            var children = group.Children.ToArray();
            if (group is Android.Widget.FrameLayout || group is Android.Support.V4.Widget.DrawerLayout || group is Android.Support.V4.View.ViewPager)
            {
                foreach (var child in children)
                {
                    var lp = child.LayoutParameters;
                    Layout(child, left, top, lp != null && lp.Width > 0 ? lp.Width : width, lp != null && lp.Height > 0 ? lp.Height : height);
                }
                return;
            }
            int Row(View c)
            {
                var lp = c.LayoutParameters;
                return c.Visibility == ViewStates.Gone ? 0
                    : lp != null && lp.Height > 0 ? lp.Height
                    : c is Android.Widget.TextView || c is Android.Widget.ProgressBar || c is Android.Widget.Spinner || c is Android.Support.V7.Widget.Toolbar ? RowHeight
                    : -1;
            }
            int fixedHeight = children.Select(Row).Where(h => h >= 0).Sum();
            int flexible = children.Count(c => Row(c) < 0);
            int share = flexible > 0 ? Math.Max(0, height - fixedHeight) / flexible : 0;
            int y = top;
            foreach (var child in children)
            {
                int h = Row(child) >= 0 ? Row(child) : share;
                var lp = child.LayoutParameters;
                Layout(child, left, y, lp != null && lp.Width > 0 ? lp.Width : width, h);
                y += h;
            }
        }
    }
}
