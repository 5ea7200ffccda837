/*
 * Reads network-mic settings and mic-to-camera linkage rows through four methods that take the
 * SQLiteDBConnection supplied by the transaction runner. Each method runs its own prepared
 * command. Callers set NetworkMicID before GetNetworkMicInfo, or ID before the two filtered
 * linkage lookups, and then read NetworkMic or MicLinkageCamInfo. Each method replaces
 * MicLinkageCamInfo with a new dictionary, so a call discards the linkage results of the previous
 * call. GetNetworkMicInfo fills a CameraModel from the first matching row.
 */
using System;
using System.ComponentModel;
using System.Data;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// NWMICデバイス情報取得クラス
    /// </summary>
    public class SqlNetworkMicInfo : System.ComponentModel.Component
    {
        /// <summary>
        /// This is reset to null at the start of each GetNetworkMicInfo call and stays null when no
        /// row matches.
        /// </summary>
        private CameraModel     _networkMicInfo;        // NWMIC設定情報
        private int             _networkMicID;          // NWMIC ID
        /// <summary>
        /// Input for the filtered lookups. GetMicLinkageInfoFromMicID reads it as a mic ID and
        /// GetMicLinkageInfoFromLinkageCameraID reads it as a linkage camera ID, so it must be set
        /// for the intended lookup before the call.
        /// </summary>
        private int             _id;                    // ID(NWMIC ID/カメラID切り替え用)

        // Map. Key=リンクカメラID Value=カメラ情報.
        private Dictionary<int, NetworkMicModel> _micLinkageCamInfo;

        #region 抜き出し
        /// <summary>
        /// This connection object is only assigned as the Connection of the four commands; the
        /// queries run through dbConnect.ExecQuery.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection sqlConnection1;

        /// <summary>
        /// This command has no WHERE clause and returns every linkage row.
        /// </summary>
        private System.Data.SQLite.SQLiteCommand sqlGetMicLinkageInfo;

        private System.Data.SQLite.SQLiteCommand sqlGetMicLinkageInfoFromLinkageCameraID;

        private System.Data.SQLite.SQLiteCommand sqlGetNetworkMicInfo;
        private System.Data.SQLite.SQLiteCommand sqlGetMicLinkageInfoFromMicID;
        #endregion 抜き出し

        #region 抜き出し
        public SqlNetworkMicInfo()
        {
            InitializeComponent();
        }
        #endregion 抜き出し

        #region Property
        /// <summary>
        /// This is null until GetNetworkMicInfo finds a row.
        /// </summary>
        public CameraModel  NetworkMic          { get { return _networkMicInfo; } }

        public int          NetworkMicID
        {
            get { return _networkMicID; }
            set { _networkMicID = value; } 
        }

        public int          ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// This is null until one of the four query methods has run. It is empty after
        /// GetNetworkMicInfo, which never adds entries.
        /// </summary>
        public Dictionary<int, NetworkMicModel>    MicLinkageCamInfo   { get { return _micLinkageCamInfo; } }

        #endregion Property

        /// <summary>
        /// NWMIC設定情報を取得します。(ExecTransCommandCallback型メソッド)
        /// </summary>
        /// <param name="dbConnect">接続先DBへのコネクションID</param>
        public void GetNetworkMicInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("TRACE", APLog.LogLevel.TRACE, "SqlMicLinkageInfo.GetMicLinkageInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Clearing first makes a run with no matching row report null instead of the previous
            // mic's settings.
            _networkMicInfo = null;

            #region 抜き出し
            SQLiteDataReader dataReader = null;

            try
            {
                // The parameter has to be set before ExecQuery runs, because the command object is
                // reused across calls.
                this.sqlGetNetworkMicInfo.Parameters["@networkMicID"].Value = _networkMicID;
                dataReader = dbConnect.ExecQuery(this.sqlGetNetworkMicInfo, 0, 1000);

                // The method never fills this dictionary; the line only clears linkage results
                // left by an earlier call.
                _micLinkageCamInfo = new Dictionary<int, NetworkMicModel>();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // A model is built only for the first row, because the loop ends with a
                        // break.
                        _networkMicInfo = new CameraModel();

                        string logPassWord = null;
                        // If TDesToString throws on the stored value, the catch keeps the raw
                        // column text as the password instead of failing the whole read.
                        try
                        {
                            DBCommon.TDesToString(dataReader["CAMERA_LOG_PASS"].ToString(), out logPassWord);
                        }
                        catch
                        {
                            logPassWord = dataReader["CAMERA_LOG_PASS"].ToString();
                        }

                        // CameraId is taken from the requested ID rather than from a column of the
                        // row.
                        _networkMicInfo.CameraId = _networkMicID;

                        _networkMicInfo.CameraName          = Convert.ToString(dataReader["CAMERA_NAME"]);
                        _networkMicInfo.ChannelId           = Convert.ToInt32(dataReader["CHANNEL_ID"]);
                        _networkMicInfo.EquipmentId         = Convert.ToInt32(dataReader["EQUIPMENT_ID"]);
                        _networkMicInfo.CatalogName         = Convert.ToString(dataReader["CATALOG_NAME"]);
                        _networkMicInfo.DispCatalogName     = Convert.ToString(dataReader["DISP_CATALOG_NAME"]);
                        _networkMicInfo.EncChannelId        = Convert.ToInt32(dataReader["ENC_CHANNEL_ID"]);
                        _networkMicInfo.VersionNo           = Convert.ToString(dataReader["VERSION_NO"]);
                        _networkMicInfo.CameraLogId         = Convert.ToString(dataReader["CAMERA_LOG_ID"]);
                        _networkMicInfo.CameraLogPass       = logPassWord;
                        _networkMicInfo.IPAddress           = Convert.ToString(dataReader["IP_ADDRESS"]);
                        _networkMicInfo.HttpPortNo          = Convert.ToInt32(dataReader["HTTP_PORT_NO"]);
                        _networkMicInfo.FtpPortNo           = Convert.ToInt32(dataReader["FTP_PORT_NO"]);
                        _networkMicInfo.GetTarget           = Convert.ToInt32(dataReader["GET_TARGET"]);
                        _networkMicInfo.PanTiltType         = Convert.ToInt32(dataReader["PAN_TILT_TYPE"]);
                        _networkMicInfo.TimeZone            = Convert.ToInt32(dataReader["TIME_ZONE"]);
                        _networkMicInfo.ResolutionType      = Convert.ToInt32(dataReader["RESOLUTION_TYPE"]);
                        // FRAME_RATE goes through a string and float.Parse, which uses the current
                        // culture's number format. For example, "7.5" gives 7.5 only when '.' is
                        // the decimal separator.
                        _networkMicInfo.FrameRate           = float.Parse(Convert.ToString(dataReader["FRAME_RATE"]));
                        _networkMicInfo.CompressType        = Convert.ToInt32(dataReader["COMPRESS_TYPE"]);
                        _networkMicInfo.AudioBitrate        = Convert.ToInt32(dataReader["AUDIO_BIT_RATE"]);
                        _networkMicInfo.AudionInterval      = Convert.ToInt32(dataReader["AUDIO_INTERVAL"]);
                        _networkMicInfo.StreamType          = Convert.ToInt32(dataReader["STREAM_TYPE"]);
                        _networkMicInfo.InternetModeType    = Convert.ToInt32(dataReader["INTERNET_MODE_TYPE"]);
                        _networkMicInfo.AutoTracking        = Convert.ToInt32(dataReader["AUTO_TRACKING"]);
                        _networkMicInfo.FourStreamMode      = Convert.ToInt32(dataReader["FOUR_STREAM_MODE"]);
                        _networkMicInfo.FourStreamChName    = Convert.ToString(dataReader["FOUR_STREAM_CHANNEL_NAME"]);
                        _networkMicInfo.Mikami              = Convert.ToInt32(dataReader["MIKAMI"]);
                        _networkMicInfo.PCMOREnableFlag     = Convert.ToBoolean(dataReader["PCMOR_ENABLE_FLG"]);
                        _networkMicInfo.PCMORInitialLearn   = Convert.ToInt32(dataReader["PCMOR_INITIAL_LEARN"]);
                        _networkMicInfo.PCMORNormalLearn    = Convert.ToInt32(dataReader["PCMOR_NORMAL_LEARN"]);
                        break;
                    }
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            #endregion 抜き出し
        }

        /// <summary>
        /// マイクリンクカメラ情報取得(ExecTransCommandCallback型メソッド)
        /// </summary>
        /// <param name="dbConnect">接続先DBへのコネクションID</param>
        public void GetMicLinkageInfoFromMicID(SQLiteDBConnection dbConnect)
        {
            APLog.Print("TRACE", APLog.LogLevel.TRACE, "SqlMicLinkageInfo.GetMicLinkageInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            #region 抜き出し
            SQLiteDataReader dataReader = null;

            try
            {
                // _id is used as the mic ID for this query.
                this.sqlGetMicLinkageInfoFromMicID.Parameters["@micID"].Value = _id;

                dataReader = dbConnect.ExecQuery(this.sqlGetMicLinkageInfoFromMicID, 0, 1000);

                // The dictionary is new on every call, so ContainsKey is false for the first row
                // and the loop breaks right after the Add. The result holds at most one entry,
                // keyed by the mic ID in _id and carrying the first row's linkage camera.
                _micLinkageCamInfo = new Dictionary<int, NetworkMicModel>();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        NetworkMicModel info = new NetworkMicModel();

                        info.NetworkMicId = _id;
                        info.LinkageCameraId = Convert.ToInt32(dataReader["LINKAGE_CAMERA_ID"]);
                        // The value is converted to Int32 and then to bool, so 0 gives false and
                        // any other number gives true; for example, 2 gives true.
                        info.AVTimingRevision = Convert.ToBoolean(Convert.ToInt32(dataReader["AV_TIMING_REVISION"]));

                        if (!_micLinkageCamInfo.ContainsKey(info.NetworkMicId))
                        {
                            _micLinkageCamInfo.Add(info.NetworkMicId, info);
                            break;
                        }
                        else
                        {
                            APLog.Print("TRACE", APLog.LogLevel.TRACE, "SqlMicLinkageInfo.GetMicLinkageInfoFromMicID() ERROR Same LinkageCameraID : " + info.LinkageCameraId);
                        }
                    }
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            #endregion 抜き出し
        }

        /// <summary>
        /// マイクリンクカメラ情報取得(ExecTransCommandCallback型メソッド)
        /// </summary>
        /// <param name="dbConnect">接続先DBへのコネクションID</param>
        public void GetMicLinkageInfoFromLinkageCameraID(SQLiteDBConnection dbConnect)
        {
            APLog.Print("TRACE", APLog.LogLevel.TRACE, "SqlMicLinkageInfo.GetMicLinkageInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            #region 抜き出し
            SQLiteDataReader dataReader = null;

            try
            {
                // _id is used as the linkage camera ID for this query.
                this.sqlGetMicLinkageInfoFromLinkageCameraID.Parameters["@linkageCamID"].Value = _id;

                dataReader = dbConnect.ExecQuery(this.sqlGetMicLinkageInfoFromLinkageCameraID, 0, 1000);

                // As in the mic-ID lookup, the first row is added and the loop breaks. The result
                // holds at most one entry, keyed by the camera ID in _id and carrying that row's
                // NETWORK_MIC_ID.
                _micLinkageCamInfo = new Dictionary<int, NetworkMicModel>();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        NetworkMicModel info = new NetworkMicModel();

                        info.NetworkMicId = Convert.ToInt32(dataReader["NETWORK_MIC_ID"]);
                        info.LinkageCameraId = _id;
                        info.AVTimingRevision = Convert.ToBoolean(Convert.ToInt32(dataReader["AV_TIMING_REVISION"]));

                        if (!_micLinkageCamInfo.ContainsKey(info.LinkageCameraId))
                        {
                            _micLinkageCamInfo.Add(info.LinkageCameraId, info);
                            break;
                        }
                        else
                        {
                            APLog.Print("TRACE", APLog.LogLevel.TRACE, "SqlMicLinkageInfo.GetMicLinkageInfo() ERROR Same LinkageCameraID : " + info.LinkageCameraId);
                        }
                    }
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            #endregion 抜き出し
        }

        /// <summary>
        /// マイクリンクカメラ情報取得(ExecTransCommandCallback型メソッド)
        /// </summary>
        /// <param name="dbConnect">接続先DBへのコネクションID</param>
        public void GetMicLinkageInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("TRACE", APLog.LogLevel.TRACE, "SqlMicLinkageInfo.GetMicLinkageInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            #region 抜き出し
            SQLiteDataReader dataReader = null;

            try
            {
                dataReader = dbConnect.ExecQuery(this.sqlGetMicLinkageInfo, 0, 1000);

                // Unlike the filtered lookups, this method reads every row and keys the dictionary
                // by linkage camera ID.
                _micLinkageCamInfo = new Dictionary<int, NetworkMicModel>();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        NetworkMicModel info = new NetworkMicModel();

                        info.NetworkMicId = Convert.ToInt32(dataReader["NETWORK_MIC_ID"]);
                        info.LinkageCameraId = Convert.ToInt32(dataReader["LINKAGE_CAMERA_ID"]);
                        info.AVTimingRevision = Convert.ToBoolean(Convert.ToInt32(dataReader["AV_TIMING_REVISION"]));

                        // When two rows share a camera, the first one read wins and the later one
                        // is logged and dropped. For example, rows (mic 1, camera 5) and (mic 2,
                        // camera 5) leave the single entry 5 → mic 1. The query has no ORDER BY,
                        // so "first" means whichever row SQLite returns first.
                        if (!_micLinkageCamInfo.ContainsKey(info.LinkageCameraId))
                        {
                            _micLinkageCamInfo.Add(info.LinkageCameraId, info);
                        }
                        else
                        {
                            APLog.Print("TRACE", APLog.LogLevel.TRACE, "SqlMicLinkageInfo.GetMicLinkageInfo() ERROR Same LinkageCameraID : " + info.LinkageCameraId);
                        }
                    }
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            #endregion 抜き出し
        }




        /// <summary>
        /// Creates the connection and the four commands and binds each command to it. The three
        /// filtered commands get an Int32 parameter, which the query methods later set by name
        /// before executing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlNetworkMicInfo));
            this.sqlConnection1 = new System.Data.SQLite.SQLiteConnection();
            this.sqlGetMicLinkageInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlGetMicLinkageInfoFromLinkageCameraID = new System.Data.SQLite.SQLiteCommand();
            this.sqlGetNetworkMicInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlGetMicLinkageInfoFromMicID = new System.Data.SQLite.SQLiteCommand();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Integrated Security=True;Persist " +
    "Security Info=True";
            // 
            // sqlGetMicLinkageInfo
            // 
            this.sqlGetMicLinkageInfo.CommandText = "SELECT            NETWORK_MIC_ID, LINKAGE_CAMERA_ID, AV_TIMING_REVISION\r\nFROM              " +
    "T_MMIC_LINKAGE";
            this.sqlGetMicLinkageInfo.Connection = this.sqlConnection1;
            // 
            // sqlGetMicLinkageInfoFromLinkageCameraID
            // 
            this.sqlGetMicLinkageInfoFromLinkageCameraID.CommandText = "SELECT            NETWORK_MIC_ID, AV_TIMING_REVISION\r\nFROM              T_MMIC_LI" +
    "NKAGE\r\nWHERE             (LINKAGE_CAMERA_ID = @linkageCamID)";
            this.sqlGetMicLinkageInfoFromLinkageCameraID.Connection = this.sqlConnection1;
            this.sqlGetMicLinkageInfoFromLinkageCameraID.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@linkageCamID", System.Data.DbType.Int32, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LINKAGE_CAMERA_ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlGetNetworkMicInfo
            // 
            this.sqlGetNetworkMicInfo.CommandText = resources.GetString("sqlGetNetworkMicInfo.CommandText");
            this.sqlGetNetworkMicInfo.Connection = this.sqlConnection1;
            this.sqlGetNetworkMicInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@networkMicID", System.Data.DbType.Int32, 4, "CAMERA_ID")});
            // 
            // sqlGetMicLinkageInfoFromMicID
            // 
            this.sqlGetMicLinkageInfoFromMicID.CommandText = "SELECT            LINKAGE_CAMERA_ID, AV_TIMING_REVISION\r\nFROM              T_MMIC_LI" +
    "NKAGE\r\nWHERE             (NETWORK_MIC_ID = @micID)";
            this.sqlGetMicLinkageInfoFromMicID.Connection = this.sqlConnection1;
            this.sqlGetMicLinkageInfoFromMicID.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@micID", System.Data.DbType.Int32, 4, "NETWORK_MIC_ID")});

        }
    }
}
