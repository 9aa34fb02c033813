/*
 * Backs a list view with an in-memory list of InfoItem and shows each item's Name and Detail in a
 * two-line row. Each row is inflated once and reused through a holder kept in the view's Tag.
 * AddItem and ClearItems change the list and then notify the list view so it redraws.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    class ItemListAdapter4 : BaseAdapter
    {
        internal Activity hostActivity;
        internal IList<InfoItem> items;

        internal ItemListAdapter4(Activity context)
        {
            this.hostActivity = context;
            this.items = new List<InfoItem>();
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // The row id is simply its position in the list.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            SensorViewHolder holder = null;

            if (view != null)
            {
                holder = (SensorViewHolder)view.Tag;
            }

            // A row is inflated when no view is reused or when the reused view's Tag holds no
            // holder.
            if (holder == null)
            {
                // With attachToRoot false, the parent supplies layout params but the row is not
                // added; the list view adds it itself.
                view = hostActivity.LayoutInflater.Inflate(Resource.Layout.SearchResultElementView, parent, false);
                holder = new SensorViewHolder();
                holder.LabelText = view.FindViewById<TextView>(Resource.Id.bodytext);
                holder.ValueText = view.FindViewById<TextView>(Resource.Id.subtext);
                view.Tag = holder;
            }

            // for every row-change, capture what the new text should be
            InfoItem item = items[position];

            holder.LabelText.Text = item.Name;
            holder.ValueText.Text = item.Detail;

            return view;
        }

        internal void AddItem(InfoItem info)
        {
            this.items.Add(info);
            // Without this notification the list view would keep showing the old count and rows.
            NotifyDataSetChanged();
        }

        internal void ClearItems()
        {
            this.items.Clear();
            NotifyDataSetChanged();
        }
    }
}
