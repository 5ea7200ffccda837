/*
 * Reads equipment master data from SQLite through the caller's SQLiteDBConnection and leaves each
 * result in a property for the caller to read afterwards. InitializeComponent prepares five
 * parameterized commands once, in the constructor. Each Get method fills their parameters from
 * this object's state, runs one or two of them, and replaces the matching result properties.
 * DataEquipmentModel.EquipmentId keys the equipment, server node, server setting and server IP
 * lookups, but the POS lookup uses EquipmentID instead. The IP lookup also needs SvrID, so these
 * inputs must be set before the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : 機器情報データベースアクセスクラス
    /// <para>ClassName : SqlEquipmentInfo</para>
    /// </summary>
    public class SqlEquipmentInfo : Component
    {
        /// <summary>
        /// Backing field for DataEquipmentModel; stays null until the getter first reads it.
        /// </summary>
        private EquipmentModel _dataEquipmentModel;

        public SqlEquipmentInfo()
        {
            InitializeComponent();
        }

        /// <summary>機器情報の検索条件 (EquipmentId 0 = 全機器)</summary>
        public EquipmentModel DataEquipmentModel
        {
            get
            {
                // Created on first read, so callers can assign EquipmentId without building a
                // model, and assigning null just yields a fresh model on the next read.
                if (this._dataEquipmentModel == null)
                {
                    this._dataEquipmentModel = new EquipmentModel();
                }
                return this._dataEquipmentModel;
            }
            set { this._dataEquipmentModel = value; }
        }

        /// <summary>POS機器ID</summary>
        public int EquipmentID { get; set; }

        /// <summary>FMサーバのノードID</summary>
        public int SvrID { get; set; }

        /// <summary>機器情報テーブル</summary>
        public DataTable EquipmentInfoTable { get; private set; }

        /// <summary>
        /// Node names for the equipment in SVR_ID order; rebuilt by each GetFMServerNode call.
        /// </summary>
        public List<string> SvrNodeList { get; private set; }

        /// <summary>
        /// This and the next three properties come from the first T_MFMSERVER_SETTING row only;
        /// with no row they keep 0 and empty strings.
        /// </summary>
        public int ParticularPersonServerInfo { get; private set; }

        public string ParticularPersonName { get; private set; }

        public int EncryptionSupport { get; private set; }

        public string EncryptionKey { get; private set; }

        public string SvrIp { get; private set; }

        /// <summary>
        /// Filled by GetPOSDeviceAndDeviceTypeFromEquipmentID, one entry per T_MPOS_LINKAGE row in
        /// DEVICE_ID order.
        /// </summary>
        public List<POSLinkageCameraModel> POSDeviceTypeList { get; private set; }

        /// <summary>
        /// 機器情報を取得する
        /// </summary>
        public void GetEquipmentInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlEquipmentInfo.GetEquipmentInfoExecTrans()");

            // Cleared before the null check, so a failed call never leaves a table from an earlier
            // call in place.
            this.EquipmentInfoTable = null;

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // The SQL treats 0 as a wildcard: EquipmentId 0 loads every T_MEQUIPMENT row ordered
            // by EQUIPMENT_ID, while 5 loads only rows whose EQUIPMENT_ID is 5.
            this.sqlGetEquipmentInfo.Parameters["@equipmentId"].Value = this.DataEquipmentModel.EquipmentId;
            this.EquipmentInfoTable = dbConnect.ExecLoadTable("EQUIPMENT", this.sqlGetEquipmentInfo).Tables["EQUIPMENT"];
        }

        /// <summary>
        /// FMサーバのノード情報と設定を取得する
        /// </summary>
        public void GetFMServerNode(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlEquipmentInfo.GetFMServerNode()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Defaults are set before querying, so an equipment with no node rows or no setting
            // row leaves an empty list, zeros and empty strings rather than values from a previous
            // call.
            this.SvrNodeList = new List<string>();
            this.ParticularPersonServerInfo = 0;
            this.ParticularPersonName = "";
            this.EncryptionSupport = 0;
            this.EncryptionKey = "";

            this.sqlGetFMServerNode.Parameters["@equipmentId"].Value = this.DataEquipmentModel.EquipmentId;
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetFMServerNode, 0, 1000))
            {
                while (reader.Read())
                {
                    // ToString turns a NULL node name into an empty string, so that entry is still
                    // added.
                    this.SvrNodeList.Add(reader["SVR_NODE_NAME"].ToString());
                }
            }

            this.sqlGetFMServerSetting.Parameters["@equipmentId"].Value = this.DataEquipmentModel.EquipmentId;
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetFMServerSetting, 0, 1000))
            {
                // Only the first setting row is used; a NULL in either integer column makes
                // Convert.ToInt32 throw.
                if (reader.Read())
                {
                    this.ParticularPersonServerInfo = Convert.ToInt32(reader["PARTICULAR_PERSON_SVR_INFO"]);
                    this.ParticularPersonName = reader["PARTICULAR_PERSON_NAME"].ToString();
                    this.EncryptionSupport = Convert.ToInt32(reader["ENCRYPTION_SUPPORT"]);
                    this.EncryptionKey = reader["ENCRYPTION_KEY"].ToString();
                }
            }
        }

        /// <summary>
        /// FMサーバのノードのIPアドレスを取得する
        /// </summary>
        public void GetFMServerIP(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlEquipmentInfo.GetFMServerIP()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Reset first so that an unmatched equipment and server pair yields an empty string.
            this.SvrIp = "";
            this.sqlGetFMServerIP.Parameters["@equipmentId"].Value = this.DataEquipmentModel.EquipmentId;
            // SvrID must be set by the caller, and both IDs must match the same T_MFMSERVER_NODE
            // row for an address to come back.
            this.sqlGetFMServerIP.Parameters["@svrId"].Value = this.SvrID;
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetFMServerIP, 0, 1000))
            {
                if (reader.Read())
                {
                    this.SvrIp = reader["SVR_IP_ADDRESS"].ToString();
                }
            }
        }

        /// <summary>
        /// POS機器の連携カメラID・デバイスID・デバイスタイプを取得する
        /// </summary>
        public void GetPOSDeviceAndDeviceTypeFromEquipmentID(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlEquipmentInfo.GetPOSDeviceAndDeviceTypeFromEquipmentID()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            this.POSDeviceTypeList = new List<POSLinkageCameraModel>();
            // Keyed by the EquipmentID property, not DataEquipmentModel.EquipmentId as in the
            // other lookups, so callers must set this one to get POS data.
            this.sqlGetPOSDevice.Parameters["@equipmentId"].Value = this.EquipmentID;
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetPOSDevice, 0, 1000))
            {
                while (reader.Read())
                {
                    POSLinkageCameraModel model = new POSLinkageCameraModel();
                    model.CameraID = Convert.ToInt32(reader["CAMERA_ID"]);
                    model.DeviceID = Convert.ToInt32(reader["DEVICE_ID"]);
                    model.DeviceType = Convert.ToInt32(reader["DEVICE_TYPE"]);
                    this.POSDeviceTypeList.Add(model);
                }
            }
        }

        /// <summary>
        /// Builds the commands once with fixed SQL and named parameters; the Get methods look
        /// parameters up by these names, so renaming one here means renaming it where it is used.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection = new SQLiteConnection();
            this.sqlGetEquipmentInfo = new SQLiteCommand();
            this.sqlGetFMServerNode = new SQLiteCommand();
            this.sqlGetFMServerSetting = new SQLiteCommand();
            this.sqlGetFMServerIP = new SQLiteCommand();
            this.sqlGetPOSDevice = new SQLiteCommand();
            // 
            // sqlGetEquipmentInfo
            // 
            this.sqlGetEquipmentInfo.CommandText = "SELECT * FROM T_MEQUIPMENT\r\nWHERE (@equipmentId = 0) OR (EQUIPMENT_ID = @equipmentId)\r\nORDER BY EQUIPMENT_ID";
            this.sqlGetEquipmentInfo.Connection = this.sqlConnection;
            this.sqlGetEquipmentInfo.Parameters.Add(new SQLiteParameter("@equipmentId", DbType.Int32, 4, "EQUIPMENT_ID"));
            // 
            // sqlGetFMServerNode
            // 
            this.sqlGetFMServerNode.CommandText = "SELECT SVR_NODE_NAME FROM T_MFMSERVER_NODE\r\nWHERE (EQUIPMENT_ID = @equipmentId)\r\nORDER BY SVR_ID";
            this.sqlGetFMServerNode.Connection = this.sqlConnection;
            this.sqlGetFMServerNode.Parameters.Add(new SQLiteParameter("@equipmentId", DbType.Int32, 4, "EQUIPMENT_ID"));
            // 
            // sqlGetFMServerSetting
            // 
            this.sqlGetFMServerSetting.CommandText = "SELECT PARTICULAR_PERSON_SVR_INFO, PARTICULAR_PERSON_NAME, ENCRYPTION_SUPPORT, ENCRYPTION_KEY\r\nFROM T_MFMSERVER_SETTING\r\nWHERE (EQUIPMENT_ID = @equipmentId)";
            this.sqlGetFMServerSetting.Connection = this.sqlConnection;
            this.sqlGetFMServerSetting.Parameters.Add(new SQLiteParameter("@equipmentId", DbType.Int32, 4, "EQUIPMENT_ID"));
            // 
            // sqlGetFMServerIP
            // 
            this.sqlGetFMServerIP.CommandText = "SELECT SVR_IP_ADDRESS FROM T_MFMSERVER_NODE\r\nWHERE (EQUIPMENT_ID = @equipmentId) AND (SVR_ID = @svrId)";
            this.sqlGetFMServerIP.Connection = this.sqlConnection;
            this.sqlGetFMServerIP.Parameters.AddRange(new SQLiteParameter[] {
            new SQLiteParameter("@equipmentId", DbType.Int32, 4, "EQUIPMENT_ID"),
            new SQLiteParameter("@svrId", DbType.Int32, 4, "SVR_ID")});
            // 
            // sqlGetPOSDevice
            // 
            this.sqlGetPOSDevice.CommandText = "SELECT CAMERA_ID, DEVICE_ID, DEVICE_TYPE FROM T_MPOS_LINKAGE\r\nWHERE (EQUIPMENT_ID = @equipmentId)\r\nORDER BY DEVICE_ID";
            this.sqlGetPOSDevice.Connection = this.sqlConnection;
            this.sqlGetPOSDevice.Parameters.Add(new SQLiteParameter("@equipmentId", DbType.Int32, 4, "EQUIPMENT_ID"));
        }

        private SQLiteConnection sqlConnection;
        private SQLiteCommand sqlGetEquipmentInfo;
        private SQLiteCommand sqlGetFMServerNode;
        private SQLiteCommand sqlGetFMServerSetting;
        private SQLiteCommand sqlGetFMServerIP;
        private SQLiteCommand sqlGetPOSDevice;
    }
}
