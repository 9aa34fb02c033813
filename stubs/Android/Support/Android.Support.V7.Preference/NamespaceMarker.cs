// Stand-in for Android Support: the namespace Android.Support.V7.Preference, which the code imports without naming a type of it (no Android namespace has this name).
namespace Android.Support.V7.Preference
{
    public static partial class NamespaceMarker
    {
    }
}
