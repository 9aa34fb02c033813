// Stand-in for Xamarin.InAppBilling: Purchase, a purchase as the store reports it (its JSON purchase data).
using System.Text.Json;

namespace Xamarin.InAppBilling
{
    public partial class Purchase
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        public string OrderId { get; set; }

        public string PackageName { get; set; }

        public string ProductId { get; set; }

        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long PurchaseTime { get; set; }

        /// <summary>0 purchased, 1 cancelled, 2 refunded.</summary>
        public int PurchaseState { get; set; }

        public string DeveloperPayload { get; set; }

        public string PurchaseToken { get; set; }

        /// <summary>The purchase data, as the store writes it.</summary>
        public override string ToString()
        {
            return JsonSerializer.Serialize(this, JsonOptions);
        }

        internal static Purchase Parse(string purchaseData)
        {
            return JsonSerializer.Deserialize<Purchase>(purchaseData, JsonOptions);
        }
    }
}
