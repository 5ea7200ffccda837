/*
 * Stores and reads display names for numbered AUX entries per camera in a SQLite table, through
 * one designer-built component. Callers first set CameraID, AuxID or AuxInfo, then call a public
 * method with an open SQLiteDBConnection, and read the outcome back from AuxInfo or Result. Every
 * SQL command is built once in InitializeComponent and reused, so each call overwrites the
 * parameter values left by the previous one. SetAuxInfo writes each name as an upsert: the private
 * existence check decides between insert and update, one item at a time.
 */
namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    using Lorvolin.Bus.Asx.FW.APLogLib;
    using Lorvolin.Bus.Asx.FW.DBConnectionLib;
    using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Each instance keeps both its inputs and its last outputs in fields, so one instance carries
    /// state from one call to the next.
    /// </summary>
    public class SqlAuxInfo : Component
    {
        /// <summary>
        /// カメラID
        /// </summary>
        private int _cameraID;

        /// <summary>
        /// AUX ID
        /// </summary>
        private int _auxID;

        /// <summary>
        /// 更新結果
        /// </summary>
        private int _result;


        /// <summary>
        /// AUX名称リスト
        /// </summary>
        private List<AuxInfoModel> _auxInfo;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Every command is bound to this connection at construction, and Dispose releases it.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection sqlConnection;
        /// <summary>
        /// The get, add, update and delete texts come from the component's resources, while the
        /// check text is written inline in InitializeComponent.
        /// </summary>
        private System.Data.SQLite.SQLiteCommand sqlGetAuxInfo;
        private System.Data.SQLite.SQLiteCommand sqlAddAuxInfo;
        private System.Data.SQLite.SQLiteCommand sqlUpdateAuxInfo;
        private System.Data.SQLite.SQLiteCommand sqlCheckAuxInfo;
        private System.Data.SQLite.SQLiteCommand sqlDeleteAuxInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlAuxInfo"/> class.
        /// </summary>
        public SqlAuxInfo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlAuxInfo"/> class.
        /// </summary>
        /// <param name="container">コンテナコンポネント</param>
        public SqlAuxInfo(System.ComponentModel.IContainer container)
        {
            // Registering with the container means disposing the container also disposes this
            // component; a null container throws NullReferenceException here.
            container.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the CameraID value.
        /// </summary>
        public int CameraID
        {
            get
            {
                return this._cameraID;
            }

            set
            {
                this._cameraID = value;
            }
        }

        /// <summary>
        /// Gets or sets the AuxID value.
        /// </summary>
        public int AuxID
        {
            get
            {
                return this._auxID;
            }

            set
            {
                this._auxID = value;
            }
        }

        /// <summary>
        /// Gets or sets the Result value.
        /// </summary>
        public int Result
        {
            get
            {
                return this._result;
            }

            set
            {
                this._result = value;
            }
        }

        /// <summary>
        /// Gets or sets the AuxInfo value.
        /// </summary>
        public List<AuxInfoModel> AuxInfo
        {
            get
            {
                return this._auxInfo;
            }

            set
            {
                this._auxInfo = value;
            }
        }

        /// <summary>
        /// AUX表示名称取得
        /// </summary>
        /// <param name="dbConnect">データベース操作コネクション</param>
        public void GetAuxInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlCroppingInfo.GetAuxInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            SQLiteDataReader reader = null;
            // Binds the CameraID value current at call time, so set CameraID before calling.
            this.sqlGetAuxInfo.Parameters["@cameraId"].Value = this._cameraID;
            try
            {
                // Passes the same two numeric arguments that every database call in this class
                // uses.
                reader = dbConnect.ExecQuery(this.sqlGetAuxInfo, 0, 1000);
                // AuxInfo is replaced only after the query returns, so if ExecQuery throws, the
                // previous list stays; no rows gives an empty list, not null.
                this.AuxInfo = new List<AuxInfoModel>();
                if (reader.HasRows == true)
                {
                    while (reader.Read() == true)
                    {
                        AuxInfoModel info = new AuxInfoModel();
                        // The camera ID comes from the field rather than the row, since the query
                        // is filtered by it.
                        info.CameraID = this._cameraID;
                        info.AuxID = Convert.ToInt32(reader["AUX_ID"]);
                        info.AuxName = reader["AUX_NAME"].ToString();
                        this.AuxInfo.Add(info);
                    }
                }
            }
            finally
            {
                // The reader is still null when ExecQuery threw, so there is nothing to close.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// AUX表示名称設定
        /// </summary>
        /// <param name="dbConnect">データベース操作コネクション</param>
        public void SetAuxInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlAuxInfo.SetAuxInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Processes the list in order with no transaction opened here, so rows written before
            // a failing item stay written; a null AuxInfo throws before any write.
            foreach (AuxInfoModel info in this._auxInfo)
            {
                // Uses each item's own CameraID, not the CameraID property, so one list may span
                // cameras. Example: if (1,3) exists and (1,4) does not, (1,3) is updated and (1,4)
                // inserted.
                if (this.CheckAuxInfo(dbConnect, info.CameraID, info.AuxID) == false)
                {
                    this.AddAuxInfo(dbConnect, info);
                }
                else
                {
                    this.UpdateAuxInfo(dbConnect, info);
                }
            }
        }

        /// <summary>
        /// AUX表示名称チェック
        /// </summary>
        /// <param name="dbConnect">データベース操作コネクション</param>
        public void CheckAuxInfo(SQLiteDBConnection dbConnect)
        {
            // Result becomes 0 when at least one matching row exists and -2 otherwise; a null
            // connection throws from the private overload before Result changes.
            if (this.CheckAuxInfo(dbConnect, this._cameraID, this._auxID) == true)
            {
                this._result = 0;
            }
            else
            {
                this._result = -2;
            }
        }

        /// <summary>
        /// AUX表示名称削除
        /// </summary>
        /// <param name="dbConnect">データベース操作コネクション</param>
        public void DeleteAuxInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlCroppingInfo.DeleteAuxInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            SQLiteDataReader reader = null;
            // Only the camera ID is bound, so AuxID does not affect this command.
            this.sqlDeleteAuxInfo.Parameters["@cameraId"].Value = this._cameraID;
            try
            {
                // Runs through ExecQuery, and the reader is closed right away without being read.
                reader = dbConnect.ExecQuery(this.sqlDeleteAuxInfo, 0, 1000);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// AUX表示名称チェック
        /// </summary>
        /// <param name="dbConnect">データベース操作コネクション</param>
        /// <param name="camID">カメラID</param>
        /// <param name="auxID">AUX ID</param>
        /// <returns>AUX表示名称の存在チェック結果</returns>
        private bool CheckAuxInfo(SQLiteDBConnection dbConnect, int camID, int auxID)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlAuxInfo.CheckAuxInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Defaults to false and is set on both branches below, so it only reflects a completed
            // read.
            bool exists = false;

            this.sqlCheckAuxInfo.Parameters["@cameraId"].Value = camID;
            this.sqlCheckAuxInfo.Parameters["@auxId"].Value = auxID;

            // The reader is obtained outside the try, so if ExecQuery throws there is no reader to
            // close.
            SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlCheckAuxInfo, 0, 1000);
            try
            {
                // The read result is not checked because COUNT(*) returns exactly one row; for
                // example, two matching rows give USAGES 2, so true is returned.
                reader.Read();
                if (Convert.ToInt32(reader["USAGES"]) > 0)
                {
                    exists = true;
                }
                else
                {
                    exists = false;
                }
            }
            finally
            {
                reader.Close();
            }

            return exists;
        }

        /// <summary>
        /// AUX表示名称保存
        /// </summary>
        /// <param name="dbConnect">データベース操作コネクション</param>
        /// <param name="auxInfoModel">AUX表示名称Model</param>
        private void AddAuxInfo(SQLiteDBConnection dbConnect, AuxInfoModel auxInfoModel)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlAuxInfo.AddAuxInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // The auxId parameter is declared as a one-byte Byte in InitializeComponent, so AuxID
            // values are expected within 0 to 255.
            this.sqlAddAuxInfo.Parameters["@cameraId"].Value = auxInfoModel.CameraID;
            this.sqlAddAuxInfo.Parameters["@auxId"].Value = auxInfoModel.AuxID;
            // The auxName parameter is declared with size 20 in InitializeComponent.
            this.sqlAddAuxInfo.Parameters["@auxName"].Value = auxInfoModel.AuxName;
            
            // The result of ExecCommand is not inspected, so the caller learns of a failure only
            // through an exception.
            dbConnect.ExecCommand(this.sqlAddAuxInfo, 0, 1000);
        }

        /// <summary>
        /// AUX表示名称更新
        /// </summary>
        /// <param name="dbConnect">データベース操作コネクション</param>
        /// <param name="auxInfoModel">AUX表示名称Model</param>
        private void UpdateAuxInfo(SQLiteDBConnection dbConnect, AuxInfoModel auxInfoModel)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SqlAuxInfo.UpdateAuxInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // The update binds the name plus both key values, unlike the delete, which binds only
            // the camera.
            this.sqlUpdateAuxInfo.Parameters["@cameraId"].Value = auxInfoModel.CameraID;
            this.sqlUpdateAuxInfo.Parameters["@auxId"].Value = auxInfoModel.AuxID;
            this.sqlUpdateAuxInfo.Parameters["@auxName"].Value = auxInfoModel.AuxName;

            dbConnect.ExecCommand(this.sqlUpdateAuxInfo, 0, 1000);
        }

        /// <summary>
        /// 使用しているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The container's components are disposed before the base class and the SQLite
            // connection after it; all three steps run only on explicit disposal, not from a
            // finalizer.
            if (disposing == true && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);

            if (disposing == true && this.sqlConnection != null)
            {
                this.sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlAuxInfo));
            this.sqlConnection = new System.Data.SQLite.SQLiteConnection();
            this.sqlGetAuxInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlAddAuxInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlUpdateAuxInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlCheckAuxInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlDeleteAuxInfo = new System.Data.SQLite.SQLiteCommand();
            //
            // sqlConnection
            //
            this.sqlConnection.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
            //
            // sqlGetAuxInfo
            //
            this.sqlGetAuxInfo.CommandText = resources.GetString("sqlGetAuxInfo.CommandText");
            this.sqlGetAuxInfo.Connection = this.sqlConnection;
            this.sqlGetAuxInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID")});
            //
            // sqlAddAuxInfo
            //
            this.sqlAddAuxInfo.CommandText = resources.GetString("sqlAddAuxInfo.CommandText");
            this.sqlAddAuxInfo.Connection = this.sqlConnection;
            this.sqlAddAuxInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID"),
            new System.Data.SQLite.SQLiteParameter("@auxId", System.Data.DbType.Byte, 1, "AUX_ID"),
            new System.Data.SQLite.SQLiteParameter("@auxName", System.Data.DbType.String, 20, "AUX_NAME")});
            //
            // sqlUpdateAuxInfo
            //
            this.sqlUpdateAuxInfo.CommandText = resources.GetString("sqlUpdateAuxInfo.CommandText");
            this.sqlUpdateAuxInfo.Connection = this.sqlConnection;
            this.sqlUpdateAuxInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@auxName", System.Data.DbType.String, 20, "AUX_NAME"),
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CAMERA_ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SQLite.SQLiteParameter("@auxId", System.Data.DbType.Byte, 1, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "AUX_ID", System.Data.DataRowVersion.Original, null)});
            //
            // sqlCheckAuxInfo
            //
            this.sqlCheckAuxInfo.CommandText = "SELECT            COUNT(*) AS USAGES\r\nFROM              T_MAUX_SETTING\r\nWHERE             (CAME" +
    "RA_ID = @cameraId AND AUX_ID = @auxId)";
            this.sqlCheckAuxInfo.Connection = this.sqlConnection;
            this.sqlCheckAuxInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID"),
            new System.Data.SQLite.SQLiteParameter("@auxId", System.Data.DbType.Byte, 1, "AUX_ID")});
            //
            // sqlDeleteAuxInfo
            //
            this.sqlDeleteAuxInfo.CommandText = resources.GetString("sqlDeleteAuxInfo.CommandText");
            this.sqlDeleteAuxInfo.Connection = this.sqlConnection;
            this.sqlDeleteAuxInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID")});
        }
    }
}
