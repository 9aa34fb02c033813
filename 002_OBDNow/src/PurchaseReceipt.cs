/*
 * Holds one subscription purchase record whose properties carry JSON names for Newtonsoft.Json,
 * and can also be rebuilt from a pipe-delimited string. The string constructor accepts two shapes:
 * exactly two fields give only a message and an error code; any other input is read as seventeen
 * positional fields, with empty numeric or boolean fields becoming null. ToLogString writes all
 * seventeen values in that same order joined by a separator from resources, and ToShortString
 * writes only the last two.
 */
using Newtonsoft.Json;
using System;

namespace com.cynotec.OBDNow
{
    class PurchaseReceipt
    {
        /// <summary>
        /// Leaves every property at its default: null for the nullable and string properties and 0
        /// for ErrorCode.
        /// </summary>
        public PurchaseReceipt()
        {   
        }

        public PurchaseReceipt(string data)
        {
            // Short form: "Not found|5" sets Message to "Not found" and ErrorCode to 5, and all
            // other properties stay null.
            if (data.Split('|').Length == 2)
            {
                string[] sValues = data.Split('|');

                Message = sValues[0];
                // Convert.ToInt32 throws FormatException on empty or non-numeric text.
                ErrorCode = Convert.ToInt32(sValues[1]);

                //Leave
                return;
            }

            //Auto-Renewing
            var sAuto = data.Split('|')[0];
            // Null data throws here at Split. A string with fewer than seventeen fields (other
            // than exactly two) throws IndexOutOfRangeException at the first missing index, and
            // fields past the seventeenth are ignored. An empty field gives null; otherwise
            // bool.Parse accepts "True" or "false" in any case and throws on anything else.
            AutoRenewing = (string.IsNullOrEmpty(sAuto)) ? default(bool?) : bool.Parse(sAuto);

            //Cancel Reason
            var sCancel = data.Split('|')[1];
            // Same pattern as above: empty gives null, otherwise int.Parse, which throws on
            // non-numeric text.
            CancelReason = (string.IsNullOrEmpty(sCancel)) ? default(int?) : int.Parse(sCancel);
            //Country Code
            CountryCode = data.Split('|')[2];
            //Developer Payload
            DeveloperPayload = data.Split('|')[3];
            //ETag
            ETag = data.Split('|')[4];

            //Expiry Time
            var sExpiryTime = data.Split('|')[5];
            // Millisecond timestamps are parsed as long; empty still gives null.
            ExpiryTimeMillis = (string.IsNullOrEmpty(sExpiryTime)) ? default(long?) : long.Parse(sExpiryTime);
            //Kind
            Kind = data.Split('|')[6];
            //Linked Purchase TOken
            LinkedPurchaseToken = data.Split('|')[7];
            //Order ID
            OrderId = data.Split('|')[8];

            //Payment State
            var sPaymentState = data.Split('|')[9];
            PaymentState = (string.IsNullOrEmpty(sPaymentState)) ? default(int?) : int.Parse(sPaymentState);

            //Price Amount
            var sPriceAmnt = data.Split('|')[10];
            // The price is kept in micros as a long, so an amount of 1.99 arrives as 1990000.
            PriceAmountMicros = (string.IsNullOrEmpty(sPriceAmnt)) ? default(long?) : long.Parse(sPriceAmnt);
            //Price Currency
            PriceCurrencyCode = data.Split('|')[11];

            //Purchase Type
            var sPurchType = data.Split('|')[12];
            PurchaseType = (string.IsNullOrEmpty(sPurchType)) ? default(int?) : int.Parse(sPurchType);

            //Start Time
            var sStartTime = data.Split('|')[13];
            StartTimeMillis = (string.IsNullOrEmpty(sStartTime)) ? default(long?) : long.Parse(sStartTime);
            //User Cancel Time
            var sUsrCancel = data.Split('|')[14];
            UserCancellationTimeMillis = (string.IsNullOrEmpty(sUsrCancel)) ? default(long?) : long.Parse(sUsrCancel);
            // Fields 15 and 16 are the same message and error code as in the two-field form.
            Message = data.Split('|')[15];
            // ErrorCode is not nullable, so field 16 must hold numeric text; an empty field throws
            // instead of giving null.
            ErrorCode = Convert.ToInt32(data.Split('|')[16]);
        }

        public string ToLogString()
        {
            // A nullable with no value prints as empty text, so null fields come out as the empty
            // fields the string constructor turns back into null; bool values print as "True" or
            // "False", which bool.Parse reads back.
            return AutoRenewing.ToString() + ResourceStrings.Lookup(7320) +

            CancelReason.ToString() + ResourceStrings.Lookup(7320) +

            CountryCode + ResourceStrings.Lookup(7320) +

            DeveloperPayload + ResourceStrings.Lookup(7320) +

            ETag + ResourceStrings.Lookup(7320) +

            ExpiryTimeMillis.ToString() + ResourceStrings.Lookup(7320) +

            Kind + ResourceStrings.Lookup(7320) +

            LinkedPurchaseToken + ResourceStrings.Lookup(7320) +

            OrderId + ResourceStrings.Lookup(7320) +

            PaymentState.ToString() + ResourceStrings.Lookup(7320) +

            PriceAmountMicros.ToString() + ResourceStrings.Lookup(7320) +

            PriceCurrencyCode + ResourceStrings.Lookup(7320) +

            PurchaseType.ToString() + ResourceStrings.Lookup(7320) +

            StartTimeMillis.ToString() + ResourceStrings.Lookup(7320) +

            UserCancellationTimeMillis.ToString() + ResourceStrings.Lookup(7320) +

            Message + ResourceStrings.Lookup(7320) +

            ErrorCode.ToString();
        }

        public string ToShortString()
        {
            // Message and ErrorCode with the same separator, in the order of the constructor's
            // two-field form.
            return Message + ResourceStrings.Lookup(7320) + ErrorCode.ToString();
        }

        //Properties

        [JsonProperty("autoRenewing")]
        public bool? AutoRenewing
        {
            get;
            set;
        }

        [JsonProperty("cancelReason")]
        public int? CancelReason
        {
            get;
            set;
        }

        [JsonProperty("countryCode")]
        public string CountryCode
        {
            get;
            set;
        }

        [JsonProperty("developerPayload")]
        public string DeveloperPayload
        {
            get;
            set;
        }

        [JsonProperty("eTag")]
        public string ETag
        {
            get;
            set;
        }

        [JsonProperty("expiryTimeMillis")]
        public long? ExpiryTimeMillis
        {
            get;
            set;
        }

        [JsonProperty("kind")]
        public string Kind
        {
            get;
            set;
        }

        [JsonProperty("linkedPurchaseToken")]
        public string LinkedPurchaseToken
        {
            get;
            set;
        }

        [JsonProperty("orderId")]
        public string OrderId
        {
            get;
            set;
        }

        [JsonProperty("paymentState")]
        public int? PaymentState
        {
            get;
            set;
        }

        [JsonProperty("priceAmountMicros")]
        public long? PriceAmountMicros
        {
            get;
            set;
        }

        [JsonProperty("priceCurrencyCode")]
        public string PriceCurrencyCode
        {
            get;
            set;
        }

        [JsonProperty("purchaseType")]
        public int? PurchaseType
        {
            get;
            set;
        }

        [JsonProperty("startTimeMillis")]
        public long? StartTimeMillis
        {
            get;
            set;
        }

        [JsonProperty("userCancellationTimeMillis")]
        public long? UserCancellationTimeMillis
        {
            get;
            set;
        }

        [JsonProperty("message")]
        public string Message
        {
            get;
            set;
        }

        [JsonProperty("errorCode")]
        public int ErrorCode
        {
            get;
            set;
        }
    }
}
