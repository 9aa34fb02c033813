// Stand-in for Android Support v7: Android.Support.V7.Widget.RecyclerView, a list that asks its Adapter for a holder
// and binds it for every item (in the layout pass after a change), so that every item can be read and tapped.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        Adapter adapter;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        bool dirty;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool HasFixedSize { get; set; }

        /// <summary>The stand-in lays items out one under the other whatever the layout manager.</summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
            {
                this.adapter.Changed -= MarkDirty;
            }
            this.adapter = adapter;
            RemoveAllViews();
            holders.Clear();
            if (adapter != null)
            {
                adapter.Changed += MarkDirty;
            }
            MarkDirty();
        }

        public void SetItemAnimator(ItemAnimator animator)
        {
        }

        public void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);

        void MarkDirty()
        {
            dirty = true;
            RequestLayout();
        }

        /// <summary>Binds every item: holders are kept by position and made anew when the item's view type differs.</summary>
        internal override void OnLayoutPass()
        {
            if (!dirty || adapter == null)
            {
                return;
            }
            dirty = false;
            int count = adapter.ItemCount;
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                if (i >= holders.Count || holders[i].ItemViewType != type)
                {
                    var holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                    if (i < holders.Count)
                    {
                        RemoveView(holders[i].ItemView);
                        holders[i] = holder;
                    }
                    else
                    {
                        holders.Add(holder);
                    }
                    var lp = holder.ItemView.LayoutParameters;
                    holder.ItemView.LayoutParameters = lp as LayoutParams ?? new LayoutParams(lp?.Width ?? ViewGroup.LayoutParams.MatchParent, lp?.Height ?? ViewGroup.LayoutParams.WrapContent);
                    AddView(holder.ItemView, i);
                }
                holders[i].AdapterPosition = i;
                adapter.OnBindViewHolder(holders[i], i);
            }
            while (holders.Count > count)
            {
                RemoveView(holders[holders.Count - 1].ItemView);
                holders.RemoveAt(holders.Count - 1);
            }
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            internal event Action Changed;

            public abstract int ItemCount { get; }

            public bool HasStableIds { get; set; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public void NotifyDataSetChanged() => Changed?.Invoke();

            public void NotifyItemChanged(int position) => Changed?.Invoke();

            public void NotifyItemInserted(int position) => Changed?.Invoke();
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView), "itemView may not be null");
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;

            internal int ItemViewType;
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
        }

        public abstract partial class ItemAnimator : Java.Lang.Object
        {
        }

        public partial class State : Java.Lang.Object
        {
        }

        /// <summary>Draws between items; the stand-in paints no views, so OnDraw is not called.</summary>
        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }
        }

        public partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}
