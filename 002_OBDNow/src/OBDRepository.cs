/*
 * Gives static access to a bundled SQLite database of diagnostic trouble codes. On first use,
 * GetConnection copies the raw resource into the app's personal folder if no file is there yet. It
 * then keeps a template connection whose connection string seeds a fresh SqliteConnection for
 * every query. Each public query opens its own connection inside a using block and runs one
 * command. The results are a LabelPair built from rowid, code and description, a count, or a drop
 * result. DeleteDatabase removes the copied file from the same path.
 */
using System;
using System.IO;
using System.Data;
using System.Threading.Tasks;
using Android.App;
using Mono.Data.Sqlite;

namespace com.cynotec.OBDNow
{
    public class OBDRepository
    {

        /// <summary>
        /// Opertions to Access Database and return Dtc object
        /// </summary>
        private static string dbName = "OBDNow.db";
        /// <summary>
        /// Template connection, created once the file is in place. It is never opened itself; only
        /// its ConnectionString is reused.
        /// </summary>
        private static SqliteConnection db = null;

        /// <summary>
        /// Deletes the orginal version of the database if exists.
        /// </summary>
        public static void DeleteDatabase()
        {
            // The same path that GetConnection copies the database to.
            string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), dbName);

            if (File.Exists(dbPath))
            {
                File.Delete(dbPath);
            }
        }

        public static bool DropTable(string tableName)
        {
            // Embedded double quotes are doubled, so the whole name stays one quoted identifier. A
            // null name becomes an empty quoted name.
            string sql = "DROP TABLE IF EXISTS " + "\"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\"";
            using (SqliteConnection connection = GetConnection())
            {
                connection.Open();
                using (SqliteCommand sqlCmd = connection.CreateCommand())
                {
                    sqlCmd.CommandText = sql;
                    // Returns true only when ExecuteNonQuery reports -1, and false for any other
                    // count.
                    if (sqlCmd.ExecuteNonQuery() == -1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

            }

        }

        /// <summary>
        /// Returns a new, unopened connection on each call, so the caller's using block disposes
        /// only its own copy. If CopyDataBase returns false, db stays null, null is returned, and
        /// the next call tries the copy again.
        /// </summary>
        private static SqliteConnection GetConnection()
        {

            if (db == null)
            {
                // Open Database from assest 
                string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dbName);
                Boolean dataBaseCoppied = true;
                if (!File.Exists(dbPath))
                {
                    dataBaseCoppied = CopyDataBase(dbPath);
                }
                if (dataBaseCoppied)
                {
                  db = new SqliteConnection(String.Format("Data Source={0}", dbPath));
                }
                
            }
            return db == null ? null : new SqliteConnection(db.ConnectionString);

        }



        /// <summary>
        /// Copies the database from the Android application resources to the
        /// application folder.
        /// </summary>
        /// <returns><c>true</c>, if data base was coppied, <c>false</c> other wise.</returns>
        /// <param name="dbPath">Destination Path.</param>
        private static Boolean CopyDataBase(string dbPath)
        {
            Stream myInput = null;
            FileStream myOutput = null;
            bool coppied = false;
            myInput = Android.App.Application.Context.Resources.OpenRawResource(Resource.Raw.OBDNow);
            // OpenOrCreate does not truncate an existing file; GetConnection calls this method
            // only when the file does not exist.
            myOutput = new FileStream(dbPath, FileMode.OpenOrCreate, FileAccess.Write);
            if (myInput != null && myOutput != null)
            {
                // Copies in 256-byte chunks until Read returns 0. For example, a 600-byte resource
                // is read as 256, 256 and 88 bytes.
                int size = 256;
                byte[] buffer = new byte[size];
                try
                {
                    int readBytes = myInput.Read(buffer, 0, size);
                    while (readBytes > 0)
                    {
                        myOutput.Write(buffer, 0, readBytes);
                        readBytes = myInput.Read(buffer, 0, size);
                    }
                    coppied = true;
                }
                catch (Exception)
                {
                    // Problem Copying DB
                    myOutput.Close();
                    // A failed copy removes the partial file before rethrowing. A later
                    // GetConnection then finds no file and copies from scratch, instead of opening
                    // a truncated database.
                    File.Delete(dbPath);
                    throw;
                }
                finally
                {

                    // Closing here also covers the error path; closing myOutput a second time
                    // after the catch has no further effect.
                    myInput.Close();
                    myOutput.Close();
                }
            }
            return coppied;
        }


        public static LabelPair GetDTC(string dtcCode)
        {
            // The code is passed as a parameter, with null becoming an empty string. Only the
            // first matching row is read, and null is returned when there is none.
            string sql = "SELECT rowid,DTC_CODE,DESCRIPTION  FROM dtc WHERE DTC_CODE = @dtcCode";
            using (SqliteConnection connection = GetConnection())
            {
                connection.Open();
                using (SqliteCommand sqlCmd = connection.CreateCommand())
                {
                    sqlCmd.CommandText = sql;
                    sqlCmd.Parameters.AddWithValue("@dtcCode", dtcCode ?? string.Empty);
                    using (var reader = sqlCmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new LabelPair(reader.GetInt32(0), reader.GetString(1),
                                               reader.GetString(2));
                        }
                        else
                        {
                            return null;
                        }
                    }
                }

            }

        }

        public static int GetCount()
        {
            string sql = "SELECT count(*) FROM dtc";
            using (SqliteConnection connection = GetConnection())
            {
                connection.Open();
                using (SqliteCommand sqlCmd = connection.CreateCommand())
                {
                    sqlCmd.CommandText = sql;
                    // count(*) comes back as an object and is converted to int.
                    return Convert.ToInt32(sqlCmd.ExecuteScalar());
                }

            }

        }

        public static async Task<LabelPair> GetDTCAsync(long id)
        {
            // id is a long, so the formatted SQL holds only its digits. The lookup is by rowid,
            // which gives at most one row.
            string sql = string.Format("SELECT rowid,DTC_CODE,DESCRIPTION FROM dtc WHERE ROWID = {0}", id);
            using (SqliteConnection connection = GetConnection())
            {
                await connection.OpenAsync();
                using (SqliteCommand sqlCmd = connection.CreateCommand())
                {
                    sqlCmd.CommandText = sql;
                    using (var reader = await sqlCmd.ExecuteReaderAsync())
                    {
                        if (await reader.ReadAsync())
                        {
                            return new LabelPair(reader.GetInt32(0), reader.GetString(1), reader.GetString(2));
                        }
                        else
                        {
                            return null;
                        }
                    }
                }

            }

        }
    }
}
