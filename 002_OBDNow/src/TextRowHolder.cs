using Android.Widget;

namespace com.cynotec.OBDNow
{
    // Views of one row of EntryListAdapter, kept in the row's Tag for reuse
    class TextRowHolder : Java.Lang.Object
    {
        public TextView LeftText { get; set; }
        public TextView CenterText { get; set; }
        public TextView RightText { get; set; }
    }
}
