// Stand-in for Mono.Android: Android.Views.IViewParent, the parent of a view (a ViewGroup).
namespace Android.Views
{
    public partial interface IViewParent
    {
    }
}
