/*
 * Lists in-app billing products with description, currency code and price per row. Products are
 * only added, cleared or read by position through the helper methods, which refresh the list when
 * it changes.
 */
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Xamarin.InAppBilling;

namespace com.cynotec.OBDNow
{
    class ProductListAdapter : BaseAdapter
    {
        internal Android.App.Activity activity;
        internal IList<Product> products;

        internal ProductListAdapter(Android.App.Activity activity)
        {
            this.activity = activity;
            this.products = new List<Product>();
        }

        #region Overrides

        public override int Count
        {
            get { return products.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Always null; callers use GetProduct for the product at a position.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                // Inflated without a parent, so the row's root layout parameters come from the
                // list when it is attached.
                view = activity.LayoutInflater.Inflate(Resource.Layout.row_billing, null);
            }

            // Views are looked up on every call because no holder is cached.
            TextView nameView = view.FindViewById<TextView>(Resource.Id.subscriptionNameView);
            TextView currencyView = view.FindViewById<TextView>(Resource.Id.currencyCodeView);
            TextView priceView = view.FindViewById<TextView>(Resource.Id.subscriptionPriceView);

            nameView.Text = products[position].Description;
            currencyView.Text = products[position].Price_Currency_Code;
            priceView.Text = products[position].Price;

            return view;
        }

        #endregion

        internal void AddProduct(Product product)
        {
            products.Add(product);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Notifies only when something was actually removed, so clearing an empty list causes no
        /// redraw.
        /// </summary>
        internal void ClearProducts()
        {
            int count = products.Count;
            if (count > 0)
            {
                products.Clear();
                NotifyDataSetChanged();
            }
        }

        internal Product GetProduct(int position)
        {
            return products[position];
        }
    }
}
