/*
 * Tests the connection layer: SystemSetting reads through the default connection and through a
 * caller-provided one, the error code for an empty settings table, ExecTransCommand retrying and
 * rolling back a failing callback, and DBDatafileRecovery restoring the main file from a backup.
 * The recovery test works in SQLiteDBConnection.DefaultFolder instead of the test's temporary
 * folder, so it removes its own files in finally.
 */
using System;
using System.Data;
using System.IO;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class FoundationTests : DbTest
    {
        private void AddSettingRow()
        {
            // The insert leaves out the limit-days flag, so LimitDaysFlag is expected to be false
            // while LimitDays is 90.
            Db("INSERT INTO T_MSYSTEM_SETTING (MANAGEMENT_SEQ, AUTO_LOGIN_FLG, LIMIT_DAYS, COM_PORT_NO, TL_SVR_IP_ADDRESS) VALUES (1, 1, 90, 'COM3', 'tlserver')");
        }

        [Fact]
        public void SystemSettingReadThroughDefaultConnection()
        {
            AddSettingRow();
            using (SystemSetting setting = new SystemSetting())
            {
                SystemSettingModel model;
                Assert.Equal(0, setting.GetSystemSetting(out model));
                Assert.True(model.AutoLogOnFlag);
                Assert.False(model.LimitDaysFlag);
                Assert.Equal(90, model.LimitDays);
                Assert.Equal("COM3", model.ComportNo);
                Assert.Equal("tlserver", model.TLServerIpAddress);
            }
        }

        [Fact]
        public void SystemSettingReadThroughGivenConnection()
        {
            AddSettingRow();
            using (SystemSetting setting = new SystemSetting())
            using (SQLiteDBConnection conn = new SQLiteDBConnection("Default"))
            {
                DataTable table;
                // The table keeps the raw column, converted to long for comparison.
                Assert.Equal(0, setting.GetSystemSetting(out table, conn));
                Assert.Equal(90L, Convert.ToInt64(table.Rows[0]["LIMIT_DAYS"]));
            }
        }

        [Fact]
        public void SystemSettingWithoutRowGivesError()
        {
            using (SystemSetting setting = new SystemSetting())
            {
                SystemSettingModel model;
                // With no row in T_MSYSTEM_SETTING the read is expected to return 1.
                Assert.Equal(1, setting.GetSystemSetting(out model));
            }
        }

        [Fact]
        public void FailingCallbackIsRolledBackAndRetried()
        {
            int calls = 0;
            // The callback inserts a row and then always throws; with 2 as the second argument the
            // test expects three calls in total and a non-zero result.
            Assert.NotEqual(0, SQLiteDBConnection.ExecTransCommand(dbConnect =>
            {
                calls++;
                // calls is used as MANAGEMENT_SEQ, so each attempt inserts its own key and the
                // attempts do not clash with one another.
                using (var cmd = new System.Data.SQLite.SQLiteCommand("INSERT INTO T_MSYSTEM_SETTING (MANAGEMENT_SEQ) VALUES (" + calls + ")"))
                {
                    dbConnect.ExecCommand(cmd, 0, 0);
                }
                throw new InvalidOperationException();
            }, 2, 1));
            Assert.Equal(3, calls);
            // A count of 0 shows that the insert of every attempt was rolled back.
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM T_MSYSTEM_SETTING"));
        }

        [Fact]
        public void DatafileRecovery()
        {
            // DefaultFolder is joined by plain concatenation, so it must end with a path
            // separator.
            string db = SQLiteDBConnection.DefaultFolder + "asdb.db";
            string bak = SQLiteDBConnection.DefaultFolder + "asdb.bak";
            try
            {
                CreateDatabase(bak, "ASDB.sql");
                // Plain text in place of the database makes the file invalid.
                File.WriteAllText(db, "this is not a database file, only text written over it.");
                // Constructing the object performs the check; the expected state is a completed
                // recovery, with the backup copied byte for byte over the main file.
                Assert.Equal(DBDatafileRecovery.DBFileRecoveryOK, new DBDatafileRecovery().State);
                Assert.Equal(File.ReadAllBytes(bak), File.ReadAllBytes(db));
                // A second check on the restored file reports the file as valid.
                Assert.Equal(DBDatafileRecovery.DBFileOK, new DBDatafileRecovery().State);

                File.Delete(bak);
                File.WriteAllText(db, "this is not a database file, only text written over it.");
                // With no backup left the damaged file cannot be restored, so the state is a
                // recovery error.
                Assert.Equal(DBDatafileRecovery.DBFileRecoveryError, new DBDatafileRecovery().State);
            }
            finally
            {
                // Pooled connections are closed first so both files can be deleted.
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                File.Delete(db);
                File.Delete(bak);
            }
        }
    }
}
