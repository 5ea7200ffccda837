/*
 * Reads FM server camera rows and category settings for FMServerCameraInfo. Both query methods are
 * callbacks that receive an open SQLiteDBConnection. GetCameraInfoExecTrans builds its SELECT at
 * run time and adds an equipment filter when EquipmentID is nonzero; GetCategoryInfo runs fixed
 * text set in InitializeComponent. Results stay on the component in DataFMSCamInfo, CategoryList
 * and ColorList, which are null until their query has run. Set EquipmentID before the camera
 * query, and read the properties only after it.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBCommon;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using System.Text;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    ///カメラ情報取得
    /// </summary>
    public class SqlFMServerCameraInfo : Component
    {
        #region プロパティ
        /// <summary>
        /// Zero means no filter. The value is set through the write-only EquipmentID property and
        /// read only by GetCameraInfoExecTrans.
        /// </summary>
        private int _equipmentID;

        private Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> _dataFMSCamInfo;//カメラデータ
        private SortedList<int, string> _categoryList = null;
        /// <summary>
        /// Keyed by the same CATEGORY_ID as the category list; each value holds red, green and
        /// blue, in that order.
        /// </summary>
        private SortedList<int, int[]> _colorList = null;

        private SQLiteCommand sqlGetFMserverCameraInfo;
        private SQLiteConnection sqlConnection1;
        private SQLiteCommand sqlGetCategoryInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SqlFMServerCameraInfo()
        {
            InitializeComponent();
        }

        public int EquipmentID
        {
            set { this._equipmentID = value; }
        }

        public Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> DataFMSCamInfo
        {
            get { return this._dataFMSCamInfo; }
        }

        public SortedList<int, string> CategoryList
        {
            get { return this._categoryList; }
        }

        public SortedList<int, int[]> ColorList
        {
            get { return this._colorList; }
        }
     #endregion

        #region 公開メソッド
   
        /// <summary>
        /// カメラ情報取得
        /// </summary>
        /// <param name="dbConnect">DBの接続情報</param>
        public void GetCameraInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "SqlCamera.GetCameraInfoExecTrans()");
            // Starts empty so that the first condition appended gets WHERE.
            string whereCond = "";

            StringBuilder sbCamSelect = new StringBuilder();

            // カメラデータ
            _dataFMSCamInfo = new Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO>();
            this._dataFMSCamInfo.Clear();

            // カメラ情報
            SQLiteCommand cmd = this.sqlGetFMserverCameraInfo;

            sbCamSelect.Append(" SELECT ");
            sbCamSelect.Append("CAMERA_ID, CHANNEL_ID, GUID ");
            sbCamSelect.Append("FROM T_MFMSERVER_CAMERA ");

            //機器IDが0以外は特定の機器に絞る
            if (this._equipmentID != 0)
            {
                // The id is bound as a parameter rather than pasted into the text. For example, id
                // 7 gives " SELECT CAMERA_ID, CHANNEL_ID, GUID FROM T_MFMSERVER_CAMERA  WHERE
                // EQUIPMENT_ID = @equipmentId ORDER BY EQUIPMENT_ID,CHANNEL_ID" with @equipmentId
                // = 7.
                cmd.Parameters.Add("@equipmentId", DbType.Int32).Value = this._equipmentID;
                SetSQLConditionPhrase(ref whereCond);
                sbCamSelect.Append(whereCond);
                sbCamSelect.Append("EQUIPMENT_ID = @equipmentId");
            }


            // Appended after any filter so that it ends the statement. Rows come back grouped by
            // equipment and ordered by channel within each group.
            sbCamSelect.Append(" ORDER BY EQUIPMENT_ID,CHANNEL_ID");

            cmd.CommandText = sbCamSelect.ToString();

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            SQLiteDataReader dataReader = dbConnect.ExecQuery(cmd, 0, 1000);

            try
            {
                while (dataReader.Read())
                {
                    FMServerCameraInfoModel.FMSERVER_CAMERA_INFO fmsCamInfo = new FMServerCameraInfoModel.FMSERVER_CAMERA_INFO();

                    fmsCamInfo.CameraID = Convert.ToInt32(dataReader["CAMERA_ID"]);
                    fmsCamInfo.ChannelID = Convert.ToInt32(dataReader["CHANNEL_ID"]);
                    // Convert.ToString gives an empty string for a NULL GUID, while the two
                    // integer columns throw on NULL.
                    fmsCamInfo.GUID = Convert.ToString(dataReader["GUID"]);

                    _dataFMSCamInfo.Add(fmsCamInfo);
                }
            }
            catch
            {
                // 読み込めない行があれば一部だけの一覧を返さない
                this._dataFMSCamInfo.Clear();
                throw;
            }
            finally
            {
                dataReader.Close();
            }
        }

        /// <summary>
        /// カテゴリー情報取得、トランザクション実行
        /// </summary>
        /// <param name="dbConnect">DB接続状態</param>
        public void GetCategoryInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.TraceLog, APLog.LogLevel.Trace, "SqlExDeviceSetting.GetCategoryInfo()");


            if (dbConnect == null)
            {
                //パラメータエラー
                throw new ArgumentNullException("dbConnect");
            }

            SQLiteDataReader reader = null;

            try
            {
                //SQL実行
                reader = dbConnect.ExecQuery(sqlGetCategoryInfo, 0, 1000);

                // The lists are replaced only after the query returns. If ExecQuery throws, the
                // component keeps the lists from the previous run, or null.
                _categoryList = new SortedList<int, string>();
                _colorList = new SortedList<int, int[]>();

                //取得データの存在チェック
                if (reader.HasRows)
                {
                    // With no rows, both lists stay empty rather than null.
                    while (reader.Read())
                    {
                        int categoryId = Convert.ToInt32(reader["CATEGORY_ID"]);
                        string categoryName = Convert.ToString(reader["CATEGORY_NAME"]);
                        int categoryColorR = Convert.ToInt32(reader["CATEGORY_COLOR_R"]);
                        int categoryColorG = Convert.ToInt32(reader["CATEGORY_COLOR_G"]);
                        int categoryColorB = Convert.ToInt32(reader["CATEGORY_COLOR_B"]);

                        // A repeated CATEGORY_ID makes SortedList.Add throw ArgumentException. The
                        // rows added before it stay in both lists, since nothing in this method
                        // clears them.
                        _categoryList.Add(categoryId, categoryName);
                        _colorList.Add(categoryId, new int[] { categoryColorR, categoryColorG, categoryColorB });
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion
        #region プライベートメソッド

        /// <summary>
        /// 引数に指定された文字列に、WHERE句またはAND句をセットする
        /// </summary>
        /// <param name="targetSql">検索条件を追加する文字列</param>
        private static void SetSQLConditionPhrase(ref string targetSql)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "SqlCamera.SetSQLConditionPhrase()");

            // Replaces the string instead of appending to it, so the caller must append the
            // returned word before asking for the next one. An empty string gives " WHERE ";
            // anything else gives " AND ".
            if (targetSql.Length == 0)
            {
                targetSql = " WHERE ";
            }
            else
            {
                targetSql = " AND ";
            }
        }



        #endregion

        /// <summary>
        /// Creates the two commands and their shared connection. Only the category command keeps
        /// its text; the camera command's text is rewritten on each query.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlGetFMserverCameraInfo = new SQLiteCommand();
            this.sqlConnection1 = new SQLiteConnection();
            this.sqlGetCategoryInfo = new SQLiteCommand();
            //
            // sqlGetFMserverCameraInfo
            //
            this.sqlGetFMserverCameraInfo.CommandText = "SELECT            \r\nFROM              ";
            this.sqlGetFMserverCameraInfo.Connection = this.sqlConnection1;
            //
            // sqlConnection1
            //
            this.sqlConnection1.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB";
            //
            // sqlGetCategoryInfo
            //
            this.sqlGetCategoryInfo.CommandText = "SELECT            CATEGORY_ID, CATEGORY_NAME, CATEGORY_COLOR_R, CATEGORY_COLOR_G, CATEGORY_COLOR_B\r\nFROM              T_MCATEGORY_SETTING";
            this.sqlGetCategoryInfo.Connection = this.sqlConnection1;
        }
    }
}
