// Stand-in for Xamarin.InAppBilling: the store behind it (Google Play billing), in process. It answers unpaid: it lists the products
// asked for, owns no purchase, and its purchase screen ends cancelled; only a test's own call (SetPurchaseForTest) sets a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.InAppBilling;

namespace Android.StandIn
{
    public static partial class BillingStandIn
    {
        internal const int ResultOk = 0;
        internal const int ResultUserCanceled = 1;
        internal const string ExtraSku = "SKU";
        internal const string ExtraItemType = "ITEM_TYPE";
        internal const string ExtraPayload = "DEVELOPER_PAYLOAD";
        internal const string ExtraResponseCode = "RESPONSE_CODE";
        internal const string ExtraPurchaseData = "INAPP_PURCHASE_DATA";

        static readonly List<(string ItemType, Purchase Purchase)> owned = new List<(string, Purchase)>();

        /// <summary>For tests only: the user owns a purchase of this product; a buy of it then goes through. Returns the purchase.</summary>
        public static Purchase SetPurchaseForTest(string productId, string itemType = "subs")
        {
            var purchase = new Purchase
            {
                OrderId = "GPA.STANDIN-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(6)),
                PackageName = Host.PackageName,
                ProductId = productId,
                PurchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                PurchaseState = 0,
                DeveloperPayload = string.Empty,
                PurchaseToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant(),
            };
            lock (owned)
            {
                owned.Add((itemType, purchase));
            }
            return purchase;
        }

        /// <summary>For tests only: the user owns nothing again.</summary>
        public static void ClearPurchasesForTest()
        {
            lock (owned)
            {
                owned.Clear();
            }
        }

        internal static IList<Product> QueryProducts(IList<string> skus, string itemType)
        {
            Android.Util.Log.Info("Billing", "products asked: " + string.Join(", ", skus));
            return skus.Select(sku => new Product { ProductId = sku, Type = itemType, Description = sku, Price = string.Empty, Price_Currency_Code = string.Empty }).ToList();
        }

        internal static IList<Purchase> OwnedPurchases(string itemType)
        {
            lock (owned)
            {
                return owned.Where(p => p.ItemType == itemType).Select(p => p.Purchase).ToList();
            }
        }

        /// <summary>The store's purchase screen: the buy goes through only for a product a test set as purchased; else the user cancels.</summary>
        internal sealed class PurchaseActivity : Activity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                string sku = Intent.GetStringExtra(ExtraSku);
                Purchase set;
                lock (owned)
                {
                    set = owned.Select(p => p.Purchase).FirstOrDefault(p => p.ProductId == sku);
                }
                var data = new Intent();
                if (set == null)
                {
                    Android.Util.Log.Info("Billing", "purchase screen for " + sku + ": cancelled, nothing bought");
                    data.PutExtra(ExtraResponseCode, ResultUserCanceled);
                    SetResult(Result.Canceled, data);
                }
                else
                {
                    Android.Util.Log.Info("Billing", "purchase screen for " + sku + ": the purchase a test set");
                    var bought = new Purchase { OrderId = set.OrderId, PackageName = set.PackageName, ProductId = set.ProductId, PurchaseTime = set.PurchaseTime, PurchaseState = set.PurchaseState, DeveloperPayload = Intent.GetStringExtra(ExtraPayload), PurchaseToken = set.PurchaseToken };
                    data.PutExtra(ExtraResponseCode, ResultOk);
                    data.PutExtra(ExtraPurchaseData, bought.ToString());
                    SetResult(Result.Ok, data);
                }
                Finish();
            }
        }
    }
}
