/*
 * Supplies a fixed list of five category labels to a spinner. GetView and GetDropDownView share
 * GetLabelView, which differ only in the layout chosen when a new row must be inflated.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Runtime;

namespace com.cynotec.OBDNow
{
    class LabelAdapter : BaseAdapter
    {
        internal Context context;
        internal List<string> labels;

        internal LabelAdapter(Context context)
        {
            this.context = context;
            labels = new List<string> { "Economy", "Luxury", "Midrange", "Sedan", "SUV" };
        }

        #region Overrides

        public override int Count
        {
            get { return labels.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Always null; the label text is only exposed through the views.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetLabelView(position, convertView, parent, false);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetLabelView(position, convertView, parent, true);
        }

        #endregion

        /// <summary>
        /// Reuses convertView when one is given. Otherwise it inflates the dropdown or
        /// closed-spinner layout depending on the dropdown flag, then sets the label text for the
        /// position.
        /// </summary>
        public View GetLabelView(int position, View convertView, ViewGroup parent, bool dropdown)
        {
            LayoutInflater inflater = LayoutInflater.From(context);

            View view = convertView ?? inflater.Inflate(dropdown ? Resource.Layout.item_garage_spinner_dropdown : Resource.Layout.item_garage_spinner, parent, false);
            TextView classView = view.FindViewById<TextView>(Resource.Id.textView_spinnerItem);
            classView.Text = labels[position];
            
            return view;
        }
    }
}
