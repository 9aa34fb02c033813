// Stand-in for Xamarin.InAppBilling: InAppBillingHandler, the store's answers: products, owned purchases, and buying through the store's
// purchase screen, whose result comes back through the activity's OnActivityResult to HandleActivityResult.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.InAppBilling
{
    public partial class InAppBillingHandler
    {
        /// <summary>The request code of the purchase screen.</summary>
        const int PurchaseRequestCode = 1001;

        readonly Activity activity;

        internal InAppBillingHandler(Activity activity)
        {
            this.activity = activity;
        }

        public event Action<int, Bundle> OnGetProductsError;
        public event Action<int, Bundle> QueryInventoryError;
        public event Action<Bundle> OnInvalidOwnedItemsBundleReturned;
        public event Action<int, Purchase, string, string> OnProductPurchased;
        public event Action<int, string> OnProductPurchasedError;
        public event Action<string> InAppBillingProcesingError;
        public event Action<int, string> BuyProductError;
        public event Action<Purchase, string, string> OnPurchaseFailedValidation;
        public event Action OnUserCanceled;

        /// <summary>The store's details of the products named (null when the store answers with an error).</summary>
        public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType)
        {
            var skus = new List<string>(skuList);
            return Task.Run(() => Android.StandIn.BillingStandIn.QueryProducts(skus, itemType));
        }

        /// <summary>The purchases of this type the user owns.</summary>
        public IList<Purchase> GetPurchases(string itemType)
        {
            return Android.StandIn.BillingStandIn.OwnedPurchases(itemType);
        }

        /// <summary>Opens the store's purchase screen for the product; the payload comes back in the purchase.</summary>
        public void BuyProduct(string sku, string itemType, string payload)
        {
            var intent = new Intent(activity, typeof(Android.StandIn.BillingStandIn.PurchaseActivity));
            intent.PutExtra(Android.StandIn.BillingStandIn.ExtraSku, sku);
            intent.PutExtra(Android.StandIn.BillingStandIn.ExtraItemType, itemType);
            intent.PutExtra(Android.StandIn.BillingStandIn.ExtraPayload, payload);
            activity.StartActivityForResult(intent, PurchaseRequestCode);
        }

        /// <summary>Reads the purchase screen's result: the purchase bought, else the user cancelled.</summary>
        public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode != PurchaseRequestCode)
            {
                return;
            }
            int response = data == null ? Android.StandIn.BillingStandIn.ResultUserCanceled : data.GetIntExtra(Android.StandIn.BillingStandIn.ExtraResponseCode, Android.StandIn.BillingStandIn.ResultOk);
            if (resultCode != Result.Ok || response != Android.StandIn.BillingStandIn.ResultOk)
            {
                OnUserCanceled?.Invoke();
                return;
            }
            Purchase purchase = Purchase.Parse(data.GetStringExtra(Android.StandIn.BillingStandIn.ExtraPurchaseData));
            OnProductPurchased?.Invoke(response, purchase, purchase.ProductId, purchase.DeveloperPayload);
        }
    }
}
