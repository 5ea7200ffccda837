/*
 * Wraps one open SQLite connection with a single transaction and runs callbacks inside it.
 * Connection names map to connection strings in a locked static table. ExecTransCommand resolves
 * the name, opens a connection (attaching the timeline database for "Default"), runs the callback
 * and commits, retrying after a pause on failure. Callbacks issue their SQL through ExecQuery,
 * ExecCommand or ExecLoadTable, which bind each command to this transaction. Disposing without
 * Commit rolls the work back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.FW.DBConnectionLib
{
    /// <summary>
    /// One open SQLite connection and its transaction, and the way the logic classes run their SQL in one.
    /// </summary>
    public class SQLiteDBConnection : IDisposable
    {
        /// <summary>Work done inside one transaction.</summary>
        public delegate void ExecTransCommandCallback(SQLiteDBConnection dbConnect);

        /// <summary>Folder of the databases, as DBDatafileRecovery checks them.</summary>
        public static readonly string DefaultFolder =
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Panasonic\ASM300\db\";

        /// <summary>
        /// Shared by all threads, so every read and write locks this dictionary.
        /// SetConnectionString can repoint either entry or add new names.
        /// </summary>
        private static readonly Dictionary<string, string> _connectionStrings = new Dictionary<string, string>
        {
            { "Default", BuildConnectionString(DefaultFolder + "asdb.db") },
            { "TimeLineLocal", BuildConnectionString(DefaultFolder + "astldb.db") },
        };

        /// <summary>
        /// _transaction is null once committed or rolled back; Dispose uses that to know whether a
        /// rollback is still due.
        /// </summary>
        private SQLiteConnection _connection;
        private SQLiteTransaction _transaction;

        /// <summary>Opens the named database and begins a transaction.</summary>
        public SQLiteDBConnection(string connectionName)
            : this(GetConnectionString(connectionName), connectionName == "Default")
        {
        }

        /// <summary>The main database gets the timeline database attached as ASTLDB, when that file is there.</summary>
        private SQLiteDBConnection(string connectionString, bool attachTimeLine)
        {
            _connection = new SQLiteConnection(connectionString);
            _connection.Open();
            // Only the "Default" connection tries the attach. The path is read from the current
            // TimeLineLocal string, so repointing that name also moves the attached file.
            string timeLinePath = attachTimeLine ? new SQLiteConnectionStringBuilder(GetConnectionString("TimeLineLocal")).DataSource : null;
            if (timeLinePath != null && File.Exists(timeLinePath))
            {
                using (SQLiteCommand attach = new SQLiteCommand("ATTACH DATABASE @path AS ASTLDB", _connection))
                {
                    attach.Parameters.AddWithValue("@path", timeLinePath);
                    // A failed attach is logged and the connection carries on without ASTLDB, so
                    // SQL that names ASTLDB tables fails later rather than here.
                    try
                    {
                        attach.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        APLog.Print("AsDB", APLog.LogLevel.Error, "ASTLDB not attached: " + ex.Message);
                    }
                }
            }
            // The transaction begins after the attach because SQLite refuses ATTACH inside an open
            // transaction.
            _transaction = _connection.BeginTransaction();
        }

        /// <summary>Points a connection name at another connection string.</summary>
        public static void SetConnectionString(string connectionName, string connectionString)
        {
            lock (_connectionStrings)
            {
                _connectionStrings[connectionName] = connectionString;
            }
        }

        /// <summary>The connection string of a database file.</summary>
        public static string BuildConnectionString(string dataSource)
        {
            // SQLite enforces foreign keys per connection, so every connection built from this
            // string turns them on; DateTimeKind.Utc makes dates read back as UTC.
            return new SQLiteConnectionStringBuilder { DataSource = dataSource, Version = 3, ForeignKeys = true, DateTimeKind = DateTimeKind.Utc }.ToString();
        }

        private static string GetConnectionString(string connectionName)
        {
            lock (_connectionStrings)
            {
                string connectionString;
                // An unknown name throws ArgumentException. The name is resolved outside Run's
                // try, so the exception reaches the caller instead of becoming a return of 1.
                if (!_connectionStrings.TryGetValue(connectionName, out connectionString))
                {
                    throw new ArgumentException("unknown connection name: " + connectionName, "connectionName");
                }
                return connectionString;
            }
        }

        public static int ExecTransCommand(ExecTransCommandCallback callback)
        {
            // Retry 0 means one attempt and no sleep.
            return ExecTransCommand(callback, 0, 1000);
        }

        public static int ExecTransCommand(ExecTransCommandCallback callback, int retry, int wait)
        {
            return ExecTransCommand("Default", callback, retry, wait);
        }

        public static int ExecTransCommand(string connectionName, ExecTransCommandCallback callback, int retry, int wait)
        {
            return Run(GetConnectionString(connectionName), connectionName == "Default", callback, retry, wait);
        }

        /// <summary>Runs the callback inside the given connection's transaction; 1 when it throws.</summary>
        public static int ExecTransCommand(SQLiteDBConnection dbConnect, ExecTransCommandCallback callback, int retry, int wait)
        {
            try
            {
                // Runs inside the caller's open transaction and does not commit; committing or
                // rolling back stays with whoever owns dbConnect. An exception is logged and
                // becomes 1.
                callback(dbConnect);
                return 0;
            }
            catch (Exception ex)
            {
                APLog.Print("AsDB", APLog.LogLevel.Error, "ExecTransCommand: " + ex);
                return 1;
            }
        }

        /// <summary>"TimeLineNet" opens the timeline database shared at serverUrl; 1 when it isn't there.</summary>
        public static int ExecTransCommand(string connectionName, string serverUrl, ExecTransCommandCallback callback, int retry, int wait)
        {
            if (connectionName != "TimeLineNet")
            {
                return ExecTransCommand(connectionName, callback, retry, wait);
            }
            // Here serverUrl is used as a folder path and combined with the file name. A missing
            // file returns 1 without opening anything or logging.
            string path = Path.Combine(serverUrl, "astldb.db");
            if (!File.Exists(path))
            {
                return 1;
            }
            return Run(BuildConnectionString(path), false, callback, retry, wait);
        }

        private static int Run(string connectionString, bool attachTimeLine, ExecTransCommandCallback callback, int retry, int wait)
        {
            // count starts at 0, so retry = 2 and wait = 500 give up to three attempts, with a 500
            // ms sleep after each of the first two failures; only the last failure is logged.
            for (int count = 0; ; count++)
            {
                try
                {
                    // Each attempt opens a fresh connection. A throw from the callback or from
                    // Commit disposes it uncommitted, which rolls back that attempt's work before
                    // the next try.
                    using (SQLiteDBConnection dbConnect = new SQLiteDBConnection(connectionString, attachTimeLine))
                    {
                        callback(dbConnect);
                        dbConnect.Commit();
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    if (count >= retry)
                    {
                        APLog.Print("AsDB", APLog.LogLevel.Error, "ExecTransCommand: " + ex);
                        return 1;
                    }
                    Thread.Sleep(wait);
                }
            }
        }

        /// <summary>Commits the transaction.</summary>
        public void Commit()
        {
            _transaction.Commit();
            // Cleared so Dispose skips the rollback; a second Commit then throws
            // NullReferenceException.
            _transaction = null;
        }

        private void Attach(SQLiteCommand command)
        {
            command.Connection = _connection;
            // Binds the command to this connection and this transaction, replacing any connection
            // already set on the command.
            command.Transaction = _transaction;
        }

        public SQLiteDataReader ExecQuery(SQLiteCommand command, int retry, int wait)
        {
            Attach(command);
            // The reader stays tied to this connection, so it must be read and disposed before the
            // connection is disposed.
            return command.ExecuteReader();
        }

        public int ExecCommand(SQLiteCommand command, int retry, int wait)
        {
            Attach(command);
            return command.ExecuteNonQuery();
        }

        public DataSet ExecLoadTable(string tableName, SQLiteCommand command)
        {
            Attach(command);
            DataSet ds = new DataSet();
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
            {
                // Fill adds one table named tableName to the new DataSet, and callers fetch it
                // back by that name.
                adapter.Fill(ds, tableName);
            }
            return ds;
        }

        /// <summary>Rolls back what was not committed and closes the connection.</summary>
        public void Dispose()
        {
            if (_transaction != null)
            {
                // Reached when Commit never ran, e.g. after the callback threw.
                _transaction.Rollback();
                _transaction = null;
            }
            _connection.Dispose();
        }
    }
}
