/*
 * Opens connections to the application's SQLite file and runs parameterized statements. Open
 * resolves the connection string, creates and fills a missing database once per file under a lock,
 * then hands back a new open connection. Command binds values as @p0, @p1 and so on, and Execute
 * combines both for a single statement.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Mono.Data.Sqlite;

namespace MIDENIA.Framework.Data
{
    /// <summary>
    /// The SQLite database named by the "BMC" connection string. A missing database file is
    /// created on first use from Schema.sql and Seed.sql in the data directory (App_Data).
    /// </summary>
    public static class Database
    {
        private static readonly object Sync = new object();
        private static readonly HashSet<string> Ready = new HashSet<string>();

        public static string DataDirectory
        {
            get
            {
                // Uses the AppDomain's DataDirectory value if set, otherwise App_Data under the
                // base directory.
                return AppDomain.CurrentDomain.GetData("DataDirectory") as string
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            }
        }

        public static SqliteConnection Open()
        {
            var setting = ConfigurationManager.ConnectionStrings["BMC"];
            // Without a BMC entry, BMC.db in the data directory is used; |DataDirectory| is
            // replaced by that directory plus a separator.
            string connectionString = (setting != null ? setting.ConnectionString : "Data Source=|DataDirectory|BMC.db")
                .Replace("|DataDirectory|", DataDirectory + Path.DirectorySeparatorChar);
            string file = new SqliteConnectionStringBuilder(connectionString).DataSource;
            lock (Sync)
            {
                // Ready records the files already checked, so the existence test and setup run
                // once per file per process. The lock stops two concurrent first calls from both
                // running the scripts.
                if (!Ready.Contains(file))
                {
                    if (!File.Exists(file))
                    {
                        using (var connection = new SqliteConnection(connectionString))
                        {
                            // Opening the connection creates the empty file. Schema.sql runs
                            // before Seed.sql so the seed rows find their tables, and a file that
                            // already exists never gets the scripts.
                            connection.Open();
                            foreach (string script in new[] { "Schema.sql", "Seed.sql" })
                            {
                                using (var command = new SqliteCommand(File.ReadAllText(Path.Combine(DataDirectory, script)), connection))
                                {
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    Ready.Add(file);
                }
            }
            // The caller owns the returned open connection and must dispose it.
            var result = new SqliteConnection(connectionString);
            result.Open();
            return result;
        }

        /// <summary>
        /// Runs a command whose values are given as parameters @p0, @p1, ...
        /// </summary>
        public static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
        {
            var command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                // Null becomes DBNull. For example, the values "a" and null bind @p0 to a and @p1
                // to SQL NULL.
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Opens its own connection for this one statement and returns the number of rows affected.
        /// </summary>
        public static int Execute(string sql, params object[] values)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}
