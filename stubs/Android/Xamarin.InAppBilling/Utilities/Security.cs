// Stand-in for Xamarin.InAppBilling: Utilities.Security.Unify, which puts a key back together from its pieces.
using System.Linq;

namespace Xamarin.InAppBilling.Utilities
{
    public static partial class Security
    {
        /// <summary>Joins the pieces in the given order: piece order[0] first, then order[1]...</summary>
        public static string Unify(string[] element, int[] order)
        {
            return string.Concat(order.Select(i => element[i]));
        }
    }
}
