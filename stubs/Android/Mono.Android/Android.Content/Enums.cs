// Stand-in for Mono.Android: the small Android.Content enums the code names.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        MultipleTask = 0x08000000,
        ReorderToFront = 0x00020000,
        NewDocument = 0x00080000,
        ClearWhenTaskReset = 0x00080000,
        GrantReadUriPermission = 0x00000001,
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1,
    }

    public enum TrimMemory
    {
        Complete = 80,
        Moderate = 60,
        Background = 40,
        UiHidden = 20,
        RunningCritical = 15,
        RunningLow = 10,
        RunningModerate = 5,
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }
}
