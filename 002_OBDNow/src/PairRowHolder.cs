using Android.Widget;

namespace com.cynotec.OBDNow
{
    // Views of one row of SummaryListAdapter, kept in the row's Tag for reuse
    class PairRowHolder : Java.Lang.Object
    {
        public TextView KeyText { get; set; }
        public TextView ValueText { get; set; }
    }
}
