/*
 * Fills an Android list from an in-memory list of ListEntry values, showing each as one text line
 * whose font depends on its status. The list starts empty. AddEntry appends an entry and Clear2
 * empties the list, and each then calls NotifyDataSetChanged so the list redraws. GetView reuses a
 * recycled row when its Tag holds an EntryViewHolder, and inflates a new row otherwise.
 */
using System.Collections.Generic;

using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
	class EntryListAdapter2 : BaseAdapter
	{
		internal Activity Activity;
		internal IList<ListEntry> Entries;

		internal Typeface BoldTypeface;
		internal Typeface RegularTypeface;

		public override int Count
		{
			get { return Entries.Count; }
		}

		internal EntryListAdapter2(Activity contxt)
		{
			Activity = contxt;
			Entries = CreateEntries();

			BoldTypeface = Typeface.CreateFromAsset(contxt.Assets, ResourceStrings.Lookup(25045));
			RegularTypeface = Typeface.CreateFromAsset(contxt.Assets, ResourceStrings.Lookup(26458));
		}

		public override Java.Lang.Object GetItem(int position)
		{
			// Returns null, so callers read entries through the indexer instead.
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		internal ListEntry this[int position]
		{
			get { return Entries[position]; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var v = convertView;
			EntryViewHolder holder = null;

			if (v != null)
				holder = v.Tag as EntryViewHolder;

			if (holder == null)
			{
				v = Activity.LayoutInflater.Inflate(Resource.Layout.OBDResponseItem, parent, false);
				holder = new EntryViewHolder();

				holder.NameView = v.FindViewById<TextView>(Resource.Id.obdResponse_TextView);

				v.Tag = holder;
			}

			var item = Entries[position];

			holder.NameView.Text = item.Name;

			// Any status other than Highlighted or Normal leaves the typeface unchanged, so a
			// recycled row keeps whatever font it had before.
			if (item.Status == EntryStatus.Highlighted)
			{
				holder.NameView.SetTypeface(BoldTypeface, TypefaceStyle.BoldItalic);
			}
			else if (item.Status == EntryStatus.Normal)
			{
				holder.NameView.SetTypeface(RegularTypeface, TypefaceStyle.Normal);
			}

			return v;
		}

		internal List<ListEntry> CreateEntries()
		{
			return new List<ListEntry>();
		}

		internal void AddEntry(Java.Lang.String name, EntryStatus status)
		{
			// A null name is kept as a null Name rather than throwing.
			var entry = new ListEntry(name?.ToString(), status);

			Entries.Add(entry);
			NotifyDataSetChanged();
		}

		internal void Clear2()
		{
			Entries.Clear();
			NotifyDataSetChanged();
		}
	}
}
