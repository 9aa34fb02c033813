using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow {
    // Row of the recorded files list (layout row): file name, date and size; a tap reports the row's position.
    class DtcViewHolder : RecyclerView.ViewHolder {
        internal TextView CodeText;
        internal TextView DescriptionText;
        internal TextView StatusText;

        internal DtcViewHolder(View itemView, Action<int> listener) : base(itemView) {
            CodeText = itemView.FindViewById<TextView>(Resource.Id.fileName_TextView);
            DescriptionText = itemView.FindViewById<TextView>(Resource.Id.fileDateTimeStamp_TextView);
            StatusText = itemView.FindViewById<TextView>(Resource.Id.fileLength_TextView);
            itemView.Click += (sender, e) => listener(AdapterPosition);
        }
    }
}
