// ReSharper disable ConvertIfStatementToSwitchStatement

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Android.Support.V7.App;
using OBDNow.CommonCode;
using OBDNow.CommonCode.Http;

namespace com.cynotec.OBDNow
{
    internal partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Sends purchase and subscription details to a server as an HTTP POST and turns the
        /// line-based reply into results. GetReceiptAsync and RenewSubscription each build a fixed
        /// array of strings, with ten device and app settings from SettingsStore followed by
        /// purchase fields, write them one per line as the request body, and collect every reply
        /// line into a list. Caught failures come back in that same list instead of as exceptions,
        /// with StringLits.Error first and a message after it. ValidatePurchase calls
        /// GetReceiptAsync and maps the list into a DeviceRecord, so callers tell success from
        /// failure by the first line.
        /// </summary>
        async Task<DeviceRecord> ValidatePurchase(string PackageName, Xamarin.InAppBilling.Purchase Purchase)
        {
            // GetReceiptAsync treats its first argument as the URL it posts to.
            var value = await GetReceiptAsync(PackageName, Purchase);

            // The record starts at its defaults, and an empty reply returns it unchanged.
            DeviceRecord result = new DeviceRecord();
            if (value.Count > 0)
            {
                // On success the first line is parsed as a GUID; new Guid throws FormatException
                // if it is not one, and nothing here catches that.
                if (value[0] != StringLits.Error)
                {
                    result.DeviceId = new Guid(value[0]);
                    result.DeviceName = value[1];
                }
                else
                {
                    // On failure the second line holds the error text, and it is carried back in
                    // DeviceName.
                    result.DeviceName = value[1];
                }
            }

            return result;
        }

        async Task<List<string>> RenewSubscription(SubscriptionRenewal Renewal, string Url)
        {
            // Positions 0–9 match GetReceiptAsync exactly and 10–19 are renewal fields, so
            // reordering entries changes which value lands at each position of the body.
            string[] jsonData = new string[20];
            jsonData[0] = SettingsStore.SavedAddress;
            jsonData[1] = SettingsStore.DeviceGuid.ToString();
            jsonData[2] = SettingsStore.AndroidId;
            jsonData[3] = SettingsStore.AppKey;
            jsonData[4] = SettingsStore.Locale;
            jsonData[5] = SettingsStore.ClientType;
            jsonData[6] = SettingsStore.Brand2;
            jsonData[7] = SettingsStore.Manufacturer2;
            jsonData[8] = SettingsStore.AppVersion;
            jsonData[9] = SettingsStore.CountryCode;
            jsonData[10] = Renewal.PackageName;
            jsonData[11] = Renewal.ProductId;
            jsonData[12] = Renewal.PurchaseToken;
            jsonData[13] = Renewal.LinkedPurchaseToken;
            jsonData[14] = Renewal.DeveloperPayload;
            jsonData[15] = Renewal.OrderId;
            // Payment state and the time and type fields are sent as their ToString text.
            jsonData[16] = Renewal.PaymentState.ToString() ?? string.Empty;
            jsonData[17] = Renewal.StartTime.ToString() ?? string.Empty;
            jsonData[18] = Renewal.ExpiryTime.ToString() ?? string.Empty;
            jsonData[19] = Renewal.PurchaseType.ToString() ?? string.Empty;

            List<string> responseLines = new List<string>();
            HttpWebResponse webResponse = null;
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
                httpWebRequest.Method = StringLits.Http_RequestMethod_Post;
                // Buffering collects the whole body before it is sent, since no ContentLength is
                // set here.
                httpWebRequest.AllowWriteStreamBuffering = true;
                // GetRequestStream opens the connection synchronously, so a connect failure
                // surfaces here as a WebException and reaches the catch below.
                StreamWriter requestWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                string[] lines = jsonData;
                for (var i = 0; i < lines.Length; i++)
                {
                    string line = lines[i];
                    // WriteLine ends each value with a newline, so a null entry becomes an empty
                    // line and the body always has exactly 20 lines.
                    requestWriter.WriteLine(line);
                }
                // Closing the writer flushes and closes the request stream, which has to happen
                // before the response is requested.
                requestWriter.Close();

                webResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync();
                Stream responseStream = webResponse.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                // Lines are read until ReadLineAsync returns null at end of stream, so an empty
                // reply body gives an empty list.
                string rl = await reader.ReadLineAsync();
                while (rl != null)
                {
                    responseLines.Add(rl);
                    rl = await reader.ReadLineAsync();
                }

                reader.Close();
                responseStream.Close();
            }
            catch (WebException wex)
            {
                // Only these four statuses are recorded, and a WebException with any other status
                // adds nothing to the list.
                if (wex.Status == WebExceptionStatus.ReceiveFailure)
                {
                    responseLines.Add(StringLits.Error);
                    responseLines.Add(wex.Message);
                }
                else if (wex.Status == WebExceptionStatus.Timeout)
                {
                    responseLines.Add(StringLits.Error);
                    responseLines.Add(wex.Message);
                }
                else if (wex.Status == WebExceptionStatus.ConnectFailure)
                {
                    responseLines.Add(StringLits.Error);
                    responseLines.Add(wex.Message);
                }
                else if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    // ProtocolError means the server answered with a failing status; the reply
                    // becomes four lines: the marker, code and description joined by a newline,
                    // the status name, then the message. A 404, for example, yields "Status Code:
                    // NotFound" followed by the description.
                    string responseValue = $@"Status Code: {((HttpWebResponse)wex.Response).StatusCode}{Environment.NewLine}";
                    responseValue += $@"Status Description: {((HttpWebResponse)wex.Response).StatusDescription}";

                    responseLines.Add(StringLits.Error);
                    responseLines.Add(responseValue);
                    responseLines.Add(wex.Status.ToString());
                    responseLines.Add(wex.Message);
                }
            }
            catch (UriFormatException sex)
            {
                // WebRequest.Create raises this when Url is not a valid URI.
                string responseValue = $@"URI Format Exception: {sex.Message}";

                responseLines.Add(StringLits.Error);
                responseLines.Add(responseValue);
            }
            catch (Exception ex)
            {
                // Any other failure still gets the two-line error shape that callers check for.
                string responseValue = $@"Unknown Communication Error: {ex.Message}";

                responseLines.Add(StringLits.Error);
                responseLines.Add(responseValue);
            }
            finally
            {
                // The response is closed on every path; when the request failed before a reply
                // arrived it is still null and the null-conditional call skips it.
                webResponse?.Close();
            }

            return responseLines;
        }

        async Task<List<string>> GetReceiptAsync(string Url, Xamarin.InAppBilling.Purchase Purchase)
        {
            // The first ten fields match RenewSubscription, followed by the purchase details and
            // the saved token at position 17, giving an 18-line body.
            string[] jsonData = new string[18];
            jsonData[0] = SettingsStore.SavedAddress;
            jsonData[1] = SettingsStore.DeviceGuid.ToString();
            jsonData[2] = SettingsStore.AndroidId;
            jsonData[3] = SettingsStore.AppKey;
            jsonData[4] = SettingsStore.Locale;
            jsonData[5] = SettingsStore.ClientType;
            jsonData[6] = SettingsStore.Brand2;
            jsonData[7] = SettingsStore.Manufacturer2;
            jsonData[8] = SettingsStore.AppVersion;
            jsonData[9] = SettingsStore.CountryCode;
            jsonData[10] = Purchase.PackageName;
            jsonData[11] = Purchase.OrderId;
            jsonData[12] = Purchase.ProductId;
            jsonData[13] = Purchase.DeveloperPayload;
            jsonData[14] = Purchase.PurchaseTime.ToString();
            jsonData[15] = Purchase.PurchaseState.ToString();
            jsonData[16] = Purchase.PurchaseToken;
            // SavedToken is sent only with receipts, not with renewals.
            jsonData[17] = SettingsStore.SavedToken;

            List<string> responseLines = new List<string>();
            HttpWebResponse webResponse = null;
            try
            {

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
                httpWebRequest.Method = StringLits.Http_RequestMethod_Post;
                httpWebRequest.AllowWriteStreamBuffering = true;
                StreamWriter requestWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                string[] lines = jsonData;
                for (var i = 0; i < lines.Length; i++)
                {
                    string line = lines[i];
                    requestWriter.WriteLine(line);
                }

                requestWriter.Close();

                webResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync();
                Stream responseStream = webResponse.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                string rl = await reader.ReadLineAsync();
                while (rl != null)
                {
                    responseLines.Add(rl);
                    rl = await reader.ReadLineAsync();
                }

                reader.Close();
                responseStream.Close();
            }
            catch (WebException wex)
            {
                // Error handling mirrors RenewSubscription, so ValidatePurchase can rely on the
                // error marker in the first line and the message in the second.
                if (wex.Status == WebExceptionStatus.ReceiveFailure)
                {
                    responseLines.Add(StringLits.Error);
                    responseLines.Add(wex.Message);
                }
                else if (wex.Status == WebExceptionStatus.Timeout)
                {
                    responseLines.Add(StringLits.Error);
                    responseLines.Add(wex.Message);
                }
                else if (wex.Status == WebExceptionStatus.ConnectFailure)
                {
                    responseLines.Add(StringLits.Error);
                    responseLines.Add(wex.Message);
                }
                else if (wex.Status == WebExceptionStatus.ProtocolError)
                {
                    string responseValue = $@"Status Code: {((HttpWebResponse)wex.Response).StatusCode}{Environment.NewLine}";
                    responseValue += $@"Status Description: {((HttpWebResponse)wex.Response).StatusDescription}";

                    responseLines.Add(StringLits.Error);
                    responseLines.Add(responseValue);
                    responseLines.Add(wex.Status.ToString());
                    responseLines.Add(wex.Message);
                }
            }
            catch (UriFormatException sex)
            {
                string responseValue = $@"URI Format Exception: {sex.Message}";

                responseLines.Add(StringLits.Error);
                responseLines.Add(responseValue);
            }
            catch (Exception ex)
            {
                string responseValue = $@"Unknown Communication Error: {ex.Message}";

                responseLines.Add(StringLits.Error);
                responseLines.Add(responseValue);
            }
            finally
            {
                webResponse?.Close();
            }

            return responseLines;
        }
    }
}
