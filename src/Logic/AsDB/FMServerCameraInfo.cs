/*
 * Fetches per-camera FM server rows and the category name and color tables through one owned
 * SqlFMServerCameraInfo component. Camera lookups all pass through GetFMServerCamera. It writes
 * the equipment id onto the component before running the query, so the id must be set first, and
 * each call overwrites the previous one. Equipment id 0 means no filter: the parameterless
 * overload passes 0 to get every camera, while the overload that takes an id rejects 0. Each
 * method returns 1 when nothing was found and DBReturnCode.SUCCESSFUL otherwise.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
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
    /// FMサーバーカメラ情報取得のビジネスロジック
    /// </summary>
    public class FMServerCameraInfo : IFMServerCameraInfo, ICommand
    {

        #region Dispose
        // <summary>
        // FMServer用カメラ取得DB作成
        // </summary>
        private SqlFMServerCameraInfo _sqlFMServerCameraInfo = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMServerCameraInfo()
        {
            this._sqlFMServerCameraInfo = new SqlFMServerCameraInfo();
        }

        #region "IDisposable メンバ関係 "
        /// <summary>
        /// オブジェクトの破棄を行う
        /// </summary>
        public void Dispose()
        {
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
                if (this._sqlFMServerCameraInfo != null)
                {
                    this._sqlFMServerCameraInfo.Dispose();
                    this._sqlFMServerCameraInfo = null;
                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// FMSERVER13のカメラ情報取得
        /// </summary>
        /// <param name="equipmentId">カメラが所属する機器ID</param>
        /// <param name="fmsCamInfoData">カメラから取得したFMServer用情報</param>
        /// <returns>処理結果</returns>
        public int GetFMServerCameraList(int equipmentId, out Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> fmsCamInfoData)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "Camera.GetCameraList(CameraModel)");
            int ret = -9999;
            fmsCamInfoData = null;

            // Zero is reserved for the unfiltered query, so passing it here would quietly return
            // every camera. Only zero is rejected; negative ids reach the filter unchanged.
            if (equipmentId == 0)
            {
                throw new ArgumentException("機器ID:" + equipmentId + "は不正値");
            }
            ret = GetFMServerCamera(equipmentId, out fmsCamInfoData);

            return ret;
        }

        public int GetFMServerCameraList(out Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> fmsCamInfoData)
        {

            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "Camera.GetCameraList(CameraModel)");
            fmsCamInfoData = null;
            // Zero makes the query skip its WHERE clause, so the result holds cameras of all
            // equipment, ordered by equipment and then channel.
            int ret = GetFMServerCamera(0, out fmsCamInfoData);

            return ret;
        }

   

        /// <summary>
        /// カテゴリー情報を取得する
        /// </summary>
        /// <param name="categoryList">カテゴリー一覧</param>
        /// <param name="colorList">カテゴリー色一覧</param>
        /// <returns>処理結果</returns>
        public int GetCategoryInfoList(out SortedList<int, string> categoryList, out SortedList<int, int[]> colorList)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "Camera.GetCamera()");

            int ret = -9999;

            // GetCategoryInfo replaces both lists on the component. The SortedList constructors
            // below copy them, so later queries on this component leave the caller's lists
            // untouched.
            SQLiteDBConnection.ExecTransCommand(this._sqlFMServerCameraInfo.GetCategoryInfo, 0, 1000);

            categoryList = new SortedList<int, string>(this._sqlFMServerCameraInfo.CategoryList);
            colorList = new SortedList<int, int[]>(this._sqlFMServerCameraInfo.ColorList);

            // Only the category list decides the result. The color list has the same keys, because
            // each row adds one entry to both.
            if (categoryList.Count == 0)
            {
                ret = 1;
            }
            else
            {
                ret = DBReturnCode.SUCCESSFUL;
            }

            return ret;
        }

        #region 内部メソッド
        /// <summary>
        /// 登録カメラ取得
        /// </summary>
        /// <param name="equipmentId">機器ID</param>
        /// <param name="cameraInfo">機器取得データ</param>
        /// <returns>処理結果</returns>
        private int GetFMServerCamera(int equipmentId, out Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> cameraInfo)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "Camera.GetCamera()");

            int ret = -9999;

            // Stored on the shared component for the query to read. For example, 12 limits the
            // rows to EQUIPMENT_ID = 12.
            this._sqlFMServerCameraInfo.EquipmentID = equipmentId;
            SQLiteDBConnection.ExecTransCommand(this._sqlFMServerCameraInfo.GetCameraInfoExecTrans, 0, 1000);

            // The Collection wraps the list the query just built rather than copying it. The query
            // creates a new list on every run, so results handed out earlier do not change.
            cameraInfo = new Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO>(this._sqlFMServerCameraInfo.DataFMSCamInfo);

            if (cameraInfo.Count == 0)
            {
                ret = 1;
            }
            else
            {
                ret = DBReturnCode.SUCCESSFUL;
            }

            return ret;
        }
        #endregion
    }
}
