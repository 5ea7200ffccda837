/*
 * Holds a designer-built, parameterized query over T_MCAMERA joined to T_MEQUIPMENT and runs it as
 * a SQLiteDBConnection callback. Callers set CameraId and EquipmentId, pass GetCameraInfoExecTrans
 * to ExecTransCommand, and read CameraInfoTable afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : カメラ情報データベースアクセスクラス
    /// <para>ClassName : SqlCameraInfo</para>
    /// </summary>
    public class SqlCameraInfo : Component
    {
        public SqlCameraInfo()
        {
            InitializeComponent();
        }

        /// <summary>カメラID (0 = 全カメラ)</summary>
        public int CameraId { get; set; }

        /// <summary>機器ID (0 = 全機器)</summary>
        public int EquipmentId { get; set; }

        /// <summary>カメラ情報テーブル (機器の接続情報付き)</summary>
        public DataTable CameraInfoTable { get; private set; }

        /// <summary>
        /// カメラ情報を取得する
        /// </summary>
        public void GetCameraInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlCameraInfo.GetCameraInfoExecTrans()");

            // Cleared first, so a null argument or a failed load leaves null instead of the
            // previous query's rows.
            this.CameraInfoTable = null;

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // The SQL's (@x = 0) OR test makes 0 match every row; e.g. CameraId 0 with EquipmentId
            // 3 returns all cameras on equipment 3, ordered by CAMERA_ID.
            this.sqlGetCameraInfo.Parameters["@cameraId"].Value = this.CameraId;
            this.sqlGetCameraInfo.Parameters["@equipmentId"].Value = this.EquipmentId;
            // ExecLoadTable binds the command to dbConnect's connection and transaction, replacing
            // the connection set in InitializeComponent.
            this.CameraInfoTable = dbConnect.ExecLoadTable("CAMERA", this.sqlGetCameraInfo).Tables["CAMERA"];
        }

        private void InitializeComponent()
        {
            this.sqlConnection = new SQLiteConnection();
            this.sqlGetCameraInfo = new SQLiteCommand();
            // 
            // sqlGetCameraInfo
            // 
            this.sqlGetCameraInfo.CommandText = "SELECT C.*, E.CATALOG_NAME, E.DISP_CATALOG_NAME, E.VERSION_NO, E.IP_ADDRESS, E.HTTP_PORT_NO, E.FTP_PORT_NO,\r\n" +
                "       E.TIME_ZONE, E.AUTO_TRACKING, E.FOUR_STREAM_MODE\r\n" +
                "FROM T_MCAMERA C INNER JOIN T_MEQUIPMENT E ON C.EQUIPMENT_ID = E.EQUIPMENT_ID\r\n" +
                "WHERE ((@cameraId = 0) OR (C.CAMERA_ID = @cameraId)) AND ((@equipmentId = 0) OR (C.EQUIPMENT_ID = @equipmentId))\r\n" +
                "ORDER BY C.CAMERA_ID";
            this.sqlGetCameraInfo.Connection = this.sqlConnection;
            this.sqlGetCameraInfo.Parameters.AddRange(new SQLiteParameter[] {
            new SQLiteParameter("@cameraId", DbType.Int32, 4, "CAMERA_ID"),
            new SQLiteParameter("@equipmentId", DbType.Int32, 4, "EQUIPMENT_ID")});
        }

        private SQLiteConnection sqlConnection;
        private SQLiteCommand sqlGetCameraInfo;
    }
}
