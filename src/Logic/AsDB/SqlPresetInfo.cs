/*
 * Keeps camera preset records in a SQLite table keyed by camera and preset ID, running prepared
 * commands through a caller-supplied SQLiteDBConnection. Callers set CameraID, plus PresetID for
 * the existence check, or fill PresetInfo, then call a public method. GetPresetInfo replaces
 * PresetInfo with the rows returned for the camera. SetPresetInfo writes each model by counting
 * matching rows and then inserting or updating. CheckPresetInfo stores 0 or -2 in Result, and
 * DeletePresetInfo runs the delete command for the camera. The commands are built once in
 * InitializeComponent and reused, so bound parameter values carry over between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// SQLite PresetInfo処理
    /// </summary>
    public class SqlPresetInfo : System.ComponentModel.Component
    {
        /// <summary>
        /// The get, delete and public check commands read _cameraID; only the public check reads
        /// _presetID.
        /// </summary>
        private int _cameraID = 0;
        private int _presetID = 0;
        /// <summary>
        /// Only the public CheckPresetInfo writes _result: 0 when the preset exists, -2 when it
        /// does not.
        /// </summary>
        private int _result = 0;
        /// <summary>
        /// Stays null until GetPresetInfo runs or a caller assigns PresetInfo, and SetPresetInfo
        /// iterates it, so it must be assigned before saving.
        /// </summary>
        private List<PresetInfoModel> _presetInfo = null;

        private System.ComponentModel.IContainer components;
        private SQLiteConnection sqlConnection;
        private SQLiteCommand sqlGetPresetInfo;
        private SQLiteCommand sqlAddPresetInfo;
        private SQLiteCommand sqlUpdatePresetInfo;
        private SQLiteCommand sqlCheckPresetInfo;
        private SQLiteCommand sqlDeletePresetInfo;
        
        /// <summary>
        /// カメラID
        /// </summary>
        public int CameraID
        {
            set { _cameraID = value; }
            get { return _cameraID; }
        }

        /// <summary>
        /// プリセットID
        /// </summary>
        public int PresetID
        {
            set { _presetID = value; }
            get { return _presetID; }
        }

        /// <summary>
        /// 結果格納領域
        /// </summary>
        public int Result
        {
            set { _result = value; }
            get { return _result; }
        }

        /// <summary>
        /// プリセット設定
        /// </summary>
        public List<PresetInfoModel> PresetInfo
        {
            set { _presetInfo = value; }
            get { return _presetInfo; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SqlPresetInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="container"></param>
        public SqlPresetInfo(System.ComponentModel.IContainer container)
        {
            // Adding the component to the container makes the container's disposal dispose this
            // component too.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// プリセット設定取得
        /// </summary>
        /// <param name="dbConnect" >DB接続インスタンス</param>
        public void GetPresetInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Method, "SqlCroppingInfo.GetPresetInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            // 変数宣言
            SQLiteDataReader dataReader = null;
            sqlGetPresetInfo.Parameters["@cameraId"].Value = _cameraID;
            try
            {
                //クエリ実行
                dataReader = dbConnect.ExecQuery(sqlGetPresetInfo, 0, 1000);
                // The list is replaced only after the query returns, so a failing query leaves the
                // previous list in place. When no rows come back the list is empty, not null.
                _presetInfo = new List<PresetInfoModel>();
                if (dataReader.HasRows)
                {
                    // DB結果からプリセット設定情報を取得する。
                    while (dataReader.Read())
                    {
                        PresetInfoModel presetInfo = new PresetInfoModel();
                        // CameraID comes from the requested camera, not from a column of the
                        // reader.
                        presetInfo.CameraID = _cameraID;
                        presetInfo.PresetID = Convert.ToInt32(dataReader["PRESET_ID"]);
                        presetInfo.PresetName = dataReader["PRESET_NAME"].ToString();
                        _presetInfo.Add(presetInfo);
                    }
                }
            }
            finally
            {
                //リーダ解放
                if (dataReader != null)
                {
                    // Closing in finally releases the reader even when reading a row or converting
                    // PRESET_ID throws.
                    dataReader.Close();
                }
            }
        }

        /// <summary>
        /// プリセット設定保存
        /// </summary>
        /// <param name="dbConnect" >DB接続インスタンス</param>
        public void SetPresetInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Method, "SqlPresetInfo.SetPresetInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Each model is written under its own CameraID and PresetID, not the class's CameraID,
            // so one call can touch several cameras. Each item costs a count query plus an insert
            // or an update.
            foreach (PresetInfoModel presetInfo in this._presetInfo)
            {
                // Upsert by count: a model for camera 3, preset 2 with no matching row is
                // inserted, and saving the same model again then takes the update branch.
                if (!CheckPresetInfo(dbConnect, presetInfo.CameraID, presetInfo.PresetID))
                {
                    //insert
                    AddPresetInfo(dbConnect, presetInfo);
                }
                else
                {
                    //update
                    UpdatePresetInfo(dbConnect, presetInfo);
                }
            }
        }

        /// <summary>
        /// 指定プリセットチェック
        /// </summary>
        /// <param name="dbConnect">DB接続インスタンス</param>
        public void CheckPresetInfo(SQLiteDBConnection dbConnect)
        {
            // Reports through Result rather than a return value. If the connection is null the
            // private overload throws before Result is touched, so Result keeps its earlier value.
            if (CheckPresetInfo(dbConnect, this._cameraID, this._presetID))
            {
                //設定済みの場合
                _result = 0;
            }
            else
            {
                //未設定の場合
                _result = -2;
            }
        }

        /// <summary>
        /// プリセット設定削除
        /// </summary>
        /// <param name="dbConnect" >DB接続インスタンス</param>
        public void DeletePresetInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Method, "SqlCroppingInfo.DeletePresetInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            // 変数宣言
            SQLiteDataReader dataReader = null;
            // Only the camera ID is bound, so the command is keyed by camera alone, not by one
            // preset. The reader is used only to run the statement and is closed without being
            // read.
            sqlDeletePresetInfo.Parameters["@cameraId"].Value = _cameraID;
            try
            {
                //クエリ実行
                dataReader = dbConnect.ExecQuery(sqlDeletePresetInfo, 0, 1000);
            }
            finally
            {
                //リーダ解放
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
        }

        /// <summary>
        /// インスタンスチェック
        /// </summary>
        /// <param name="dbConnect">DB接続インスタンス</param>
        /// <param name="camID">カメラID</param>
        /// <param name="presetID">プリセットID</param>
        /// <returns>true=インスタンスあり false=インスタンスなし</returns>
        private bool CheckPresetInfo(SQLiteDBConnection dbConnect, int camID, int presetID)
        {
            APLog.Print("AsDB", APLog.LogLevel.Method, "SqlPresetInfo.CheckPresetInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            bool exists = false;
            
            //データ抽出
            sqlCheckPresetInfo.Parameters["@cameraId"].Value = camID;
            sqlCheckPresetInfo.Parameters["@presetId"].Value = presetID;
            // The reader is obtained before the try block, so finally closes it only after
            // ExecQuery has returned one.
            SQLiteDataReader dataReader = dbConnect.ExecQuery(sqlCheckPresetInfo, 0, 1000);
            try
            {
                //データ判定 1以上：存在 0：存在しない
                dataReader.Read();
                // COUNT(*) yields exactly one row, so the single Read lands on it. For example,
                // two matching rows give USAGES = 2 and exists = true, and no rows give 0 and
                // false.
                if (Convert.ToInt32(dataReader["USAGES"]) > 0)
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
                // リーダ解放
                dataReader.Close();
            }
            return exists;
        }

        /// <summary>
        /// プリセット設定追加
        /// </summary>
        /// <param name="dbConnect">DB接続インスタンス</param>
        /// <param name="presetInfoModel">プリセット設定model</param>
        private void AddPresetInfo(SQLiteDBConnection dbConnect, PresetInfoModel presetInfoModel)
        {
            APLog.Print("AsDB", APLog.LogLevel.Method, "SqlPresetInfo.AddPresetInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            //クエリ実行
            sqlAddPresetInfo.Parameters["@cameraId"].Value = presetInfoModel.CameraID;
            // Parameters are set by name, so their order in InitializeComponent does not matter
            // here. The values stay bound on the shared command until the next call overwrites
            // them.
            sqlAddPresetInfo.Parameters["@presetId"].Value = presetInfoModel.PresetID;
            sqlAddPresetInfo.Parameters["@presetName"].Value = presetInfoModel.PresetName;
            dbConnect.ExecCommand(sqlAddPresetInfo, 0, 1000);
        }

        /// <summary>
        /// プリセット設定更新
        /// </summary>
        /// <param name="dbConnect">DB接続インスタンス</param>
        /// <param name="presetInfoModel">プリセット設定model</param>
        private void UpdatePresetInfo(SQLiteDBConnection dbConnect, PresetInfoModel presetInfoModel)
        {
            APLog.Print("AsDB", APLog.LogLevel.Method, "SqlPresetInfo.UpdatePresetInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            //クエリ実行
            sqlUpdatePresetInfo.Parameters["@cameraId"].Value = presetInfoModel.CameraID;
            // The update command declares presetName first, but setting by name makes that order
            // irrelevant to this method.
            sqlUpdatePresetInfo.Parameters["@presetId"].Value = presetInfoModel.PresetID;
            sqlUpdatePresetInfo.Parameters["@presetName"].Value = presetInfoModel.PresetName;
            dbConnect.ExecCommand(sqlUpdatePresetInfo, 0, 1000);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The connection is created in InitializeComponent and owned by this component, so it
            // is released here after the designer container and the base component.
            if (disposing && (sqlConnection != null))
            {
                sqlConnection.Dispose();
            }
        }

        /// <summary>
        /// コンポーネント初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlPresetInfo));
            this.sqlConnection = new SQLiteConnection();
            this.sqlGetPresetInfo = new SQLiteCommand();
            this.sqlAddPresetInfo = new SQLiteCommand();
            this.sqlUpdatePresetInfo = new SQLiteCommand();
            this.sqlCheckPresetInfo = new SQLiteCommand();
            this.sqlDeletePresetInfo = new SQLiteCommand();
            // 
            // sqlConnection
            // 
            this.sqlConnection.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
            // 
            // sqlGetPresetInfo
            // 
            this.sqlGetPresetInfo.CommandText = resources.GetString("sqlGetPresetInfo.CommandText");
            this.sqlGetPresetInfo.Connection = this.sqlConnection;
            this.sqlGetPresetInfo.Parameters.AddRange(new SQLiteParameter[] {
                new SQLiteParameter("@cameraId", DbType.Int32, 4, "CAMERA_ID")});
            // 
            // sqlAddPresetInfo
            // 
            this.sqlAddPresetInfo.CommandText = resources.GetString("sqlAddPresetInfo.CommandText");
            this.sqlAddPresetInfo.Connection = this.sqlConnection;
            this.sqlAddPresetInfo.Parameters.AddRange(new SQLiteParameter[] {
                new SQLiteParameter("@cameraId", DbType.Int32, 4, "CAMERA_ID"),
                new SQLiteParameter("@presetId", DbType.Byte, 1, "PRESET_ID"),
                new SQLiteParameter("@presetName", DbType.String, 20, "PRESET_NAME")});
            // 
            // sqlUpdatePresetInfo
            // 
            this.sqlUpdatePresetInfo.CommandText = resources.GetString("sqlUpdatePresetInfo.CommandText");
            this.sqlUpdatePresetInfo.Connection = this.sqlConnection;
            this.sqlUpdatePresetInfo.Parameters.AddRange(new SQLiteParameter[] {
                new SQLiteParameter("@presetName", DbType.String, 20, "PRESET_NAME"),
                new SQLiteParameter("@cameraId", DbType.Int32, 4, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CAMERA_ID", DataRowVersion.Original, null),
                new SQLiteParameter("@presetId", DbType.Byte, 1, ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PRESET_ID", DataRowVersion.Original, null)});
            // 
            // sqlCheckPresetInfo
            // 
            this.sqlCheckPresetInfo.CommandText = "SELECT            COUNT(*) AS USAGES\r\nFROM              T_MPRESET_SETTING\r\nWHERE             (CAMERA_ID = @cameraId AND PRESET_ID = @presetId)";
            this.sqlCheckPresetInfo.Connection = this.sqlConnection;
            this.sqlCheckPresetInfo.Parameters.AddRange(new SQLiteParameter[] {
                new SQLiteParameter("@cameraId", DbType.Int32, 4, "CAMERA_ID"),
                new SQLiteParameter("@presetId", DbType.Byte, 1, "PRESET_ID")});
            // 
            // sqlDeletePresetInfo
            // 
            this.sqlDeletePresetInfo.CommandText = resources.GetString("sqlDeletePresetInfo.CommandText");
            this.sqlDeletePresetInfo.Connection = this.sqlConnection;
            this.sqlDeletePresetInfo.Parameters.AddRange(new SQLiteParameter[] {
                new SQLiteParameter("@cameraId", DbType.Int32, 4, "CAMERA_ID")});
        }
    }
}
