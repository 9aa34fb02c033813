// Stand-in for Mono.Android: the small Android.Content.PM enums the code names.
namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
    }

    public enum Permission
    {
        Granted = 0,
        Denied = -1,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        SensorPortrait = 7,
    }
}
