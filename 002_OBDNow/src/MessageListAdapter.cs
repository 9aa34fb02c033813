/*
 * Shows RequestRecord entries in a list view, each row joining FirstText and SecondText with a
 * looked-up separator in one label. AddMessage wraps a device and two strings in a new record,
 * appends it and notifies the list view; ClearMessages empties the list and notifies it the same
 * way. Callers read the record at a row through the indexer. Rows reuse their inflated view
 * through a ViewHolder3 kept in the Tag.
 */
using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    class MessageListAdapter : BaseAdapter
    {
        internal Activity hostActivity;
        internal IList<RequestRecord> messages;

        internal MessageListAdapter(Activity context) : base()
        {
            this.hostActivity = context;
            this.messages = CreateList();
        }

        internal List<RequestRecord> CreateList()
        {
            return new List<RequestRecord>();
        }

        public override int Count
        {
            get { return messages.Count; }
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
            ViewHolder3 holder = null;

            // A reused view whose Tag holds no holder falls through to the inflation below.
            if (view != null)
            {
                holder = (ViewHolder3)view.Tag;
            }

            if (holder == null)
            {
                view = hostActivity.LayoutInflater.Inflate(Resource.Layout.StreamingPackageEntryView, parent, false);
                holder = new ViewHolder3();
                holder.Label = view.FindViewById<TextView>(Resource.Id.PackageLabel);
                view.Tag = holder;
            }

            RequestRecord info = messages[position];
            string firstText, secondText;

            firstText = info.FirstText;
            secondText = info.SecondText;

            // For example, FirstText "A" and SecondText "B" show as A, then the separator, then B,
            // all in one label.
            holder.Label.Text = firstText + ResourceStrings.Lookup(12417) + secondText;
            
            return view;
        }

        internal RequestRecord this[int position]
        {
            // A position outside 0 to Count-1 throws ArgumentOutOfRangeException from the
            // underlying List.
            get { return messages[position]; }
        }

        internal void AddMessage(Device2 source, string firstText, string secondText)
        {
            RequestRecord record = new RequestRecord(source, firstText, secondText);
            // Records are appended at the end, so rows appear in the order they were added.
            messages.Add(record);
            NotifyDataSetChanged();
        }

        internal void ClearMessages()
        {
            messages.Clear();
            NotifyDataSetChanged();
        }
    }
}
