/*
 * Reads the AD connection settings in one call. Each GetADConnectInfo call disposes any earlier
 * SqlADConnectInfo helper and creates a new one. It passes the helper's GetADConnectSettingInfo to
 * SQLiteDBConnection.ExecTransCommand as a callback, then hands back the model the callback
 * stored. The helper stays in a field until the next call or until Dispose releases it.
 */
using System;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
	/// <summary>
	/// ADConnectInfo の概要の説明です。
	/// </summary>
    public class ADConnectInfo : IADConnectInfo, ICommand, IDisposable
    {
        #region フィールド定義
        private SqlADConnectInfo _sqlADConnectInfo;
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ADConnectInfo()
		{
            APLog.Print("AsDB", APLog.LogLevel.TRACE, "ADConnectInfo.ADConnectInfo()");
        }

        /// <summary>
        /// ADConnect設定情報取得
        /// </summary>
        /// <param name="adConnectSetting">ADConnect設定情報</param>
        /// <returns>0:正常終了</returns>
        public int GetADConnectInfo(out ADConnectModel adConnectSetting)
        {
            APLog.Print("AsDB", APLog.LogLevel.TRACE, "ADConnectInfo.GetADConnectInfo()");

            // Only one helper is held at a time, so the helper from a previous call is released
            // before it is replaced.
            if (_sqlADConnectInfo != null)
            {
                _sqlADConnectInfo.Dispose();
            }
            _sqlADConnectInfo = new SqlADConnectInfo();

            SQLiteDBConnection.ExecTransCommand(new SQLiteDBConnection.ExecTransCommandCallback(_sqlADConnectInfo.GetADConnectSettingInfo), 0, 1000);

            // This is the model the callback built during ExecTransCommand, read back from the
            // helper after the transaction call returns.
            adConnectSetting = _sqlADConnectInfo.ADConnectSetting;

            // No other status is produced here; every path that reaches this line returns 0.
            return 0;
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
                if (this._sqlADConnectInfo != null)
                {
                    _sqlADConnectInfo.Dispose();
                    // Clearing the field stops a second Dispose, or a later GetADConnectInfo, from
                    // disposing the same helper twice.
                    _sqlADConnectInfo = null;
                }
            }
        }
        #endregion
    }
}
