/*
 * Holds one SQLite command that selects the AD/LDAP connection columns from T_MAD_CONNECT.
 * GetADConnectSettingInfo takes the connection that the transaction runner supplies and runs the
 * command through it. It fills a fresh ADConnectModel from the first row returned, passing the
 * stored password through DBCommon.TDesToString. Callers read the result from ADConnectSetting
 * after the callback has run. Dispose releases the component container, the connection object and
 * the command.
 */
using System;
using System.ComponentModel;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System.Data.SQLite;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// AD設定情報取得クラス
    /// </summary>
    public class SqlADConnectInfo : System.ComponentModel.Component
    {
        #region フィールド定義
        /// <summary>ADConnect設定情報</summary>
        private ADConnectModel _adConnectSetting;
        #endregion

        #region プロパティ定義
        /// <summary>
        /// This is null until GetADConnectSettingInfo has run. After a run that found no rows, it
        /// is a newly constructed model with no fields set from the table.
        /// </summary>
        public ADConnectModel ADConnectSetting
        {
            get { return _adConnectSetting; }
        }
        #endregion

        #region 抜き出し
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This class never opens the connection itself. It is only the Connection of the command,
        /// and the query is executed through dbConnect.ExecQuery.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection sqlConnection;

        private System.Data.SQLite.SQLiteCommand ADConnectGetInfo;
        #endregion 抜き出し

        #region 抜き出し
        public SqlADConnectInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding this component to the container means that disposing the container also disposes
        /// this component.
        /// </summary>
        public SqlADConnectInfo(System.ComponentModel.IContainer container)
        {
            ///
            /// This call is required by the Windows.Forms Component Designer.
            /// 
            container.Add(this);
            InitializeComponent();
        }
        #endregion 抜き出し

        /// <summary>
        /// AD設定情報取得
        /// </summary>
        /// <param name="dbConnect">接続先のDBへのコネクションID</param>
        public void GetADConnectSettingInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.TRACE, "SqlADConnectInfo.GetADConnectSettingInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            #region 抜き出し
            SQLiteDataReader dataReader = null;

            try
            {
                dataReader = dbConnect.ExecQuery(this.ADConnectGetInfo, 0, 1000);

                // A new model is created before any row is read, so an empty table gives a blank
                // model rather than the result of an earlier call.
                _adConnectSetting = new ADConnectModel();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        _adConnectSetting.ActiveDirectoryID     = Convert.ToInt32(dataReader["ACTIVE_DIRECTORY_ID"]);
                        // The raw column value is converted directly to bool with
                        // Convert.ToBoolean, so its stored form must be one that Convert accepts.
                        _adConnectSetting.DirectroryServiceFlag = Convert.ToBoolean(dataReader["DIRECTORY_SERVICE_FLAG"]);

                        _adConnectSetting.IPAddress         = Convert.ToString(dataReader["LDAP_SERVER_ADDRESS"]);
                        _adConnectSetting.Port              = Convert.ToString(dataReader["LDAP_SERVER_PORT"]);
                        _adConnectSetting.Schema            = Convert.ToInt32(dataReader["LDAP_SCHEME"]);
                        _adConnectSetting.BaseDN            = Convert.ToString(dataReader["LDAP_BASE_DN"]);
                        _adConnectSetting.LogonUser         = Convert.ToString(dataReader["LDAP_BIND_DN"]);

                        string logonPassword;
                        // There is no catch here. If TDesToString throws, the reader is still
                        // closed by the finally block, the exception leaves the method, and the
                        // model keeps the fields already set.
                        DBCommon.TDesToString(Convert.ToString(dataReader["LDAP_PASSWORD"]), out logonPassword);

                        _adConnectSetting.LogonPassword     = logonPassword;
                        // Only the first row is used; any further rows are ignored.
                        break;
                    }
                }
            }
            finally
            {
                // The reader is still null if ExecQuery threw, so it is closed only when it was
                // actually obtained.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            #endregion 抜き出し
        }

        #region 抜き出し
        /// <summary>
        /// The container is disposed first, then the base component, then the connection and the
        /// command this class created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

            if (disposing && (sqlConnection != null))
            {
                sqlConnection.Dispose();
            }

            if (disposing && (ADConnectGetInfo != null))
            {
                ADConnectGetInfo.Dispose();
            }
        }

        /// <summary>
        /// Builds the connection object and a single parameterless SELECT bound to it.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection = new System.Data.SQLite.SQLiteConnection();
            this.ADConnectGetInfo = new System.Data.SQLite.SQLiteCommand();
            // 
            // sqlConnection
            // 
            this.sqlConnection.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
            // 
            // ADConnectGetInfo
            // 
            this.ADConnectGetInfo.CommandText = "SELECT            ACTIVE_DIRECTORY_ID, DIRECTORY_SERVICE_FLAG, LDAP_SERVER_ADD" +
                                                "RESS, LDAP_SERVER_PORT, LDAP_SCHEME, LDAP_BASE_DN, LDAP" +
                                                "_BIND_DN, LDAP_PASSWORD\r\nFROM              T_MAD_CONNECT";
            this.ADConnectGetInfo.Connection = this.sqlConnection;
        }
        #endregion 抜き出し
    }
}
