// Stand-in for Mono.Android: Android.Views.View, a node of the view tree with its id, visibility, texts and clicks.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        ViewStates visibility = ViewStates.Visible;
        EventHandler click;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
        }

        public View(IntPtr javaReference, JniHandleOwnership transfer) : this(Android.App.Application.Context)
        {
        }

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public virtual int Id { get; set; }

        public IViewParent Parent { get; internal set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                RequestLayout();
            }
        }

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public bool Activated { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Drawable Background { get; set; }

        /// <summary>The background colour as ARGB (for the screen dump); 0 when none was set.</summary>
        internal int BackgroundColor { get; private set; }

        public void SetBackgroundColor(Color color)
        {
            BackgroundColor = color.ToArgb();
        }

        public void SetBackgroundResource(int resid)
        {
            Background = new Drawable(resid);
        }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        /// <summary>The stand-in's views have no padding.</summary>
        public int PaddingLeft => 0;
        public int PaddingTop => 0;
        public int PaddingRight => 0;
        public int PaddingBottom => 0;

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Bottom => Top + Height;

        /// <summary>Gives the view its place (the stand-in's layout pass); tells it when its size changed.</summary>
        internal void SetFrame(int left, int top, int width, int height)
        {
            int oldw = Width, oldh = Height;
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            if (oldw != width || oldh != height)
            {
                OnSizeChanged(width, height, oldw, oldh);
            }
        }

        /// <summary>Whether the view is in a window that the host shows.</summary>
        public bool IsAttachedToWindow { get; private set; }

        internal virtual void DispatchAttached(bool attached)
        {
            if (IsAttachedToWindow == attached)
            {
                return;
            }
            IsAttachedToWindow = attached;
            if (attached)
            {
                RequestLayout();
            }
            else
            {
                OnDetachedFromWindow();
            }
        }

        public event EventHandler Click
        {
            add
            {
                Clickable = true;
                click += value;
            }
            remove
            {
                click -= value;
            }
        }

        /// <summary>What a click does while the app set no Click handler (a dialog's button presses and dismisses).</summary>
        internal Action DefaultClick;

        internal bool HasClickHandler => click != null || DefaultClick != null;

        /// <summary>Calls the view's click handler, as a tap would.</summary>
        public virtual bool PerformClick()
        {
            if (click != null)
            {
                click(this, EventArgs.Empty);
                return true;
            }
            if (DefaultClick != null)
            {
                DefaultClick();
                return true;
            }
            return false;
        }

        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        /// <summary>Set by Invalidate: the next layout pass redraws the view (as Android redraws only invalidated views).</summary>
        internal bool Invalidated { get; set; }

        public void Invalidate()
        {
            Invalidated = true;
            RequestLayout();
        }

        /// <summary>Asks for a layout pass; as on Android, only the UI thread may touch a view that is in a window.</summary>
        public void RequestLayout()
        {
            if (IsAttachedToWindow)
            {
                if (!StandIn.Host.OnUiThread)
                {
                    throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views.");
                }
                StandIn.Frames.Schedule();
            }
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        protected virtual void OnDetachedFromWindow()
        {
        }

        /// <summary>Called in each layout pass before the children are laid out (list views fill themselves from their adapters here).</summary>
        internal virtual void OnLayoutPass()
        {
        }

        /// <summary>The views a screen dump shows under this one (a ViewPager shows its current page only...).</summary>
        internal virtual IEnumerable<View> ScreenChildren => Array.Empty<View>();

        /// <summary>The text a tap by text finds the view by (a TextView's text).</summary>
        internal virtual string Label => null;

        /// <summary>What a screen dump says of this view after its class and id: its text, state...</summary>
        internal virtual string ScreenText => null;
    }
}
