/*
 * Presents ObdVehicleInfo entries in VIRTUSItem rows of seven text views, filled from Make, Model,
 * Year, Engine, Fuel, Transmission and Region. Recycled rows are reused through a
 * ReadoutHolderSeven in the view's Tag, so view lookups happen once per inflated row. Changes go
 * through AddItem and ClearItems, each followed by NotifyDataSetChanged; GetItem gives null, and
 * GetItemAt returns the typed entry.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace com.cynotec.OBDNow
{
    internal class ResultListAdapter : Android.Widget.BaseAdapter
    {
        internal Activity Activity;
        internal List<ObdVehicleInfo> Items;

        internal ResultListAdapter(Activity context)
            : base()
        {
            this.Activity = context;
            Items = new List<ObdVehicleInfo>();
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
            ReadoutHolderSeven holder = null;

            if (view != null)
            {
                holder = (ReadoutHolderSeven)view.Tag;
            }

            if (holder == null)
            {
                // With attachToRoot false, parent supplies only layout parameters; the list view
                // adds the returned row itself.
                view = Activity.LayoutInflater.Inflate(Resource.Layout.VIRTUSItem, parent, false);

                holder = new ReadoutHolderSeven
                {
                    First = view.FindViewById<TextView>(Resource.Id.textViewCode),
                    Second = view.FindViewById<TextView>(Resource.Id.textViewModel),
                    Third = view.FindViewById<TextView>(Resource.Id.textViewYear),
                    Fourth = view.FindViewById<TextView>(Resource.Id.textViewEngine),
                    Fifth = view.FindViewById<TextView>(Resource.Id.textViewUnit),
                    Sixth = view.FindViewById<TextView>(Resource.Id.textViewDescription),
                    Seventh = view.FindViewById<TextView>(Resource.Id.textViewReading)
                };

                // Keeps the seven looked-up views with the row for its next reuse.
                view.Tag = holder;
            }

            var item = Items[position];

            // Fields and view ids pair by holder order, not by name: Make goes to textViewCode,
            // Fuel to textViewUnit and Transmission to textViewDescription.
            holder.First.Text = item.Make;
            holder.Second.Text = item.Model;
            holder.Third.Text = item.Year;
            // Only Engine, Fuel and Transmission get the "--" placeholder for null or empty
            // values; Make, Model, Year and Region are shown as given.
            holder.Fourth.Text = (String.IsNullOrEmpty(item.Engine) ? "--" : item.Engine);
            holder.Fifth.Text = (String.IsNullOrEmpty(item.Fuel) ? "--" : item.Fuel);
            holder.Sixth.Text = (String.IsNullOrEmpty(item.Transmission) ? "--" : item.Transmission);
            holder.Seventh.Text = item.Region;
            return view;

        }

        internal void AddItem(ObdVehicleInfo item)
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
        /// Position must lie within 0..Count-1; otherwise List throws ArgumentOutOfRangeException.
        /// </summary>
        internal ObdVehicleInfo GetItemAt(int position)
        {
            return Items[position];
        }
    }
}
