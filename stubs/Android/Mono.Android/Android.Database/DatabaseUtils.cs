// Stand-in for Mono.Android: the namespace Android.Database, which the code imports without naming a type of it.
namespace Android.Database
{
    public partial class DatabaseUtils
    {
    }
}
