// Stand-in for Xamarin.InAppBilling: InAppBillingErrorType, the kind of error the OnInAppBillingError event reports.
namespace Xamarin.InAppBilling
{
    public enum InAppBillingErrorType
    {
    }
}
