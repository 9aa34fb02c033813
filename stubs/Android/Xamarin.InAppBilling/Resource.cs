// Stand-in for Xamarin.InAppBilling: its resource ids (Resource.String), which the app's designer assigns in UpdateIdValues().
namespace Xamarin.InAppBilling
{
    public partial class Resource
    {
        public partial class String
        {
            public static int library_name;
        }
    }
}
