/*
 * Keeps one row's text view and derives from Java.Lang.Object so it can be stored in View.Tag.
 */
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class EntryViewHolder : Java.Lang.Object
	{
		TextView nameView;

		public TextView NameView
		{
			get { return nameView; }
			set { nameView = value; }
		}
	}
}
