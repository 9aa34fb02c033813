/*
 * Backs a single-choice list in which each string in Items becomes a row with a label and a radio
 * button, and only the row at SelectedIndex shows as checked. Setting CheckedPosition stores the
 * index and calls NotifyDataSetChanged so that visible rows redraw; writing SelectedIndex directly
 * does not refresh them. Row views are recycled, with their child views cached in a holder kept in
 * the view's Tag.
 */
using System;
using Android.App;
using Android.Content;

using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using Android.Graphics;

using Android.Util;



using Android.Media;
using Java.Lang;


using Android.Support.V4.App;

using Xamarin.InAppBilling;


using System.Diagnostics;
using Activity = Android.App.Activity;
using Newtonsoft.Json;
using SkiaSharp;


namespace com.cynotec.OBDNow {
    class RadioListAdapter: BaseAdapter {

        internal Activity Activity;
        internal string[] Items;
        internal int SelectedIndex;

        public int CheckedPosition {
            get { return SelectedIndex; }
            set { SelectedIndex = value; NotifyDataSetChanged(); }
        }

        internal RadioListAdapter(Activity activity, string[] items, int selectedIndex) {
            Activity = activity;
            Items = items;
            SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Items must be non-null, and the row count tracks the array's length.
        /// </summary>
        public override int Count => Items.Length;


        /// <summary>
        /// No item object is exposed; the row text lives only in Items.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) {
            return null;
        }

        /// <summary>
        /// The row id is simply its position.
        /// </summary>
        public override long GetItemId(int position) {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            var item = Items[position];

            View view = convertView;
            OptionViewHolder h = null;

            // A recycled view carries its holder in Tag. A view whose Tag is empty falls through
            // to a fresh inflate below.
            if (view != null) {
                h = (OptionViewHolder)view.Tag;
            }

            if (h == null) {
                view = Activity.LayoutInflater.Inflate(Resource.Layout.HybridDistance, parent, false);
                h = new OptionViewHolder {
                    Label = view.FindViewById<TextView>(Resource.Id.hybriddistancetext),
                    Radio = view.FindViewById<RadioButton>(Resource.Id.hybridDistanceButton)
                }

                ;

                view.Tag = h;
            }

            h.Label.Text = item;
            // The check compares against position, so a SelectedIndex of -1, or one at or beyond
            // Count, leaves every radio unchecked.
            h.Radio.Checked = SelectedIndex == position ? true : false;

            return view;
        }
    }

}
