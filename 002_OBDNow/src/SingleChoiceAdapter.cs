/*
 * Shows an array of strings as radio-button rows where only the row at the selected index is
 * checked. Setting `SelectedPosition` redraws the list so the check moves to the new row.
 */
using Android.Widget;
using Android.Views;
using Android.App;
using System;

namespace com.cynotec.OBDNow
{
    class SingleChoiceAdapter : BaseAdapter<string>
    {
        internal Activity HostActivity;
        internal string[] Items;
        /// <summary>
        /// Starts from the constructor argument. An index outside 0..Count-1, such as -1, leaves
        /// every row unchecked.
        /// </summary>
        internal int SelectedIndex;

        public int SelectedPosition
        {
            get { return SelectedIndex; }
            // Changing the index alone would not redraw visible rows, so the setter also notifies
            // the list.
            set
            {
                SelectedIndex = value;
                NotifyDataSetChanged();
            }
        }
       
        internal SingleChoiceAdapter(Activity context, string[] items, int selectedItemPosition)
        {
            this.HostActivity = context;
            this.Items = items;
            this.SelectedIndex = selectedItemPosition;
        }

        public override int Count
        {
            get { return Items.Length; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // The indexer returns the string. This Java-object accessor returns null.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get { return Items[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = Items [position];
            var view = convertView;
            RadioItemHolder holder = null;

            // Rows are reused through the holder in the view's tag. A view without one gets a
            // fresh layout inflated.
            if (view != null) {
                holder = (RadioItemHolder)view.Tag;
            }

            if (holder == null)
            {
                view = HostActivity.LayoutInflater.Inflate(Resource.Layout.ObdOptionsItemView, parent, false);
                holder = new RadioItemHolder();

                holder.Label = (TextView)view.FindViewById(Resource.Id.txvRadioButtonCaption);
                holder.Choice = (RadioButton)view.FindViewById(Resource.Id.rbPreferenceOption);
                view.Tag = holder;
            }

            holder.Label.Text = item;
            // Every row's check state is reset here, so a reused row does not keep a stale check.
            // For example, with index 2 selected, only the third row is checked.
            holder.Choice.Checked = this.SelectedIndex == position? true : false;
            return view; 
        }
    }
}
