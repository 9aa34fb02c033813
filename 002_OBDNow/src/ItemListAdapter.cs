/*
 * Shows a list of ItemDetails as two-line rows in a ListView-style BaseAdapter. Row views are
 * reused through a ViewHolder2 stored in the view's Tag.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.App;

namespace com.cynotec.OBDNow
{
    class ItemListAdapter : BaseAdapter
    {
        internal Activity activity;
        internal IList<ItemDetails> items;

        internal ItemListAdapter(Activity activity)
        {
            this.activity = activity;
            this.items = new List<ItemDetails>();
        }

        #region Overrides

        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Always null; callers read entries through GetItemAt instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolder2 viewHolder = null;

            // A recycled view carries its holder in Tag. If there is none, a fresh row is inflated
            // and a holder is attached.
            if (view != null)
            {
                viewHolder = (ViewHolder2)view.Tag;
            }

            if (viewHolder == null)
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.row_troubleCode, parent, false);

                viewHolder = new ViewHolder2();

                viewHolder.ValueText = view.FindViewById<TextView>(Resource.Id.textView_source);
                viewHolder.DescriptionText = view.FindViewById<TextView>(Resource.Id.textView_code);
                view.Tag = viewHolder;
            }

            ItemDetails item = items[position];

            // Title goes into the textView_source field and Subtitle into textView_code.
            viewHolder.ValueText.Text = item.Title;
            viewHolder.DescriptionText.Text = item.Subtitle;

            return view;
        }

        #endregion

        internal void AddItem(ItemDetails item)
        {
            items.Add(item);
            // Any addition triggers a full refresh of the list.
            NotifyDataSetChanged();
        }

        internal ItemDetails GetItemAt(int position)
        {
            return items[position];
        }
    }
}
