// Stand-in for Mono.Android: the namespace Android.Webkit, which the code imports without naming a type of it.
namespace Android.Webkit
{
    public partial class CookieManager
    {
    }
}
