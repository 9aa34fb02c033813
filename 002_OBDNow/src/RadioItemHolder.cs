using Android.Widget;

namespace com.cynotec.OBDNow
{
    // Views of one row of SingleChoiceAdapter, kept in the row's Tag for reuse
    class RadioItemHolder : Java.Lang.Object
    {
        public TextView Label { get; set; }
        public RadioButton Choice { get; set; }
    }
}
