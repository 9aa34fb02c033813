// Stand-in for Mono.Android: the small Android.App enums the code names.
using System;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
    }

    public enum StartCommandResult
    {
        Sticky = 1,
    }
}
