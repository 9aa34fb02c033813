/*
 * Feeds a spinner with MessageHolder entries, showing only each entry's Label. GetView and
 * GetDropDownView both go through BuildView, which picks the closed-spinner or the dropdown layout
 * by the dropDown flag and inflates only when no recycled view is passed in. AddUniqueItem skips
 * labels already present, and it and ClearItems notify the spinner after changing the list.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using static Android.Widget.AdapterView;
using System;
using System.Runtime.CompilerServices;

namespace com.cynotec.OBDNow
{
    internal class DropDownAdapter : BaseAdapter
    {
        internal Context Context;
        internal List<MessageHolder> Items;

        internal DropDownAdapter(Context context)
            : base()
        {
            this.Context = context;
            this.Items = new List<MessageHolder>();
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
            return BuildView(position, convertView, parent, false);
        }
        
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return BuildView(position, convertView, parent, true);
        }

        /// <summary>
        /// No holder is cached here, so textViewReflashName is looked up on every call; the layout
        /// for either mode must contain that id.
        /// </summary>
        public View BuildView(int position, View convertView, ViewGroup parent, bool dropDown)
        {
            LayoutInflater inflater = LayoutInflater.From(Context);
            View view = convertView;
            if (view == null)
            {
                view = inflater.Inflate(dropDown ? Resource.Layout.ReflashSpinnerDropdownItem : Resource.Layout.ReflashSpinnerItem, parent, false);
            }

            view.FindViewById<TextView>(Resource.Id.textViewReflashName)
                .Text = Items[position].Label;
            return view;
        }
        internal void ClearItems()
        {
            this.Items.Clear();
            NotifyDataSetChanged();
        }

        internal void AddUniqueItem(MessageHolder item)
        {
            // Labels are compared with string ==, which is ordinal and case-sensitive: with
            // "Engine" listed, adding another "Engine" returns without change, but "engine" is
            // added. The earlier entry is kept, and no notification is sent for a skipped item.
            if (this.Items.Find(o => o.Label == item.Label) != null)
            {
                return;
            }

            this.Items.Add(item);
            NotifyDataSetChanged();
        }
    }
}
