/*
 * Carries purchase and subscription details, such as tokens, order id, payment state and start and
 * expiry times.
 */
namespace com.cynotec.OBDNow
{
    public class SubscriptionRenewal
    {
        public string PackageName { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public string LinkedPurchaseToken { get; set; }
        public string DeveloperPayload { get; set;}
        public string OrderId { get; set; }
        /// <summary>
        /// The numeric fields are nullable, so a missing value stays null instead of becoming zero.
        /// </summary>
        public int? PaymentState { get; set; }
        public long? StartTime { get; set; }
        public long? ExpiryTime { get; set; }
        public int? PurchaseType { get; set; }
    }
}
