/*
 * Wraps one SqlAuxInfo helper to list, save, check and delete auxiliary-information rows by camera
 * ID. Each method logs its entry and copies its arguments onto the helper's properties. It then
 * passes one of the helper's methods as a callback to SQLiteDBConnection.ExecTransCommand, with
 * arguments 0 and 1000, and reads the results back from the same helper. All calls share that one
 * helper, so inputs must be set before each command runs and outputs read right after it. Dispose
 * releases the helper.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    ///<summary>
    ///補助情報クラス  
    ///</summary>
    public class AuxInfo : IDisposable
    {
        /// <summary>
        /// The single helper is created in the constructor and shared by every method. Inputs and
        /// results travel through its properties, and Dispose sets it to null.
        /// </summary>
        SqlAuxInfo _sqlAuxInfo;

        /// <summary>
        /// 補助情報クラス
        /// </summary>
        public AuxInfo()
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "AuxInfo.AuxInfo()");

            //ワーク変数にグローバル変数をセットする
            _sqlAuxInfo = new SqlAuxInfo();
        }
        /// <summary>
        /// 補助情報取得処理
        /// </summary>
        /// <param name="cameraID">カメラID</param>
        /// <param name="auxInfoList">補助情報 リスト</param>
        /// <returns>処理結果(0：正常終了、以外：異常終了)</returns>
        public int GetAuxInfoList(int cameraID, out List<AuxInfoModel> auxInfoList)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "GetAuxInfo.GetAuxInfoList()");

            // SQL実行
            SQLiteDBConnection.ExecTransCommandCallback dlg = _sqlAuxInfo.GetAuxInfo;
            // The delegate holds only the method, so the helper reads CameraID when the command
            // runs. Setting it after the delegate is built still works, as long as it happens
            // before ExecTransCommand.
            _sqlAuxInfo.CameraID = cameraID;
            SQLiteDBConnection.ExecTransCommand(dlg, 0, 1000);

            // Hands back whatever list the helper holds after the command. The method returns 0 on
            // every path that reaches its end, whatever the command produced.
            auxInfoList = _sqlAuxInfo.AuxInfo;

            return 0;
        }

        /// <summary>
        /// 補助情報保存処理
        /// </summary>
        /// <param name="auxInfoList">補助情報 リスト</param>
        /// <returns>処理結果(0:正常終了)</returns>
        public int SetAuxList(List<AuxInfoModel> auxInfoList)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "AuxInfo.SetAuxList()");

            // No camera ID is set for a save; the helper is given only the list.
            _sqlAuxInfo.AuxInfo = auxInfoList;
            SQLiteDBConnection.ExecTransCommand(_sqlAuxInfo.SetAuxInfo, 0, 1000);

            return 0;
        }

        /// <summary>
        /// 補助情報の存在チェック
        /// 引数のカメラに補助情報が保存されているかチェック
        /// </summary>
        /// <param name="cameraID">カメラID</param>
        /// <param name="auxId">補助ID</param>
        /// <returns>存在の有無(true:存在 false:存在しない)</returns>
        public bool CheckAuxInfo(int cameraID, int auxId)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "AuxInfo.CheckAuxInfo()");

            Boolean result = false;

            // SQL実行
            SQLiteDBConnection.ExecTransCommandCallback dlg = _sqlAuxInfo.CheckAuxInfo;
            _sqlAuxInfo.CameraID = cameraID;
            // Both keys must be set before the command. Because the helper is shared, a key that
            // is not set here would keep its value from an earlier call.
            _sqlAuxInfo.AuxID = auxId;

            SQLiteDBConnection.ExecTransCommand(dlg, 0, 1000);

            // 0：存在する
            if (_sqlAuxInfo.Result == 0)
            {
                // Only a Result of exactly 0 counts as present; any other value, such as 1 or -1,
                // leaves result false.
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 補助情報の削除
        /// 補助情報画面を閉じた、カスタマイズボタンを押した時に補助情報を削除する
        /// </summary>
        /// <param name="cameraID">カメラID</param>
        /// <returns>処理結果(0:正常終了、以外:異常終了)</returns>
        public int DeleteAuxInfo(int cameraID)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "AuxInfo.DeleteAuxInfo()");

            // SQL実行
            SQLiteDBConnection.ExecTransCommandCallback dlg = _sqlAuxInfo.DeleteAuxInfo;

            _sqlAuxInfo.CameraID = cameraID;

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
                // The null check lets Dispose run more than once; a second call finds the field
                // null and does nothing.
                if (_sqlAuxInfo != null)
                {
                    _sqlAuxInfo.Dispose();
                    _sqlAuxInfo = null;
                }
            }
        }
        #endregion
        #endregion
    }
}
