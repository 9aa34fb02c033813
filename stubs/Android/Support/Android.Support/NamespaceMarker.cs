// Stand-in for Android Support: the namespace Android.Support, which the code imports without naming a type of it (no Android namespace has this name).
namespace Android.Support
{
    public static partial class NamespaceMarker
    {
    }
}
