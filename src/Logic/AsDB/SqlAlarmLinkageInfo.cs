/*
 * Loads the alarm linkage table into memory for the AlarmLinkageInfo logic.
 * GetAlarmLinkageInfoExecTrans is passed as a callback and receives an open SQLiteDBConnection. It
 * rewrites the text of a command built in InitializeComponent, runs it, and leaves the rows in the
 * collection exposed by DataAlarmLinkageInfo. Read that property only after the callback has run,
 * since it is null until then.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Data.Common;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBCommon;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System.Text;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    ///アラーム連携情報取得
    /// </summary>
    public class SqlAlarmLinkageInfo : Component
    {
        #region プロパティ
        /// <summary>
        /// Null until the first query; each query replaces it with a new collection.
        /// </summary>
        private Collection<AlarmLinkageModel> _dataAlarmLinkageInfo;

        private SQLiteCommand sqlGetFMserverCameraInfo;
        private SQLiteConnection sqlConnection1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SqlAlarmLinkageInfo()
        {
            InitializeComponent();
        }

        public Collection<AlarmLinkageModel> DataAlarmLinkageInfo
        {
            get { return this._dataAlarmLinkageInfo; }
        }
     #endregion

        #region 公開メソッド
   
        /// <summary>
        /// アラーム連携情報取得
        /// </summary>
        /// <param name="dbConnect">DBの接続情報</param>
        public void GetAlarmLinkageInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "SqlCamera.GetCameraInfoExecTrans()");

            StringBuilder sbAlarmLinkageSelect = new StringBuilder();

            // アラーム連携データ
            _dataAlarmLinkageInfo = new Collection<AlarmLinkageModel>();
            this._dataAlarmLinkageInfo.Clear();

            // アラーム連携情報
            SQLiteCommand cmd = this.sqlGetFMserverCameraInfo;

            // The resulting text is " SELECT ALARM_LINKAGE_ID, CAMERA_ID, ALARM_TYPE, GROUP_SEQ
            // FROM T_MALARM_LINKAGE  ORDER BY ALARM_LINKAGE_ID", so rows arrive in linkage id
            // order.
            sbAlarmLinkageSelect.Append(" SELECT ");
            sbAlarmLinkageSelect.Append("ALARM_LINKAGE_ID, CAMERA_ID, ALARM_TYPE, GROUP_SEQ ");
            sbAlarmLinkageSelect.Append("FROM T_MALARM_LINKAGE ");

            sbAlarmLinkageSelect.Append(" ORDER BY ALARM_LINKAGE_ID");

            cmd.CommandText = sbAlarmLinkageSelect.ToString();

            // The null check comes after the text is built. A null connection therefore still
            // leaves the new SQL on the command and an empty collection on the component.
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            SQLiteDataReader dataReader = dbConnect.ExecQuery(cmd, 0, 1000);

            try
            {
                while (dataReader.Read())
                {
                    AlarmLinkageModel alInfo = new AlarmLinkageModel();

                    // Convert.ToInt32 throws on a NULL column, which lands in the catch below.
                    alInfo.AlarmLinkageID = Convert.ToInt32(dataReader["ALARM_LINKAGE_ID"]);
                    alInfo.CameraID = Convert.ToInt32(dataReader["CAMERA_ID"]);
                    alInfo.AlarmType = Convert.ToInt32(dataReader["ALARM_TYPE"]);
                    alInfo.GroupSeq = Convert.ToInt32(dataReader["GROUP_SEQ"]);

                    _dataAlarmLinkageInfo.Add(alInfo);
                }
            }
            catch
            {
                // 読み込めない行があれば一部だけの一覧を返さない
                this._dataAlarmLinkageInfo.Clear();
                throw;
            }
            finally
            {
                // The reader is closed whether reading finished or failed, so it is not left open.
                dataReader.Close();
            }
        }


        #endregion
        /// <summary>
        /// Builds the command and its connection at construction. The command's placeholder text is
        /// replaced before every query.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlGetFMserverCameraInfo = new SQLiteCommand();
            this.sqlConnection1 = new SQLiteConnection();
            //
            // sqlGetFMserverCameraInfo
            //
            this.sqlGetFMserverCameraInfo.CommandText = "SELECT            \r\nFROM              ";
            this.sqlGetFMserverCameraInfo.Connection = this.sqlConnection1;
            //
            // sqlConnection1
            //
            this.sqlConnection1.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB";
        }
    }
}
