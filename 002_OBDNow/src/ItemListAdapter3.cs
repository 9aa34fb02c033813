/*
 * Three Android UI pieces share this file: a ListView adapter that fills four text fields per
 * trouble code, a RecyclerView adapter that shows code and description pairs, and an About dialog
 * fragment. Each adapter owns its own list, and its Add and Clear methods change that list and
 * then notify the attached view. The dialog is built through Create. It shows the app version,
 * target SDK and Android release, plus one subscription line: a purchase record, a fixed text, a
 * countdown or nothing.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    internal class ItemListAdapter3 : BaseAdapter
    {
        /// <summary>
        /// Supplies the LayoutInflater used in GetView, so it must not be null when rows are drawn.
        /// </summary>
        internal Android.App.Activity Activity;
        internal List<TroubleCodeInfo> Items;
        internal ItemListAdapter3(Android.App.Activity activity)
        {
            Activity = activity;
            Items = new List<TroubleCodeInfo>();
        }
        public override int Count
        {
            get { return Items.Count; }
        }
        /// <summary>
        /// No Java object is exposed per row; row data is read straight from Items by position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        /// <summary>
        /// The id is the row position. Since AddUnique only appends, existing rows keep their ids
        /// until ClearItems.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available

            // A recycled row carries its QuadTextHolder in Tag. When there is no view to reuse, or
            // its Tag is unset, a new VehicleInfo row is inflated and its four TextViews are
            // cached once.
            QuadTextHolder holder = null;
            if (view != null)
                holder = (QuadTextHolder)view.Tag;
            if (holder == null)
            {
                // Passing attachToRoot false applies the parent's layout params while leaving it
                // to the ListView to add the row.
                view = Activity.LayoutInflater.Inflate(Resource.Layout.VehicleInfo, parent, false);
                holder = new QuadTextHolder();
                holder.LabelView = view.FindViewById<TextView>(Resource.Id.infoTypeId_TextView);
                holder.ValueView = view.FindViewById<TextView>(Resource.Id.ecu_TextView);
                holder.UnitView = view.FindViewById<TextView>(Resource.Id.description_TextView);
                holder.NoteView = view.FindViewById<TextView>(Resource.Id.data_TextView);

                view.Tag = holder;
            }

            TroubleCodeInfo item = Items[position];

            // Maps Name, Summary, Cause and Remedy to the four cached fields. Every field is
            // rewritten on each call because the view may be a reused row.
            holder.LabelView.Text = item.Name;
            holder.ValueView.Text = item.Summary;
            holder.UnitView.Text = item.Cause;
            holder.NoteView.Text = item.Remedy;
            return view;
        }
        internal void AddUnique(TroubleCodeInfo item)
        {
            // An item counts as a duplicate only when both Name and Cause match. For example, two
            // items with the same Name but different Causes are both kept, while a duplicate is
            // dropped without any refresh.
            if (Items.Find(existing => existing.Name == item.Name && existing.Cause == item.Cause) == null)
            {
                Items.Add(item);
                NotifyDataSetChanged();
            }
        }
        internal void ClearItems()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }
    }
    internal class PairListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The Items property returns this same list object, not a copy.
        /// </summary>
        internal List<LabelPair> Entries;

        public List<LabelPair> Items { get { return Entries; } }

        protected readonly string Caption = ResourceStrings.Lookup(6963);
        internal PairListAdapter()
        {
            Entries = new List<LabelPair>();
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Holders are reused by RecyclerView, so OnBindViewHolder must set both text fields on
            // every bind.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.DtcInfo, parent, false);
            var viewHolder = new NameValueViewHolder(itemView);

            return viewHolder;
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            NameValueViewHolder viewHolder = (NameValueViewHolder)holder;

            LabelPair entry = Entries[position];

            // Code goes to the title field and Description to the value field.
            viewHolder.TitleView.Text = entry.Code;

            viewHolder.ValueView.Text = entry.Description;
        }
        public override int ItemCount
        {
            get { return Entries.Count; }
        }
        internal void AddEntry(LabelPair item)
        {
            Entries.Add(item);
            // The new entry is at ItemCount - 1. For example, with 3 entries already present it is
            // index 3, and only that row is inserted instead of redrawing the whole list.
            NotifyItemInserted(ItemCount - 1);

        }
        internal void ClearEntries()
        {
            Entries.Clear();

            NotifyDataSetChanged();
        }
    }
    internal class AppInfoDialog : Android.Support.V4.App.DialogFragment
    {

        internal bool IsUnlimited;
        internal PurchaseRecord Info;
        internal DateTime ExpiryDate;
        internal int ValidHours;
        /// <summary>
        /// RetainInstance keeps this fragment instance across configuration changes, so the values
        /// stored by the constructor survive rotation.
        /// </summary>
        internal static AppInfoDialog Create(bool isUnlimited, PurchaseRecord info, DateTime expiryDate, int validDays)
        {
            AppInfoDialog dialog = new AppInfoDialog(isUnlimited, info, expiryDate, validDays) { RetainInstance = true };
            return dialog;
        }
        internal AppInfoDialog(bool _realtime, PurchaseRecord _row, DateTime _lastIgnitionTrigger, int _timeout)
        {

            IsUnlimited = _realtime;
            Info = _row;
            ExpiryDate = _lastIgnitionTrigger;
            // The last argument is taken as days and stored as hours, e.g. 7 becomes 168.
            ValidHours = _timeout * 24;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            PackageManager pm = Activity.PackageManager;
            pm.GetApplicationInfo(Activity.PackageName, 0);
            // Package info for the running package supplies the version name and target SDK shown
            // below.
            PackageInfo pinfo = pm.GetPackageInfo(Activity.PackageName, 0);

            string androidVersion = Android.OS.Build.VERSION.Release;

            // The view is inflated with no root because the AlertDialog hosts it.
            View view = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.about, null);

            TextView versionText = view.FindViewById<TextView>(Resource.Id.textview_versionName);
            TextView infoText = view.FindViewById<TextView>(Resource.Id.textview_subscriptionDetails);
            TextView captionText = view.FindViewById<TextView>(Resource.Id.textview_subscription);


            versionText.Text = pinfo.VersionName;

            int targetSdk = (int)pinfo.ApplicationInfo.TargetSdkVersion;
            view.FindViewById<TextView>(Resource.Id.textview_targetVersionName).Text = targetSdk.ToString();

            view.FindViewById<TextView>(Resource.Id.textview_androidVersionName).Text = androidVersion;

            // The branches are tried in order: unlimited with a record shows the record key and
            // formatted creation time; unlimited without a record shows a fixed text; otherwise a
            // set ExpiryDate (not MinValue) gives a countdown; anything else leaves the line
            // empty.
            if (IsUnlimited && Info != null)
            {
                infoText.Text = Info.RecordKey + ResourceStrings.Lookup(6935) + Info.CreatedAt.ToString(ResourceStrings.Lookup(14275));
            }
            else if (IsUnlimited && Info == null)
            {
                infoText.Text = ResourceStrings.Lookup(7019);
            }
            else if (ExpiryDate != DateTime.MinValue)
            {
                captionText.Text = ResourceStrings.Lookup(6980);

                // The time left is ValidHours minus the time since ExpiryDate. For example, 168
                // hours with ExpiryDate 2 days 3 hours ago leaves 4 days 21 hours. ExpiryDate is
                // compared with UtcNow, so it must hold a UTC time.
                TimeSpan validity = new TimeSpan(ValidHours, 0, 0);
                System.DateTime now = DateTime.UtcNow;
                TimeSpan elapsed = now.Subtract(ExpiryDate);
                TimeSpan remaining = validity - elapsed;

                string remainingText = string.Empty;

                // More than one day, exactly one day, and then hours or minutes each pick singular
                // or plural text. A zero or negative span has no positive Days, Hours or Minutes,
                // so it falls through to the last text. For example, 0 days, 0 hours and 45
                // minutes uses the plural minutes format.
                if (remaining.Days > 1)
                    remainingText = String.Format(ResourceStrings.Lookup(6839), remaining.Days, remaining.Hours, remaining.Minutes);
                else if (remaining.Days > 0)
                    remainingText = String.Format(ResourceStrings.Lookup(6992), remaining.Days, remaining.Hours, remaining.Minutes);
                else
                {
                    if (remaining.Days == 0 && remaining.Hours > 0)
                        remainingText = String.Format(remaining.Hours > 1 ? ResourceStrings.Lookup(6893) : ResourceStrings.Lookup(6813), remaining.Hours, remaining.Minutes);
                    else if (remaining.Days == 0 && remaining.Hours == 0 && remaining.Minutes > 0)
                        remainingText = String.Format(remaining.Minutes > 1 ? ResourceStrings.Lookup(6900) : ResourceStrings.Lookup(6908), remaining.Minutes);
                    else
                        remainingText = ResourceStrings.Lookup(6859);
                }

                infoText.Text = ResourceStrings.Lookup(6876) + remainingText;
            }
            else
                infoText.Text = string.Empty;




            Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(Activity);
            builder.SetTitle(Resource.String.about_dialog);

            builder.SetView(view);

            // The OK button only dismisses the fragment.
            builder.SetPositiveButton(global::Android.Resource.String.Ok, new EventHandler<DialogClickEventArgs>(OnPositiveClick));

            return builder.Create();//Returns AlertDialog

        }
        private void OnPositiveClick(object sender, DialogClickEventArgs args)
        {
            Dismiss();
        }

    }


}
