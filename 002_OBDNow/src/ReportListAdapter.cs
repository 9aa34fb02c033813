/*
 * Binds ObdRecord entries to eight-field VINItem rows. GetView recycles rows via a
 * ReadoutHolderEight kept in each row's Tag and fills all eight text views from the record at that
 * position, putting "--" where Detail, Label or Note is missing. AddItem and ClearItems change the
 * list and then call NotifyDataSetChanged. GetItem returns null, and the typed record is read
 * through GetItemAt.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    internal class ReportListAdapter : Android.Widget.BaseAdapter
    {
        internal Activity Activity;
        internal List<ObdRecord> Items;

        internal ReportListAdapter(Activity context)
            : base()
        {
            this.Activity = context;
            Items = new List<ObdRecord>();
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
            // Row id equals position; it identifies a slot, not a record, and shifts after
            // ClearItems.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ReadoutHolderEight holder = null;

            if (view != null)
            {
                // Tag holds a ReadoutHolderEight only on rows inflated here; if it is missing the
                // row is inflated again.
                holder = (ReadoutHolderEight)view.Tag;
            }

            if (holder == null)
            {
                view = Activity.LayoutInflater.Inflate(Resource.Layout.VINItem, parent, false);

                holder = new ReadoutHolderEight
                {
                    First = view.FindViewById<TextView>(Resource.Id.textViewRecordCode),
                    Second = view.FindViewById<TextView>(Resource.Id.textViewRecordTitle),
                    Third = view.FindViewById<TextView>(Resource.Id.textViewCategory),
                    Fourth = view.FindViewById<TextView>(Resource.Id.textViewSource),
                    Fifth = view.FindViewById<TextView>(Resource.Id.textViewValue),
                    Sixth = view.FindViewById<TextView>(Resource.Id.textViewLabel),
                    Seventh = view.FindViewById<TextView>(Resource.Id.textViewNote),
                    Eighth = view.FindViewById<TextView>(Resource.Id.textViewReading)
                };

                // Stored so reused rows skip the eight FindViewById lookups.
                view.Tag = holder;
            }

            var item = Items[position];

            // Code, Title, Category, Source and Reading are copied as they are, with no
            // placeholder.
            holder.First.Text = item.Code;
            holder.Second.Text = item.Title;
            holder.Third.Text = item.Category;
            holder.Fourth.Text = item.Source;
            // IsNullOrEmpty treats null and "" alike: a Detail of "" or null shows "--", while " "
            // is kept as a space.
            holder.Fifth.Text = (String.IsNullOrEmpty(item.Detail) ? "--" : item.Detail);
            holder.Sixth.Text = (String.IsNullOrEmpty(item.Label) ? "--" : item.Label);
            holder.Seventh.Text = (String.IsNullOrEmpty(item.Note) ? "--" : item.Note);
            holder.Eighth.Text = item.Reading;
            return view;

        }

        internal void AddItem(ObdRecord item)
        {
            this.Items.Add(item);
            NotifyDataSetChanged();
        }

        internal void ClearItems()
        {
            this.Items.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Position must be in 0..Count-1, or List throws ArgumentOutOfRangeException.
        /// </summary>
        internal ObdRecord GetItemAt(int position)
        {
            return Items[position];
        }
    }
}
