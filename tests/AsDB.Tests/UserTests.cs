/*
 * Tests User and LogOnUserInfoProvider against T_MUSER, T_MSYSTEM_SETTING and T_MEQUIP_ACC_LEVEL
 * rows inserted with SQL. User checks credentials, changes passwords, reads the auto log-on user
 * named in the system setting and checks password age against a day limit. The provider loads the
 * equipment accounts of the user named by UserId and returns stored passwords decrypted.
 * UserAuthentication, UpdatePassword, GetAutoLogOnUserInfo and GetAllUserInfo return 0 on success
 * and 1 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class UserTests : DbTest
    {
        /// <summary>
        /// Inserts auto log-on for user 2 and the password-age limit. It then adds two users whose
        /// columns after the password are the admin value, status, group and start monitor
        /// sequence, with password update times 10 and 40 days before now.
        /// </summary>
        private void AddUsers(bool limitDays = false, int days = 30)
        {
            Db("INSERT INTO T_MSYSTEM_SETTING (MANAGEMENT_SEQ, AUTO_LOGIN_FLG, AUTO_LOGIN_USER_SEQ, LIMIT_DAYS_FLG, LIMIT_DAYS) VALUES (1, 1, 2, @p0, @p1)", limitDays, days);
            Db("INSERT INTO T_MUSER VALUES (1, 'admin', 'secret', 1, 2, 3, 4, @p0), (2, 'guard', 'pw', 0, 1, 5, 6, @p1)",
                DateTime.Now.AddDays(-10), DateTime.Now.AddDays(-40));
        }

        [Fact]
        public void LogOn()
        {
            AddUsers();
            using (User user = new User())
            {
                int admin, status, group, sequence;
                Assert.Equal(0, user.UserAuthentication("admin", "secret", out admin, out status, out group, out sequence));
                // The four output values are user 1's columns after the password.
                Assert.Equal(((int)AdminType.Admin, 2, 3, 4), (admin, status, group, sequence));

                // A wrong password gives 1 and resets admin to 0.
                Assert.Equal(1, user.UserAuthentication("admin", "wrong", out admin, out status, out group, out sequence));
                Assert.Equal(0, admin);
                // A 33-character user id gives 1 rather than an exception.
                Assert.Equal(1, user.UserAuthentication(new string('a', 33), "secret", out admin, out status, out group, out sequence));
                // An empty password throws ArgumentException.
                Assert.Throws<ArgumentException>(() => user.UserAuthentication("admin", "", out admin, out status, out group, out sequence));
            }
        }

        [Fact]
        public void ChangePassword()
        {
            AddUsers();
            using (User user = new User())
            {
                int admin, status, group, sequence;
                // With a wrong current password the result is 1 and the old password still works.
                Assert.Equal(1, user.UpdatePassword("admin", "wrong", "new"));
                Assert.Equal(0, user.UserAuthentication("admin", "secret", out admin, out status, out group, out sequence));

                Assert.Equal(0, user.UpdatePassword("admin", "secret", "new"));
                Assert.Equal(1, user.UserAuthentication("admin", "secret", out admin, out status, out group, out sequence));
                Assert.Equal(0, user.UserAuthentication("admin", "new", out admin, out status, out group, out sequence));
            }
        }

        [Fact]
        public void AutoLogOnUser()
        {
            AddUsers();
            using (User user = new User())
            {
                string userId; int admin, status, group, sequence;
                // The setting points at user 2, so guard's values come back.
                Assert.Equal(0, user.GetAutoLogOnUserInfo(out userId, out admin, out status, out group, out sequence));
                Assert.Equal(("guard", 0, 1, 5, 6), (userId, admin, status, group, sequence));

                Db("UPDATE T_MSYSTEM_SETTING SET AUTO_LOGIN_FLG = 0");
                // With the flag off the result is 1 and the user id is empty, not null.
                Assert.Equal(1, user.GetAutoLogOnUserInfo(out userId, out admin, out status, out group, out sequence));
                Assert.Equal("", userId);
            }
        }

        [Fact]
        public void PasswordValidityWithinAndPastTheLimit()
        {
            AddUsers(limitDays: true, days: 30);
            using (User user = new User())
            {
                // With a 30-day limit, admin's 10-day-old password is valid and guard's 40-day-old
                // one has expired.
                Assert.True(user.CheckLimitDateTime("admin"));
                Assert.False(user.CheckLimitDateTime("guard"));
                Assert.Equal(0, user.UpdatePassword("guard", "pw", "pw2"));
                // Changing the password renews its update time, so guard passes.
                Assert.True(user.CheckLimitDateTime("guard"));
                Db("UPDATE T_MSYSTEM_SETTING SET LIMIT_DAYS_FLG = 0");
                Db("UPDATE T_MUSER SET PASSWORD_UPDATE_DATETIME = @p0", DateTime.Now.AddDays(-400));
                // With the limit flag off, even a 400-day-old password passes.
                Assert.True(user.CheckLimitDateTime("admin"));
            }
        }

        [Fact]
        public void ReadUsers()
        {
            using (User user = new User())
            {
                List<UserDataModel> users;
                // With no users the result is 1 and the list is empty, not null.
                Assert.Equal(1, user.GetAllUserInfo(out users));
                Assert.Empty(users);

                AddUsers();
                Assert.Equal(0, user.GetAllUserInfo(out users));
                Assert.Equal(new[] { "admin", "guard" }, users.Select(u => u.UserId));

                UserDataModel one;
                user.GetUserInfo(2, out one);
                Assert.Equal("guard", one.UserId);
                Assert.Equal(6, one.StartMonitorSequence);

                // Returns the user sequence for a known id and 0 for an unknown one.
                Assert.Equal(2, user.GetUserCheckInfo("guard"));
                Assert.Equal(0, user.GetUserCheckInfo("nobody"));
            }
        }

        private void AddAccessLevels()
        {
            AddUsers();
            // User 1 has equipment 10 with an encrypted password and equipment 11 with a plain
            // one; user 2 has equipment 10 only.
            Db("INSERT INTO T_MEQUIP_ACC_LEVEL VALUES (1, 10, 'cam', @p0, 3), (1, 11, 'rec', 'not-encrypted', 2), (2, 10, 'x', @p1, 1)", Encrypt("camPass"), Encrypt("other"));
        }

        [Fact]
        public void LoadDataDecryptsPasswords()
        {
            AddAccessLevels();
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider())
            {
                // UserId must be set before LoadData.
                Assert.Throws<InvalidOperationException>(() => provider.LoadData());
                provider.UserId = "admin";
                Assert.True(provider.LoadData());
                // The encrypted password comes back decrypted and the plain one unchanged.
                Assert.Equal(new[] { "camPass", "not-encrypted" }, provider.AccountData.T_MEQUIP_ACC_LEVEL.Select().Select(r => r["EQUIPMENT_LOG_PASS"]));
                Assert.Equal(3, provider.AccountData.T_MEQUIP_ACC_LEVEL.Rows[0]["ACCESS_LEVEL"]);
            }
        }

        [Fact]
        public void LoadDataRemote()
        {
            AddAccessLevels();
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider())
            {
                provider.UserId = "guard";
                // The remote load also keeps only guard's row and decrypts its password.
                Assert.True(provider.LoadDataRemote());
                var row = Assert.Single(provider.AccountData.T_MEQUIP_ACC_LEVEL.Select());
                Assert.Equal(10, row["EQUIPMENT_ID"]);
                Assert.Equal("other", row["EQUIPMENT_LOG_PASS"]);
            }
        }
    }
}
