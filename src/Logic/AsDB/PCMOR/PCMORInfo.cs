/*
 * Loads PCMOR setting records from the local SQLite database. GetPCMORInfoList runs the
 * GetPCMORSettingInfo callback of the SqlPCMORInfo created in the constructor inside
 * SQLiteDBConnection.ExecTransCommand. It then hands back that object's PCMORSettingInfo, a
 * SortedList of setting lists keyed by int and kept in ascending key order.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// PCMOR設定情報を取得するクラスです.
    /// </summary>
    public class PCMORInfo : IDisposable
    {
        #region field

        private SqlPCMORInfo _sqlPCMORSetting;

        #endregion field

        #region ctor

        /// <summary>
        /// 生成メソッド
        /// </summary>
        public PCMORInfo()
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "PCMORInfo.PCMORInfo()");
            _sqlPCMORSetting = new SqlPCMORInfo();
        }

        #endregion ctor

        public int GetPCMORInfoList(out SortedList<int, List<PCMORSettingModel>> pcMorList)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "PCMORInfo.GetPCMORInfoList()");
            SQLiteDBConnection.ExecTransCommand(new SQLiteDBConnection.ExecTransCommandCallback(_sqlPCMORSetting.GetPCMORSettingInfo));
            pcMorList = _sqlPCMORSetting.PCMORSettingInfo;

            // The method returns 0 whenever it returns; a failed query surfaces only as an
            // exception.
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
            // Clearing the field makes repeated Dispose calls do nothing; GetPCMORInfoList cannot
            // be used afterward.
            if (disposing && _sqlPCMORSetting != null)
            {
                _sqlPCMORSetting.Dispose();
                _sqlPCMORSetting = null;
            }
        }

        #endregion IDisposable メンバ
    }
}
