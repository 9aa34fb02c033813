// Stand-in for Mono.Android: Android.Widget.AdapterView, a view whose items come from an adapter (ListView, Spinner):
// in the layout pass after a change it asks the adapter for every item's view, so that items can be read and clicked.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract partial class AdapterView : ViewGroup
    {
        BaseAdapter observed;
        bool dirty;
        readonly List<int> viewTypes = new List<int>();

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public virtual int SelectedItemPosition { get; internal set; } = -1;

        /// <summary>The adapter behind the view (ListView.Adapter, Spinner.Adapter).</summary>
        internal abstract IAdapter Items { get; }

        /// <summary>Called by the Adapter setters: watch the new adapter and fill the view at the next layout pass.</summary>
        internal void AdapterSet(object adapter)
        {
            if (observed != null)
            {
                observed.Changed -= MarkDirty;
            }
            observed = adapter as BaseAdapter;
            if (observed != null)
            {
                observed.Changed += MarkDirty;
            }
            RemoveAllViews();
            viewTypes.Clear();
            MarkDirty();
        }

        void MarkDirty()
        {
            dirty = true;
            RequestLayout();
        }

        /// <summary>Fills the view now if its adapter changed since the last fill.</summary>
        internal void FillIfChanged()
        {
            if (dirty)
            {
                dirty = false;
                Fill();
            }
        }

        internal override void OnLayoutPass() => FillIfChanged();

        /// <summary>Asks the adapter for the views shown (ListView: every item; Spinner: the selected one).</summary>
        internal virtual void Fill()
        {
            var items = Items;
            int count = items?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                int type = items.GetItemViewType(i);
                var old = i < ChildCount && viewTypes[i] == type ? GetChildAt(i) : null;
                var view = items.GetView(i, old, this);
                if (view != old)
                {
                    if (i < ChildCount)
                    {
                        RemoveViewAt(i);
                        viewTypes.RemoveAt(i);
                    }
                    if (view.Parent is ViewGroup p)
                    {
                        p.RemoveView(view);
                    }
                    AddView(view, i);
                    viewTypes.Insert(i, type);
                }
            }
            while (ChildCount > count)
            {
                RemoveViewAt(ChildCount - 1);
                viewTypes.RemoveAt(viewTypes.Count - 1);
            }
        }

        /// <summary>Clicks item <paramref name="position"/>, as a tap on it would.</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        internal void FireItemSelected(int position)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), position, Items?.GetItemId(position) ?? position));
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }
}
