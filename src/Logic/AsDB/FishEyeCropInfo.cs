/*
 * Manages stored crop-position records for a camera through one SqlFishEyeCropInfo helper:
 * listing, saving, existence checks and deletion. Each method writes its inputs onto the helper
 * and runs one helper method as a callback via SQLiteDBConnection.ExecTransCommand, with arguments
 * 0 and 1000. It then reads the helper's FishEyeCropInfo or Result back. Because the helper is
 * shared, the property assignments must come before the command and the reads after it. Dispose
 * releases the helper.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 切り出し位置情報クラス  
    /// </summary>
    public class FishEyeCropInfo : IDisposable
    {
        #region 変数宣言
        /// <summary>
        /// SQLAccess切り出し位置情報
        /// </summary>
        private SqlFishEyeCropInfo _sqlFishEyeCropInfo;
        #endregion

        /// <summary>
        /// 切り出し位置情報クラス
        /// </summary>
        public FishEyeCropInfo()
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "FishEyeCropInfo.FishEyeCropInfo()");

            //ワーク変数にグローバル変数をセットする
            _sqlFishEyeCropInfo = new SqlFishEyeCropInfo();
        }

        /// <summary>
        /// 切り出し位置情報を取得
        /// </summary>
        public int GetFishEyeCropInfoList(int cameraID, out List<FishEyeCropInfoModel> fisheyeCropInfo)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "FishEyeCropInfo.GetCroppingSettingInfoList()");

            //SQL実行
            SQLiteDBConnection.ExecTransCommandCallback dlg = _sqlFishEyeCropInfo.GetFishEyeCropInfo;
            // The helper reads CameraID when the callback runs. It therefore has to be set before
            // ExecTransCommand, not before the delegate is built.
            _sqlFishEyeCropInfo.CameraID = cameraID;
            SQLiteDBConnection.ExecTransCommand(dlg, 0, 1000);

            // Returns the helper's current list. The status is 0 on every path that reaches the
            // end, so it tells callers nothing about the command.
            fisheyeCropInfo = _sqlFishEyeCropInfo.FishEyeCropInfo;

            return 0;
        }

        /// <summary>
        /// 切り出し位置情報を保存
        /// </summary>
        public int SetFishEyeCropInfoList(List<FishEyeCropInfoModel> fisheyeCropInfo)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "FishEyeCropInfo.SetCroppingSettingInfoList()");

            // No camera ID is set for a save; the helper is given only the list.
            _sqlFishEyeCropInfo.FishEyeCropInfo = fisheyeCropInfo;
            SQLiteDBConnection.ExecTransCommand(_sqlFishEyeCropInfo.SetFishEyeCropInfo, 0, 1000);

            return 0;
        }

        /// <summary>
        /// 切り出し位置情報の存在チェック
        /// 引数のカメラに切り出し位置情報が保存されているかチェック
        /// </summary>
        /// <param name="cameraID">カメラID</param>
        /// <returns>存在の有無(true:存在 false:存在しない)</returns>
        public bool CheckFishEyeCropInfo(int cameraID)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "FishEyeCropInfo.CheckFishEyeCropInfo()");

            Boolean result = false;

            // SQL実行
            SQLiteDBConnection.ExecTransCommandCallback dlg = _sqlFishEyeCropInfo.CheckFishEyeCropInfo;
            // The existence check is keyed on the camera alone; no further ID narrows it.
            _sqlFishEyeCropInfo.CameraID = cameraID;

            SQLiteDBConnection.ExecTransCommand(dlg, 0, 1000);

            // 0：存在する
            if (_sqlFishEyeCropInfo.Result == 0)
            {
                // A Result of 0 means the camera has stored crop info; every other value yields
                // false.
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 切り出し位置情報の削除
        /// 引数のカメラの切り出し位置情報を削除する
        /// </summary>
        /// <param name="cameraID">カメラID</param>
        /// <returns>処理結果(0:正常終了、以外:異常終了)</returns>
        public int DeleteFishEyeCropInfo(int cameraID)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "FishEyeCropInfo.DeleteFishEyeCropInfo()");

            // SQL実行
            SQLiteDBConnection.ExecTransCommandCallback dlg = _sqlFishEyeCropInfo.DeleteFishEyeCropInfo;

            // The delete targets everything stored for this camera. The method returns 0 whether
            // or not any rows existed.
            _sqlFishEyeCropInfo.CameraID = cameraID;

            SQLiteDBConnection.ExecTransCommand(dlg, 0, 1000);

            return 0;
        }

        #region IDisposableメンバ
        #region デストラクタ
        /// <summary>
        /// デストラクタ
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) frees the helper, and SuppressFinalize tells the runtime this object
            // needs no finalization afterwards.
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
                // The null check makes a second Dispose do nothing.
                if (_sqlFishEyeCropInfo != null)
                {
                    _sqlFishEyeCropInfo.Dispose();
                    _sqlFishEyeCropInfo = null;
                }
            }
        }
        #endregion
        #endregion
    }
}
