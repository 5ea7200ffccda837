/*
 * Looks up network microphones and their camera links through an owned SqlNetworkMicInfo
 * component. GetNetworkMicInfo chains two lookups: it reads the mic's own record first, then loads
 * the equipment that record points to through a separate EquipmentInfo object and attaches the mic
 * to it. The GetMicLinkageInfo overloads return either one linkage, found by mic id or by linked
 * camera id, or all linkages. Where a method takes an id, it is written onto the shared component
 * before the ExecTransCommand call, and results are read back from the component afterwards.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBCommon;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// ネットワークマイク情報取得のビジネスロジック
    /// </summary>
    public class NetworkMicInfo : INetworkMicInfo, ICommand
    {

        #region Dispose
        // <summary>
        // NW MIC用取得DB作成
        // </summary>
        private SqlNetworkMicInfo _sqlMicLinkageInfo = null;

        // <summary>
        // 機器情報取得DB作成
        // </summary>
        private SqlEquipmentInfo _sqlEqInfo = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NetworkMicInfo()
        {
            this._sqlMicLinkageInfo = new SqlNetworkMicInfo();
            this._sqlEqInfo = new SqlEquipmentInfo();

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
                if (this._sqlMicLinkageInfo != null)
                {
                    this._sqlMicLinkageInfo.Dispose();
                    this._sqlMicLinkageInfo = null;
                }

                if (this._sqlEqInfo != null)
                {
                    this._sqlEqInfo.Dispose();
                    this._sqlEqInfo = null;
                }


            }
        }
        #endregion
        #endregion
        /// <summary>
        /// NW-MICの機器情報を取得の取得
        /// </summary>
        /// <param name="networkMicID">機器ID</param>
        /// <param name="micInfo">機器取得情報</param>
        /// <returns>処理結果</returns>
        public int GetNetworkMicInfo(int networkMicID, out EquipmentModel micInfo)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "NetworkMicMicInfo.GetNetworkMicInfo() networkMicID = " + networkMicID);
            int ret = -9999;

            this._sqlMicLinkageInfo.NetworkMicID = networkMicID;

            SQLiteDBConnection.ExecTransCommand(this._sqlMicLinkageInfo.GetNetworkMicInfo, 0, 1000);
            CameraModel micCommonInfo = this._sqlMicLinkageInfo.NetworkMic;
            // A missing mic gives result 1 with a new empty EquipmentModel, so the out value is
            // not null on this path.
            if (micCommonInfo == null)
            {
                micInfo = new EquipmentModel();
                return 1;
            }
            EquipmentInfo equipmentInfo = new EquipmentInfo();

            // The equipment lookup is keyed by the mic record's EquipmentId, not by the
            // networkMicID passed in. On failure, micInfo is whatever GetEquipmentInfo returned,
            // and the mic is not attached to it.
            if (equipmentInfo.GetEquipmentInfo(micCommonInfo.EquipmentId, out micInfo) != DBReturnCode.SUCCESSFUL)
            {
                ret = 1;
            }
            else
            {
                ret = DBReturnCode.SUCCESSFUL;
                micInfo.CameraList.Add(1, micCommonInfo);
            }
            // A new EquipmentInfo is created on each call and disposed here, once its result has
            // been read.
            equipmentInfo.Dispose();
            return ret;
        }


        public int GetMicLinkageInfo(int camID, out NetworkMicModel micLinkageCamInfo, Boolean isMic)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "NetworkMicMicInfo.GetMicLinkageInfoFromLinkageCamID() camID = " + camID);
            int ret = -9999;

            // Both branches store the same ID; only the query differs. With isMic true the value
            // is matched as a mic id, otherwise as a linked camera id.
            if (isMic)
            {
                this._sqlMicLinkageInfo.ID = camID;
                SQLiteDBConnection.ExecTransCommand(this._sqlMicLinkageInfo.GetMicLinkageInfoFromMicID, 0, 1000);
            }
            else
            {
                this._sqlMicLinkageInfo.ID = camID;
                SQLiteDBConnection.ExecTransCommand(this._sqlMicLinkageInfo.GetMicLinkageInfoFromLinkageCameraID, 0, 1000);
            }

            micLinkageCamInfo = new NetworkMicModel();

            if (this._sqlMicLinkageInfo.MicLinkageCamInfo.Count == 0)
            {
                ret = 1;
            }
            else
            {
                ret = DBReturnCode.SUCCESSFUL;
                // Only the first entry in the dictionary's enumeration order is returned, and any
                // further matches are dropped. When nothing matches, the caller gets a new empty
                // NetworkMicModel and result 1.
                foreach (KeyValuePair<int, NetworkMicModel> kvp in this._sqlMicLinkageInfo.MicLinkageCamInfo)
                {
                    micLinkageCamInfo = kvp.Value;
                    break;
                }
            }

            return ret;
        }

        public int GetMicLinkageInfo(out Dictionary<int, NetworkMicModel> micLinkageCamInfo)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "NetworkMicMicInfo.GetExtractionAudioInfo()");
            micLinkageCamInfo = new Dictionary<int, NetworkMicModel>();

            int ret = -9999;

            SQLiteDBConnection.ExecTransCommand(this._sqlMicLinkageInfo.GetMicLinkageInfo, 0, 1000);
            // Copying into a new Dictionary keeps the caller's result separate from the
            // component's own dictionary.
            micLinkageCamInfo = new Dictionary<int, NetworkMicModel>(this._sqlMicLinkageInfo.MicLinkageCamInfo);

            if (micLinkageCamInfo.Count == 0)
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
