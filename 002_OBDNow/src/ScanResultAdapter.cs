/*
 * A RecyclerView adapter that lists scanned items in one of two layouts, chosen by DisplayMode at
 * construction. Rows report taps through a callback passed to each DetailViewHolder, which raises
 * ItemClick with the position. Row ids come from parsing each Title as hexadecimal, so Titles must
 * be unique hex strings. UpsertItem finds an existing row by Title with a binary search, so Items
 * must stay sorted by Title. It then rewrites the row's values, using mode-specific prefixes or
 * fallback text, and rebinds that row.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace com.cynotec.OBDNow
{
    internal class ScanResultAdapter : RecyclerView.Adapter
    {
        internal List<ItemDetails> Items;
        /// <summary>
        /// The selectable background is resolved only in Normal mode; in other modes this stays 0.
        /// </summary>
        internal int itemBackgroundResource;
        internal DisplayMode Mode;

        internal event EventHandler<int> ItemClick;

        protected readonly string TagText = ResourceStrings.Lookup(7160);
        internal TypedValue ThemeValue = new TypedValue();

        internal ScanResultAdapter(Activity activity, DisplayMode mode)
        {
            Items = new List<ItemDetails>();
            if (mode == DisplayMode.Normal)
            {
                // resolveRefs is true, so ResourceId points to the theme's selectable-background
                // drawable, which gives press feedback.
                activity.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, ThemeValue, true);
                itemBackgroundResource = ThemeValue.ResourceId;
            }
            Mode = mode;
            // Rows keep their ids across updates only because GetItemId derives each id from the
            // row's Title. RecyclerView requires this flag to be set before an observer is
            // attached, which is why it is set in the constructor.
            HasStableIds = true;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            LayoutInflater inflater = LayoutInflater.From(parent.Context);
            View itemView = null;
            if (Mode == DisplayMode.Normal)
            {
                itemView = inflater.Inflate(Resource.Layout.selected_pid_item, parent, false);
                itemView.SetBackgroundResource(itemBackgroundResource);
            }
            else if (Mode == DisplayMode.Detailed)
            {
                itemView = inflater.Inflate(Resource.Layout.selected_pid_item_alternate, parent, false);
            }
            // The Action routes a holder's click to OnItemClick, which raises ItemClick.
            return new DetailViewHolder(itemView, Mode, new Action<int>(OnItemClick));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            DetailViewHolder viewHolder = (DetailViewHolder)holder;
            ItemDetails item = Items[position];
            // Normal mode shows Title and Subtitle in two fields; Detailed mode joins them into
            // one field with a separator.
            if (Mode == DisplayMode.Normal)
            {
                viewHolder.FirstText.Text = item.Title;
                viewHolder.SecondText.Text = item.Subtitle;
            }
            else if (Mode == DisplayMode.Detailed)
            {
                viewHolder.SecondText.Text = item.title + ResourceStrings.Lookup(12417) + item.Subtitle;
            }
            viewHolder.FourthText.Text = item.Detail;
            // Code, Unit and Note are written only when the layout has that view and the value is
            // non-empty. UpsertItem fills empty values with placeholder text.
            if (viewHolder.FifthText != null && !string.IsNullOrEmpty(item.Code))
            {
                viewHolder.FifthText.Text = item.Code;
            }
            if (viewHolder.SixthText != null && !string.IsNullOrEmpty(item.Unit))
            {
                viewHolder.SixthText.Text = item.Unit;
            }
            if (viewHolder.SeventhText != null && !string.IsNullOrEmpty(item.Note))
            {
                viewHolder.SeventhText.Text = item.Note;
            }
            // Activated is cleared on every bind so a reused holder does not keep an earlier
            // activated state.
            viewHolder.ItemView.Activated = false;
        }

        public override long GetItemId(int position)
        {
            // Title is parsed as hexadecimal, e.g. "0C" gives 12. A Title that is not hex makes
            // Convert throw.
            return Convert.ToInt64(Items[position].Title, 16);
        }

        public override int ItemCount
        {
            get { return Items.Count; }
        }

        private void OnItemClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        internal void AddItem(ItemDetails item)
        {
            Items.Add(item);
            NotifyItemInserted(ItemCount - 1);
        }

        internal void UpsertItem(ItemDetails item)
        {
            // The search compares only Titles. A negative index means no row matched, and the
            // update is ignored rather than inserted.
            int index = Items.BinarySearch(item, new ItemIdComparer());
            if (index < 0)
            {
                return;
            }
            // Title is kept; only the displayed values change.
            Items[index].Subtitle = item.Subtitle;
            Items[index].Detail = item.Detail;
            if (Mode == DisplayMode.Normal)
            {
                // In Normal mode an empty Code, Unit or Note is replaced by the same placeholder
                // text.
                Items[index].Code = !string.IsNullOrEmpty(item.Code) ? item.Code : ResourceStrings.Lookup(10560);
                Items[index].Unit = !string.IsNullOrEmpty(item.Unit) ? item.Unit : ResourceStrings.Lookup(10560);
                Items[index].Note = !string.IsNullOrEmpty(item.Note) ? item.Note : ResourceStrings.Lookup(10560);
            }
            else if (Mode == DisplayMode.Detailed)
            {
                // In Detailed mode each value gets its own label prefix, or its own fallback text
                // when empty.
                Items[index].Code = !string.IsNullOrEmpty(item.Code) ? ResourceStrings.Lookup(7123) + item.Code : ResourceStrings.Lookup(7130);
                Items[index].Unit = !string.IsNullOrEmpty(item.Unit) ? ResourceStrings.Lookup(6950) + item.Unit : ResourceStrings.Lookup(6957);
                Items[index].Note = !string.IsNullOrEmpty(item.Note) ? ResourceStrings.Lookup(6969) + item.Note : ResourceStrings.Lookup(6944);
            }
            NotifyItemChanged(index);
        }

        internal ItemDetails GetItemAt(int position)
        {
            return Items[position];
        }

        internal void ClearItems()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        internal class ItemIdComparer : IComparer<ItemDetails>
        {
            public int Compare(ItemDetails x, ItemDetails y)
            {
                // Uses string.CompareTo, which is culture-sensitive, so Items must be ordered with
                // this same comparison for BinarySearch to find rows.
                return x.Title.CompareTo(y.Title);
            }
        }
    }
}
