// Stand-in for Mono.Android: Android.Content.Res.Configuration, the device's screen set-up (a portrait phone).
namespace Android.Content.Res
{
    public partial class Configuration : Java.Lang.Object
    {
        public int DensityDpi => 480;

        public Orientation Orientation => Orientation.Portrait;
    }

    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
    }
}
