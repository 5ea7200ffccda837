/*
 * Detects a damaged SQLite database file and restores it from a backup copy, once, while an object
 * is constructed. The constructor picks a database path and its backup path in the common
 * application data folder, then calls Check. Only when Check reports damage does it call Recovery,
 * which copies the backup over the database and calls Check again to confirm the result. The
 * outcome is stored in _state and read through State, which stays at DBFileOK (0) when no damage
 * was found.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.IO;

using APLog=Lorvolin.Bus.Asx.FW.APLogLib.APLog;


namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// DB針ﾃ・
    /// </summary>
    public class DBDatafileRecovery
    {
        #region  逎・Value
        /// <summary>
        /// 蛯呵・螳壽焚
        /// </summary>
        /// <remarks>
        /// DEFINE
        /// </remarks>
        public const int DBFileOK = 0;
        /// <summary>
        /// 蛯呵・螳壽焚
        /// </summary>
        /// <remarks>
        /// DEFINE
        /// </remarks>
        public const int DBFileRecoveryOK = 1;
        /// <summary>
        /// 蛯呵・螳壽焚
        /// </summary>
        /// <remarks>
        /// DEFINE
        /// </remarks>
        public const int DBFileRecoveryError = 2;
        #endregion
        #region 繝｡繝ｳ繝仙､画焚
        /// <summary>
        /// 逧・Value
        /// </summary>
        private int _state;
        #endregion
        #region 蛻怜嫌
        /// <summary>
        /// 蛯呵・
        /// </summary>
        public int State
        {
            // The value is fixed once construction ends: 0 when no damage was found, 1 when the
            // backup was restored and opens, and 2 when the restore failed.
            get
            {
                return _state;
            }
        }
        #endregion

        //DB繝・・繧ｿ繝輔ぃ繧､繝ｫ繝代せ
        private String _dbPath = String.Empty;

        //蠕ｩ蜈・畑繝輔ぃ繧､繝ｫ繝代せ
        private String _recovPath = String.Empty;

        //繧ｳ繝ｳ繧ｹ繝医Λ繧ｯ繧ｿ
        public DBDatafileRecovery(bool tlfile = false)
        {
            // True selects the astldb pair instead of asdb; each pair shares one folder and
            // differs only in the .db versus .bak extension.
            if ((tlfile))
            {
                //騾夂衍 DB
                _dbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Panasonic\ASM300\db\astldb.db";
                _recovPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Panasonic\ASM300\db\astldb.bak";
            }
            else
            {
                //蜀・Κ DB
                _dbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Panasonic\ASM300\db\asdb.db";
                _recovPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Panasonic\ASM300\db\asdb.bak";
            }

            // Check returns true only for a corrupt file or a file that is not a database, so any
            // other outcome leaves _state at its default DBFileOK.
            if ((this.Check() == true))
            {
                // 逎・Norm・・
                if ((this.Recovery() == false))
                {
                    _state = DBFileRecoveryError;
                }
                else
                {
                    // 逎・Norm・・
                    _state = DBFileRecoveryOK;
                }
            }
        }

        /// <summary>
        /// 蜃ｦ逅・錐縲仙､ｱ謨苓ｩｦ陦・
        /// </summary>
        /// <remarks>
        /// 蝠城｡檎噪
        /// </remarks>
        private bool Check()
        {
            // Stays false after a successful query or after a SQLite error other than Corrupt or
            // NotADb, so such files are treated as usable.
            Boolean check = false;

            //DB謗･邯・
            SQLiteConnection connDBname = new SQLiteConnection();

            DataTable dt = new DataTable();

            // Filling the table from sqlite_master makes SQLite read the file's header and schema,
            // which is where a damaged file raises its error.
            try
            {
                SQLiteConnectionStringBuilder connBldrDBname = new SQLiteConnectionStringBuilder { DataSource = _dbPath, Version = 3, ForeignKeys = true, DateTimeKind = DateTimeKind.Utc };

                //DB謗･邯呈枚蟄怜・
                connDBname = new SQLiteConnection(connBldrDBname.ToString());

                //DB謗･邯・
                connDBname.Open();

                //讀懃ｴ｢
                SQLiteDataAdapter da = new SQLiteDataAdapter("select name from sqlite_master where type='table'", connDBname);

                //譌｢縺ｫ菴ｿ逕ｨ縺輔ｌ縺ｦ譌｢縺・
                da.Fill(dt);
            }
            catch (SQLiteException ex)
            {
                int returnVal = ex.ErrorCode;
                // Only these two codes count as damage; for example, a Busy error returns false,
                // so no recovery is attempted.
                if ((returnVal == (int)SQLiteErrorCode.Corrupt || returnVal == (int)SQLiteErrorCode.NotADb))
                {
                    check = true;
                }
                else
                {
                    check = false;
                }

                APLog.Print("DBDatafileCheck", APLog.LogLevel.WAN, "Check() ex.Message=" + ex.Message.ToString() + " ex.StackTrace=" + ex.StackTrace.ToString() + " ex.Source=" + ex.Source.ToString());

            }
            finally
            {
                connDBname.Close();
            }

            return check;
        }

        /// <summary>
        /// 蜃ｦ逅・錐縲仙､ｱ謨苓ｩｦ陦・
        /// </summary>
        /// <remarks>
        /// 蝠城｡檎噪
        /// </remarks>
        private bool Recovery()
        {
            Boolean ret = false;

            try
            {
                // Without a backup nothing is touched and the restore is reported as failed.
                if (File.Exists(_recovPath))
                {
                    // The database is deleted first because File.Copy without the overwrite flag
                    // throws when the target file already exists.
                    File.Delete(_dbPath);
                    File.Copy(_recovPath, _dbPath);
                }
                else
                {
                    return false;
                }

                // Check runs again on the copied file, so ret is true only when the restored
                // database no longer raises Corrupt or NotADb.
                ret = !this.Check();
            }
            catch (Exception)
            {
                // Catches failures from the delete, the copy or the second Check, including
                // exceptions that are not SQLite errors.
                return false;
            }

            return ret;
        }
    }
}
