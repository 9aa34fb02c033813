/*
 * Shows DetailRow entries as three-text rows of the ListViewItem layout, filled from Title,
 * Caption and Detail. GetView reuses recycled rows through a TextRowHolder stored in the row's
 * Tag, and AddItem and ClearItems edit the list and then call NotifyDataSetChanged. GetItem always
 * returns null and the row id is its position.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    internal class EntryListAdapter : Android.Widget.BaseAdapter
    {
        internal Activity Activity;
        /// <summary>
        /// Declared as IList but created as a List in the constructor; positions index it directly.
        /// </summary>
        internal IList<DetailRow> Items;

        internal EntryListAdapter(Activity context)
            : base()
        {
            this.Activity = context;
            this.Items = new List<DetailRow>();
        }

        public override int Count
        {
            get { return Items.Count; }
        }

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
            View view = convertView; // re-use an existing view, if one is available
            TextRowHolder holder = null;

            if (view != null)
            {
                // A recycled row without a TextRowHolder in Tag leaves holder null and is replaced
                // by a new inflation below.
                holder = (TextRowHolder)view.Tag;
            }

            if (holder == null)
            {
                view = Activity.LayoutInflater.Inflate(Resource.Layout.ListViewItem, parent, false);

                holder = new TextRowHolder
                {
                    LeftText = view.FindViewById<TextView>(Resource.Id.textViewTitle),
                    CenterText = view.FindViewById<TextView>(Resource.Id.textViewCaption),
                    RightText = view.FindViewById<TextView>(Resource.Id.textViewDetail)
                };

                // Stored so the next reuse of this row finds its three text views without
                // searching the layout.
                view.Tag = holder;
            }

            var item = Items[position];

            // All three texts are set on every call, including reuse, so no row shows an earlier
            // item's values.
            holder.LeftText.Text = item.Title;
            holder.CenterText.Text = item.Caption;
            holder.RightText.Text = item.Detail;
            return view;

        }

        internal void AddItem(DetailRow item)
        {
            this.Items.Add(item);
            NotifyDataSetChanged();
        }

        internal void ClearItems()
        {
            this.Items.Clear();
            NotifyDataSetChanged();
        }
    }
}
