/*
 * List adapter that keeps RequestRecord entries in memory and renders each as a single text row.
 * Rows are reused through a ViewHolder3 stored in the view's Tag, so inflation and FindViewById
 * run only for new rows. AddItem and Clear4 change the list and then call NotifyDataSetChanged so
 * the list redraws. The file also declares an EventArgs type that carries an IBinder.
 */
using Android.App;
using Android.Widget;
using Android.Views;

using System;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    [Android.Runtime.PreserveAttribute(AllMembers = true)]
    class EntryListAdapter3: BaseAdapter
    {
        internal Activity activity;
        internal IList<RequestRecord> items; 

        internal EntryListAdapter3(Activity ctx)
        {
            this.activity = ctx;
            this.items = this.CreateItems();
        }

        internal List<RequestRecord> CreateItems()
        {
            return new List<RequestRecord>();
        }

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Always returns null; records are read through the indexer instead.
            return null;
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the id, so an id can point to a different record after
            // AddItem or Clear4.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View retView = convertView;
            ViewHolder3 holder = null;

            if (retView != null)
            {
                // A recycled view whose Tag holds no holder falls through to the inflation below.
                holder = (ViewHolder3)retView.Tag;
            }

            if (holder == null)
            {
                // With attachToRoot false, parent supplies only the layout parameters; the list
                // attaches the row itself.
                retView = activity.LayoutInflater.Inflate(Resource.Layout.OBDResponseItem, parent, false);
                holder = new ViewHolder3(); //create ViewHolder class object

                holder.Label = (TextView)retView.FindViewById(Resource.Id.obdResponse_TextView);

                //Store the Above Cached Views
                retView.Tag = holder;
            }

            //Accessing Resources from the List Items
            var item = items[position];

            // The row text is FirstText and SecondText joined by a resource string.
            holder.Label.Text = item.FirstText + ResourceStrings.Lookup(12417) + item.SecondText;
            
            return retView;
        }

        //Array List Item
        internal RequestRecord this[int position]
        {
            get { return items[position]; }
        }

        //Store All The List Item Objects
        internal void AddItem(Device2 device, string firstText, string secondText)
        {
            var record = new RequestRecord(device, firstText, secondText);
            items.Add(record);

            NotifyDataSetChanged();
        }

        internal void Clear4()
        {
            items.Clear();
            NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in a view's Tag.
    /// </summary>
    class ViewHolder3 : Java.Lang.Object
    {
        //Class to Represent the View Objects on the List Item Layout
        public TextView Label { get; set; }
    }

    [Android.Runtime.Preserve(AllMembers = true)]
    public class ServiceConnectedEventArgs : EventArgs
    {
        public Android.OS.IBinder Binder { get; set; }
    }
}
