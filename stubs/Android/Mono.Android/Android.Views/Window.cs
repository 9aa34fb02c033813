// Stand-in for Mono.Android: Android.Views.Window, an activity's window: its decor view (holding the content) and flags.
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    public partial class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            var decor = new FrameLayout(context);
            Content = new FrameLayout(context);
            decor.AddView(Content);
            DecorView = decor;
        }

        public View DecorView { get; }

        /// <summary>The parent of SetContentView's views.</summary>
        internal FrameLayout Content { get; }

        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }
}
