/*
 * Backs a RecyclerView list of file records. Each row shows path, creation time, size in kilobytes
 * and a checkbox bound to the record's IsActive flag. Row clicks reach ItemClicked through the
 * SelectableRowHolder callback. Callers change the list only through AddItem, ClearItems and
 * ToggleSelection, each of which sends the matching change notification so the view stays in sync.
 */
using System;
using System.Collections.Generic;
using Android.Support;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Represents the adapter class for the <see cref="SelectableRowHolder"/>.
    /// </summary>
    class FileListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Backing store indexed by adapter position.
        /// </summary>
        internal List<FileRecord> Files;

        internal event EventHandler<int> ItemClicked;

        internal int BackgroundResourceId;
        internal TypedValue ThemeValue = new TypedValue();

        internal FileListAdapter(Android.App.Activity activity)
        {
            Files = new List<FileRecord>();

            // Resolves the theme's selectableItemBackground so every row gets the platform's
            // touch-feedback drawable.
            activity.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, ThemeValue, true);

            BackgroundResourceId = ThemeValue.ResourceId;
        }

        #region Overrides

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_obdDevice, parent, false);
            itemView.SetBackgroundResource(BackgroundResourceId);

            // The value the holder reports is forwarded as the clicked position.
            SelectableRowHolder itemViewHolder = new SelectableRowHolder(itemView, (view) => OnItemClicked(view));

            return itemViewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            SelectableRowHolder viewHolder = (SelectableRowHolder)holder;

            FileRecord fileRecord = Files[position];

            viewHolder.TitleText.Text = fileRecord.Path;
            viewHolder.SubtitleText.Text = fileRecord.CreatedAt.ToString();
            // Bytes are shown as kilobytes with two decimals, e.g. 2048 bytes gives "2.00kb".
            viewHolder.DetailText.Text = string.Format("{0:F2}kb", (double)fileRecord.Size / 1024);

            viewHolder.SelectBox.Checked = fileRecord.IsActive;

            // Recycled rows may still be activated from an earlier use, so the state is cleared on
            // each bind.
            viewHolder.ItemView.Activated = false;
        }

        public override int ItemCount
        {
            get { return Files.Count; }
        }

        #endregion

        internal void AddItem(FileRecord fileRecord)
        {
            Files.Add(fileRecord);
            // The new record is at the last index, so only that one insertion is reported.
            NotifyItemInserted(ItemCount - 1);
        }

        internal void ClearItems()
        {
            Files.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Flips IsActive on the stored record and rebinds that row so the checkbox reflects the
        /// new state.
        /// </summary>
        internal void ToggleSelection(int position)
        {
            FileRecord fileRecord = Files[position];
            bool toggled = !fileRecord.IsActive;
            fileRecord.IsActive = toggled;

            NotifyItemChanged(position);
        }

        internal FileRecord GetItemAt(int position)
        {
            return Files[position];
        }

        internal void OnItemClicked(int position)
        {
            if (ItemClicked != null)
                ItemClicked(this, position);
        }
    }
}
