/*
 * Keeps the logged-on user's account data, with the user ID and the data set held by an owned
 * SqlLogOnUserInfo. UserId must be set first. LoadData reads the local SQLite database in a
 * transaction and then decrypts each equipment log-on password in place. LoadDataRemote asks the
 * remote ASDB object for the data set and swaps it in only on success.
 */
using System;
using System.Linq;

using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.FW.Account;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// ログオンしているユーザーの情報を管理するためのクラスです.
    /// </summary>
    public class LogOnUserInfoProvider : IAccountDataProvider, IDisposable
    {
        //-----------------------------------------------------------
        // フィールド
        //-----------------------------------------------------------
        private SqlLogOnUserInfo _sqlLogOnUserInfo;

        //-----------------------------------------------------------
        // 外部公開API
        //-----------------------------------------------------------
        public LogOnUserInfoProvider()
        {
            _sqlLogOnUserInfo = new SqlLogOnUserInfo();
        }

        /// <summary>
        /// ログオンしているユーザーID
        /// </summary>
        public string UserId
        {
            get { return _sqlLogOnUserInfo.UserId; }
            set { _sqlLogOnUserInfo.UserId = value; }
        }

        /// <summary>
        /// 「管理サーバーにて管理されるデータベース」からログオンユーザーのデータを取得する.
        /// </summary>
        public bool LoadDataRemote()
        {
            AccountDataSet accountDataSet = new AccountDataSet();

            // The data set is passed by ref and filled remotely; on a false result the previously
            // held data is left untouched.
            bool ret = ASDBRemoteObjectManager.Instance.ASDB.LoadData(this.UserId, ref accountDataSet);

            if (ret)
            {
                _sqlLogOnUserInfo.AccountData = accountDataSet;
            }

            return ret;
        }

        /// <summary>
        /// 「ローカルに持つデータベース」からログオンユーザーのデータを取得する.
        /// +メソッド内でパスワードの複合化まで行う.
        /// </summary>
        public bool LoadData()
        {
            // Loading without a user ID throws InvalidOperationException before any database work.
            if (this.UserId == null)
            {
                throw new InvalidOperationException("'UserId' property is Null.");
            }

            FW.DBConnectionLib.SQLiteDBConnection.ExecTransCommand(
                 new FW.DBConnectionLib.SQLiteDBConnection.ExecTransCommandCallback(_sqlLogOnUserInfo.LoadLogOnUserInfoExecTrans)
                );

            // Each EQUIPMENT_LOG_PASS is replaced by its decrypted text. A row that fails to
            // decrypt is logged and keeps its stored value, and the loop goes on to the next row.
            foreach (AccountDataSet.T_MEQUIP_ACC_LEVELRow row in (AccountDataSet.T_MEQUIP_ACC_LEVELRow[])AccountData.T_MEQUIP_ACC_LEVEL.Select())
            {
                try
                {
                    String s = null;
                    DBCommon.TDesToString(row.EQUIPMENT_LOG_PASS, out s);
                    row.EQUIPMENT_LOG_PASS = s;
                }
                catch
                {
                    FW.APLogLib.APLog.Print(FW.APLogLib.APLog.LogLabel.AsDB, FW.APLogLib.APLog.LogLevel.Info, "LogOnUserInfoProvider.LoadData() : Password decorde error(T_MEQUIP_ACC_LEVELRow).");
                }
            }

            // AcceptChanges makes the in-place password edits the rows' original values, so the
            // table does not report them as pending modifications.
            AccountData.T_MEQUIP_ACC_LEVEL.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Obsolete with error set to true, so any call to this method is a compile-time error.
        /// </summary>
        [Obsolete("This method is unsupported.", true)]
        public bool SaveData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// データセットを取得します
        /// </summary>
        public AccountDataSet AccountData
        {
            get { return _sqlLogOnUserInfo.AccountData; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _sqlLogOnUserInfo.Dispose();
            }
        }
    }
}
