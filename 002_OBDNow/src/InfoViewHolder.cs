/*
 * Caches the views of one entry row so InfoListAdapter can rebind a recycled row without calling
 * FindViewById again. It derives from Java.Lang.Object so it can sit in a view's Tag. The adapter
 * toggles the two layouts so that only one shows in each row.
 */
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class InfoViewHolder : Java.Lang.Object
	{
		Android.Views.View row;
		TextView unitView;
		TextView labelView;
		TextView valueView;
		LinearLayout primaryLayout;
		LinearLayout secondaryLayout;

		public Android.Views.View Row
		{
			get { return row; }
			set { row = value; }
		}

		public TextView UnitView
		{
			get { return unitView; }
			set { unitView = value; }
		}

		public TextView LabelView
		{
			get { return labelView; }
			set { labelView = value; }
		}

		public TextView ValueView
		{
			get { return valueView; }
			set { valueView = value; }
		}

		public LinearLayout PrimaryLayout
		{
			get { return primaryLayout; }
			set { primaryLayout = value; }
		}

		public LinearLayout SecondaryLayout
		{
			get { return secondaryLayout; }
			set { secondaryLayout = value; }
		}
	}
}
