// Stand-in for Mono.Android: the namespace Java.Lang.Reflect, which the code imports without naming a type of it.
namespace Java.Lang.Reflect
{
    public partial class InvocationTargetException
    {
    }
}
