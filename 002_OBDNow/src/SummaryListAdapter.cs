/*
 * Fills PIDInfoItem rows from DetailRow entries, Title in one text view and Summary in the other.
 * GetView reuses a PairRowHolder stored in each row's Tag, and AddItem and ClearItems change the
 * list and then notify the list view. GetItem returns null and row ids are positions.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    internal class SummaryListAdapter : BaseAdapter
    {
        internal Activity Activity;
        internal List<DetailRow> Items;

        internal SummaryListAdapter(Activity context)
            : base()
        {
            this.Activity = context;
            Items = new List<DetailRow>();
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
            View view = convertView;
            PairRowHolder holder = null;

            if (view != null)
            {
                // A recycled row whose Tag holds no PairRowHolder gives a null holder and is
                // inflated anew below.
                holder = (PairRowHolder)view.Tag;
            }

            if (holder == null)
            {
                view = Activity.LayoutInflater.Inflate(Resource.Layout.PIDInfoItem, parent, false);

                holder = new PairRowHolder
                {
                    KeyText = view.FindViewById<TextView>(Resource.Id.textViewTitle),
                    ValueText = view.FindViewById<TextView>(Resource.Id.textViewSummary)
                };


                // Caching the two views spares the lookups when the row is reused.
                view.Tag = holder;
            }

            var item = Items[position];


            // Both texts are written on every call, so a reused row drops its earlier values.
            holder.KeyText.Text = item.Title;
            holder.ValueText.Text = item.Summary;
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
