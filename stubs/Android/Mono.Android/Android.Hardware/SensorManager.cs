// Stand-in for Mono.Android: the namespace Android.Hardware, which the code imports without naming a type of it.
namespace Android.Hardware
{
    public partial class SensorManager
    {
    }
}
