// Stand-in for Mono.Android: the namespace Java.Interop, which the code imports without naming a type of it.
namespace Java.Interop
{
    public static partial class JavaObjectExtensions
    {
    }
}
