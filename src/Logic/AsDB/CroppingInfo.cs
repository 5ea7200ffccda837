/*
 * Wraps SqlCroppingInfo behind one read call and one write call. Each call puts its input on the
 * shared SqlCroppingInfo instance and runs one of that instance's methods through
 * SQLiteDBConnection.ExecTransCommand. The read call then takes the filled list back from the same
 * instance. Because input and output pass through properties of that one instance, the property
 * must be set before the transaction call and read after it.
 */
using System;
using System.Collections.Generic;

using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;

using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using System.Data.SQLite;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    public class CroppingInfo: IDisposable
    {
        #region 変数
        /// <summary>
        /// Created in the constructor, and disposed and set to null in Dispose(bool). After
        /// disposal the public methods have no instance to work with.
        /// </summary>
        private SqlCroppingInfo _sqlCroppingSetting;

        #endregion
        #region --- コンストラクタ
        public CroppingInfo()
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "CroppingInfo.CroppingInfo()");

            _sqlCroppingSetting = new SqlCroppingInfo();
        }
        #endregion
        #region ---　publicメソッド

        public int GetCroppingSettingInfoList(out List<CroppingInfoModel> croppingSettingInfo, Int16 croppingType)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "CroppingInfo.GetCroppingSettingInfoList()");

            // 指定切出し情報のﾘｽﾄ取得
            SQLiteDBConnection.ExecTransCommandCallback dlg = _sqlCroppingSetting.GetCroppingSettingInfo;

            // Must be stored before the transaction runs, because GetCroppingSettingInfo reads the
            // filter from this property rather than from an argument; the Int16 widens to the int
            // property.
            _sqlCroppingSetting.CroppingType = croppingType;

            SQLiteDBConnection.ExecTransCommand(dlg, 0, 1000);

            // Hands out the same list object the query built; a query that finds no rows yields an
            // empty list, not null.
            croppingSettingInfo = _sqlCroppingSetting.CroppingSettingInfo;

            // Every path that does not throw returns 0; no other value is produced here.
            return 0;
        }

        public int SetCroppingSettingInfoList(List<CroppingInfoModel> croppingSettingInfo)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "CroppingInfo.SetCroppingSettingInfoList()");

            // 指定切出し情報のﾘｽﾄ設定
            _sqlCroppingSetting.CroppingSettingInfo = croppingSettingInfo;

            SQLiteDBConnection.ExecTransCommand(_sqlCroppingSetting.SetCroppingSettingInfo, 0, 1000);

            return 0;
        }
        #endregion

        #region リソース破棄処理
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Clearing the field after disposing it makes a second Dispose call do nothing.
            if (true == disposing)
            {
                if (this._sqlCroppingSetting != null)
                {
                    _sqlCroppingSetting.Dispose();
                    _sqlCroppingSetting = null;
                }
            }
        }
        #endregion
    }
}
