/*
 * Binds a list of FieldRecord entries to rows of the TroubleCodeItem layout, six text views per
 * row. AddItem and ClearItems change the backing list and then call NotifyDataSetChanged so the
 * attached list view redraws. GetView reuses recycled rows through a ReadoutHolderSix kept in each
 * row's Tag. GetItem always returns null, so the typed record at a position is read through
 * GetItemAt.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    internal class DetailListAdapter : BaseAdapter
    {
        internal Activity Activity;
        /// <summary>
        /// Backing list; its order is the display order, and a position indexes into it directly.
        /// </summary>
        internal List<FieldRecord> Items;

        internal DetailListAdapter(Activity context)
            : base()
        {
            this.Activity = context;
            Items = new List<FieldRecord>();
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// The row id is just the position, so an id follows the slot, not the record, across
        /// inserts and clears.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ReadoutHolderSix holder = null;

            if (view != null)
            {
                // Only rows inflated below carry a ReadoutHolderSix in Tag; a recycled row without
                // one leaves holder null and gets a fresh inflation.
                holder = (ReadoutHolderSix)view.Tag;
            }

            if (holder == null)
            {
                view = Activity.LayoutInflater.Inflate(Resource.Layout.TroubleCodeItem, parent, false);

                holder = new ReadoutHolderSix
                {
                    First = view.FindViewById<TextView>(Resource.Id.textViewCode),
                    Second = view.FindViewById<TextView>(Resource.Id.textViewTitle),
                    Third = view.FindViewById<TextView>(Resource.Id.textViewValue),
                    Fourth = view.FindViewById<TextView>(Resource.Id.textViewFormat),
                    Fifth = view.FindViewById<TextView>(Resource.Id.textViewUnit),
                    Sixth = view.FindViewById<TextView>(Resource.Id.textViewDescription)
                };


                // Caching the holder in Tag lets later calls for this row skip the six
                // FindViewById lookups.
                view.Tag = holder;
            }

            var item = Items[position];

            

            holder.First.Text = item.Id;
            holder.Second.Text = item.Name;
            holder.Third.Text = item.Type;
            holder.Fourth.Text = item.Format;
            // A null Unit is written as empty text rather than skipped, so a recycled row never
            // keeps the previous record's unit.
            if (item.Unit != null)
            {
                holder.Fifth.Text = item.Unit;
            }
            else
            {
                holder.Fifth.Text = string.Empty;
            }
            // Same reset for Description, for the same reason.
            if (item.Description != null)
            {
                holder.Sixth.Text = item.Description;
            }
            else
            {
                holder.Sixth.Text = string.Empty;
            }
            return view;

        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a position outside 0..Count-1.
        /// </summary>
        internal FieldRecord GetItemAt(int position)
        {
            return Items[position];
        }

        internal void AddItem(FieldRecord item)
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
