/*
 * Loads one target's hierarchy tree and the cameras placed in it, both filtered by TargetID,
 * through the caller's SQLiteDBConnection. GetHierarchy runs the setting query and then the camera
 * query, turning each row into a model and appending it to the matching list property. Settings
 * come back ordered by PARENT_ID, SORT_NO and HIERARCHY_ID, so siblings under one parent sit
 * together in display order. Cameras come back ordered by HIERARCHY_ID, SORT_NO and CAMERA_ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : 階層情報データベースアクセスクラス
    /// <para>ClassName : SqlHierarchyInfo</para>
    /// </summary>
    public class SqlHierarchyInfo : Component
    {
        public SqlHierarchyInfo()
        {
            InitializeComponent();
        }

        /// <summary>対象ID</summary>
        public int TargetID { get; set; }

        /// <summary>階層設定</summary>
        public List<HierarchySettingModel> HierarchySetting { get; private set; }

        /// <summary>階層のカメラ</summary>
        public List<HierarchyCameraModel> HierarchyCamera { get; private set; }

        /// <summary>
        /// 対象の階層設定と階層のカメラを取得する
        /// </summary>
        public void GetHierarchy(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlHierarchyInfo.GetHierarchy()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Both lists are replaced before either query runs. If the first query throws,
            // HierarchyCamera is an empty list rather than a stale one, and a target with no rows
            // gives two empty lists.
            this.HierarchySetting = new List<HierarchySettingModel>();
            this.HierarchyCamera = new List<HierarchyCameraModel>();

            this.sqlGetHierarchySetting.Parameters["@targetId"].Value = this.TargetID;
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetHierarchySetting, 0, 1000))
            {
                while (reader.Read())
                {
                    HierarchySettingModel model = new HierarchySettingModel();
                    // Every integer column must be non-NULL here, since Convert.ToInt32 throws on
                    // a NULL value; a NULL HIERARCHY_NAME becomes an empty string.
                    model.TargetID = Convert.ToInt32(reader["TARGET_ID"]);
                    model.HierarchyID = Convert.ToInt32(reader["HIERARCHY_ID"]);
                    model.ParentID = Convert.ToInt32(reader["PARENT_ID"]);
                    model.HierarchyName = reader["HIERARCHY_NAME"].ToString();
                    model.SortNo = Convert.ToInt32(reader["SORT_NO"]);
                    this.HierarchySetting.Add(model);
                }
            }

            // Both commands use the same @targetId name, but each has its own parameter
            // collection, so it is set again before this query.
            this.sqlGetHierarchyCamera.Parameters["@targetId"].Value = this.TargetID;
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetHierarchyCamera, 0, 1000))
            {
                while (reader.Read())
                {
                    HierarchyCameraModel model = new HierarchyCameraModel();
                    model.TargetID = Convert.ToInt32(reader["TARGET_ID"]);
                    model.HierarchyID = Convert.ToInt32(reader["HIERARCHY_ID"]);
                    model.CameraID = Convert.ToInt32(reader["CAMERA_ID"]);
                    model.SortNo = Convert.ToInt32(reader["SORT_NO"]);
                    this.HierarchyCamera.Add(model);
                }
            }
        }

        /// <summary>
        /// Runs once from the constructor; the commands are reused on every GetHierarchy call with
        /// only their parameter values changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection = new SQLiteConnection();
            this.sqlGetHierarchySetting = new SQLiteCommand();
            this.sqlGetHierarchyCamera = new SQLiteCommand();
            // 
            // sqlGetHierarchySetting
            // 
            this.sqlGetHierarchySetting.CommandText = "SELECT TARGET_ID, HIERARCHY_ID, PARENT_ID, HIERARCHY_NAME, SORT_NO\r\nFROM T_MHIERARCHY_SETTING\r\nWHERE (TARGET_ID = @targetId)\r\nORDER BY PARENT_ID, SORT_NO, HIERARCHY_ID";
            this.sqlGetHierarchySetting.Connection = this.sqlConnection;
            this.sqlGetHierarchySetting.Parameters.Add(new SQLiteParameter("@targetId", DbType.Int32, 4, "TARGET_ID"));
            // 
            // sqlGetHierarchyCamera
            // 
            this.sqlGetHierarchyCamera.CommandText = "SELECT TARGET_ID, HIERARCHY_ID, CAMERA_ID, SORT_NO\r\nFROM T_MHIERARCHY_CAMERA\r\nWHERE (TARGET_ID = @targetId)\r\nORDER BY HIERARCHY_ID, SORT_NO, CAMERA_ID";
            this.sqlGetHierarchyCamera.Connection = this.sqlConnection;
            this.sqlGetHierarchyCamera.Parameters.Add(new SQLiteParameter("@targetId", DbType.Int32, 4, "TARGET_ID"));
        }

        private SQLiteConnection sqlConnection;
        private SQLiteCommand sqlGetHierarchySetting;
        private SQLiteCommand sqlGetHierarchyCamera;
    }
}
