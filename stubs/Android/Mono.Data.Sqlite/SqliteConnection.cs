// Stand-in for Mono.Data.Sqlite: SqliteConnection, handed on to Microsoft.Data.Sqlite (whose SQLitePCLRaw bundle brings the native SQLite).
namespace Mono.Data.Sqlite
{
    public partial class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        public SqliteConnection(string connectionString) : base(connectionString)
        {
        }

        /// <summary>A command of this connection, as Mono.Data.Sqlite's own type.</summary>
        public override SqliteCommand CreateCommand()
        {
            return new SqliteCommand { Connection = this, CommandTimeout = DefaultTimeout };
        }
    }
}
