/*
 * Wraps a SqlSequenceList query object so that callers get sequence records through a status-code
 * interface. GetSequenceList runs the object's SequenceListExecTrans inside a database
 * transaction, then reads the records it collected and returns 0 when at least one exists and 1
 * otherwise. The settingExec overload sets a flag on that same object before delegating. The
 * SequenceListModels property exposes the object's latest results. After Dispose the wrapped
 * object is gone, so none of the members can be used.
 */
using System;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// AsDB SequenceList Command
    /// </summary>
    public class SequenceList : ISequenceList, ICommand, IDisposable
    {
        #region メンバ変数

        /// <summary>
        /// SequenceList処理
        /// </summary>
        private SqlSequenceList scSeqList = new SqlSequenceList();

        #endregion

        #region プロパティ

        /// <summary>
        /// GetSequenceList結果
        /// </summary>
        public Collection<SequenceListModel> SequenceListModels { get { return scSeqList.SequenceListModels; } }

        #endregion

        #region パブリック メソッド
        /// <summary>
        /// シーケンス情報取得
        /// </summary>
        /// <param name="settingExec">セットアップ実行区分</param>
        /// <param name="sequenceListData">シーケンス情報(OUT)</param>
        /// <returns>処理結果(0：正常終了, 1：異常終了)</returns>
        public int GetSequenceList(out Collection<SequenceListModel> sequenceListData, bool settingExec)
        {
            // The flag is stored on the shared query object and is not reset here, so later calls
            // to the one-argument overload run with the last value given.
            scSeqList.SettingExec = settingExec;
            return GetSequenceList(out sequenceListData);
        }

        /// <summary>
        /// シーケンス情報取得
        /// </summary>
        /// <param name="sequenceListData">シーケンス情報(OUT)</param>
        /// <returns>処理結果(0：正常終了, 1：異常終了)</returns>
        public int GetSequenceList(out Collection<SequenceListModel> sequenceListData)
        {
            //ログ出力
            APLog.Print("AsDB", APLog.LogLevel.Method, "SequenceList.GetSequenceList()");

            //初期化
            int retVal = 1;
            // The output gets a fresh empty collection first, so when the method returns 1 callers
            // receive an empty collection rather than null.
            sequenceListData = new Collection<SequenceListModel>();

            //トランザクション実行
            SQLiteDBConnection.ExecTransCommand(scSeqList.SequenceListExecTrans, 0, 1000);

            // The status depends only on the record count and not on any value from
            // ExecTransCommand: zero records give 1, one or more give 0 along with the records.
            if (scSeqList.SequenceListModels.Count == 0)
            {
                retVal = 1;
            }
            else
            {
                retVal = 0;
                sequenceListData = scSeqList.SequenceListModels;
            }

            return retVal;
        }
        #endregion

        #region IDispose メンバ

        /// <summary>
        /// Disposeメソッド
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulling the field after disposing it makes a second Dispose call do nothing.
                if (this.scSeqList != null)
                {
                    this.scSeqList.Dispose();
                    this.scSeqList = null;
                }
            }
        }
        #endregion

    }
}
