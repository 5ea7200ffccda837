/*
 * Reads camera rows joined with their equipment data and turns them into CameraModel objects.
 * Every query sets the filter on one reused SqlCameraInfo and runs its callback through
 * SQLiteDBConnection. It picks the caller's connection first, then the name given to
 * SetConnection, then "Default". The resulting table is mapped row by row by ToCameraModels, which
 * DBDataTable also uses for its in-memory copy.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// カメラ情報を取得するクラス
    /// </summary>
    public class Camera : ICameraInfo
    {
        /// <summary>
        /// Reused by every call, so its filter and CameraInfoTable belong to the latest query on
        /// this instance.
        /// </summary>
        private SqlCameraInfo _sqlCameraInfo = new SqlCameraInfo();
        /// <summary>
        /// Empty selects the "Default" connection; a null passed to SetConnection also becomes
        /// empty.
        /// </summary>
        private string _connection = "";

        /// <summary>
        /// 接続名称を設定する
        /// </summary>
        public void SetConnection(string connectionName)
        {
            this._connection = connectionName ?? "";
        }

        public int GetCameraList(int equipmentId, out Collection<CameraModel> cameraData)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "Camera.GetCameraList(equipmentId)");
            DataTable cameraTable;
            // An ID of 0 disables that filter in the SQL, so equipmentId 0 lists every camera.
            int ret = this.GetCamera(0, equipmentId, out cameraTable, null);
            cameraData = ToCameraModels(cameraTable.Select());
            return ret;
        }

        public int GetCameraList(out Collection<CameraModel> cameraData)
        {
            return this.GetCameraList(0, out cameraData);
        }

        public int GetCameraInfo(int cameraId, out CameraModel cameraModel)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "Camera.GetCameraInfo(CameraModel)");
            DataTable cameraTable;
            this.GetCamera(cameraId, 0, out cameraTable, null);
            Collection<CameraModel> cameraData = ToCameraModels(cameraTable.Select());
            // Filtering on one CAMERA_ID gives at most one row. No row yields a null model and a
            // return of 1.
            cameraModel = cameraData.Count > 0 ? cameraData[0] : null;
            return cameraModel == null ? 1 : 0;
        }

        public int GetCameraInfo(int cameraId, out DataTable cameraTable, SQLiteDBConnection conn)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "Camera.GetCameraInfo(DataTable)");
            return this.GetCamera(cameraId, 0, out cameraTable, conn);
        }

        private int GetCamera(int cameraId, int equipmentId, out DataTable cameraTable, SQLiteDBConnection conn)
        {
            this._sqlCameraInfo.CameraId = cameraId;
            this._sqlCameraInfo.EquipmentId = equipmentId;

            // Each path makes a single attempt (retry 0). With conn, the query runs inside the
            // caller's transaction and the commit is left to the caller.
            SQLiteDBConnection.ExecTransCommandCallback callback = this._sqlCameraInfo.GetCameraInfoExecTrans;
            if (conn != null)
            {
                SQLiteDBConnection.ExecTransCommand(conn, callback, 0, 1000);
            }
            else if (this._connection.Length > 0)
            {
                SQLiteDBConnection.ExecTransCommand(this._connection, callback, 0, 1000);
            }
            else
            {
                SQLiteDBConnection.ExecTransCommand(callback, 0, 1000);
            }

            // Read from the shared SqlCameraInfo after the run, so it holds whatever the callback
            // last stored there.
            cameraTable = this._sqlCameraInfo.CameraInfoTable;
            return 0;
        }

        /// <summary>
        /// カメラ情報の行をモデルにする
        /// </summary>
        internal static Collection<CameraModel> ToCameraModels(DataRow[] rows)
        {
            Collection<CameraModel> cameraData = new Collection<CameraModel>();
            foreach (DataRow row in rows)
            {
                CameraModel cm = new CameraModel();
                string logPassWord = null;
                try
                {
                    // A stored value that is not Base64 3DES text makes TDesToString throw, and
                    // the column text is then used as stored.
                    DBCommon.TDesToString(row["CAMERA_LOG_PASS"].ToString(), out logPassWord);
                }
                catch
                {
                    logPassWord = row["CAMERA_LOG_PASS"].ToString();
                }
                // Convert.ToInt32 and the other Convert calls throw InvalidCastException on
                // DBNull, so every numeric column must be non-null; string columns turn DBNull
                // into an empty string.
                cm.CameraId = Convert.ToInt32(row["CAMERA_ID"]);
                cm.CameraName = row["CAMERA_NAME"].ToString();
                cm.ChannelId = Convert.ToInt32(row["CHANNEL_ID"]);
                cm.EquipmentId = Convert.ToInt32(row["EQUIPMENT_ID"]);
                cm.CatalogName = row["CATALOG_NAME"].ToString();
                cm.DispCatalogName = row["DISP_CATALOG_NAME"].ToString();
                cm.EncChannelId = Convert.ToInt32(row["ENC_CHANNEL_ID"]);
                cm.VersionNo = row["VERSION_NO"].ToString();
                cm.CameraLogId = row["CAMERA_LOG_ID"].ToString();
                cm.CameraLogPass = logPassWord;
                cm.IPAddress = row["IP_ADDRESS"].ToString();
                cm.HttpPortNo = Convert.ToInt32(row["HTTP_PORT_NO"]);
                cm.FtpPortNo = Convert.ToInt32(row["FTP_PORT_NO"]);
                cm.GetTarget = Convert.ToInt32(row["GET_TARGET"]);
                cm.PanTiltType = Convert.ToInt32(row["PAN_TILT_TYPE"]);
                cm.TimeZone = Convert.ToInt32(row["TIME_ZONE"]);
                cm.ResolutionType = Convert.ToInt32(row["RESOLUTION_TYPE"]);
                cm.FrameRate = Convert.ToSingle(row["FRAME_RATE"]);
                cm.CompressType = Convert.ToInt32(row["COMPRESS_TYPE"]);
                cm.AudioBitrate = Convert.ToInt32(row["AUDIO_BIT_RATE"]);
                cm.AudionInterval = Convert.ToInt32(row["AUDIO_INTERVAL"]);
                cm.StreamType = Convert.ToInt32(row["STREAM_TYPE"]);
                cm.InternetModeType = Convert.ToInt32(row["INTERNET_MODE_TYPE"]);
                cm.AutoTracking = Convert.ToInt32(row["AUTO_TRACKING"]);
                cm.FourStreamMode = Convert.ToInt32(row["FOUR_STREAM_MODE"]);
                cm.FourStreamChName = row["FOUR_STREAM_CHANNEL_NAME"].ToString();
                cm.Mikami = Convert.ToInt32(row["MIKAMI"]);
                cm.PCMOREnableFlag = Convert.ToBoolean(row["PCMOR_ENABLE_FLG"]);
                cm.PCMORInitialLearn = Convert.ToInt32(row["PCMOR_INITIAL_LEARN"]);
                cm.PCMORNormalLearn = Convert.ToInt32(row["PCMOR_NORMAL_LEARN"]);
                cameraData.Add(cm);
            }
            return cameraData;
        }

        public void Dispose()
        {
            if (this._sqlCameraInfo != null)
            {
                this._sqlCameraInfo.Dispose();
                // Set to null so a second Dispose does nothing.
                this._sqlCameraInfo = null;
            }
        }
    }
}
