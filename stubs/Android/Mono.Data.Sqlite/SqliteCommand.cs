// Stand-in for Mono.Data.Sqlite: SqliteCommand, handed on to Microsoft.Data.Sqlite (CommandText, Parameters.AddWithValue, ExecuteNonQuery/Reader/Scalar and their async forms).
namespace Mono.Data.Sqlite
{
    public partial class SqliteCommand : Microsoft.Data.Sqlite.SqliteCommand
    {
    }
}
