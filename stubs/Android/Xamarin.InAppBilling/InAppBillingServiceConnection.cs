// Stand-in for Xamarin.InAppBilling: InAppBillingServiceConnection, the connection to the store's billing service (the stand-in store, BillingStandIn).
using System;
using Android.App;

namespace Xamarin.InAppBilling
{
    public partial class InAppBillingServiceConnection
    {
        readonly Activity activity;

        public InAppBillingServiceConnection(Activity activity, string publicKey)
        {
            this.activity = activity;
        }

        public event Action OnConnected;
        public event Action OnDisconnected;
        public event Action<InAppBillingErrorType, string> OnInAppBillingError;

        public bool Connected { get; private set; }

        public InAppBillingHandler BillingHandler { get; private set; }

        /// <summary>Binds to the billing service; as on Android, OnConnected comes later, on the UI thread.</summary>
        public void Connect()
        {
            Android.StandIn.Host.Post(() =>
            {
                BillingHandler = new InAppBillingHandler(activity);
                Connected = true;
                OnConnected?.Invoke();
            });
        }

        public void Disconnect()
        {
            Connected = false;
            OnDisconnected?.Invoke();
        }
    }
}
