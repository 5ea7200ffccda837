/*
 * Reads equipment records from a SQLite database and turns them into DataTables, EquipmentModel
 * objects, ordered equipment lists, FM server node and address details, and POS-to-camera links.
 * Most queries set key values on one shared SqlEquipmentInfo, run one of its callbacks through
 * SQLiteDBConnection.ExecTransCommand, and then read the results back from that same object, so
 * each set-then-run-then-read sequence must complete before another call on the same instance. The
 * connection used is the named connection when one has been given, otherwise the default one.
 * GetEquipment is the common query path, and SetEquipmentModels maps each table row onto a model.
 * GetEquipmentList then groups those models by equipment type and puts cameras in order of camera
 * name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using System.Collections.ObjectModel;
using System.Data;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Holds one SqlEquipmentInfo for its whole lifetime and must be disposed to release it;
    /// GetPOSInfo is the only query here that creates its own SqlEquipmentInfo instead of using the
    /// shared one.
    /// </summary>
    public class EquipmentInfo : IEquipmentInfo
    {
        /// <summary>
        /// Shared query object: its input properties are written just before each ExecTransCommand
        /// call, and its result properties are read just after. Dispose sets it to null, so methods
        /// that use it must not be called after disposal.
        /// </summary>
        private SqlEquipmentInfo _sqlEquipmentInfo;
        /// <summary>
        /// Named connection; the empty string means the default connection is used. Every query
        /// method reads its Length, so it must not be set to null.
        /// </summary>
        private string _connection = "";

        /// <summary>
        /// Leaves the connection name empty, so queries run on the default connection unless
        /// SetConnection is called later.
        /// </summary>
        public EquipmentInfo()
        {
            this._sqlEquipmentInfo = new SqlEquipmentInfo();
        }

        /// <summary>
        /// Stores the connection name, which from then on takes priority over the default
        /// connection and over any conn argument passed to GetEquipmentInfo.
        /// </summary>
        public EquipmentInfo(string connection)
        {
            this._sqlEquipmentInfo = new SqlEquipmentInfo();
            this._connection = connection;
        }

        #region IDisposable メンバー

        /// <summary>
        /// オブジェクト廃棄します。
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed because this class has no finalizer work beyond what
            // Dispose(true) already releases.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 管理対象ﾘｿｰｽを廃棄します。
        /// </summary>
        /// <param name="disposing">管理/非管理指定</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed SqlEquipmentInfo is released; with disposing false nothing is done.
            if (disposing)
            {
                if (this._sqlEquipmentInfo != null)
                {
                    this._sqlEquipmentInfo.Dispose();
                    // Clearing the field makes a second Dispose call skip the inner dispose
                    // instead of disposing the query object twice.
                    this._sqlEquipmentInfo = null;
                }
            }
        }

        #endregion

        #region ICommand メンバー

        /// <summary>
        /// 接続名称を設定する
        /// </summary>
        /// <param name="connectionName">接続名称</param>
        public void SetConnection(string connectionName)
        {
            // Takes effect on the next query; the value must not be null, because every query
            // checks its Length.
            this._connection = connectionName;
        }

        #endregion

        #region IEquipmentManagement メンバー

        /// <summary>
        /// 機器情報取得
        /// </summary>
        /// <param name="equipmentId">機器ID</param>
        /// <param name="equipmentInfoTable">機器情報テーブル</param>
        /// <param name="conn">DB接続</param>
        /// <returns>
        ///     0:正常
        ///     1:ローカルDBオープン失敗
        /// </returns>
        public int GetEquipmentInfo(int equipmentId, out DataTable equipmentInfoTable, SQLiteDBConnection conn = null)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "EquipmentInfo.GetEquipmentInfo(DataTable)");
            // The -9999 placeholder is always overwritten before the method returns.
            int ret = -9999;

            equipmentInfoTable = null;

            // Zero is rejected here because GetEquipmentList passes 0 to GetEquipment for its own
            // all-rows query, so a caller asking for one equipment by ID must not use it.
            if (equipmentId == 0)
            {
                throw new ArgumentException("機器ID:" + equipmentId + "は不正値");
            }

            // The return code from GetEquipment is replaced by the null check below, which applies
            // the same rule (null table gives 1, any table gives 0), so an empty table still
            // counts as success.
            ret = this.GetEquipment(equipmentId, out equipmentInfoTable, conn);

            if (equipmentInfoTable == null)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// 機器情報取得
        /// </summary>
        /// <param name="equipmentId">機器ID</param>
        /// <param name="equipmentData">機器情報格納先</param>
        /// <returns>
        ///     0:正常
        ///     1:ローカルDBオープン失敗
        /// </returns>
        public int GetEquipmentInfo(int equipmentId, out EquipmentModel equipmentData)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "EquipmentInfo.GetEquipmentInfo(EquipmentModel)");
            int ret = -9999;

            DataTable equipmentInfoTable = null;

            // The model is created before any check, so the out value is never null: when the
            // query fails or finds no row, the caller gets a model with default values.
            equipmentData = new EquipmentModel();

            if (equipmentId == 0)
            {
                throw new ArgumentException("機器ID:" + equipmentId + "は不正値");
            }

            // Unlike the DataTable overload, this one takes no conn argument, so it uses either
            // the named connection or the default one.
            ret = this.GetEquipment(equipmentId, out equipmentInfoTable);

            // Only row 0 is mapped; any further rows in the result are ignored. The Rows.Count
            // guard prevents an index error on an empty table, and in that case the method still
            // returns 0.
            if (ret == 0 && equipmentInfoTable.Rows.Count != 0)
            {
                SetEquipmentModels(0, equipmentData, equipmentInfoTable);
            }

            return ret;
        }

        /// <summary>
        /// 機器情報取得
        /// </summary>
        /// <param name="equipmentData">機器情報格納先</param>
        /// <returns>
        ///     0:正常
        ///     1:ローカルDBオープン失敗
        /// </returns>
        public int GetEquipmentList(out Collection<EquipmentModel> equipmentData)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "EquipmentInfo.GetEquipmentList()");
            int ret = -9999;

            DataTable equipmentInfoTable = null;

            // Stays null when the query fails (return 1); on success it becomes a collection,
            // which is empty when the table has no rows.
            equipmentData = null;

            // Equipment ID 0 is the value the single-equipment overloads reject; here every row
            // returned is treated as one equipment entry.
            ret = this.GetEquipment(0, out equipmentInfoTable);

            if (ret == 0)
            {
                equipmentData = new Collection<EquipmentModel>();

                // One bucket per equipment type lets the final list come out in a fixed type order
                // (recorder, encoder, camera, decoder, FM server, network mic, POS), whatever
                // order the rows arrive in.
                Collection<EquipmentModel> recorder = new Collection<EquipmentModel>();
                Collection<EquipmentModel> encoder = new Collection<EquipmentModel>();
                Collection<EquipmentModel> camera = new Collection<EquipmentModel>();
                Collection<EquipmentModel> decoder = new Collection<EquipmentModel>();
                Collection<EquipmentModel> fmServer = new Collection<EquipmentModel>();
                Collection<EquipmentModel> networkMic = new Collection<EquipmentModel>();
                Collection<EquipmentModel> pos = new Collection<EquipmentModel>();

                if (equipmentInfoTable.Rows.Count != 0)
                {
                    for (int i = 0; i < equipmentInfoTable.Rows.Count; i++)
                    {
                        EquipmentModel em = new EquipmentModel();
                        // Each row is mapped in full, including the password decryption attempt,
                        // before its type decides which bucket it goes into.
                        SetEquipmentModels(i, em, equipmentInfoTable);

                        // 機器の種類ごとに格納
                        switch ((DBEquipmentType)em.EquipmentType)
                        {
                            case DBEquipmentType.Recorder:
                                recorder.Add(em);
                                break;
                            case DBEquipmentType.Camera:
                                camera.Add(em);
                                break;
                            case DBEquipmentType.Encoder:
                                encoder.Add(em);
                                break;
                            case DBEquipmentType.Decoder:
                                decoder.Add(em);
                                break;
                            case DBEquipmentType.FMServer:
                                fmServer.Add(em);
                                break;
                            case DBEquipmentType.NetworkMic:
                                networkMic.Add(em);
                                break;
                            case DBEquipmentType.POS:
                                pos.Add(em);
                                break;
                            // Any type value outside the seven handled cases aborts the whole list
                            // with an ArgumentException, so a single unknown row leaves the caller
                            // with no list at all.
                            default:
                                APLog.Print("AsDB", APLog.LogLevel.Debug, "EquipmentInfo.GetEquipmentList() EquipmentTypeErr");
                                throw new ArgumentException("EquipmentTypeErr");
                        }
                    }

                    // 並び順決定
                    foreach (EquipmentModel em in recorder)
                    {
                        // Recorders and encoders keep the order of the database rows; only cameras
                        // are re-sorted.
                        equipmentData.Add(em);
                    }

                    foreach (EquipmentModel em in encoder)
                    {
                        equipmentData.Add(em);
                    }

                    // カメラ情報の採取
                    string[] orderKey = new string[camera.Count];
                    // Parallel arrays: orderKey[i] holds the sort key for orderValue[i], so
                    // Array.Sort can reorder the models by camera name.
                    EquipmentModel[] orderValue = new EquipmentModel[camera.Count];

                    int index = 0;
                    foreach (EquipmentModel em in camera)
                    {
                        // カメラID採取
                        Camera cameraInfo = new Camera();
                        // The Camera command receives the same connection name as this object, but
                        // it is only queried when the DBDataTable cache is not initialized; it is
                        // created and disposed on every pass either way.
                        cameraInfo.SetConnection(this._connection);
                        Collection<CameraModel> cameraInfoList = new Collection<CameraModel>();
                        // The in-memory DBDataTable cache is preferred once it is initialized;
                        // otherwise the camera list is read through the Camera command.
                        if (DBDataTable.Initialized)
                        {
                            DBDataTable.GetCameraList(em.EquipmentId, out cameraInfoList);
                        }
                        else
                        {
                            cameraInfo.GetCameraList(em.EquipmentId, out cameraInfoList);
                        }

                        orderValue[index] = em;
                        foreach (CameraModel cam in cameraInfoList)
                        {
                            // The loop overwrites the key each time, so the key is the name of the
                            // last camera returned for this equipment. With no cameras the key
                            // stays null, and null keys sort before every name.
                            orderKey[index] = cam.CameraName;
                        }

                        index++;

                        cameraInfo.Dispose();
                        cameraInfo = null;
                    }

                    // Sorts the models by their keys using the default string comparer. Example:
                    // equipment A keyed "Gate" and equipment B keyed "Atrium" end up in the order
                    // B, A; an equipment with a null key would come before both.
                    Array.Sort(orderKey, orderValue);
                    // The camera bucket is no longer needed, because the sorted models are now
                    // held in orderValue.
                    camera.Clear();

                    for (int i = 0; i < orderValue.Length; i++)
                    {
                        equipmentData.Add(orderValue[i]);
                    }

                    // Decoders, FM servers, network mics and POS entries are appended after the
                    // sorted cameras, each group in database row order.
                    foreach (EquipmentModel em in decoder)
                    {
                        equipmentData.Add(em);
                    }

                    foreach (EquipmentModel em in fmServer)
                    {
                        equipmentData.Add(em);
                    }

                    foreach (EquipmentModel em in networkMic)
                    {
                        equipmentData.Add(em);
                    }

                    foreach (EquipmentModel em in pos)
                    {
                        equipmentData.Add(em);
                    }
                }
            }
            // Returns 0 with a filled (or empty) list, or 1 with a null list when the equipment
            // table could not be obtained.
            return ret;
        }

        /// <summary>
        /// Runs the same all-rows query as GetEquipmentList but keeps only recorders whose
        /// CatalogName is exactly "ASR500" (case-sensitive). Rows of other types, including unknown
        /// types, are skipped without an exception, and no camera lookups are made.
        /// </summary>
        public int GetASR500EquipmentList(out Collection<EquipmentModel> equipmentData)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "EquipmentInfo.GetASR500EquipmentList()");
            int ret = -9999;

            DataTable equipmentInfoTable = null;

            equipmentData = null;

            ret = this.GetEquipment(0, out equipmentInfoTable);

            if (ret == 0)
            {
                equipmentData = new Collection<EquipmentModel>();

                Collection<EquipmentModel> recorder = new Collection<EquipmentModel>();

                if (equipmentInfoTable.Rows.Count != 0)
                {
                    for (int i = 0; i < equipmentInfoTable.Rows.Count; i++)
                    {
                        EquipmentModel em = new EquipmentModel();
                        // Every row is still fully mapped, password included, before the filter is
                        // applied.
                        SetEquipmentModels(i, em, equipmentInfoTable);

                        // 機器の種類ごとに格納
                        if (em.CatalogName == "ASR500" && em.EquipmentType == (int)DBEquipmentType.Recorder)
                            recorder.Add(em);
                    }

                    // 並び順決定
                    foreach (EquipmentModel em in recorder)
                    {
                        equipmentData.Add(em);
                    }
                }
            }
            // Returns 0 with a list that may be empty, or 1 with a null list if the query produced
            // no table.
            return ret;
        }

        /// <summary>
        /// FMサーバのノード情報取得
        /// </summary>
        /// <param name="eqID">検索して欲しい"機器ID"</param>
        /// <param name="nodeList">検索結果のサーバーノード名</param>
        /// <returns>0：正常</returns>
        public int GetFMServerNodeList(
            int eqID, out List<string> nodeList, out int particularPersonServerInfo, out string particularPersonServerName, out int encryptionSupport, out string encryptionKey)
        {
            // This empty list is replaced by the query result below, so what the caller receives
            // depends only on SvrNodeList after the callback.
            nodeList = new List<string>();
            // The callback reads the equipment ID from the shared query object, so it has to be
            // set before ExecTransCommand runs.
            this._sqlEquipmentInfo.DataEquipmentModel.EquipmentId = eqID;

            if (this._connection.Length > 0)
            {
                // The return value of ExecTransCommand is not checked, so a failed query still
                // reaches the reads below.
                SQLiteDBConnection.ExecTransCommand(this._connection, this._sqlEquipmentInfo.GetFMServerNode, 0, 1000);
            }
            else
            {
                SQLiteDBConnection.ExecTransCommand(this._sqlEquipmentInfo.GetFMServerNode,
                    0, 1000);
            }

            // All five out values come from properties of the shared query object as they stand
            // after the callback; if the callback did not set them, they hold whatever an earlier
            // call left there.
            nodeList = this._sqlEquipmentInfo.SvrNodeList;
            particularPersonServerInfo = this._sqlEquipmentInfo.ParticularPersonServerInfo;
            particularPersonServerName = this._sqlEquipmentInfo.ParticularPersonName;
            encryptionSupport = this._sqlEquipmentInfo.EncryptionSupport;
            encryptionKey = this._sqlEquipmentInfo.EncryptionKey;
            // Always returns 0, whatever the query produced.
            return 0;
        }

        public int GetFMServerIP(
            int eqID, int svrID, out string ipAddress)
        {
            ipAddress = "";
            // Both the equipment ID and the server ID have to be set on the shared object before
            // the callback runs, because GetFMServerIP reads them from there.
            this._sqlEquipmentInfo.DataEquipmentModel.EquipmentId = eqID;
            this._sqlEquipmentInfo.SvrID = svrID;

            if (this._connection.Length > 0)
            {
                SQLiteDBConnection.ExecTransCommand(this._connection, this._sqlEquipmentInfo.GetFMServerIP, 0, 1000);
            }
            else
            {
                SQLiteDBConnection.ExecTransCommand(this._sqlEquipmentInfo.GetFMServerIP,
                    0, 1000);
            }

            // The address is whatever SvrIp holds after the callback; as with the node list, the
            // method returns 0 regardless of the query result.
            ipAddress = this._sqlEquipmentInfo.SvrIp;
            return 0;
        }

        /// <summary>
        /// ＰＯＳ情報取得
        /// </summary>
        /// <param name="equipmentID">機器ID</param>
        /// <param name="posLinkCamInfo">連携カメラID・デバイスID・デバイスタイプ</param>
        /// <returns>
        /// 0:正常系終了
        /// </returns>
        public int GetPOSInfo(int equipmentID,
            out List<POSLinkageCameraModel> posLinkCamInfo)
        {
            APLog.Print("EquipmentSetting", APLog.LogLevel.Notice, "GetPOSInfo()");
            // Starts as an empty list so the out value is set even before the query runs; it is
            // replaced by the query's list at the end.
            posLinkCamInfo = new List<POSLinkageCameraModel>();

            // A separate SqlEquipmentInfo scoped to this call, so this POS lookup does not touch
            // the shared query object's state.
            using (SqlEquipmentInfo sql = new SqlEquipmentInfo())
            {
                // Sets EquipmentID on this instance, which is a different property from the
                // DataEquipmentModel.EquipmentId used by the other queries.
                sql.EquipmentID = equipmentID;
                SQLiteDBConnection.ExecTransCommandCallback callback = sql.GetPOSDeviceAndDeviceTypeFromEquipmentID;

                if (this._connection.Length > 0)
                {
                    // Same connection choice as elsewhere: the named connection if one is set,
                    // otherwise the default one; the result code is not checked.
                    SQLiteDBConnection.ExecTransCommand(this._connection, callback, 0, 1000);
                }
                else
                {
                    SQLiteDBConnection.ExecTransCommand(callback, 0, 1000);
                }

                #region 連携カメラ削除処理

                // カメラ情報コマンドを取得する
                CommandInfo cameraInfo;
                // Looks up the "CameraInfo" command through PermissionController; when the lookup
                // returns nothing, the POS links are returned without the camera check.
                Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.QueryCommand("CameraInfo", null, out cameraInfo);
                if (cameraInfo != null)
                {
                    // The camera check runs only when the command status is Normal, even when the
                    // DBDataTable cache would be used instead of the command.
                    if (cameraInfo.CommandStatus == CommandStatus.Normal)
                    {
                        ICameraInfo cameraInfoCommand = (ICameraInfo)cameraInfo.Command;

                        Collection<CameraModel> cameraData = new Collection<CameraModel>();

                        int result = 0;

                        // Reads all cameras, from the cache when it is initialized, otherwise
                        // through the command; a non-zero result skips the check and leaves the
                        // camera IDs unchanged.
                        if (DBDataTable.Initialized)
                        {
                            result = DBDataTable.GetCameraList(out cameraData);
                        }
                        else
                        {
                            result = cameraInfoCommand.GetCameraList(out cameraData);
                        }

                        if (result == 0)
                        {
                            // For each POS link, the camera list is searched for a matching
                            // CameraId, so the work grows with links times cameras.
                            foreach (POSLinkageCameraModel posLinkCam in sql.POSDeviceTypeList)
                            {
                                bool flg = false;
                                foreach (Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.CameraModel row in cameraData)
                                {
                                    if (row.CameraId == posLinkCam.CameraID)
                                    {
                                        flg = true;
                                        break;
                                    }
                                }
                                if (!flg)
                                {
                                    // A link whose camera no longer exists is given camera ID -1
                                    // rather than being removed, so the returned list has the same
                                    // length as the query result. Example: links to cameras 3 and
                                    // 7 with only camera 3 present come back as 3 and -1.
                                    posLinkCam.CameraID = -1;
                                }
                            }
                        }
                    }
                }

                #endregion

                // Hands out the query's list, with the -1 markings applied, as the result.
                posLinkCamInfo = sql.POSDeviceTypeList;
            }
            // Always returns 0, whether or not the camera check ran.
            return 0;
        }

        #endregion

        #region インターナル処理

        /// <summary>
        /// 機器情報取得
        /// </summary>
        /// <param name="equipmentId">機器ID</param>
        /// <param name="equipmentInfoTable">機器情報テーブル</param>
        /// <param name="conn">DB接続</param>
        /// <returns>
        ///     0:正常
        ///     1:ローカルDBオープン失敗
        /// </returns>
        private int GetEquipment(int equipmentId, out DataTable equipmentInfoTable, SQLiteDBConnection conn = null)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "EquipmentInfo.GetEquipment()");
            // Overwritten before return by the null check on the result table.
            int ret = -9999;

            equipmentInfoTable = null;

            // The query callback takes its filter from the shared model; 0 is the value
            // GetEquipmentList uses for its all-rows request.
            this._sqlEquipmentInfo.DataEquipmentModel.EquipmentId = equipmentId;

            SQLiteDBConnection.ExecTransCommandCallback callback = this._sqlEquipmentInfo.GetEquipmentInfoExecTrans;
            // Priority order: a named connection set on this object wins, then the default
            // connection when conn is null, and the caller's conn is used only when no name is
            // set.
            if (this._connection.Length > 0)
            {
                SQLiteDBConnection.ExecTransCommand(this._connection, callback, 0, 1000);
            }
            else if (conn == null)
            {
                SQLiteDBConnection.ExecTransCommand(callback, 0, 1000);
            }
            else
            {
                SQLiteDBConnection.ExecTransCommand(conn, callback, 0, 1000);
            }

            // The table is read from the shared object after the callback, so the caller receives
            // whatever EquipmentInfoTable refers to at that point.
            equipmentInfoTable = this._sqlEquipmentInfo.EquipmentInfoTable;

            // Only a null table counts as failure (1). A table with zero rows is success (0), and
            // the callers check Rows.Count themselves.
            if (equipmentInfoTable == null)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// 機器情報セット
        /// </summary>
        /// <param name="recCount">レコード番号</param>
        /// <param name="em">機器情報格納先</param>
        /// <param name="equipmentInfoTable">機器情報テーブル</param>
        public static void SetEquipmentModels(int recCount, EquipmentModel em, DataTable equipmentInfoTable)
        {
            string strPwd = null;

            try
            {
                // Tries to decrypt the stored login password; any exception from the decryption
                // makes the stored text be used as it is.
                DBCommon.TDesToString(equipmentInfoTable.Rows[recCount]["EQUIPMENT_LOGIN_PASS"].ToString(), out strPwd);
            }
            catch
            {
                //強制復号化したらエラーになった。文字列のまま使用する。(AS-POSのPW)
                strPwd = equipmentInfoTable.Rows[recCount]["EQUIPMENT_LOGIN_PASS"].ToString();
            }

            // Convert.ToInt32 throws InvalidCastException on DBNull, so every column converted
            // this way must be non-null in the row.
            em.EquipmentId = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["EQUIPMENT_ID"]);
            em.CatalogName = equipmentInfoTable.Rows[recCount]["CATALOG_NAME"].ToString();
            em.DispCatalogName = equipmentInfoTable.Rows[recCount]["DISP_CATALOG_NAME"].ToString();
            em.VersionNo = equipmentInfoTable.Rows[recCount]["VERSION_NO"].ToString();
            em.EquipmentName = equipmentInfoTable.Rows[recCount]["EQUIPMENT_NAME"].ToString();
            em.EquipmentType = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["EQUIPMENT_TYPE"]);
            em.IPAddress = equipmentInfoTable.Rows[recCount]["IP_ADDRESS"].ToString();
            em.HttpPortNo = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["HTTP_PORT_NO"]);
            em.FtpPortNo = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["FTP_PORT_NO"]);
            em.MacAddress = equipmentInfoTable.Rows[recCount]["MAC_ADDRESS"].ToString();
            em.TimeZone = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["TIME_ZONE"]);
            em.TimeZoneType = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["TIME_ZONE_TYPE"]);
            // The daylight-saving start and end columns may be null; the helper turns DBNull into
            // a null DateTime?.
            em.SummerOnDateTime1 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME1"]);
            em.SummerOffDateTime1 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME1"]);
            em.SummerOnDateTime2 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME2"]);
            em.SummerOffDateTime2 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME2"]);
            em.SummerOnDateTime3 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME3"]);
            em.SummerOffDateTime3 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME3"]);
            em.SummerOnDateTime4 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME4"]);
            em.SummerOffDateTime4 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME4"]);
            em.SummerOnDateTime5 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME5"]);
            em.SummerOffDateTime5 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME5"]);
            em.SummerOnDateTime6 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME6"]);
            em.SummerOffDateTime6 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME6"]);
            em.SummerOnDateTime7 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME7"]);
            em.SummerOffDateTime7 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME7"]);
            em.SummerOnDateTime8 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME8"]);
            em.SummerOffDateTime8 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME8"]);
            em.SummerOnDateTime9 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME9"]);
            em.SummerOffDateTime9 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME9"]);
            em.SummerOnDateTime10 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_ON_DATETIME10"]);
            em.SummerOffDateTime10 = ConvertDbNullObject(equipmentInfoTable.Rows[recCount]["SUMMER_OFF_DATETIME10"]);
            // A direct cast to bool throws InvalidCastException when the value is DBNull or is not
            // a boxed bool, so these flag columns must hold real boolean values.
            em.UseHttpFlag = (bool)(equipmentInfoTable.Rows[recCount]["USE_HTTP_FLG"]);
            em.UseFtpFlag = (bool)(equipmentInfoTable.Rows[recCount]["USE_FTP_FLG"]);
            em.SslFlag = (bool)(equipmentInfoTable.Rows[recCount]["SSL_FLG"]);
            em.LiveResolutionScreen1 = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["LIVE_RESOLUTION_SCREEN1"]);
            em.LiveResolutionScreen4 = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["LIVE_RESOLUTION_SCREEN4"]);
            // These columns may be null; the helper maps DBNull to null and converts any other
            // value to a long.
            em.Terminal1Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL1_CAM1_64"]);
            em.Terminal2Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL2_CAM1_64"]);
            em.Terminal3Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL3_CAM1_64"]);
            em.Terminal4Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL4_CAM1_64"]);
            em.Terminal5Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL5_CAM1_64"]);
            em.Terminal6Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL6_CAM1_64"]);
            em.Terminal7Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL7_CAM1_64"]);
            em.Terminal8Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL8_CAM1_64"]);
            em.Terminal9Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL9_CAM1_64"]);
            em.Terminal10Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL10_CAM1_64"]);
            em.Terminal11Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL11_CAM1_64"]);
            em.Terminal12Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL12_CAM1_64"]);
            em.Terminal13Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL13_CAM1_64"]);
            em.Terminal14Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL14_CAM1_64"]);
            em.Terminal15Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL15_CAM1_64"]);
            em.Terminal16Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL16_CAM1_64"]);
            em.Terminal17Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL17_CAM1_64"]);
            em.Terminal18Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL18_CAM1_64"]);
            em.Terminal19Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL19_CAM1_64"]);
            em.Terminal20Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL20_CAM1_64"]);
            em.Terminal21Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL21_CAM1_64"]);
            em.Terminal22Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL22_CAM1_64"]);
            em.Terminal23Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL23_CAM1_64"]);
            em.Terminal24Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL24_CAM1_64"]);
            em.Terminal25Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL25_CAM1_64"]);
            em.Terminal26Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL26_CAM1_64"]);
            em.Terminal27Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL27_CAM1_64"]);
            em.Terminal28Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL28_CAM1_64"]);
            em.Terminal29Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL29_CAM1_64"]);
            em.Terminal30Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL30_CAM1_64"]);
            em.Terminal31Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL31_CAM1_64"]);
            em.Terminal32Camera164 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL32_CAM1_64"]);
            em.Terminal1Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL1_CAM65_128"]);
            em.Terminal2Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL2_CAM65_128"]);
            em.Terminal3Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL3_CAM65_128"]);
            em.Terminal4Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL4_CAM65_128"]);
            em.Terminal5Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL5_CAM65_128"]);
            em.Terminal6Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL6_CAM65_128"]);
            em.Terminal7Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL7_CAM65_128"]);
            em.Terminal8Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL8_CAM65_128"]);
            em.Terminal9Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL9_CAM65_128"]);
            em.Terminal10Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL10_CAM65_128"]);
            em.Terminal11Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL11_CAM65_128"]);
            em.Terminal12Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL12_CAM65_128"]);
            em.Terminal13Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL13_CAM65_128"]);
            em.Terminal14Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL14_CAM65_128"]);
            em.Terminal15Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL15_CAM65_128"]);
            em.Terminal16Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL16_CAM65_128"]);
            em.Terminal17Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL17_CAM65_128"]);
            em.Terminal18Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL18_CAM65_128"]);
            em.Terminal19Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL19_CAM65_128"]);
            em.Terminal20Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL20_CAM65_128"]);
            em.Terminal21Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL21_CAM65_128"]);
            em.Terminal22Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL22_CAM65_128"]);
            em.Terminal23Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL23_CAM65_128"]);
            em.Terminal24Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL24_CAM65_128"]);
            em.Terminal25Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL25_CAM65_128"]);
            em.Terminal26Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL26_CAM65_128"]);
            em.Terminal27Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL27_CAM65_128"]);
            em.Terminal28Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL28_CAM65_128"]);
            em.Terminal29Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL29_CAM65_128"]);
            em.Terminal30Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL30_CAM65_128"]);
            em.Terminal31Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL31_CAM65_128"]);
            em.Terminal32Camera65_128 = ConvertDbNullObjectToLong(equipmentInfoTable.Rows[recCount]["TERMINAL32_CAM65_128"]);
            em.EquipmentLoginId = equipmentInfoTable.Rows[recCount]["EQUIPMENT_LOGIN_ID"].ToString();
            // Either the decrypted password or, when decryption failed, the raw column text.
            em.EquipmentLoginPass = strPwd;
            em.AutoTracking = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["AUTO_TRACKING"]);
            em.FourStreamMode = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["FOUR_STREAM_MODE"]);
            em.TimeZoneArea = equipmentInfoTable.Rows[recCount]["TIME_ZONE_AREA"].ToString();
            em.TimeSync = (bool)(equipmentInfoTable.Rows[recCount]["TIME_SYNC"]);
            em.FailoverMode = Convert.ToInt32(equipmentInfoTable.Rows[recCount]["FAILOVER_MODE"]);
            // The integer is cast to the enum without checking it, so an out-of-range value is
            // stored as an undefined AuthenticationType.
            em.Authentication = (HttpConnection.AuthenticationType)Convert.ToInt32(equipmentInfoTable.Rows[recCount]["AUTHENTICATION"]);
        }

        /// <summary>
        /// DBNullを存在する場合、Null値を返す
        /// </summary>
        private static DateTime? ConvertDbNullObject(object checkValue)
        {

            // DBNull is a singleton, so comparing references is enough to detect a null column.
            if (checkValue == DBNull.Value)
            {
                return null;
            }
            else
            {
                // This is an unboxing cast, so it succeeds only when the column holds a boxed
                // DateTime; any other type, such as a string, throws InvalidCastException.
                return (DateTime?)checkValue;
            }
        }

        /// <summary>
        /// DBNullを存在する場合、Null値を返す
        /// </summary>
        private static long? ConvertDbNullObjectToLong(object checkValue)
        {

            // Same DBNull check as for dates, but used here for the nullable numeric columns.
            if (checkValue == DBNull.Value)
            {
                return null;
            }
            else
            {
                // Convert.ToInt64 accepts any convertible value, for example a boxed int 5 becomes
                // 5L, and it throws on text that is not a number.
                return Convert.ToInt64(checkValue);
            }
        }
        #endregion
    }
}
