// Stand-in for Mono.Android: Android.OS.IParcelable, a value that an intent can carry.
namespace Android.OS
{
    public partial interface IParcelable
    {
    }
}
