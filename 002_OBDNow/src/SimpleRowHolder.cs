using Android.Widget;

namespace com.cynotec.OBDNow
{
    // Views of one row of ItemListAdapter2, kept in the row's Tag for reuse
    class SimpleRowHolder : Java.Lang.Object
    {
        public TextView TitleText { get; set; }
        public TextView ValueText { get; set; }
        public TextView DetailText { get; set; }
    }
}
