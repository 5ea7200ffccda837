/*
 * Holds prepared SQLite commands for the cropping table and runs them on a connection the caller
 * passes in, so GetCroppingSettingInfo fits the callback type that
 * SQLiteDBConnection.ExecTransCommand takes. CroppingType and CroppingSettingInfo act as the input
 * and output slots. GetCroppingSettingInfo reads its filter from CroppingType and replaces
 * CroppingSettingInfo with the rows it finds. SetCroppingSettingInfo walks CroppingSettingInfo
 * and, for each item, counts the rows with the same camera, type and ROI number to choose between
 * an insert and an update. The commands are built once in InitializeComponent and reused, so their
 * parameter values are overwritten on each call.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Collections.Generic;

using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;

using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    public class SqlCroppingInfo : Component
    {
        #region アクセッサー

        #region プロパティ

        private int _croppingType;
        public int CroppingType
        {
            get { return _croppingType; }
            set { _croppingType = value; }
        }

        /// <summary>
        /// Output of GetCroppingSettingInfo and input of SetCroppingSettingInfo. It must be
        /// non-null before SetCroppingSettingInfo runs, because a foreach over null throws.
        /// </summary>
        private List<CroppingInfoModel> _croppingSettingInfo;
        public List<CroppingInfoModel> CroppingSettingInfo
        {
            set { _croppingSettingInfo = value; }
            get { return _croppingSettingInfo; }
        }
        #endregion
        #endregion

        public SqlCroppingInfo()
        {
            InitializeComponent();
        }

        //
        // 概要:
        //     指定した System.ComponentModel.IContainer に System.ComponentModel.Component を
        //     追加し、リモート オブジェクトと管理対象オブジェクトを区別します。
        //
        // パラメーター:
        //   container:
        //     クライアント管理対象および所有リモート オブジェクトのリストとして System.ComponentModel.Component
        //     を含んだ System.ComponentModel.IContainer。
        public SqlCroppingInfo(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        //
        // 概要:
        //     System.ComponentModel.MarshalByValueComponent が使用しているすべてのリソースを解放します。
        //
        // パラメーター:
        //   disposing:
        //     マネージ リソースとアンマネージ リソースを解放する場合は true。アンマネージ リソースだけを解放する場合は false。
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container first, then the base component, then the SQLite
            // connection; each of these steps runs only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing && sqlConnection != null)
            {
                sqlConnection.Dispose();
            }
        }
        #region public関数
        public void GetCroppingSettingInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlCroppingInfo.GetCroppingSettingInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            SQLiteDataReader reader = null;

            // Set before execution because the command object is shared between calls; the int
            // value goes to a parameter declared as DbType.Byte.
            sqlGetCroppingSettingInfo.Parameters["@croppingType"].Value = _croppingType;

            try
            {
                reader = dbConnect.ExecQuery(sqlGetCroppingSettingInfo, 0, 1000);

                // A fresh list replaces the previous result before any row is read, so a query
                // with no matches leaves an empty list rather than stale entries. If ExecQuery
                // throws, the old list stays in place.
                CroppingSettingInfo = new List<CroppingInfoModel>();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        CroppingInfoModel croppingInfo = new CroppingInfoModel();

                        // Every column passes through Convert, so a database null here throws.
                        // CROPPING_TYPE and CROPPING_ROI_NO are narrowed to Int16, and the rate
                        // columns are read as double.
                        croppingInfo.CameraID = Convert.ToInt32(reader["CAMERA_ID"]);
                        croppingInfo.CroppingType = Convert.ToInt16(reader["CROPPING_TYPE"]);
                        croppingInfo.RoiNo = Convert.ToInt16(reader["CROPPING_ROI_NO"]);
                        croppingInfo.RatePosX = Convert.ToDouble(reader["CROPPING_RATE_POS_X"]);
                        croppingInfo.RatePosY = Convert.ToDouble(reader["CROPPING_RATE_POS_Y"]);
                        croppingInfo.RateWidth = Convert.ToDouble(reader["CROPPING_RATE_WIDTH"]);
                        croppingInfo.RateHeight = Convert.ToDouble(reader["CROPPING_RATE_HEIGHT"]);

                        CroppingSettingInfo.Add(croppingInfo);

                    }
                }

            }
            finally
            {
                // reader is still null if ExecQuery threw, so this guard keeps that exception from
                // being replaced by a NullReferenceException.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        public void SetCroppingSettingInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlCroppingInfo.SetCroppingSettingInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Items are handled one at a time in list order, each with its own check and then a
            // write. For example, two items that both have camera 1, type 0 and ROI 2: the first
            // counts 0 rows and inserts, the second counts 1 row and updates the row just added.
            foreach (CroppingInfoModel croppingInfo in _croppingSettingInfo)
            {
                if (!CheckCroppingSettingInfo(dbConnect, croppingInfo.CameraID, croppingInfo.CroppingType, croppingInfo.RoiNo))
                {
                    // 追加
                    AddCroppingSettingInfo(dbConnect, croppingInfo);
                }
                else
                {
                    // 更新
                    UpdateCroppingSettingInfo(dbConnect, croppingInfo);
                }
            }
        }
        #endregion
        #region private関数
        /// <summary>
        /// Returns true when at least one row matches the camera ID, cropping type and ROI number.
        /// </summary>
        private Boolean CheckCroppingSettingInfo(SQLiteDBConnection dbConnect, int camID, short croppingType, int roiNo)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlCroppingInfo.CheckCroppingSettingInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            bool rtnValue = false;

            sqlCheckCroppingSettingInfo.Parameters["@cameraId"].Value = camID;
            sqlCheckCroppingSettingInfo.Parameters["@croppingType"].Value = croppingType;
            sqlCheckCroppingSettingInfo.Parameters["@roiNo"].Value = roiNo;

            SQLiteDataReader checkReader = dbConnect.ExecQuery(sqlCheckCroppingSettingInfo, 0, 1000);
            try
            {
                // COUNT(*) returns exactly one row even when nothing matches, so a single Read
                // lands on it. A count of 0 gives false; any count above 0 gives true.
                checkReader.Read();

                if (Convert.ToInt32(checkReader["USAGES"]) > 0)
                {
                    rtnValue = true;
                }
                else
                {
                    rtnValue = false;
                }
            }
            finally
            {
                // Closed in finally so the reader is released even when reading or converting
                // USAGES throws.
                checkReader.Close();
            }

            return rtnValue;
        }

        private void AddCroppingSettingInfo(SQLiteDBConnection dbConnect, CroppingInfoModel croppingInfoModel)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlCroppingInfo.AddCroppingSettingInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // All seven parameters are rewritten on each call, so no value from an earlier item
            // carries over into this insert.
            sqlAddCroppingSettingInfo.Parameters["@cameraId"].Value = croppingInfoModel.CameraID;
            sqlAddCroppingSettingInfo.Parameters["@croppingType"].Value = croppingInfoModel.CroppingType;
            sqlAddCroppingSettingInfo.Parameters["@roiNo"].Value = croppingInfoModel.RoiNo;
            sqlAddCroppingSettingInfo.Parameters["@ratePosX"].Value = croppingInfoModel.RatePosX;
            sqlAddCroppingSettingInfo.Parameters["@ratePosY"].Value = croppingInfoModel.RatePosY;
            sqlAddCroppingSettingInfo.Parameters["@rateWidth"].Value = croppingInfoModel.RateWidth;
            sqlAddCroppingSettingInfo.Parameters["@rateHeight"].Value = croppingInfoModel.RateHeight;

            dbConnect.ExecCommand(sqlAddCroppingSettingInfo, 0, 1000);
        }

        private void UpdateCroppingSettingInfo(SQLiteDBConnection dbConnect, CroppingInfoModel croppingInfoModel)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlCroppingInfo.UpdateCroppingSettingInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // The camera, type and ROI parameters pick the row, the same key the existence check
            // counts on; the four rate values are the data being written.
            sqlUpdateCroppingSettingInfo.Parameters["@cameraId"].Value = croppingInfoModel.CameraID;
            sqlUpdateCroppingSettingInfo.Parameters["@croppingType"].Value = croppingInfoModel.CroppingType;
            sqlUpdateCroppingSettingInfo.Parameters["@roiNo"].Value = croppingInfoModel.RoiNo;
            sqlUpdateCroppingSettingInfo.Parameters["@ratePosX"].Value = croppingInfoModel.RatePosX;
            sqlUpdateCroppingSettingInfo.Parameters["@ratePosY"].Value = croppingInfoModel.RatePosY;
            sqlUpdateCroppingSettingInfo.Parameters["@rateWidth"].Value = croppingInfoModel.RateWidth;
            sqlUpdateCroppingSettingInfo.Parameters["@rateHeight"].Value = croppingInfoModel.RateHeight;

            dbConnect.ExecCommand(sqlUpdateCroppingSettingInfo, 0, 1000);
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Creates one connection and four commands and attaches the connection to each command.
        /// The SQL for get, add and update is loaded from the class resources, while the existence
        /// check's SQL is written inline.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlCroppingInfo));
            this.sqlConnection = new System.Data.SQLite.SQLiteConnection();
            this.sqlGetCroppingSettingInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlAddCroppingSettingInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlUpdateCroppingSettingInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlCheckCroppingSettingInfo = new System.Data.SQLite.SQLiteCommand();
            // 
            // sqlConnection
            //
            this.sqlConnection.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
            // 
            // sqlGetCroppingSettingInfo
            // 
            this.sqlGetCroppingSettingInfo.CommandText = resources.GetString("sqlGetCroppingSettingInfo.CommandText");
            this.sqlGetCroppingSettingInfo.Connection = this.sqlConnection;
            this.sqlGetCroppingSettingInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@croppingType", System.Data.DbType.Byte, 1, "CROPPING_TYPE")});
            // 
            // sqlAddCroppingSettingInfo
            // 
            this.sqlAddCroppingSettingInfo.CommandText = resources.GetString("sqlAddCroppingSettingInfo.CommandText");
            this.sqlAddCroppingSettingInfo.Connection = this.sqlConnection;
            this.sqlAddCroppingSettingInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID"),
            new System.Data.SQLite.SQLiteParameter("@croppingType", System.Data.DbType.Byte, 1, "CROPPING_TYPE"),
            new System.Data.SQLite.SQLiteParameter("@roiNo", System.Data.DbType.Byte, 1, "CROPPING_ROI_NO"),
            new System.Data.SQLite.SQLiteParameter("@ratePosX", System.Data.DbType.Single, 4, "CROPPING_RATE_POS_X"),
            new System.Data.SQLite.SQLiteParameter("@ratePosY", System.Data.DbType.Single, 4, "CROPPING_RATE_POS_Y"),
            new System.Data.SQLite.SQLiteParameter("@rateWidth", System.Data.DbType.Single, 4, "CROPPING_RATE_WIDTH"),
            new System.Data.SQLite.SQLiteParameter("@rateHeight", System.Data.DbType.Single, 4, "CROPPING_RATE_HEIGHT")});
            // 
            // sqlUpdateCroppingSettingInfo
            // 
            this.sqlUpdateCroppingSettingInfo.CommandText = resources.GetString("sqlUpdateCroppingSettingInfo.CommandText");
            this.sqlUpdateCroppingSettingInfo.Connection = this.sqlConnection;
            this.sqlUpdateCroppingSettingInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@ratePosX", System.Data.DbType.Single, 4, "CROPPING_RATE_POS_X"),
            new System.Data.SQLite.SQLiteParameter("@ratePosY", System.Data.DbType.Single, 4, "CROPPING_RATE_POS_Y"),
            new System.Data.SQLite.SQLiteParameter("@rateWidth", System.Data.DbType.Single, 4, "CROPPING_RATE_WIDTH"),
            new System.Data.SQLite.SQLiteParameter("@rateHeight", System.Data.DbType.Single, 4, "CROPPING_RATE_HEIGHT"),
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CAMERA_ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SQLite.SQLiteParameter("@croppingType", System.Data.DbType.Byte, 1, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CROPPING_TYPE", System.Data.DataRowVersion.Original, null),
            new System.Data.SQLite.SQLiteParameter("@roiNo", System.Data.DbType.Byte, 1, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CROPPING_ROI_NO", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCheckCroppingSettingInfo
            // 
            this.sqlCheckCroppingSettingInfo.CommandText = "SELECT            COUNT(*) AS USAGES\r\nFROM              T_MCROPPING_INFO\r\nWHERE      " +
                       "       (CAMERA_ID = @cameraId) AND (CROPPING_TYPE = @croppingType) AND (CROPPING_ROI_N" +
                       "O = @roiNo)";
            this.sqlCheckCroppingSettingInfo.Connection = this.sqlConnection;
            this.sqlCheckCroppingSettingInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID"),
            new System.Data.SQLite.SQLiteParameter("@croppingType", System.Data.DbType.Byte, 1, "CROPPING_TYPE"),
            new System.Data.SQLite.SQLiteParameter("@roiNo", System.Data.DbType.Byte, 1, "CROPPING_ROI_NO")});

        }

        /// <summary>
        /// Designer container; Dispose(bool) disposes it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared by all four commands; disposed in Dispose(bool) when disposing is true.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection sqlConnection;
        private System.Data.SQLite.SQLiteCommand sqlGetCroppingSettingInfo;
        private System.Data.SQLite.SQLiteCommand sqlAddCroppingSettingInfo;
        private System.Data.SQLite.SQLiteCommand sqlCheckCroppingSettingInfo;
        private System.Data.SQLite.SQLiteCommand sqlUpdateCroppingSettingInfo;
        #endregion

    }
}
