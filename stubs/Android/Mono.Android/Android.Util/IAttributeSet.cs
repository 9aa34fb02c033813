// Stand-in for Mono.Android: Android.Util.IAttributeSet, the XML attributes a view is inflated with.
namespace Android.Util
{
    public partial interface IAttributeSet
    {
    }
}
