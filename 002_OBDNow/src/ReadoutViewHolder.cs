/*
 * A RecyclerView view holder that finds a row's title and value text views once, when it is
 * constructed, and keeps them for each later bind.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    internal class ReadoutViewHolder : RecyclerView.ViewHolder
    {
        private TextView title;
        private TextView value;

        public TextView Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public TextView Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        internal ReadoutViewHolder(View view) : base(view)
        {
            // FindViewById returns null when the id is not in the inflated layout, so the property
            // stays null until it is used.
            Title = (TextView)view.FindViewById(Resource.Id.PID_RecyclerViewRow);
            Value = (TextView)view.FindViewById(Resource.Id.PIDUnit_RecyclerViewRow);
        }
    }
}
