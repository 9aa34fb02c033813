using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Row of the log files list (layout row_obdDevice): file name, date, size and its selection box; a tap reports the row's position.
    /// </summary>
    class SelectableRowHolder : RecyclerView.ViewHolder
    {
        internal TextView TitleText;
        internal TextView SubtitleText;
        internal TextView DetailText;
        internal CheckBox SelectBox;

        internal SelectableRowHolder(View itemView, Action<int> listener) : base(itemView)
        {
            TitleText = itemView.FindViewById<TextView>(Resource.Id.fileName_TextView);
            SubtitleText = itemView.FindViewById<TextView>(Resource.Id.fileDateTimeStamp_TextView);
            DetailText = itemView.FindViewById<TextView>(Resource.Id.fileLength_TextView);
            SelectBox = itemView.FindViewById<CheckBox>(Resource.Id.selectedfile_CheckBox);
            itemView.Click += (sender, e) => listener(AdapterPosition);
        }
    }
}
