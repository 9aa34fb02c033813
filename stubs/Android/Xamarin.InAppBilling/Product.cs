// Stand-in for Xamarin.InAppBilling: Product, a product of the store as QueryInventoryAsync lists it.
namespace Xamarin.InAppBilling
{
    public partial class Product
    {
        public string ProductId { get; set; }

        public string Type { get; set; }

        public string Description { get; set; }

        public string Price { get; set; }

        public string Price_Currency_Code { get; set; }
    }
}
