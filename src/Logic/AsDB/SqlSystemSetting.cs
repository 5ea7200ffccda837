/*
 * Loads the system settings table through a command whose SQL text comes from this class's
 * resources, executed by the SQLiteDBConnection passed in. A successful call stores the table in
 * SystemSettingInfoTable. An empty result throws instead. SystemSettingDataModel is a separate
 * settable model that is created on first read when unset.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : システム設定情報取得データベースアクセスクラス
    /// <para>ClassName : SqlSystemSetting</para>
    /// </summary>
    public class SqlSystemSetting : Component
    {
        //システム設定モデルクラス
        private SystemSettingModel _dataParamSystemSettingModel;

        //システム設定取得コマンド
        private SQLiteCommand SqlGetSystemSetting;

        private SQLiteConnection sqlConnection1;

        private SQLiteConnection sqlConnection2;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SqlSystemSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// システム設定モデルクラスのデータを取得・設定する。
        /// </summary>
        public SystemSettingModel SystemSettingDataModel
        {
            // 取得時にnullだったら、生成しなおします。
            get
            {
                // Lazy creation means this getter never returns null, even after null is assigned
                // through the setter.
                if (this._dataParamSystemSettingModel == null)
                {
                    this._dataParamSystemSettingModel = new SystemSettingModel();
                }

                return this._dataParamSystemSettingModel;
            }

            set
            {
                this._dataParamSystemSettingModel = value;
            }
        }
        
        //システム設定テーブルからの検索結果
        private DataTable _systemSettingInfoTable;
        /// <summary>
        /// システム設定情報テーブルのデータを取得・設定する。
        /// </summary>
        public DataTable SystemSettingInfoTable
        {
            get
            {
                return this._systemSettingInfoTable;
            }

            set
            {
                this._systemSettingInfoTable = value;
            }
        }
        
        /// <summary>
        /// 概要:  システム設定情報をDBから取得する
        /// </summary>
        public void GetSystemSettingExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlSystemSetting.GetSystemSettingExecTrans()");

            // Cleared first, so a failed or empty load leaves the property null instead of a stale
            // table.
            this.SystemSettingInfoTable = null;

            try
            {
                if (dbConnect == null)
                {
                    throw new System.ArgumentNullException("dbConnect");
                }

                // The command built in InitializeComponent is handed over here; the result set is
                // read under the table name SYSTEMSETTING.
                DataSet ds = dbConnect.ExecLoadTable("SYSTEMSETTING", this.SqlGetSystemSetting);
                if (ds.Tables["SYSTEMSETTING"].Rows.Count != 0)
                {
                    this.SystemSettingInfoTable = ds.Tables["SYSTEMSETTING"];
                }
                else
                {
                    // An empty settings table is treated as an error, not as a valid empty result.
                    throw new System.ArgumentException("システム設定マスタにデータが存在しない");
                }
            }
            catch
            {
                // Rethrows with the original stack trace; both the null-argument and empty-table
                // exceptions reach the caller.
                throw;
            }
        }

        /// <summary>
        /// Called from the constructor. It loads the command text from the class's resource file
        /// and attaches a connection object to the command.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SqlSystemSetting));
            this.SqlGetSystemSetting = new SQLiteCommand();
            this.sqlConnection2 = new SQLiteConnection();
            this.sqlConnection1 = new SQLiteConnection();
            // 
            // SqlGetSystemSetting
            // 
            this.SqlGetSystemSetting.CommandText = resources.GetString("SqlGetSystemSetting.CommandText");
            this.SqlGetSystemSetting.Connection = this.sqlConnection2;
            // 
            // sqlConnection2
            // 
            this.sqlConnection2.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
        }
    }
}
