/*
 * Reads and saves ExtractionAudioModel entries, held as a dictionary keyed by an int whose values
 * are inner dictionaries keyed by another int. One SqlExtractionAudioInfo helper carries the data.
 * A get runs the helper's read callback through SQLiteDBConnection.ExecTransCommand and copies its
 * ExAudioInfo. A set assigns ExAudioInfo and runs the helper's save callback. Dispose releases the
 * helper.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    ///<summary>
    ///音声伸縮情報クラス  
    ///</summary>
    public class ExtractionAudioInfo :IExtractionAudioInfo, ICommand, IDisposable
    {
        /// <summary>
        /// The helper is created in the constructor and used by both the get and the set. Dispose
        /// sets it to null.
        /// </summary>
        private SqlExtractionAudioInfo _sqlExAudioInfo = null;

        /// <summary>
        /// 音声伸縮情報クラス
        /// </summary>
        public ExtractionAudioInfo()
        {
            //ワーク変数にグローバル変数をセットする
            _sqlExAudioInfo = new SqlExtractionAudioInfo();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Guarded so that repeated Dispose calls do nothing after the first.
                if (_sqlExAudioInfo != null)
                {
                    _sqlExAudioInfo.Dispose();
                    _sqlExAudioInfo = null;
                }
            }
        }

        /// <summary>
        /// 音声伸縮情報をDBから取得
        /// </summary>
        /// <param name="exAudioInfo">音声伸縮情報</param>
        public int GetExtractionAudioInfo(out Dictionary<int, Dictionary<int, ExtractionAudioModel>> exAudioInfo)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "ExtractionAudioInfo.GetExtractionAudioInfo()");
            exAudioInfo = new Dictionary<int, Dictionary<int, ExtractionAudioModel>>();
            // 戻り値初期設定
            Int32 rtn = -9999;

            SQLiteDBConnection.ExecTransCommand(_sqlExAudioInfo.GetExtractionAudioInfo, 0, 1000);
            // The copy constructor builds a new outer dictionary, so adding or removing outer keys
            // in the result does not affect the helper. The inner dictionaries are the same
            // objects in both.
            exAudioInfo = new Dictionary<int, Dictionary<int, ExtractionAudioModel>>(_sqlExAudioInfo.ExAudioInfo);

            // An empty result gives status 1: zero outer entries returns 1, and one or more
            // returns 0.
            if(exAudioInfo.Count == 0)
            {
                rtn = 1;
            }
            else
            {
                rtn = 0;
            }

            return rtn;
        }


        /// <summary>
        /// 音声伸縮情報をDBに保存
        /// </summary>
        /// <param name="exAudioInfo">音声伸縮情報</param>
        public int SetExtractionAudioInfo(Dictionary<int, Dictionary<int, ExtractionAudioModel>> exAudioInfo)
        {
            // ログ出力
            APLog.Print("AsDB", APLog.LogLevel.API, "ExtractionAudioInfo.SetExtractionAudioInfo()");

            // Set before the save command, so the helper holds this dictionary when the callback
            // executes.
            _sqlExAudioInfo.ExAudioInfo = exAudioInfo;
            SQLiteDBConnection.ExecTransCommand(_sqlExAudioInfo.SetExtractionAudioInfo, 0, 1000);

            return 0;
        }
    }
}
