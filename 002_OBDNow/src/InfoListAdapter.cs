/*
 * Feeds a list with a fixed set of entries built once in the constructor: one header followed by
 * rows that show either a label or a value with a unit. GetItemViewType splits entries into two
 * view types, so the list recycles header rows and entry rows separately. GetView inflates the
 * header on every call and inflates an entry row only when no cached InfoViewHolder is at hand;
 * BindView then fills that row. SetSelectedIndex records which entry is drawn in bold and redraws
 * the list.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class InfoListAdapter : BaseAdapter
	{
		/// <summary>
		/// Starts at 0, which is the header, so no entry is bold until SetSelectedIndex is called.
		/// </summary>
		internal int SelectedIndex;
		internal Activity Activity;

		internal IList<InfoItem2> Items;

		internal Typeface BoldTypeface;
		internal Typeface RegularTypeface;

		public override int Count
		{
			get { return Items.Count; }
		}

		internal InfoListAdapter(Activity contxt)
		{
			Activity = contxt;
			Items = CreateItems();

			BoldTypeface = Typeface.CreateFromAsset(contxt.Assets, ResourceStrings.Lookup(26275));
			RegularTypeface = Typeface.CreateFromAsset(contxt.Assets, ResourceStrings.Lookup(26458));
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		internal InfoItem2 this[int position]
		{
			get { return Items[position]; }
		}

		public override int GetItemViewType(int position)
		{
			// Only SectionTitle entries, which is just position 0 in CreateItems, get type 0;
			// every other entry gets 1, which matches ViewTypeCount of 2.
			return (Items[position].Kind == ItemKind.SectionTitle) ? 0 : 1;
		}

		public override int ViewTypeCount
		{
			get { return 2; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var entryType = GetItemViewType(position);

			var v = convertView;
			InfoViewHolder holder = null;

			// Only entry rows carry an InfoViewHolder tag, so a header view is never reused as an
			// entry.
			if (v != null && entryType == 1)
				holder = v.Tag as InfoViewHolder;

			// The header is inflated fresh each time and any recycled view is discarded.
			if (entryType == 0)
				v = Activity.LayoutInflater.Inflate(Resource.Layout.NavigationDrawerHeader, parent, false);

			if (entryType == 1 && holder == null)
			{
				v = Activity.LayoutInflater.Inflate(Resource.Layout.NavigationDrawerItem, parent, false);
				holder = new InfoViewHolder();

				holder.Row = v.FindViewById(Resource.Id.topView);
				holder.LabelView = v.FindViewById<TextView>(Resource.Id.drawer_title);
				holder.LabelView.Clickable = false;

				holder.ValueView = v.FindViewById<TextView>(Resource.Id.drawer_obdService);
				holder.UnitView = v.FindViewById<TextView>(Resource.Id.drawer_itemName);

				holder.PrimaryLayout = v.FindViewById<LinearLayout>(Resource.Id.headerLayout);
				holder.SecondaryLayout = v.FindViewById<LinearLayout>(Resource.Id.itemLayout);
				holder.PrimaryLayout.Clickable = false;

				v.Tag = holder;
			}

			if (entryType == 1)
				BindView(holder, position);

			return v;
		}

		internal void BindView(InfoViewHolder holder, int position)
		{
			// Position 1 hides its topView area. Every other position must set it back to visible,
			// because a recycled row may still be hidden.
			if (position == 1)
				holder.Row.Visibility = ViewStates.Gone;
			else
				holder.Row.Visibility = ViewStates.Visible;

			var item = Items[position];

			// A label shows the primary layout; otherwise the secondary layout shows the value and
			// the unit. For example, position 2 has an empty value, so its value view is hidden
			// and only the unit text shows.
			if (!string.IsNullOrEmpty(item.Label))
			{
				holder.PrimaryLayout.Visibility = ViewStates.Visible;
				holder.SecondaryLayout.Visibility = ViewStates.Gone;
				holder.LabelView.Text = item.Label;
			}
			else
			{
				holder.PrimaryLayout.Visibility = ViewStates.Gone;
				holder.SecondaryLayout.Visibility = ViewStates.Visible;

				holder.ValueView.Text = item.Value;
				holder.UnitView.Text = item.Unit;

				if (string.IsNullOrEmpty(item.Value))
					holder.ValueView.Visibility = ViewStates.Gone;
				else
					holder.ValueView.Visibility = ViewStates.Visible;
			}

			// Bold applies only to unlabeled rows; a labeled row at SelectedIndex looks like the
			// others.
			if (string.IsNullOrEmpty(item.Label))
			{
				if (position == SelectedIndex)
				{
					holder.ValueView.SetTypeface(BoldTypeface, TypefaceStyle.Bold);
					holder.UnitView.SetTypeface(BoldTypeface, TypefaceStyle.Bold);
				}
				else
				{
					holder.ValueView.SetTypeface(RegularTypeface, TypefaceStyle.Normal);
					holder.UnitView.SetTypeface(RegularTypeface, TypefaceStyle.Normal);
				}
			}
		}

		internal void SetSelectedIndex(int entry)
		{
			SelectedIndex = entry;
			// Redrawing rebinds the visible rows, so both the old and the new selection repaint.
			NotifyDataSetChanged();
		}

		/// <summary>
		/// Builds the entries in display order with position 0 as the header. Entries given one
		/// string get only a label; entries given two strings get a value and a unit, and an empty
		/// value leaves only the unit visible.
		/// </summary>
		internal List<InfoItem2> CreateItems ()
		{
			var entries = new List<InfoItem2>();

			entries.Add(new InfoItem2(ItemKind.SectionTitle));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26253)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(14162)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(26267)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(26344)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26361)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(26308)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(29954)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(26322)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(26147)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26166)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26143), ResourceStrings.Lookup(370)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26139), ResourceStrings.Lookup(26135)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26213), ResourceStrings.Lookup(26209)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26188), ResourceStrings.Lookup(26184)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(26205), ResourceStrings.Lookup(26201)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(24992), ResourceStrings.Lookup(25020)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(24966), ResourceStrings.Lookup(24962)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(25070), ResourceStrings.Lookup(3540)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, ResourceStrings.Lookup(25066)));

			entries.Add(new InfoItem2(ItemKind.StandardEntry, string.Empty, ResourceStrings.Lookup(25078)));

			return entries;
		}
	}
}
