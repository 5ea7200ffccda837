/*
 * Holds a camera ID, a result code and a list of fish-eye crop models, and moves those models
 * between memory and the T_MCAMERA_FISHEYE_CROP table through SQLite commands prepared once in
 * InitializeComponent. Callers set CameraID, and FishEyeCropInfo before writing, then call a
 * public method, which reports back through FishEyeCropInfo or Result rather than a return value.
 * Reading fills a fresh list for CameraID. Writing walks the list and, for each model, counts
 * existing rows for that model's camera ID, inserting when there are none and updating otherwise.
 * The command objects are fields shared by every call on the instance, so parameter values from
 * one call stay set until the next call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using System.Data.SQLite;


namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// データベース切り出し（魚眼カメラ）クラス
    /// </summary>
    public partial class SqlFishEyeCropInfo : Component
    {
        #region プロパティ
        /// <summary>
        /// Key for reading, checking and deleting; SetFishEyeCropInfo ignores it and uses each
        /// model's own CameraID instead.
        /// </summary>
        private int _cameraID;
        public int CameraID
        {
            get { return _cameraID; }
            set { _cameraID = value; }
        }

        /// <summary>
        /// Written only by the public CheckFishEyeCropInfo: 0 when at least one row exists for
        /// CameraID, -2 when none does; other methods leave it unchanged.
        /// </summary>
        private int _result;
        public int Result
        {
            get { return _result; }
            set { _result = value; }
        }

		/// <summary>
		/// Replaced by GetFishEyeCropInfo and read by SetFishEyeCropInfo, whose foreach needs it to
		/// be non-null.
		/// </summary>
		private List<FishEyeCropInfoModel> _fisheyeCropInfo;
        public List<FishEyeCropInfoModel> FishEyeCropInfo
        {
            get { return _fisheyeCropInfo; }
            set { _fisheyeCropInfo = value; }
        }

        #endregion

		#region コンストラクタ
		/// <summary>
        /// コンストラクタ
        /// </summary>
        public SqlFishEyeCropInfo()
        {
            // この呼び出しは、コンポーネント デザイナで必要です。
            InitializeComponent();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="container"></param>
        public SqlFishEyeCropInfo(IContainer container)
        {
            ///
            /// Windows フォーム クラス デザイナ サポートに必要です。
            ///
            container.Add(this);

            // この呼び出しは、コンポーネント デザイナで必要です。
            InitializeComponent();
        }
        #endregion

        #region データベースアクセス処理共通メソッド

        #region 1.魚眼カメラ切り出し情報全取得
        /// <summary>
        /// 魚眼カメラ切り出し情報を全取得する
        /// </summary>
		public void GetFishEyeCropInfo(SQLiteDBConnection dbConnect)
        {
			APLog.Print("AsDB", (APLog.LogLevel)AsbLogLevel.LOG_PROBE, "SqlCroppingInfo.GetFishEyeCropInfo()");

            // The check comes before any parameter is set, so a null connection leaves the command
            // untouched.
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

			SQLiteDataReader dataReader = null;

            //カメラID
			sqlGetFishEyeCropInfo.Parameters["@cameraId"].Value = _cameraID;

			// The try/finally closes the reader even when a column conversion throws partway
			// through a row.
			try
            {
				dataReader = dbConnect.ExecQuery(this.sqlGetFishEyeCropInfo, 0, 1000);

                // A new list replaces the old one only after the query succeeds, so zero rows give
                // an empty list, while a failing ExecQuery keeps the previous list.
                FishEyeCropInfo = new List<FishEyeCropInfoModel>();

                //////////////////////////////////////////////////////
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
						// The model's Crop1PtzPos and Crop4PtzPos are indexed here without being
						// created, so the model must already hold arrays of at least one and four
						// entries.
						FishEyeCropInfoModel fisheyeCropInfoModel = new FishEyeCropInfoModel();
						// Taken from the field rather than from the row, because the query is
						// filtered on @cameraId.
						fisheyeCropInfoModel.CameraID =  _cameraID;
                        fisheyeCropInfoModel.Crop1PtzPos[0].PosX = Convert.ToDouble(dataReader["CROP_1PTZ_X"]);
                        fisheyeCropInfoModel.Crop1PtzPos[0].PosY = Convert.ToDouble(dataReader["CROP_1PTZ_Y"]);
                        fisheyeCropInfoModel.Crop1PtzPos[0].PosZ = Convert.ToDouble(dataReader["CROP_1PTZ_Z"]);
                        fisheyeCropInfoModel.Crop4PtzPos[0].PosX = Convert.ToDouble(dataReader["CROP_4PTZ_1_X"]);
                        fisheyeCropInfoModel.Crop4PtzPos[0].PosY = Convert.ToDouble(dataReader["CROP_4PTZ_1_Y"]);
                        fisheyeCropInfoModel.Crop4PtzPos[0].PosZ = Convert.ToDouble(dataReader["CROP_4PTZ_1_Z"]);
                        fisheyeCropInfoModel.Crop4PtzPos[1].PosX = Convert.ToDouble(dataReader["CROP_4PTZ_2_X"]);
                        fisheyeCropInfoModel.Crop4PtzPos[1].PosY = Convert.ToDouble(dataReader["CROP_4PTZ_2_Y"]);
                        fisheyeCropInfoModel.Crop4PtzPos[1].PosZ = Convert.ToDouble(dataReader["CROP_4PTZ_2_Z"]);
                        fisheyeCropInfoModel.Crop4PtzPos[2].PosX = Convert.ToDouble(dataReader["CROP_4PTZ_3_X"]);
                        fisheyeCropInfoModel.Crop4PtzPos[2].PosY = Convert.ToDouble(dataReader["CROP_4PTZ_3_Y"]);
                        fisheyeCropInfoModel.Crop4PtzPos[2].PosZ = Convert.ToDouble(dataReader["CROP_4PTZ_3_Z"]);
                        fisheyeCropInfoModel.Crop4PtzPos[3].PosX = Convert.ToDouble(dataReader["CROP_4PTZ_4_X"]);
                        fisheyeCropInfoModel.Crop4PtzPos[3].PosY = Convert.ToDouble(dataReader["CROP_4PTZ_4_Y"]);
                        fisheyeCropInfoModel.Crop4PtzPos[3].PosZ = Convert.ToDouble(dataReader["CROP_4PTZ_4_Z"]);
                        // Both panorama integers go through Convert.ToInt32, while the W-panorama
                        // start angle is read as a double.
                        fisheyeCropInfoModel.PanoramaStartAngle = Convert.ToInt32(dataReader["CROP_PANORAMA_START_ANGLE"]);
                        fisheyeCropInfoModel.WPanoramaUpsideDown = Convert.ToInt32(dataReader["CROP_WPANORAMA_UPSIDEDOWN"]);
                        fisheyeCropInfoModel.WPanoramaStartAngle = Convert.ToDouble(dataReader["CROP_WPANORAMA_START_ANGLE"]);
                        FishEyeCropInfo.Add(fisheyeCropInfoModel);
                    }
                }
            }
			finally
			{
				// The reader stays null when ExecQuery itself threw, so there is nothing to close.
				if (dataReader != null)
				{
					dataReader.Close();
				}
			}
        }
        #endregion

        #region 2.魚眼カメラ切り出し情報更新
        /// <summary>
        /// 魚眼カメラ切り出し情報を更新する
        /// </summary>
        public void SetFishEyeCropInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", (APLog.LogLevel)AsbLogLevel.LOG_PROBE, "SqlFishEyeCropInfo.SetFishEyeCropInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Models are handled one at a time. If two share a camera ID, the first is inserted
            // and the second finds that row and updates it, so the later model's values win.
            foreach (FishEyeCropInfoModel fisheyeCropInfoModel in _fisheyeCropInfo)
            {
                // The count query decides per model between the insert and the update command;
                // each call overwrites every parameter of the command it uses.
                if (!this.CheckFishEyeCropInfo(dbConnect, fisheyeCropInfoModel.CameraID))//登録されているかどうかを確認する
                {
                    //同じカメラIDを持つ魚眼切り出しデータが存在しない場合
                    this.AddFishEyeCropInfo(dbConnect, fisheyeCropInfoModel);
                }
                else
                {
                    //同じカメラIDを持つ魚眼切り出しデータが存在する場合
                    this.UpdateFishEyeCropInfo(dbConnect, fisheyeCropInfoModel);
                }
            }
        }
        #endregion

        #region 14.魚眼切り出し情報登録チェック
        /// <summary>
        /// 魚眼切り出し情報登録チェックを実行する
        /// </summary>
        public void CheckFishEyeCropInfo(SQLiteDBConnection dbConnect)
        {
            #region 魚眼切り出し情報登録チェック
            // Uses the CameraID property; a null connection is rejected inside the private
            // overload, so Result is not changed in that case.
            if (CheckFishEyeCropInfo(dbConnect, _cameraID))
            {
                #region 登録されている
                this._result = 0;
                #endregion
            }
            else
            {
                #region 登録されていない
                this._result = -2;
                #endregion
            }
            #endregion
        }
        #endregion

        #region 33.魚眼切り出し情報削除
        /// <summary>
        /// 魚眼切り出し情報を削除する
        /// </summary>
        public void DeleteFishEyeCropInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", (APLog.LogLevel)AsbLogLevel.LOG_PROBE, "SqlCroppingInfo.DeleteFishEyeCropInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

			// The delete runs through ExecQuery rather than ExecCommand, and the returned reader
			// is closed in finally so it is not left open after the call.
			SQLiteDataReader dataReader = null;

            //カメラID
			this.sqlDeleteFishEyeCropInfo.Parameters["@cameraId"].Value = this._cameraID;

			try
            {
				dataReader = dbConnect.ExecQuery(this.sqlDeleteFishEyeCropInfo, 0, 1000);
            }
			finally
			{
				if (dataReader != null)
				{
					dataReader.Close();
				}
			}
        }
        #endregion

        #region ローカルメソッド
        /// <summary>
        /// 魚眼切り出しテーブルにカメラIDが存在するかをチェックするメソッド
        /// </summary>
        /// <param name="camID">camID</param>
        /// <returns>true：存在する、false：存在しない</returns>
        private bool CheckFishEyeCropInfo(SQLiteDBConnection dbConnect,int camID)
        {
            APLog.Print("AsDB", (APLog.LogLevel)AsbLogLevel.LOG_PROBE, "SqlFishEyeCropInfo.CheckFishEyeCropInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // The private overload returns true or false and does not touch Result.
            bool result = false;

            //カメラID
			this.sqlCheckFishEyeCropInfo.Parameters["@cameraId"].Value = camID;

            // The using block disposes the reader even if the USAGES conversion throws.
            using (SQLiteDataReader dataReader = dbConnect.ExecQuery(this.sqlCheckFishEyeCropInfo, 0, 1000))
            {
                // COUNT(*) with no GROUP BY yields exactly one row, even when nothing matches, so
                // the result of Read needs no check.
                dataReader.Read();

                // USAGES is the alias in the count SQL. Any count above zero, for example 2
                // duplicate rows, counts as existing.
                if (Convert.ToInt32(dataReader["USAGES"]) > 0)
                {
					result = true;
				}
                else
                {
					result = false;
				}
			}

            return result;
        }


        /// <summary>
        /// 魚眼切り出し情報を登録する
        /// </summary>
        /// <param name="fisheyeCropInfoModel">データモデル</param>
        private void AddFishEyeCropInfo(SQLiteDBConnection dbConnect, FishEyeCropInfoModel fisheyeCropInfoModel)
        {
            APLog.Print("AsDB", (APLog.LogLevel)AsbLogLevel.LOG_PROBE, "SqlFishEyeCropInfo.AddFishEyeCropInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            //カメラID
            this.sqlAddFishEyeCropInfo.Parameters["@cameraId"].Value = fisheyeCropInfoModel.CameraID;

            //情報（定倍時切り出し位置）
			this.sqlAddFishEyeCropInfo.Parameters["@crop1ptzX"].Value = fisheyeCropInfoModel.Crop1PtzPos[0].PosX;
			// Each value is set by name, matching the names declared in InitializeComponent; a
			// renamed parameter there makes this indexer lookup fail.
			this.sqlAddFishEyeCropInfo.Parameters["@crop1ptzY"].Value = fisheyeCropInfoModel.Crop1PtzPos[0].PosY;
			this.sqlAddFishEyeCropInfo.Parameters["@crop1ptzZ"].Value = fisheyeCropInfoModel.Crop1PtzPos[0].PosZ;

            //情報（等倍時切り出し位置）
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz1X"].Value = fisheyeCropInfoModel.Crop4PtzPos[0].PosX;
			// Crop4PtzPos entries 0 to 3 map to columns numbered 1 to 4, for example index 2 to
			// CROP_4PTZ_3.
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz1Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[0].PosY;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz1Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[0].PosZ;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz2X"].Value = fisheyeCropInfoModel.Crop4PtzPos[1].PosX;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz2Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[1].PosY;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz2Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[1].PosZ;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz3X"].Value = fisheyeCropInfoModel.Crop4PtzPos[2].PosX;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz3Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[2].PosY;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz3Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[2].PosZ;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz4X"].Value = fisheyeCropInfoModel.Crop4PtzPos[3].PosX;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz4Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[3].PosY;
			this.sqlAddFishEyeCropInfo.Parameters["@crop4ptz4Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[3].PosZ;

            //情報（パノラマ）
			this.sqlAddFishEyeCropInfo.Parameters["@panoramaStartAngle"].Value = fisheyeCropInfoModel.PanoramaStartAngle;
			// These three are the only values not taken from the position arrays.
			this.sqlAddFishEyeCropInfo.Parameters["@wpanoramaUpsideDown"].Value = fisheyeCropInfoModel.WPanoramaUpsideDown;
			this.sqlAddFishEyeCropInfo.Parameters["@wpanoramaStartAngle"].Value = fisheyeCropInfoModel.WPanoramaStartAngle;

			// The insert's outcome is not checked here; any error from ExecCommand propagates to
			// SetFishEyeCropInfo and stops the loop, leaving earlier models already written.
			dbConnect.ExecCommand(this.sqlAddFishEyeCropInfo, 0, 1000);
        }

        #region 魚眼カメラID情報更新処理
        /// <summary>
        /// 魚眼カメラID情報を更新する
        /// </summary>
        /// <param name="fisheyeCropInfoModel">魚眼カメラID情報</param>
        private void UpdateFishEyeCropInfo(	SQLiteDBConnection dbConnect, FishEyeCropInfoModel fisheyeCropInfoModel)
        {
            APLog.Print("AsDB", (APLog.LogLevel)AsbLogLevel.LOG_PROBE, "SqlFishEyeCropInfo.UpdateFishEyeCropInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            //カメラID
			this.sqlUpdateFishEyeCropInfo.Parameters["@cameraId"].Value = fisheyeCropInfoModel.CameraID;

            //情報（定倍時切り出し位置）
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop1ptzX"].Value = fisheyeCropInfoModel.Crop1PtzPos[0].PosX;
			// Mirrors AddFishEyeCropInfo field for field, so a new column must be added to both
			// methods and to both parameter lists in InitializeComponent.
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop1ptzY"].Value = fisheyeCropInfoModel.Crop1PtzPos[0].PosY;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop1ptzZ"].Value = fisheyeCropInfoModel.Crop1PtzPos[0].PosZ;

            //情報（等倍時切り出し位置）
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz1X"].Value = fisheyeCropInfoModel.Crop4PtzPos[0].PosX;
			// As in the insert, array index n maps to column number n + 1.
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz1Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[0].PosY;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz1Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[0].PosZ;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz2X"].Value = fisheyeCropInfoModel.Crop4PtzPos[1].PosX;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz2Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[1].PosY;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz2Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[1].PosZ;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz3X"].Value = fisheyeCropInfoModel.Crop4PtzPos[2].PosX;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz3Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[2].PosY;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz3Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[2].PosZ;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz4X"].Value = fisheyeCropInfoModel.Crop4PtzPos[3].PosX;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz4Y"].Value = fisheyeCropInfoModel.Crop4PtzPos[3].PosY;
			this.sqlUpdateFishEyeCropInfo.Parameters["@crop4ptz4Z"].Value = fisheyeCropInfoModel.Crop4PtzPos[3].PosZ;

            //情報（パノラマ）
			this.sqlUpdateFishEyeCropInfo.Parameters["@panoramaStartAngle"].Value = fisheyeCropInfoModel.PanoramaStartAngle;
			this.sqlUpdateFishEyeCropInfo.Parameters["@wpanoramaUpsideDown"].Value = fisheyeCropInfoModel.WPanoramaUpsideDown;
			// @cameraId is set above even though it comes last in the command's parameter list,
			// because values are assigned by name.
			this.sqlUpdateFishEyeCropInfo.Parameters["@wpanoramaStartAngle"].Value = fisheyeCropInfoModel.WPanoramaStartAngle;

			// Updates whatever rows the update SQL matches by camera ID; zero matched rows is not
			// reported.
			dbConnect.ExecCommand(this.sqlUpdateFishEyeCropInfo, 0, 1000);
        }
        #endregion

        #endregion

        #endregion

        #region dispose
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose( bool disposing )
        {
            // Disposes the component container only on an explicit Dispose; InitializeComponent
            // never assigns components, so it can stay null.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
			
			// The connection is not registered in components, so it is disposed separately here,
			// again only when disposing is true.
			if ( disposing && sqlConnection != null )
            {
				sqlConnection.Dispose();
			}
        }
		#endregion
    }
}
