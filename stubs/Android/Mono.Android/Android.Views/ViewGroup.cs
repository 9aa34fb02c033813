// Stand-in for Mono.Android: Android.Views.ViewGroup, a view that holds child views.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract partial class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public int IndexOfChild(View child) => children.IndexOf(child);

        public void AddView(View child) => AddView(child, -1, child.LayoutParameters);

        public void AddView(View child, int index) => AddView(child, index, child.LayoutParameters);

        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.LayoutParameters = @params ?? child.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
            child.Parent = this;
            if (IsAttachedToWindow)
            {
                child.DispatchAttached(true);
            }
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            RemoveViewAt(children.IndexOf(view));
        }

        public virtual void RemoveViewAt(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                return;
            }
            var child = children[index];
            children.RemoveAt(index);
            child.Parent = null;
            child.DispatchAttached(false);
            RequestLayout();
        }

        public virtual void RemoveAllViews()
        {
            while (children.Count > 0)
            {
                RemoveViewAt(children.Count - 1);
            }
        }

        internal IReadOnlyList<View> Children => children;

        internal override void DispatchAttached(bool attached)
        {
            base.DispatchAttached(attached);
            foreach (var child in children.ToArray())
            {
                child.DispatchAttached(attached);
            }
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }
            foreach (var child in children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal override IEnumerable<View> ScreenChildren => children;

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int BottomMargin { get; set; }
        }
    }
}
