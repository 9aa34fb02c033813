/*
 * Feeds a RecyclerView with FileRecord rows showing each record's path, creation time and size in
 * kilobytes. Taps are reported through ItemSelected as the row position. AddEntry and ClearEntries
 * change the backing Entries list and send the matching change notification, so the view stays in
 * step with the data. The row background comes from the theme's selectable-item attribute and is
 * resolved once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.App;
using Java.IO;
using System.IO;

namespace com.cynotec.OBDNow {
    class LogListAdapter: RecyclerView.Adapter {


        internal List<FileRecord> Entries;
        internal event EventHandler<int> ItemSelected;

        internal TypedValue ThemeValue = new TypedValue();

        internal int BackgroundResource;
        internal LogListAdapter(Activity activity) {
            Entries = new List<FileRecord>();
            
            // Passing true resolves through references, so ThemeValue.ResourceId holds a drawable
            // id that SetBackgroundResource can use.
            activity.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, ThemeValue, true);
            BackgroundResource = ThemeValue.ResourceId;
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.row, parent, false);
            itemView.SetBackgroundResource(BackgroundResource);
            // The holder gets RaiseItemSelected as a callback that takes the row position.
            return new DtcViewHolder(itemView, RaiseItemSelected);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
            // Every holder comes from OnCreateViewHolder, so the cast yields a DtcViewHolder.
            DtcViewHolder vh = holder as DtcViewHolder;

            // Load the display name, date and size values from the entry.
            var entry = Entries[position];
            vh.CodeText.Text = entry.Path;
            vh.DescriptionText.Text = entry.CreatedAt.ToString();
            // Dividing by 1024d forces floating-point division; for example, 1536 bytes gives 1.5,
            // which the looked-up format string then renders.
            vh.StatusText.Text = string.Format(ResourceStrings.Lookup(13358), entry.Size / 1024d);

            //make sure the deafult stte is  not activated when they are  scrolled off the screen.
            vh.ItemView.Activated = false;
        }

        public override int ItemCount {
            get {                
                return Entries.Count; }
        }

        internal void RaiseItemSelected(int position) {
            // With no subscriber, the selection is silently dropped.
            if (ItemSelected != null) {
                ItemSelected(this, position);
            }
        }


        internal void AddEntry(FileRecord entry) {
           Entries.Add(entry);
            // The notification is sent after Add, so ItemCount - 1 is the index of the row just
            // inserted.
            NotifyItemInserted(ItemCount - 1);

        }

        internal void ClearEntries() {
            Entries.Clear();
            // Every row is gone, so a full refresh is signalled rather than per-item removals.
            NotifyDataSetChanged();

        }


        /// <summary>
        /// An index outside Entries throws ArgumentOutOfRangeException.
        /// </summary>
        internal FileRecord GetEntry(int index) {
            return Entries[index];
        }
    }
}
