/*
 * Handles user accounts in T_MUSER: sign-in checks, password changes, auto logon lookup, password
 * expiry and user listing. Each public method loads its command's parameters from
 * DataUserDataModel or UserSeq and runs it through the Query or Exec helpers. It reports back
 * through Result, where DBReturnCode.SUCCESSFUL means success and 1 means failure, or through User
 * and UserList. Single-user reads share ReadUser, which copies the first row into a given model
 * via ToUser, so every SELECT that feeds it must return the six columns in UserColumns. Unlike the
 * other access classes here, these methods do not check dbConnect for null themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBCommon;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using static Lorvolin.Bus.Asx.Logic.AsDB.SqlCommandHelper;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : ユーザー情報データベースアクセスクラス
    /// <para>ClassName : SqlUser</para>
    /// </summary>
    public class SqlUser : Component
    {
        /// <summary>
        /// The six columns ToUser reads by name. The auto logon query spells them out with a U.
        /// prefix instead, so a column added here must be added there too.
        /// </summary>
        private const string UserColumns = "USER_SEQ, USER_ID, ADMIN_FLG, START_MONITOR_STATUS, START_GROUP_SEQ, START_SEQUENCE_SEQ";

        private UserDataModel _dataUserDataModel;
        /// <summary>
        /// Starts empty so that UserList is never null before GetAllUserInfo runs.
        /// </summary>
        private List<UserDataModel> _userList = new List<UserDataModel>();

        public SqlUser()
        {
            InitializeComponent();
        }

        /// <summary>ユーザー情報の入出力</summary>
        public UserDataModel DataUserDataModel
        {
            get
            {
                if (this._dataUserDataModel == null)
                {
                    this._dataUserDataModel = new UserDataModel();
                }
                return this._dataUserDataModel;
            }
            set { this._dataUserDataModel = value; }
        }

        /// <summary>処理結果 (DBReturnCode.SUCCESSFUL = 正常)</summary>
        public int Result { get; private set; }

        /// <summary>全ユーザー</summary>
        public List<UserDataModel> UserList
        {
            // Returns the current list; GetAllUserInfo swaps in a new one, so a reference taken
            // earlier keeps the old contents.
            get { return this._userList; }
        }

        /// <summary>ユーザーシーケンス</summary>
        public int UserSeq { get; set; }

        /// <summary>ユーザーシーケンスのユーザー</summary>
        public UserDataModel User { get; private set; }

        /// <summary>
        /// ユーザーIDとパスワードを照合する
        /// </summary>
        public void UserAuthenticationExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Debug, "SqlUser.UserAuthenticationExecTrans()");
            this.sqlUserAuthentication.Parameters["@userId"].Value = this.DataUserDataModel.UserId;
            this.sqlUserAuthentication.Parameters["@password"].Value = this.DataUserDataModel.Password;
            // On a match, ReadUser overwrites DataUserDataModel with the stored sequence, flags
            // and start settings; on no match the model is left as it was and Result becomes 1.
            // PASSWORD is not among the columns read, so the entered password stays in the model.
            this.Result = this.ReadUser(dbConnect, this.sqlUserAuthentication, this.DataUserDataModel) ? DBReturnCode.SUCCESSFUL : 1;
        }

        /// <summary>
        /// 旧パスワードが一致する場合にパスワードを更新する
        /// </summary>
        public void UpdatePasswordExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Debug, "SqlUser.UpdatePasswordExecTrans()");
            this.sqlUpdatePassword.Parameters["@userId"].Value = this.DataUserDataModel.UserId;
            this.sqlUpdatePassword.Parameters["@oldPassword"].Value = this.DataUserDataModel.OldPassword;
            this.sqlUpdatePassword.Parameters["@newPassword"].Value = this.DataUserDataModel.NewPassword;
            this.sqlUpdatePassword.Parameters["@updateDateTime"].Value = DateTime.Now;
            // The UPDATE matches only when both the user ID and the old password match. Result is
            // SUCCESSFUL only when Exec returns exactly 1, and any other value gives 1.
            this.Result = Exec(dbConnect, this.sqlUpdatePassword) == 1 ? DBReturnCode.SUCCESSFUL : 1;
        }

        /// <summary>
        /// 自動ログオンユーザーを取得する
        /// </summary>
        public void GetAutoLogOnUserInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Debug, "SqlUser.GetAutoLogOnUserInfo()");
            // The query needs no parameters: it joins T_MSYSTEM_SETTING to T_MUSER on
            // AUTO_LOGIN_USER_SEQ and returns a row only when AUTO_LOGIN_FLG is 1.
            this.Result = this.ReadUser(dbConnect, this.sqlGetAutoLogOnUser, this.DataUserDataModel) ? DBReturnCode.SUCCESSFUL : 1;
        }

        /// <summary>
        /// パスワードの有効期限を確認する
        /// </summary>
        public void CheckEnablePassExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Debug, "SqlUser.CheckEnablePassExecTrans()");
            // Starts as failure, so a user ID with no row stays at 1.
            this.Result = 1;
            this.sqlCheckEnablePass.Parameters["@userId"].Value = this.DataUserDataModel.UserId;
            using (SQLiteDataReader reader = Query(dbConnect, this.sqlCheckEnablePass))
            {
                if (reader.Read())
                {
                    // With the limit flag off, the password never expires. With it on, a NULL
                    // update time fails; otherwise the deadline is update time plus LIMIT_DAYS.
                    // For example, a password updated 10 days ago with LIMIT_DAYS 30 has 20 days
                    // left and passes, while one updated 40 days ago fails.
                    if (!Convert.ToBoolean(reader["LIMIT_DAYS_FLG"]))
                    {
                        this.Result = DBReturnCode.SUCCESSFUL;
                    }
                    else if (reader["PASSWORD_UPDATE_DATETIME"] != DBNull.Value
                        && Convert.ToDateTime(reader["PASSWORD_UPDATE_DATETIME"]).AddDays(Convert.ToInt32(reader["LIMIT_DAYS"])) > DateTime.Now)
                    {
                        this.Result = DBReturnCode.SUCCESSFUL;
                    }
                }
            }
        }

        /// <summary>
        /// 全ユーザーを取得する
        /// </summary>
        public void GetAllUserInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Debug, "SqlUser.GetAllUserInfo()");
            this._userList = new List<UserDataModel>();
            using (SQLiteDataReader reader = Query(dbConnect, this.sqlGetAllUser))
            {
                while (reader.Read())
                {
                    // Rows arrive in USER_SEQ order, and each is mapped into its own new model.
                    this._userList.Add(ToUser(reader, new UserDataModel()));
                }
            }
        }

        /// <summary>
        /// ユーザーシーケンスのユーザーを取得する
        /// </summary>
        public void GetUserInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Debug, "SqlUser.GetUserInfo()");
            UserDataModel user = new UserDataModel();
            this.sqlGetUser.Parameters["@userSeq"].Value = this.UserSeq;
            // A fresh model is filled so that User is either a full row or null, never partly set;
            // callers must check for null.
            this.User = this.ReadUser(dbConnect, this.sqlGetUser, user) ? user : null;
        }

        /// <summary>
        /// ユーザーIDのユーザーシーケンスを取得する
        /// </summary>
        public void GetUserCheckInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Debug, "SqlUser.GetUserCheckInfo()");
            this.sqlGetUserCheck.Parameters["@userId"].Value = this.DataUserDataModel.UserId;
            // Checks whether a user ID exists: a hit copies that user's USER_SEQ and other columns
            // into DataUserDataModel.
            this.Result = this.ReadUser(dbConnect, this.sqlGetUserCheck, this.DataUserDataModel) ? DBReturnCode.SUCCESSFUL : 1;
        }

        /// <summary>
        /// Reads only the first row and fills the passed model in place. When there is no row it
        /// returns false and leaves the model untouched.
        /// </summary>
        private bool ReadUser(SQLiteDBConnection dbConnect, SQLiteCommand command, UserDataModel user)
        {
            using (SQLiteDataReader reader = Query(dbConnect, command))
            {
                if (!reader.Read())
                {
                    return false;
                }
                ToUser(reader, user);
                return true;
            }
        }

        /// <summary>
        /// Integer columns go through Convert.ToInt32, which throws on NULL; USER_ID becomes an
        /// empty string when NULL. Returns the same model it was given so that callers can use it
        /// inline.
        /// </summary>
        private static UserDataModel ToUser(SQLiteDataReader reader, UserDataModel user)
        {
            user.UserSeq = Convert.ToInt32(reader["USER_SEQ"]);
            user.UserId = reader["USER_ID"].ToString();
            user.AdminFlag = Convert.ToInt32(reader["ADMIN_FLG"]);
            user.StartMonitorStatus = Convert.ToInt32(reader["START_MONITOR_STATUS"]);
            user.StartMonitorGroup = Convert.ToInt32(reader["START_GROUP_SEQ"]);
            user.StartMonitorSequence = Convert.ToInt32(reader["START_SEQUENCE_SEQ"]);
            return user;
        }

        /// <summary>
        /// Commands get their text and parameters here; the methods later set values by these
        /// parameter names, so the names must stay in step.
        /// </summary>
        private static SQLiteCommand NewCommand(string commandText, params SQLiteParameter[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(commandText);
            command.Parameters.AddRange(parameters);
            return command;
        }

        private void InitializeComponent()
        {
            this.sqlUserAuthentication = NewCommand(
                "SELECT " + UserColumns + " FROM T_MUSER\r\nWHERE (USER_ID = @userId) AND (PASSWORD = @password)",
                new SQLiteParameter("@userId", DbType.String, 32, "USER_ID"),
                new SQLiteParameter("@password", DbType.String, 32, "PASSWORD"));
            this.sqlUpdatePassword = NewCommand(
                "UPDATE T_MUSER SET PASSWORD = @newPassword, PASSWORD_UPDATE_DATETIME = @updateDateTime\r\nWHERE (USER_ID = @userId) AND (PASSWORD = @oldPassword)",
                new SQLiteParameter("@newPassword", DbType.String, 32, "PASSWORD"),
                new SQLiteParameter("@updateDateTime", DbType.DateTime, 8, "PASSWORD_UPDATE_DATETIME"),
                new SQLiteParameter("@userId", DbType.String, 32, "USER_ID"),
                new SQLiteParameter("@oldPassword", DbType.String, 32, "PASSWORD"));
            this.sqlGetAutoLogOnUser = NewCommand(
                "SELECT U.USER_SEQ, U.USER_ID, U.ADMIN_FLG, U.START_MONITOR_STATUS, U.START_GROUP_SEQ, U.START_SEQUENCE_SEQ\r\n" +
                "FROM T_MSYSTEM_SETTING S INNER JOIN T_MUSER U ON U.USER_SEQ = S.AUTO_LOGIN_USER_SEQ\r\nWHERE (S.AUTO_LOGIN_FLG = 1)");
            this.sqlCheckEnablePass = NewCommand(
                "SELECT S.LIMIT_DAYS_FLG, S.LIMIT_DAYS, U.PASSWORD_UPDATE_DATETIME\r\nFROM T_MUSER U, T_MSYSTEM_SETTING S\r\nWHERE (U.USER_ID = @userId)",
                new SQLiteParameter("@userId", DbType.String, 32, "USER_ID"));
            this.sqlGetAllUser = NewCommand("SELECT " + UserColumns + " FROM T_MUSER\r\nORDER BY USER_SEQ");
            this.sqlGetUser = NewCommand(
                "SELECT " + UserColumns + " FROM T_MUSER\r\nWHERE (USER_SEQ = @userSeq)",
                new SQLiteParameter("@userSeq", DbType.Int32, 4, "USER_SEQ"));
            this.sqlGetUserCheck = NewCommand(
                "SELECT " + UserColumns + " FROM T_MUSER\r\nWHERE (USER_ID = @userId)",
                new SQLiteParameter("@userId", DbType.String, 32, "USER_ID"));
        }

        private SQLiteCommand sqlUserAuthentication;
        private SQLiteCommand sqlUpdatePassword;
        private SQLiteCommand sqlGetAutoLogOnUser;
        private SQLiteCommand sqlCheckEnablePass;
        private SQLiteCommand sqlGetAllUser;
        private SQLiteCommand sqlGetUser;
        private SQLiteCommand sqlGetUserCheck;
    }
}
