/*
 * Backs a list view with `ItemDetails` rows, each showing a title, subtitle and detail. Rows are
 * reused through a holder kept in the view's tag, so child views are looked up once per inflated
 * row. Items are added only when no existing item shares the title, and every change notifies the
 * list so it redraws.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    class ItemListAdapter2 : BaseAdapter
    {
        internal Activity HostActivity;
        /// <summary>
        /// Position in this list is both the row position and the row id.
        /// </summary>
        internal List<ItemDetails> Items;

        internal ItemListAdapter2(Activity context)
        {
            this.HostActivity = context;
            Items = new List<ItemDetails>();
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Items are not exposed as Java objects, so callers read `Items` directly.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            SimpleRowHolder holder = null;

            // A recycled view without a holder tag is treated like no view, and a fresh row is
            // inflated.
            if (view != null) 
		        holder = (SimpleRowHolder)view.Tag;

            if (holder == null)
            {
                // Inflated with `attachToRoot` false, so the list view adds the row itself.
                view = HostActivity.LayoutInflater.Inflate(Resource.Layout.SettingsCategoryView, parent, false);
                holder = new SimpleRowHolder();
                holder.TitleText = (TextView)view.FindViewById(Resource.Id.txvSettingCaption);
                holder.ValueText = (TextView)view.FindViewById(Resource.Id.txvSettingSummary);
                holder.DetailText = (TextView)view.FindViewById(Resource.Id.pidValue_TextView);
                view.Tag = holder;
            }
            // The holder's text views are filled on every call, because a reused row may still
            // show another item's text.
            var item = Items[position];

            holder.TitleText.Text = item.Title;
            holder.ValueText.Text = item.Subtitle;
            holder.DetailText.Text = item.Detail;

            return view;
        }

        /// <summary>
        /// Duplicates are matched by `Title` alone. A second item with the same title is dropped
        /// even if its other fields differ, and no redraw is triggered.
        /// </summary>
        internal void AddItemIfAbsent(ItemDetails item)
        {
            if (Items.Find(existing => existing.Title == item.Title) == null)
            {
                Items.Add(item);
                NotifyDataSetChanged();
            }
        }

        internal void ClearItems()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }
    }
}
