// Stand-in for Android's view root (host-only): the layout pass, run on the UI thread after a view asks for it.
// It gives each view of the shown windows a size (OnSizeChanged) and lets list views ask their adapters for their items.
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

        static void Layout(View view, int left, int top, int width, int height)
        {
            if (view.Visibility == ViewStates.Gone)
            {
                width = height = 0;
            }
            view.SetFrame(left, top, width, height);
            view.OnLayoutPass();
            if (view is ViewGroup group)
            {
                var shown = group.Children.Where(c => c.Visibility != ViewStates.Gone).ToList();
                int innerWidth = width;
                int innerHeight = height;
                int y = top;
                foreach (var child in group.Children.ToArray())
                {
                    var lp = child.LayoutParameters;
                    int w = lp != null && lp.Width > 0 ? lp.Width : innerWidth;
                    int h = lp != null && lp.Height > 0 ? lp.Height : lp != null && lp.Height == ViewGroup.LayoutParams.MatchParent || shown.Count == 0 ? innerHeight : innerHeight / shown.Count;
                    Layout(child, left, y, w, h);
                }
            }
        }
    }
}
