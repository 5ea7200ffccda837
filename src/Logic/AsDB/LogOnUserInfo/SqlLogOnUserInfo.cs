/*
 * Reads the equipment access rows of the user named by UserId and keeps them in a new
 * AccountDataSet. Set UserId, call LoadLogOnUserInfoExecTrans with an open connection, then read
 * AccountData. The SELECT is built once in InitializeComponent and reused, with only its @userId
 * value changed per call.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : ログオンユーザー情報データベースアクセスクラス
    /// <para>ClassName : SqlLogOnUserInfo</para>
    /// </summary>
    public class SqlLogOnUserInfo : Component
    {
        /// <summary>
        /// Builds the reusable command, so an instance is ready for repeated loads.
        /// </summary>
        public SqlLogOnUserInfo()
        {
            InitializeComponent();
        }

        /// <summary>ログオンしているユーザーID</summary>
        public string UserId { get; set; }

        /// <summary>ログオンユーザーのデータ</summary>
        public AccountDataSet AccountData { get; set; }

        /// <summary>
        /// ログオンユーザーのデータを取得する
        /// </summary>
        public void LoadLogOnUserInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Debug, "SqlLogOnUserInfo.LoadLogOnUserInfoExecTrans()");

            // Checked before anything is bound, so a null connection leaves AccountData as it was.
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // A new dataset is filled and assigned only at the end, so an exception part-way keeps
            // the previous AccountData intact.
            AccountDataSet accountData = new AccountDataSet();
            this.sqlGetEquipAccLevel.Parameters["@userId"].Value = this.UserId;
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetEquipAccLevel, 0, 1000))
            {
                while (reader.Read())
                {
                    // Every column of the T_MEQUIP_ACC_LEVEL table is copied by name from the
                    // reader, so the SELECT must return a column with each of the table's column
                    // names.
                    DataRow row = accountData.T_MEQUIP_ACC_LEVEL.NewRow();
                    foreach (DataColumn column in accountData.T_MEQUIP_ACC_LEVEL.Columns)
                    {
                        row[column] = reader[column.ColumnName];
                    }
                    accountData.T_MEQUIP_ACC_LEVEL.Rows.Add(row);
                }
            }
            // Marks the added rows as unchanged, so the dataset reports no pending inserts to its
            // users.
            accountData.AcceptChanges();
            this.AccountData = accountData;
        }

        private void InitializeComponent()
        {
            this.sqlGetEquipAccLevel = new SQLiteCommand();
            this.sqlGetEquipAccLevel.CommandText =
                "SELECT A.USER_SEQ, A.EQUIPMENT_ID, A.EQUIPMENT_LOG_ID, A.EQUIPMENT_LOG_PASS, A.ACCESS_LEVEL\r\n" +
                "FROM T_MEQUIP_ACC_LEVEL A INNER JOIN T_MUSER U ON U.USER_SEQ = A.USER_SEQ\r\n" +
                "WHERE (U.USER_ID = @userId)\r\nORDER BY A.EQUIPMENT_ID";
            this.sqlGetEquipAccLevel.Parameters.Add(new SQLiteParameter("@userId", DbType.String, 32, "USER_ID"));
        }

        private SQLiteCommand sqlGetEquipAccLevel;
    }
}
