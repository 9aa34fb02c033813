/*
 * Lists LabelPair entries in a RecyclerView using ShopSearchItem rows held by
 * TitleValueViewHolder, writing Code into TitleView and Description into ValueView. Items is the
 * only state; AddRecord and ClearRecords edit it and send the matching change notice, while
 * Records exposes it.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    internal class RecordListAdapter : RecyclerView.Adapter
    {
        internal List<LabelPair> Items;
        /// <summary>
        /// Same instance as Items; adding through it bypasses NotifyItemInserted and the view is
        /// not told.
        /// </summary>
        public List<LabelPair> Records
        {
            get
            {
                return Items;
            }
        }

        protected readonly string Subtitle = nameof(RecordAdapter);

        internal RecordListAdapter()
            : base()
        {
            Items = new List<LabelPair>();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ShopSearchItem, parent, false);
            var vh = new TitleValueViewHolder(view);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // RecyclerView hands back holders built by OnCreateViewHolder above, so the cast
            // yields a TitleValueViewHolder.
            var view = holder as TitleValueViewHolder;

            var item = Items[position];

            view.TitleView.Text = item.Code;
            view.ValueView.Text = item.Description;
        }

        public override int ItemCount
        {
            get
            {
                return Items.Count;
            }
        }

        internal void AddRecord(LabelPair record)
        {
            Items.Add(record);
            // Index of the appended record: an empty list grows to 1 and position 0 is announced.
            NotifyItemInserted(this.ItemCount - 1);
        }

        internal void ClearRecords()
        {
            Items.Clear();
            // Clearing removes every position, so one full data-set notice replaces per-item
            // removals.
            NotifyDataSetChanged();
        }
    }
}
