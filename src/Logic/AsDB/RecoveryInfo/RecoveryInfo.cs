/*
 * Queries recovery information for the two databases its methods name ASDB and ASTLDB, through
 * SqlRecoveryInfo callbacks run inside SQLiteDBConnection.ExecTransCommand. No query object exists
 * until one of the two methods is called. Each call disposes the previous object and creates a new
 * one, so only the latest query's result is held. Both methods return 0 when RecoveryInfo was
 * filled and 1 when it is null.
 */
using System;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// リカバリ情報を取得するクラスです.
    /// </summary>
    public class RecoveryInfo : IDisposable
    {
        #region field

        private SqlRecoveryInfo _sqlRecoveryInfo;

        #endregion field

        #region ctor

        /// <summary>
        /// 生成メソッド
        /// </summary>
        public RecoveryInfo()
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "RecoveryInfo.RecoveryInfo()");
        }

        #endregion ctor

        public int GetASDBRecoveryInfo()
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "RecoveryInfo.GetASDBRecoveryInfo()");
            // The earlier object is disposed before it is replaced, so each instance keeps one
            // live SqlRecoveryInfo. The RecoveryInfo checked below is always the new object's.
            if (_sqlRecoveryInfo != null)
            {
                _sqlRecoveryInfo.Dispose();
            }
            _sqlRecoveryInfo = new SqlRecoveryInfo();
            SQLiteDBConnection.ExecTransCommand(new SQLiteDBConnection.ExecTransCommandCallback(_sqlRecoveryInfo.GetASDBRecoveryInfo));
            if (_sqlRecoveryInfo.RecoveryInfo == null)
            {
                return 1;
            }

            return 0;
        }

        public int GetASTLDBRecoveryInfo()
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "RecoveryInfo.GetASTLDBRecoveryInfo()");
            if (_sqlRecoveryInfo != null)
            {
                _sqlRecoveryInfo.Dispose();
            }
            _sqlRecoveryInfo = new SqlRecoveryInfo();
            SQLiteDBConnection.ExecTransCommand(new SQLiteDBConnection.ExecTransCommandCallback(_sqlRecoveryInfo.GetASTLDBRecoveryInfo));
            if (_sqlRecoveryInfo.RecoveryInfo == null)
            {
                return 1;
            }

            return 0;
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソース解放処理です.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソース解放処理です.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The null check covers an instance whose query methods were never called, where the
            // field is still null.
            if (disposing && _sqlRecoveryInfo != null)
            {
                _sqlRecoveryInfo.Dispose();
                _sqlRecoveryInfo = null;
            }
        }

        #endregion IDisposable メンバ
    }
}
