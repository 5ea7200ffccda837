using System;
using System.ComponentModel;
using System.Data;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using System.Data.SQLite;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 照合順序情報復旧クラス
    /// </summary>
    public class SqlRecoveryInfo : System.ComponentModel.Component
    {
        #region フィールド定義
        /// <summary>
        /// Shared output of both lookups; it holds the result of whichever one ran last.
        /// </summary>
        private string _recoveryInfo;
        #endregion フィールド定義

        #region プロパティ
        public string RecoveryInfo
        {
            get { return _recoveryInfo; }
        }
        #endregion プロパティ

        #region 抜き出し
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This connection object is only the Connection of the two commands; the queries run
        /// through dbConnect.ExecQuery.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection sqlConnection;

        private System.Data.SQLite.SQLiteCommand ASDBRecoveryInfo;

        private System.Data.SQLite.SQLiteCommand ASTLDBRecoveryInfo;
        #endregion 抜き出し

        #region 抜き出し
        public SqlRecoveryInfo()
        {
            InitializeComponent();
        }

        public SqlRecoveryInfo(System.ComponentModel.IContainer container)
        {
            ///
            /// This call is required by the Windows.Forms Component Designer.
            /// 
            container.Add(this);
            InitializeComponent();
        }
        #endregion 抜き出し

        public void GetASDBRecoveryInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.TRACE, "SqlRecoveryInfo.GetASDBRecoveryInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            #region 抜き出し
            SQLiteDataReader dataReader = null;

            try
            {
                dataReader = dbConnect.ExecQuery(this.ASDBRecoveryInfo, 0, 1000);

                // Resetting before the read means that no row, or a DBNull value, reports null
                // instead of the earlier result.
                _recoveryInfo = null;

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // The DBNull check comes before the cast, because casting DBNull to string
                        // would throw.
                        if (dataReader.GetValue(0) is System.DBNull)
                        {
                            break;
                        }

                        // The cast requires the first column to hold a string; only the first row
                        // is used.
                        _recoveryInfo = (string)dataReader.GetValue(0);
                        break;
                    }
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            #endregion 抜き出し
        }

        public void GetASTLDBRecoveryInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.TRACE, "SqlRecoveryInfo.GetASTLDBRecoveryInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            #region 抜き出し
            SQLiteDataReader dataReader = null;

            try
            {
                dataReader = dbConnect.ExecQuery(this.ASTLDBRecoveryInfo, 0, 1000);

                // Resetting before the read means that no row, or a DBNull value, reports null
                // instead of the earlier result.
                _recoveryInfo = null;

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        if (dataReader.GetValue(0) is System.DBNull)
                        {
                            break;
                        }

                        // The cast requires the first column to hold a string; only the first row
                        // is used.
                        _recoveryInfo = (string)dataReader.GetValue(0);
                        break;
                    }
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            #endregion 抜き出し
        }

        #region 抜き出し
        /// <summary>
        /// The container is disposed first, then the base component, then the connection and both
        /// commands.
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

            if (disposing && (ASDBRecoveryInfo != null))
            {
                ASDBRecoveryInfo.Dispose();
            }

            if (disposing && (ASTLDBRecoveryInfo != null))
            {
                ASTLDBRecoveryInfo.Dispose();
            }
        }

        /// <summary>
        /// Builds two parameterless queries. Because of its EXISTS condition, the 'main' query
        /// returns a row only when main.sqlite_master has at least one entry, so a database with an
        /// empty schema yields null.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection = new System.Data.SQLite.SQLiteConnection();
            this.ASDBRecoveryInfo = new System.Data.SQLite.SQLiteCommand();
            this.ASTLDBRecoveryInfo = new System.Data.SQLite.SQLiteCommand();
            // 
            // sqlConnection
            // 
            this.sqlConnection.ConnectionString = "Data Source=(local)\\ASM200;Persist Security Info=True";
            // 
            // ASDBRecoveryInfo
            // 
            this.ASDBRecoveryInfo.CommandText = "SELECT file FROM pragma_database_list WHERE name = \'main\' AND EXISTS (SELECT 1 FROM main.sqlite_master)";
            this.ASDBRecoveryInfo.Connection = this.sqlConnection;
            // 
            // ASTLDBRecoveryInfo
            // 
            this.ASTLDBRecoveryInfo.CommandText = "SELECT file FROM pragma_database_list WHERE name = \'ASTLDB\'";
            this.ASTLDBRecoveryInfo.Connection = this.sqlConnection;
        }
        #endregion 抜き出し
    }
}
