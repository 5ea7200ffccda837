/*
 * Gives each test an isolated pair of SQLite database files in a fresh temporary folder, built
 * from schema scripts found next to the test assembly, and points the connection names "Default"
 * and "TimeLineLocal" at them before the code under test runs. Helpers run seeding SQL with
 * positional @pN parameters, read one value back, and produce password text in the stored
 * encrypted form. Dispose empties DBDataTable's static camera cache, releases pooled connections
 * and deletes the folder. Parallel runs are switched off because the registered connection strings
 * and that cache are process-wide static state.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    /// <summary>
    /// Each test gets a fresh asdb.db and astldb.db made from the shipped schema, with "Default" and "TimeLineLocal" pointed at them.
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        /// <summary>
        /// Unique per test instance; the helpers rebuild connection strings from it rather than
        /// keeping them.
        /// </summary>
        protected readonly string Folder;

        protected DbTest()
        {
            // The "N" format gives 32 hex digits without hyphens, so each test gets its own folder
            // name.
            Folder = Path.Combine(Path.GetTempPath(), "asdb-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Registration is static, so the next test's constructor overwrites it; a test that
            // repoints a name to another file affects only itself.
            SQLiteDBConnection.SetConnectionString("Default", CreateDatabase(Path.Combine(Folder, "asdb.db"), "ASDB.sql"));
            SQLiteDBConnection.SetConnectionString("TimeLineLocal", CreateDatabase(Path.Combine(Folder, "astldb.db"), "ASTLDB.sql"));
        }

        /// <summary>Makes a database file from a shipped schema; returns its connection string.</summary>
        protected static string CreateDatabase(string path, string schema)
        {
            string connectionString = SQLiteDBConnection.BuildConnectionString(path);
            // The schema file is looked up under AppContext.BaseDirectory, so the Schema folder
            // must be copied to the output; the whole script text goes in as one command.
            Exec(connectionString, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema", schema)));
            return connectionString;
        }

        /// <summary>Runs plain SQL, with @p0, @p1, ... bound to args.</summary>
        protected static void Exec(string connectionString, string sql, params object[] args)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    // Arguments bind by position, e.g. Db("... VALUES (@p0, @p1)", 5, "x") binds 5
                    // to @p0 and "x" to @p1.
                    for (int i = 0; i < args.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes to asdb.db by path, not through "Default", so seeding still reaches the main file
        /// after a test repoints that name.
        /// </summary>
        protected void Db(string sql, params object[] args)
        {
            Exec(SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "asdb.db")), sql, args);
        }

        /// <summary>
        /// Same as Db but for the timeline file astldb.db.
        /// </summary>
        protected void TlDb(string sql, params object[] args)
        {
            Exec(SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "astldb.db")), sql, args);
        }

        /// <summary>
        /// Returns the first column of the first row, boxed; SQLite integers come back as long,
        /// which is why callers compare with 0L.
        /// </summary>
        protected object Scalar(string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "asdb.db"))))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>3DES text as the database stores passwords.</summary>
        protected static string Encrypt(string plain)
        {
            // Uses the same key and IV as DBCommon and returns Base64, so seeded rows hold
            // passwords the code under test can decrypt; tests then expect the plain text in the
            // models.
            using (TripleDES tdes = TripleDES.Create())
            using (ICryptoTransform encryptor = tdes.CreateEncryptor(DBCommon.TDesKey, DBCommon.TDesIV))
            {
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public void Dispose()
        {
            // Once DBDataTable.Load runs, a static camera table stays cached; clearing the private
            // static field by name keeps one test's loaded data out of the next.
            typeof(DBDataTable).GetField("_cameraTable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Closes pooled connections so the database files are no longer held open when the
            // folder is deleted.
            SQLiteConnection.ClearAllPools();
            // An IOException leaves the folder behind instead of failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
