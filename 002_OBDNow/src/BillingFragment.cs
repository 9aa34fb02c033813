using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xamarin.InAppBilling;

namespace com.cynotec.OBDNow
{
	internal class BillingFragment : Fragment
	{
		internal string LogTag = ResourceStrings.Lookup(5162);
		internal string ReceiptUrl = SettingsStore.LicenceServerUrl(ResourceStrings.Lookup(5127));
		internal string VerifyUrl = SettingsStore.LicenceServerUrl(ResourceStrings.Lookup(5232));
		internal string AccountUrl = SettingsStore.LicenceServerUrl(ResourceStrings.Lookup(6070));

		internal Button ReportButton, CloseButton;
		internal Spinner ProductSpinner;
		internal ListView PurchaseListView;
		internal ProductListAdapter ProductSpinnerAdapter;
		internal PurchaseListAdapter PurchaseAdapter;
		// In-app billing product info.
		internal Product SelectedProduct = null;

		// In-app billing service connection.
		internal InAppBillingServiceConnection BillingConnection = null;

		internal int EventCount = 0;

		internal IList<Product> Products = new List<Product>();

		internal IList<Purchase> Purchases;

		// UUID for the developer payload.
		internal Guid SessionGuid = Guid.Empty;
		// The developer payload sent with the purchase.
		internal string PayloadToken = null;
		// Encrypts the account data before it is saved.
		internal AesCipher Protector;

		internal bool IsBusy;

		internal BillingFragment(string uuid)
		{
			if (!String.IsNullOrEmpty(uuid))
				SessionGuid = new Guid(uuid);

			Protector = new AesCipher();
		}

		// Instantiate the fragment and keep it across configuration changes.
		internal static BillingFragment Create(string uuid)
		{
			var fragment = new BillingFragment(uuid);
			fragment.RetainInstance = true;
			return fragment;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			var view = inflater.Inflate(Resource.Layout.product_layout, container, false);

			ReportButton = view.FindViewById<Button>(Resource.Id.store_restore_button);
			ReportButton.Click += buyRestoreButtonClicked;

			CloseButton = view.FindViewById<Button>(Resource.Id.back_button_store);
			CloseButton.Click += back_button_store_Click;

			ProductSpinner = view.FindViewById<Spinner>(Resource.Id.product_spinner);
			ProductSpinner.ItemSelected += spinnerItemSelected;

			PurchaseListView = view.FindViewById<ListView>(Resource.Id.transaction_list);

			return view;
		}

		public override void OnStart()
		{
			base.OnStart();

			ConnectBilling();

			if (ProductSpinnerAdapter == null)
				ProductSpinnerAdapter = new ProductListAdapter(Activity);

			ProductSpinner.Adapter = ProductSpinnerAdapter;

			if (PurchaseAdapter == null)
				PurchaseAdapter = new PurchaseListAdapter(Activity);

			PurchaseListView.Adapter = PurchaseAdapter;
		}

		public override void OnDestroy()
		{
			if (BillingConnection != null && BillingConnection.Connected)
				BillingConnection.Disconnect();

			base.OnDestroy();
		}

		public void LoadProducts(IList<Product> prods)
		{
			// Clear the list of products.
			ProductSpinnerAdapter.ClearProducts();

			for (int i = 0; i < prods.Count; i++)
				ProductSpinnerAdapter.AddProduct(prods[i]);
		}

		// Adds a purchase to the purchases list.
		public void AddPurchase(Purchase purchase)
		{
			PurchaseAdapter.AddPurchase(purchase);
		}

		// Clears the purchases list.
		public void ClearPurchases()
		{
			PurchaseAdapter.ClearPurchases();
		}

		#region Button-Spinner Event Handlers

		// Handler for the buy/restore buttons click event.
		void buyRestoreButtonClicked(object sender, EventArgs e)
		{
			string versionNumber = String.Empty;
			PackageInfo packageInfo = null;

			SettingsStore.LoadSettings();

			// Gets the version of the apk.
			packageInfo = Context.PackageManager.GetPackageInfo(Context.PackageName, 0);

			if (packageInfo != null)
			{
				versionNumber = packageInfo.VersionName;
			}

			// Device and app info sent with the transaction validation.
			SettingsStore.DeviceGuid = Guid.NewGuid();
			// Device android id
			SettingsStore.AndroidId = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, ResourceStrings.Lookup(6140));
			// Device serial number
			SettingsStore.AppKey = (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.O) ? Build.Serial : ResourceStrings.Lookup(6129);
			// Device OS version
			SettingsStore.Locale = Build.VERSION.Release;
			// Device Model
			SettingsStore.ClientType = Build.Model;
			// Device Brand
			SettingsStore.Brand2 = Build.Brand;
			// Device Manufacturer
			SettingsStore.Manufacturer2 = Build.Manufacturer;
			SettingsStore.AppVersion = versionNumber;
			// Device country code
			SettingsStore.CountryCode = System.Globalization.RegionInfo.CurrentRegion.ThreeLetterISORegionName;

			if (String.IsNullOrEmpty(SettingsStore.SavedAddress))
			{
				Toast.MakeText(Activity, ResourceStrings.Lookup(6089), ToastLength.Long).Show();
				return;
			}

			if (SelectedProduct != null)
				BuyProduct(SelectedProduct);
		}

		void spinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			SelectedProduct = ProductSpinnerAdapter.GetProduct(e.Position);
		}

		#endregion

		#region Billing

		internal void ConnectBilling()
		{
			string publicKey = Xamarin.InAppBilling.Utilities.Security.Unify(new string[] { ResourceStrings.Lookup(5906), ResourceStrings.Lookup(5808), ResourceStrings.Lookup(5672), ResourceStrings.Lookup(5710) }, new int[] { 0, 3, 1, 2 });

			// Create instance of the service
			BillingConnection = new InAppBillingServiceConnection(Activity, publicKey);

			// Handler for the service connected event.
			BillingConnection.OnConnected += InitializeAsync;

			// Connect to the service.
			BillingConnection.Connect();
		}

		// Hooks up the billing events and loads the products and purchases.
		internal async void InitializeAsync()
		{
			BillingConnection.OnInAppBillingError += OnBillingError;
			BillingConnection.OnDisconnected += OnDisconnected;
			BillingConnection.BillingHandler.OnGetProductsError += OnGetProductsError;
			BillingConnection.BillingHandler.QueryInventoryError += OnQueryInventoryError;
			BillingConnection.BillingHandler.OnInvalidOwnedItemsBundleReturned += OnInvalidOwnedItems;
			BillingConnection.BillingHandler.OnProductPurchased += OnProductPurchased;
			BillingConnection.BillingHandler.OnProductPurchasedError += OnProductPurchaseError;
			BillingConnection.BillingHandler.InAppBillingProcesingError += OnProcessingError;
			BillingConnection.BillingHandler.BuyProductError += OnBuyProductError;
			BillingConnection.BillingHandler.OnPurchaseFailedValidation += OnPurchaseValidationFailed;
			BillingConnection.BillingHandler.OnUserCanceled += OnUserCanceled;

			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(5113) + EventCount.ToString());
			EventCount++;

			await QueryProductsAsync();

			if (Products != null && Products.Count > 0)
				LoadProducts(Products);

			ProcessPurchases();
		}

		// Update the product spinner with the latest products.
		internal async Task QueryProductsAsync()
		{
			bool loaded = true;

			// Load the products.
			var queryAsyncResult = await BillingConnection.BillingHandler.QueryInventoryAsync(new List<string>() { ResourceStrings.Lookup(14214), ResourceStrings.Lookup(5061) }, ResourceStrings.Lookup(4582));

			// Save as a class member.
			Products = queryAsyncResult;

			if (Products == null)
			{
				loaded = false;
				Toast.MakeText(Activity, Resource.String.GoogleServerFault, ToastLength.Long).Show();
			}

			if (loaded && Products != null && Products.Count > 0)
				LoadProducts(Products);
		}

		// Reload the purchases list from the owned purchases.
		internal void ProcessPurchases()
		{
			Purchases = BillingConnection.BillingHandler.GetPurchases(ResourceStrings.Lookup(4582));

			if (Purchases != null && Purchases.Count > 0)
			{
				ClearPurchases();

				for (int i = 0; i < Purchases.Count; ++i)
				{
					AddPurchase(Purchases[i]);

					Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4577) + Purchases[i].ToString() + ResourceStrings.Lookup(4595) + EventCount.ToString());
					EventCount++;
				}

				return;
			}

			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4550) + EventCount.ToString());

			EventCount++;
		}

		internal void BuyProduct(Product wProduct)
		{
			// Save the payload for comparison later.
			PayloadToken = (SessionGuid != Guid.Empty) ? SessionGuid.ToString() : Guid.NewGuid().ToString();

			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4415) + SessionGuid.ToString() + ResourceStrings.Lookup(4355) + PayloadToken + ResourceStrings.Lookup(4377) + EventCount.ToString());

			EventCount++;

			if (wProduct != null)
			{
				BillingConnection.BillingHandler.BuyProduct(wProduct.ProductId, wProduct.Type, PayloadToken);
			}
		}

		// Send the purchase for verification and read the receipt.
		internal async Task<PurchaseReceipt> VerifyPurchaseAsync(string url, Purchase purchase)
		{
			string message = String.Empty;
			PurchaseReceipt receipt = null;

			List<string> response = await PostReceiptAsync(url, purchase);

			if (response.Count > 0)
			{
				if (response[0] != ResourceStrings.Lookup(7326))
				{
					receipt = new PurchaseReceipt(response[0]);
				}
				else
				{
					for (int i = 0; i < response.Count; i++)
						message = message + response[i] + ResourceStrings.Lookup(7320);

					message = message.Substring(0, message.LastIndexOf(ResourceStrings.Lookup(7320)) - 1);

					receipt = new PurchaseReceipt();
					receipt.Message = message;
				}
			}

			return receipt;
		}

		// Post the purchase to the receipt server
		internal async Task<List<string>> PostReceiptAsync(string url, Purchase purchase)
		{
			string[] strPayload = new string[3];
			strPayload[0] = purchase.PackageName;
			strPayload[1] = purchase.ProductId;
			strPayload[2] = purchase.PurchaseToken;

			return await SendPayloadAsync(url, strPayload);
		}

		// Get the account data for a validated purchase
		internal async Task<SyncLog> FetchReceiptAsync(string url, Purchase purchase)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(7215) + EventCount.ToString());
			EventCount++;

			SyncLog syncLog = new SyncLog();

			List<string> response = await PostValidationAsync(url, purchase);

			if (response.Count > 0)
			{
				if (response[0] != ResourceStrings.Lookup(7326))
				{
					syncLog.ParentId = new Guid(response[0]);
					syncLog.EntryId = new Guid(response[1]);
					syncLog.OwnerId = new Guid(response[2]);
					syncLog.TargetId = new Guid(response[3]);
					syncLog.StartedAt = Convert.ToDateTime(response[4]);
					syncLog.FinishedAt = Convert.ToDateTime(response[5]);
					syncLog.Reason = response[6];
					EventCount++;
				}
				else
				{
					Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(7218) + response[1] + ResourceStrings.Lookup(7169) + EventCount.ToString());
					EventCount++;

					syncLog.Reason = response[1];
				}
			}

			return syncLog;
		}

		// Post the device and purchase details to the validation server
		internal async Task<List<string>> PostValidationAsync(string url, Purchase purchase)
		{
			return await SendPayloadAsync(url, BuildDevicePayload(purchase));
		}

		// Get the device record for a purchase that was not validated
		internal async Task<DeviceRecord> FetchAccountAsync(string url, Purchase purchase)
		{
			DeviceRecord record = new DeviceRecord();

			List<string> response = await PostConsumeAsync(url, purchase);

			if (response.Count > 0)
			{
				if (response[0] != ResourceStrings.Lookup(7326))
				{
					record.DeviceId = new Guid(response[0]);
					record.DeviceName = response[1];
				}
				else
				{
					record.DeviceName = response[1];
				}
			}

			return record;
		}

		// Post the device and purchase details to the account server
		internal async Task<List<string>> PostConsumeAsync(string url, Purchase purchase)
		{
			return await SendPayloadAsync(url, BuildDevicePayload(purchase));
		}

		// Device, app and purchase details, one per line.
		static string[] BuildDevicePayload(Purchase purchase)
		{
			string[] payload = new string[18];
			payload[0] = SettingsStore.SavedAddress;
			payload[1] = SettingsStore.DeviceGuid.ToString();
			payload[2] = SettingsStore.AndroidId;
			payload[3] = SettingsStore.AppKey;
			payload[4] = SettingsStore.Locale;
			payload[5] = SettingsStore.ClientType;
			payload[6] = SettingsStore.Brand2;
			payload[7] = SettingsStore.Manufacturer2;
			payload[8] = SettingsStore.AppVersion;
			payload[9] = SettingsStore.CountryCode;
			payload[10] = purchase.PackageName;
			payload[11] = purchase.OrderId;
			payload[12] = purchase.ProductId;
			payload[13] = purchase.DeveloperPayload;
			payload[14] = purchase.PurchaseTime.ToString();
			payload[15] = purchase.PurchaseState.ToString();
			payload[16] = purchase.PurchaseToken;
			payload[17] = SettingsStore.SavedToken;

			return payload;
		}

		// Write the payload lines to the server and return the response lines
		static async Task<List<string>> SendPayloadAsync(string requestString, string[] payload)
		{
			List<string> lines = new List<string>();

			try
			{
				// Create the web request
				var request = (HttpWebRequest)WebRequest.Create(requestString);
				request.Method = ResourceStrings.Lookup(7318);
				request.AllowWriteStreamBuffering = true;

				// write the request body to the request
				using (var streamWriter = new StreamWriter(request.GetRequestStream()))
				{
					foreach (string item in payload)
					{
						await streamWriter.WriteLineAsync(item);
					}
				}

				// make the web request and read the response lines
				using (var response = await request.GetResponseAsync())
				using (var responseReader = new StreamReader(response.GetResponseStream()))
				{
					string line = await responseReader.ReadLineAsync();

					while (line != null)
					{
						lines.Add(line);
						line = await responseReader.ReadLineAsync();
					}
				}
			}
			catch (Exception e)
			{
				AddRequestError(lines, e);
			}

			return lines;
		}

		// Adds the error marker and a description of a failed request to the response lines.
		static void AddRequestError(List<string> lines, Exception error)
		{
			string marker = ResourceStrings.Lookup(7326);
			var webError = error as WebException;

			if (webError != null)
			{
				if (webError.Status == WebExceptionStatus.ReceiveFailure
					|| webError.Status == WebExceptionStatus.Timeout
					|| webError.Status == WebExceptionStatus.ConnectFailure)
				{
					lines.Add(marker);
					lines.Add(webError.Message);
				}
				else if (webError.Status == WebExceptionStatus.ProtocolError)
				{
					var httpResponse = (HttpWebResponse)webError.Response;

					string status = ResourceStrings.Lookup(7314) + httpResponse.StatusCode + System.Environment.NewLine;
					status = status + ResourceStrings.Lookup(7396) + httpResponse.StatusDescription;

					lines.Add(marker);
					lines.Add(status);
					lines.Add(webError.Status.ToString());
					lines.Add(webError.Message);
				}
			}
			else if (error is UriFormatException)
			{
				lines.Add(marker);
				lines.Add(ResourceStrings.Lookup(7374) + error.Message);
			}
			else
			{
				lines.Add(marker);
				lines.Add(ResourceStrings.Lookup(7362) + error.Message);
			}
		}

		internal void OnBillingError(InAppBillingErrorType responseCode, string sku)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4462) + sku + ResourceStrings.Lookup(12417) + responseCode.ToString() + ResourceStrings.Lookup(4377) + EventCount.ToString());
			EventCount++;
		}

		internal void OnDisconnected()
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4429) + EventCount.ToString());
			EventCount++;
		}

		internal void OnGetProductsError(int responseCode, Bundle ownedItems)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4436) + responseCode.ToString() + ResourceStrings.Lookup(4377) + EventCount.ToString());
			EventCount++;
		}

		internal void OnQueryInventoryError(int responseCode, Bundle ownedItems)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4239) + responseCode.ToString() + ResourceStrings.Lookup(4377) + EventCount.ToString());
			EventCount++;
		}

		internal void OnInvalidOwnedItems(Bundle ownedItems)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4326) + EventCount.ToString());
			EventCount++;
		}

		internal void OnProductPurchaseError(int responseCode, string sku)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4310) + sku + ResourceStrings.Lookup(12417) + responseCode.ToString() + ResourceStrings.Lookup(4377) + EventCount.ToString());
			EventCount++;
		}

		internal void OnBuyProductError(int responseCode, string sku)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4156) + sku + ResourceStrings.Lookup(12417) + responseCode.ToString() + ResourceStrings.Lookup(4377) + EventCount.ToString());
			EventCount++;
		}

		internal void OnPurchaseValidationFailed(Purchase purchase, string receipt, string signature)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4105) + purchase.ToString() + ResourceStrings.Lookup(4193) + receipt + ResourceStrings.Lookup(4209) + signature + ResourceStrings.Lookup(4377) + EventCount.ToString());
			EventCount++;
		}

		internal void OnProcessingError(string message)
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4462) + message + ResourceStrings.Lookup(4377) + EventCount.ToString());
			EventCount++;
		}

		internal void OnUserCanceled()
		{
			Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4189) + EventCount.ToString());
			EventCount++;
		}

		internal async void OnProductPurchased(int response, Purchase purchase, string productId, string payload)
		{
			Android.Util.Log.Verbose(LogTag, String.Concat(new string[] { ResourceStrings.Lookup(5084), response.ToString(), ResourceStrings.Lookup(4875), purchase.ToString(), ResourceStrings.Lookup(4193), productId, ResourceStrings.Lookup(4209), payload, ResourceStrings.Lookup(4864), EventCount.ToString() }));
			EventCount++;

			IsBusy = true;

			// Verify that the developer payload returned by Google is the one sent with the purchase
			if (PayloadToken == purchase.DeveloperPayload)
			{
				Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4884) + PayloadToken + ResourceStrings.Lookup(4932) + purchase.DeveloperPayload.ToString() + ResourceStrings.Lookup(4864) + EventCount.ToString());
				EventCount++;

				ProcessPurchases();

				ShowAlertDialog(ResourceStrings.Lookup(4944), ResourceStrings.Lookup(4790));

				Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4837) + EventCount.ToString());
				EventCount++;

				PurchaseReceipt receipt = await VerifyPurchaseAsync(VerifyUrl, purchase);

				if (receipt.Message == ResourceStrings.Lookup(4652))
				{
					Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(4643) + EventCount.ToString());
					EventCount++;

					SyncLog syncLog = await FetchReceiptAsync(ReceiptUrl, purchase);

					if (syncLog.TargetId != Guid.Empty)
					{
						string ownerId = Protector.Encrypt(syncLog.OwnerId.ToString(), ConnectivityChecker.GetDefaultProbeUrl());
						string parentId = Protector.Encrypt(syncLog.ParentId.ToString(), ConnectivityChecker.GetDefaultProbeUrl());
						string targetId = Protector.Encrypt(syncLog.TargetId.ToString(), ConnectivityChecker.GetDefaultProbeUrl());
						string startedAt = Protector.Encrypt(syncLog.StartedAt.ToString(ResourceStrings.Lookup(4715)), ConnectivityChecker.GetDefaultProbeUrl());

						var editor = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Activity).Edit();
						editor.PutString(ResourceStrings.Lookup(4727), ownerId);
						editor.PutString(ResourceStrings.Lookup(13476), parentId);
						editor.PutString(ResourceStrings.Lookup(4680), targetId);
						editor.PutString(ResourceStrings.Lookup(4695), startedAt);
						editor.Commit();

						DismissAlertDialog();

						ShowWaitDialog();
					}
					else
					{
						Toast.MakeText(Activity, ResourceStrings.Lookup(7584), ToastLength.Long).Show();
					}
				}
				else
				{
					Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(7631) + receipt.Message + ResourceStrings.Lookup(7480) + EventCount.ToString());
					EventCount++;

					Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(7631) + receipt.ErrorCode.ToString() + ResourceStrings.Lookup(7480) + EventCount.ToString());
					EventCount++;

					DeviceRecord device = await FetchAccountAsync(AccountUrl, purchase);

					Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(7434) + device.DeviceName + ResourceStrings.Lookup(7480) + EventCount.ToString());

					DismissAlertDialog();

					if (device.DeviceId != Guid.Empty)
						ShowMessageDialog(receipt.Message, receipt.ErrorCode.ToString());
				}
			}
			else
			{
				Android.Util.Log.Verbose(LogTag, ResourceStrings.Lookup(7547) + PayloadToken + ResourceStrings.Lookup(4932) + purchase.DeveloperPayload.ToString() + ResourceStrings.Lookup(4864) + EventCount.ToString());
				EventCount++;

				Toast.MakeText(Activity, ResourceStrings.Lookup(7518), ToastLength.Long).Show();
			}

			IsBusy = false;
		}

		#endregion

		#region(custom) Dialogs

		// Dialog with a title and a message
		internal void ShowMessageDialog(string strTitle, string strMessage)
		{
			TwoLineDialogFragment newFragment = TwoLineDialogFragment.Create(strTitle, strMessage);
			// Make it non-cancelable so a tap outside of the dialog
			// doesn't dismiss it.
			newFragment.Cancelable = false;
			newFragment.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(5028));
		}

		// Dialog shown while waiting
		internal void ShowWaitDialog()
		{
			TextViewDialog newFragment = TextViewDialog.Create();
			// Make it non-cancelable so a tap outside of the dialog
			// doesn't dismiss it.
			newFragment.Cancelable = false;
			newFragment.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(4997));
		}

		// Dialog for the current transaction state
		internal void ShowAlertDialog(string strTitle, string strMessage)
		{
			ArgumentsMessageDialog newFragment = ArgumentsMessageDialog.Create(strTitle, strMessage);
			// Make it non-cancelable so a tap outside of the dialog
			// doesn't dismiss it.
			newFragment.Cancelable = false;
			newFragment.Show(Activity.SupportFragmentManager, ResourceStrings.Lookup(5100));
		}

		// Dismiss the dialog for the current transaction state
		internal void DismissAlertDialog()
		{
			ArgumentsMessageDialog dialog = (ArgumentsMessageDialog)Activity.SupportFragmentManager.FindFragmentByTag(ResourceStrings.Lookup(5100));

			if (dialog != null)
			{
				if (dialog.Dialog.IsShowing)
				{
					dialog.Dialog.Dismiss();
				}
			}
		}
		#endregion

		private void back_button_store_Click(object sender, EventArgs e)
		{
			Activity.Finish();
		}
	}
}
