// Stand-in for Mono.Android: Android.OS.Build, what the device says of itself (the stand-in host, on Android 8.0).
namespace Android.OS
{
    public static partial class Build
    {
        public const string Brand = "standin";
        public const string Device = "standin";
        public const string Id = "STANDIN";
        public const string Manufacturer = "OBD Now stand-in";
        public const string Model = "Android stand-in host";
        public const string Product = "standin";
        public const string Serial = "unknown";

        public static partial class VERSION
        {
            public const string Release = "8.0.0";

            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
        }
    }

    public enum BuildVersionCodes
    {
        JellyBean = 16,
        JellyBeanMr2 = 18,
        Lollipop = 21,
        M = 23,
        O = 26,
    }
}
