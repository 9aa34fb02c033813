// Stand-in for Mono.Android: the namespace Android.Locations, which the code imports without naming a type of it.
namespace Android.Locations
{
    public partial class LocationManager
    {
    }
}
