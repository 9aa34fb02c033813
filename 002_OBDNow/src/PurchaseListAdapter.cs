/*
 * Lists in-app billing purchases with a display name and a computed expiry date per row. The
 * expiry is derived from the purchase time and the product ID; there is no stored expiry field.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.App;
using Xamarin.InAppBilling;

namespace com.cynotec.OBDNow
{
    class PurchaseListAdapter : BaseAdapter
    {
        internal Activity activity;
        internal IList<Purchase> purchases;

        internal PurchaseListAdapter(Activity activity)
        {
            this.activity = activity;
            this.purchases = new List<Purchase>();
        }

        #region Overrides

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                view = activity.LayoutInflater.Inflate(Resource.Layout.row_purchase, null);
            }

            TextView nameView = view.FindViewById<TextView>(Resource.Id.nameView);
            TextView purchaseTimeView = view.FindViewById<TextView>(Resource.Id.purchaseTimeView);

            // PurchaseTime is in Unix milliseconds and is converted to a DateTime before date
            // arithmetic.
            DateTime purchaseTime = UnixTime.FromUnixMilliseconds(purchases[position].PurchaseTime);
            DateTime expirationTime;

            // Only this exact product ID counts as yearly and expires 12 months after purchase.
            // Every other ID is labelled monthly and gets 6 months, so a purchase made on the 10th
            // shows the 10th six months later.
            if (purchases[position].ProductId == "com.obterel.obdnow.v2.subscription.yearlysub30")
            {
                nameView.Text = "OBDNow Pro (Yearly)";
                expirationTime = purchaseTime.AddMonths(12);
            }
            else
            {
                nameView.Text = "OBDNow Pro (Monthly)";
                expirationTime = purchaseTime.AddMonths(6);
            }

            // The date is formatted as year-month-day with no time part.
            purchaseTimeView.Text = "Expires: " + expirationTime.ToString("yyyy-MM-dd");

            return view;
        }

        public override int Count
        {
            get { return purchases.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Always null; callers use GetPurchase to get the purchase object.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        #endregion

        internal void AddPurchase(Purchase purchase)
        {
            purchases.Add(purchase);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Removes all purchases but only refreshes the list when it was not already empty.
        /// </summary>
        internal void ClearPurchases()
        {
            int count = purchases.Count;
            if (count > 0)
            {
                purchases.Clear();
                NotifyDataSetChanged();
            }
        }

        internal Purchase GetPurchase(int position)
        {
            return purchases[position];
        }
    }
}
