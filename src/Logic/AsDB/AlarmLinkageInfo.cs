/*
 * Reads every alarm linkage row through a SqlAlarmLinkageInfo component that this object owns
 * until Dispose. GetAlarmLinkageList passes the component's query method to
 * SQLiteDBConnection.ExecTransCommand, which supplies the connection. It then wraps the list the
 * query left on the component and turns the list's size into a result code.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Data.Common;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBCommon;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// アラーム連携情報取得のビジネスロジック
    /// </summary>
    public class AlarmLinkageInfo : IAlarmLinkageInfo, ICommand
    {

        #region Dispose
        // <summary>
        // アラーム連携情報取得DB作成
        // </summary>
        private SqlAlarmLinkageInfo _sqlAlarmLinkageInfo = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AlarmLinkageInfo()
        {
            this._sqlAlarmLinkageInfo = new SqlAlarmLinkageInfo();
        }

        #region "IDisposable メンバ関係 "
        /// <summary>
        /// オブジェクトの破棄を行う
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases the component and nulls the field. A second Dispose does
            // nothing, but a later GetAlarmLinkageList fails on the null field.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 内部リソースの解放を行う
        /// </summary>
        /// <param name="disposing">マネージリソース破棄フラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._sqlAlarmLinkageInfo != null)
                {
                    this._sqlAlarmLinkageInfo.Dispose();
                    this._sqlAlarmLinkageInfo = null;
                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// 全アラーム連携情報の取得
        /// </summary>
        /// <param name="alInfoData">アラーム連携情報</param>
        /// <returns>処理結果</returns>
        public int GetAlarmLinkageList(out Collection<AlarmLinkageModel> alInfoData)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "Camera.GetCameraList(CameraModel)");
            int ret = -9999;
            alInfoData = null;

            // The query must run first, because it is what fills DataAlarmLinkageInfo on the
            // component.
            SQLiteDBConnection.ExecTransCommand(_sqlAlarmLinkageInfo.GetAlarmLinkageInfoExecTrans, 0, 1000);

            alInfoData = new Collection<AlarmLinkageModel>(this._sqlAlarmLinkageInfo.DataAlarmLinkageInfo);
            // An empty table is not an exception: the caller gets an empty collection and result
            // 1.
            if (alInfoData.Count == 0)
            {
                ret = 1;
            }
            else
            {
                ret = DBReturnCode.SUCCESSFUL;
            }
            return ret;
        }

    }
}
