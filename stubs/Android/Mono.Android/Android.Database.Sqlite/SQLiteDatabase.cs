// Stand-in for Mono.Android: the namespace Android.Database.Sqlite, which the code imports without naming a type of it.
namespace Android.Database.Sqlite
{
    public sealed partial class SQLiteDatabase
    {
    }
}
