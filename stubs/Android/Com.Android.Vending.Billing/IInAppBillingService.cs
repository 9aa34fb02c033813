// Stand-in for Xamarin.InAppBilling: Com.Android.Vending.Billing, the namespace of Google Play's billing service interface, which one app file imports and none calls.
namespace Com.Android.Vending.Billing
{
    public partial interface IInAppBillingService
    {
    }
}
