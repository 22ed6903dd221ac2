using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace engine.data
{
    /// <summary>
    /// The user database: one SQLite file whose tables keep records as protobuf blobs by id.
    /// Table names are type names and go into the SQL quoted; values go in as parameters.
    /// </summary>
    public class SQLiteDBConnection
    {
        #region Member variables.
        private SqliteConnection _connection;
        #endregion

        /// <summary>
        /// The full path of the open database file.
        /// </summary>
        public string SQLiteDBPath { get; private set; }

        public SQLiteDBConnection()
        {
        }

        #region Public methods.
        /// <summary>
        /// Opens (creating if needed) dbFile + ".db" in the app's persistent data folder.
        /// </summary>
        public void Open(string dbFile)
        {
            SQLiteDBPath = Path.GetFullPath(Path.Combine(UnityEngine.Application.persistentDataPath, dbFile + ".db"));
            Directory.CreateDirectory(Path.GetDirectoryName(SQLiteDBPath));
            _connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = SQLiteDBPath }.ToString());
            _connection.Open();
        }

        public void CreateTable(string tableName)
        {
            Execute("CREATE TABLE IF NOT EXISTS " + Quote(tableName) + " (id INTEGER PRIMARY KEY, data BLOB)");
        }

        public void DropTable(string tableName)
        {
            Execute("DROP TABLE IF EXISTS " + Quote(tableName));
        }

        /// <summary>
        /// Every row of the table by id.
        /// </summary>
        public Dictionary<int, byte[]> ReadAll(string tableName)
        {
            var rows = new Dictionary<int, byte[]>();
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = "SELECT id, data FROM " + Quote(tableName);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows[reader.GetInt32(0)] = reader.IsDBNull(1) ? null : (byte[])reader.GetValue(1);
                    }
                }
            }
            return rows;
        }

        public void InsertOrReplace(string tableName, int id, byte[] data)
        {
            Execute("INSERT OR REPLACE INTO " + Quote(tableName) + " (id, data) VALUES ($id, $data)", id, data);
        }

        public void Delete(string tableName, int id)
        {
            Execute("DELETE FROM " + Quote(tableName) + " WHERE id = $id", id, null);
        }
        #endregion

        #region Private methods.
        private void Execute(string sql, int id = 0, byte[] data = null)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddWithValue("$id", id);
                command.Parameters.AddWithValue("$data", (object)data ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
        #endregion
    }
}
