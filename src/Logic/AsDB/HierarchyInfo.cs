/*
 * Fetches hierarchy settings and hierarchy cameras for one target ID in a single database command.
 * The target ID is placed on a shared SqlHierarchyInfo helper, and its GetHierarchy method runs
 * through SQLiteDBConnection.ExecTransCommand. Both result lists are then read from the helper.
 * Dispose releases the helper.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 階層設定情報クラス  
    /// </summary>
    public class HierarchyInfo : IDisposable
    {
        #region 変数宣言
        /// <summary>
        /// SQLAccess階層設定情報
        /// </summary>
        private SqlHierarchyInfo _sqlHierarchyInfo;
        #endregion
        /// <summary>
        /// 階層設定情報クラス
        /// </summary>
        public HierarchyInfo()
        {
            //ワーク変数にグローバル変数をセットする
            _sqlHierarchyInfo = new SqlHierarchyInfo();
        }
        /// <summary>
        /// 階層設定情報を取得
        /// </summary>
        /// <param name="targetID">対象ID</param>
        /// <param name="hierarchySetting">階層設定情報</param>
        /// <param name="hierarchyCamera">階層カメラ情報</param>
        /// <returns>処理結果(0：正常終了、以外：異常終了)</returns>
        public int GetHierarchyInfo(int targetID, out List<HierarchySettingModel> hierarchySetting, out List<HierarchyCameraModel> hierarchyCamera)
        {
            // ログ出力
            APLog.Print("AsDb", APLog.LogLevel.API, "HierarchyInfo.GetCategorySetting()");

            // Must be set before the command. The helper is shared, so otherwise it would still
            // hold the previous call's ID.
            _sqlHierarchyInfo.TargetID = targetID;
            // SQL実行
            SQLiteDBConnection.ExecTransCommand(_sqlHierarchyInfo.GetHierarchy, 0, 1000);

            // Both outputs come from the one command, so they describe the same target. The status
            // is 0 on every path that reaches the end.
            hierarchySetting = _sqlHierarchyInfo.HierarchySetting;
            hierarchyCamera = _sqlHierarchyInfo.HierarchyCamera;

            return 0;
        }

        #region IDisposable メンバ

        /// <summary>
        /// デストラクタ
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check lets Dispose be called repeatedly without error.
                if (_sqlHierarchyInfo != null)
                {
                    _sqlHierarchyInfo.Dispose();
                    _sqlHierarchyInfo = null;
                }
            }
        }
        #endregion
    }

}
