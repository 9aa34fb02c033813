/*
 * Backs an Android list of command entries and turns that list into an EcuCollection request.
 * CommandItem holds one entry's code, description and two flags. CommandListAdapter owns the
 * ordered list and draws each row through a ViewHolder2 cached in the row's Tag. Every method that
 * changes items calls NotifyDataSetChanged so the list view redraws from them. The checked flags
 * set by SetChecked, UncheckAll and CheckHiddenItems are read both when rows are drawn and when
 * BuildRequest copies each item into an EcuRequest.
 */
using System;

using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Deriving from Java.Lang.Object lets an instance be stored in a view's Tag, as GetView does
    /// with the checkbox.
    /// </summary>
    internal class CommandItem : Java.Lang.Object
    {
        internal string code;
        internal string description;
        internal bool isChecked;
        internal bool isHidden;

        public string Code { get { return code; } set { code = value; } }
        public string Description { get { return description; } set { description = value; } }
        public bool IsChecked { get { return isChecked; } set { isChecked = value; } }
        public bool IsHidden { get { return isHidden; } set { isHidden = value; } }
        internal CommandItem(string code, string description)
        {
            this.code = code;
            this.description = description;
        }
    }

    internal class CommandListAdapter : BaseAdapter
    {
        internal Android.App.Activity activity;
        internal IList<CommandItem> items;
        internal CommandListAdapter(Android.App.Activity activity)
        {
            this.activity = activity;
            this.items = new List<CommandItem>();
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            ViewHolder2 holder = null;

            // A recycled row carries the holder set on it when it was first inflated; a new row,
            // or one without a holder, is inflated below.
            if (view != null)
            {
                holder = (ViewHolder2)view.Tag;
            }

            if (holder == null)
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.twoLineListItemChk, parent, false);

                holder = new ViewHolder2();
                holder.ValueText = (TextView)view.FindViewById(Resource.Id.text1);
                holder.DescriptionText = (TextView)view.FindViewById(Resource.Id.text2);
                holder.Selector = (CheckBox)view.FindViewById(Resource.Id.pidSelectedCheckBox);
                holder.Icon = (ImageView)view.FindViewById(Resource.Id.padlockImageView);

                // Keeping the holder in the Tag lets later calls for this row skip the four
                // FindViewById lookups.
                view.Tag = holder;
            }

            CommandItem commandItem = items[position];

            holder.ValueText.Text = commandItem.Code;
            holder.DescriptionText.Text  = commandItem.Description;
            // The checkbox's Tag points back at its item, so code holding only the checkbox can
            // reach the entry it shows.
            holder.Selector.Tag = commandItem;

            switch (commandItem.IsChecked)
            {
                case true:
                    holder.Selector.Enabled = true;
                    holder.Selector.Checked = true;
                    break;
                default:
                    holder.Selector.Checked = false;
                    break;
            }
            // Invisible rather than Gone hides the padlock of a hidden item while keeping its
            // space in the row.
            holder.Icon.Visibility = commandItem.IsHidden ? ViewStates.Invisible : ViewStates.Visible;

            return view;
        }

        /// <summary>
        /// Only an item whose IsHidden flag is set takes the new checked state and triggers a
        /// redraw; for any other item the call changes nothing. A position outside the list makes
        /// the indexer throw.
        /// </summary>
        internal void SetChecked(int position, bool isChecked)
        {
            if (items[position].IsHidden)
            {
                items[position].IsChecked = isChecked;
                NotifyDataSetChanged();
            }
        }
        internal void Add2(CommandItem commandItem)
        {
            items.Add(commandItem);
            NotifyDataSetChanged();
        }
        internal void Clear3()
        {
            items.Clear();
            NotifyDataSetChanged();
        }
        /// <summary>
        /// Clears the checked flag on every item, then redraws once after the loop rather than once
        /// per item.
        /// </summary>
        internal void UncheckAll()
        {
            for (int position = 0; position < items.Count; position++)
            {
                CommandItem item = items[position];
                bool isChecked = false;
                item.IsChecked = isChecked;
            }
            NotifyDataSetChanged();
        }

        /// <summary>
        /// After UncheckAll followed by this call, exactly the hidden items are checked.
        /// </summary>
        internal void CheckHiddenItems()
        {
            for (int position = 0; position < items.Count; position++)
            {
                bool hidden = items[position].IsHidden;
                if (hidden)
                {
                    CommandItem item = items[position];
                    bool isChecked = true;
                    item.IsChecked = isChecked;
                }
            }
            NotifyDataSetChanged();
        }

        internal void ResetState()
        {
        }

        /// <summary>
        /// Builds one EcuRequest per item in list order. The code is parsed as hexadecimal, so "0C"
        /// gives PidId 12 and "1F" gives 31; a code that is not hex or is above FF makes
        /// Convert.ToByte throw, and no collection is returned. IsHidden is copied to IsEnabled and
        /// IsChecked to IsSupported.
        /// </summary>
        internal EcuCollection BuildRequest()
        {
            EcuCollection obdDevices = new EcuCollection();
            for (int position = 0; position < items.Count; position++)
            {
                obdDevices.Add(new EcuRequest
                {
                    PidId = System.Convert.ToByte(items[position].Code, 16),
                    Command = items[position].Description,
                    IsEnabled = items[position].IsHidden,
                    IsSupported = items[position].IsChecked
                });
            }
            return obdDevices;
        }
    }

    /// <summary>
    /// Caches a row's four child views; deriving from Java.Lang.Object lets it be stored in
    /// View.Tag.
    /// </summary>
    internal class ViewHolder2 : Java.Lang.Object
    {
        private TextView valueText;
        private TextView descriptionText;
        private CheckBox selector;
        private ImageView icon;

        public TextView ValueText { get => valueText; set => valueText = value; }
        public TextView DescriptionText { get => descriptionText; set => descriptionText = value; }
        public CheckBox Selector { get => selector; set => selector = value; }
        public ImageView Icon { get => icon; set => icon = value; }
    }
}
