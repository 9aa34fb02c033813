using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Android.Support.V7.App;
using OBDNow.CommonCode;

namespace com.cynotec.OBDNow
{
    partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// The licence records of the account, one line each from the licence server (PurchaseRecord's fields);
        /// a refused or failed request gives one record whose Footer says why.
        /// </summary>
        internal async Task<List<PurchaseRecord>> LoadSessionsAsync(string account)
        {
            List<PurchaseRecord> records = new List<PurchaseRecord>();
            List<string> lines = new List<string>();

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(SettingsStore.LicenceServerUrl(ResourceStrings.Lookup(6070)));
                request.Method = StringLits.Http_RequestMethod_Post;
                using (StreamWriter writer = new StreamWriter(await request.GetRequestStreamAsync()))
                {
                    await writer.WriteLineAsync(account);
                }

                using (WebResponse response = await request.GetResponseAsync())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    string line = await reader.ReadLineAsync();
                    while (line != null)
                    {
                        lines.Add(line);
                        line = await reader.ReadLineAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                lines.Clear();
                lines.Add(StringLits.Error);
                lines.Add(ex.Message);
            }

            if (lines.Count > 0 && lines[0] == StringLits.Error)
            {
                records.Add(new PurchaseRecord { Footer = lines.Count > 1 ? lines[1] : lines[0] });
                return records;
            }

            foreach (string line in lines)
            {
                records.Add(new PurchaseRecord(line));
            }

            return records;
        }

        /// <summary>
        /// Once the expired subscription's dialog is closed: reads the account's licence records again,
        /// and says so when the subscription is still not renewed.
        /// </summary>
        internal async Task StartupAsync()
        {
            if (!HasStoredLicense())
            {
                return;
            }

            sensors = await LoadSessionsAsync(SettingsStore.SavedAddress);
            ConfigLoaded = SelectDevice(sensors);

            if (IsCacheExpired())
            {
                ShowRenewalFailedDialog(ActiveSession == null ? ResourceStrings.Lookup(30563) : ActiveSession.Status);
            }
        }

        /// <summary>
        /// The text dialog's buttons: closes it, and ends the app when "force exit" was chosen.
        /// </summary>
        internal Task InitializeAsync()
        {
            YesNoDialog dialog = (YesNoDialog)SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(28676));
            if (dialog != null && dialog.Dialog.IsShowing)
            {
                dialog.Dialog.Dismiss();
                if (dialog.Acknowledged)
                {
                    Finish();
                }
            }

            return Task.CompletedTask;
        }
    }
}
