/*
 * Runs each timeline, collection-range, collection-error and lifetime operation through
 * SQLiteDBConnection.ExecTransCommand, using one SqlTimeLineInfo object. A method that takes
 * arguments first writes them into that object's shared parameter models. It then passes one of
 * the object's own methods as the callback, on the "TimeLineLocal" or "Default" connection, or on
 * "TimeLineNet" when a server URL is given. Query methods read results back from the same object's
 * collections and turn row counts into status codes. This class never resets the shared models, so
 * each call overwrites what the last one left, and fields a method does not set keep earlier
 * values. Dispose releases the object, after which the instance can no longer be used.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// タイムラインクラス。
    /// </summary>
    public class TimeLineInfo : IDisposable
    {
        #region プロパティ

        /// <summary>タイムライン情報リスト</summary>
        public System.Collections.ObjectModel.Collection<TimeLineInfoModel> TimeLineInfoModels
        {
            // Returns the collection held by sqlTimeLineInfo itself; no copy is made here, so it
            // shows whatever the last query on this instance left there. After Dispose the field
            // is null, so reading this property throws a NullReferenceException.
            get { return sqlTimeLineInfo.TimeLineInfoModels; }
        }
        #endregion

        #region ローカル変数
        /// <summary>タイムライン</summary>
        private SqlTimeLineInfo sqlTimeLineInfo = new SqlTimeLineInfo();
        #endregion

        #region 公開メソッド(タイムライン情報登録)

        /// <summary>
        /// タイムライン情報を登録します。
        /// </summary>
        /// <param name="recIpAddress">IPアドレス</param>
        /// <param name="recPort">ポートNo</param>
        /// <param name="recCh">Ch.No</param>
        /// <param name="recEquipmentId">機器登録ID</param>
        /// <param name="recCameraId">カメラID</param>
        /// <param name="recStart">開始時刻</param>
        /// <param name="recFin">終了時刻</param>
        /// <param name="recTzn">時間帯</param>
        /// <param name="recInterval">インターバル</param>
        /// <param name="recDst">サマータイム設定</param>
        /// <param name="recEvent">イベント</param>
        /// <param name="recFormat">フォーマット</param>
        /// <param name="recQuality">画質</param>
        /// <param name="recRate">レート</param>
        /// <param name="recFText">FTextあり</param>
        /// <param name="recAlm">アラーム情報あり</param>
        /// <param name="recAv">音声情報あり</param>
        public void AddTimeLineInfo(string recIpAddress, int recPort, int recCh, int recEquipmentId, int recCameraId, DateTime recStart, DateTime recFin, string recTzn, int recInterval, string recDst, string recEvent, string recFormat, int recQuality, string recRate, int recFText, string recAlm, string recAv)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.AddLog()");

            // Any exception from setting the parameters or from ExecTransCommand is logged at
            // Debug level and rethrown with throw;, which keeps the original stack trace. The
            // integer ExecTransCommand returns is not examined, so only exceptions reach the
            // caller and no status is returned.
            try
            {
                // パラメータを設定
                sqlTimeLineInfo.DataTimeLineInfoModel.IpAddress = recIpAddress;
                // All seventeen arguments are copied onto the single shared DataTimeLineInfoModel.
                // The callback is bound to this same sqlTimeLineInfo object, so every assignment
                // must come before the ExecTransCommand call for the values to be in place when it
                // runs.
                sqlTimeLineInfo.DataTimeLineInfoModel.Port = recPort;
                sqlTimeLineInfo.DataTimeLineInfoModel.Ch = recCh;
                sqlTimeLineInfo.DataTimeLineInfoModel.EquipmentId = recEquipmentId;
                sqlTimeLineInfo.DataTimeLineInfoModel.CameraId = recCameraId;
                sqlTimeLineInfo.DataTimeLineInfoModel.Start = recStart;
                sqlTimeLineInfo.DataTimeLineInfoModel.Fin = recFin;
                sqlTimeLineInfo.DataTimeLineInfoModel.Tzn = recTzn;
                sqlTimeLineInfo.DataTimeLineInfoModel.Interval = recInterval;
                sqlTimeLineInfo.DataTimeLineInfoModel.Dst = recDst;
                sqlTimeLineInfo.DataTimeLineInfoModel.Event = recEvent;
                sqlTimeLineInfo.DataTimeLineInfoModel.Format = recFormat;
                sqlTimeLineInfo.DataTimeLineInfoModel.Quality = recQuality;
                sqlTimeLineInfo.DataTimeLineInfoModel.Rate = recRate;
                sqlTimeLineInfo.DataTimeLineInfoModel.Ftext = recFText;
                sqlTimeLineInfo.DataTimeLineInfoModel.Alm = recAlm;
                sqlTimeLineInfo.DataTimeLineInfoModel.Av = recAv;

                // The callback is bound to the instance whose model was just filled, which is how
                // the values above travel to the registration step. ExecTransCommand's own
                // arguments carry only a connection name, an empty URL and two fixed numbers.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.RegisterTimeLineInfoExecTrans);
                // Runs on the "TimeLineLocal" connection with an empty server URL. The trailing
                // arguments 5 and 1000 are the same in every ExecTransCommand call in this class.
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "AddTimeLineInfo() Exception ex=" + ex.ToString());
                throw;
            }
        }
        #endregion

        #region 公開メソッド(タイムライン情報更新)

        /// <summary>
        /// タイムライン情報を更新します。
        /// </summary>
        /// <param name="recIpAddress">IPアドレス</param>
        /// <param name="recPort">ポートNo</param>
        /// <param name="recCh">Ch.No</param>
        /// <param name="recEquipmentId">機器登録ID</param>
        /// <param name="recCameraId">カメラID</param>
        /// <param name="recStart">開始時刻</param>
        /// <param name="recFin">終了時刻</param>
        /// <param name="recTzn">時間帯</param>
        /// <param name="recInterval">インターバル</param>
        /// <param name="recDst">サマータイム設定</param>
        /// <param name="recEvent">イベント</param>
        /// <param name="recFormat">フォーマット</param>
        /// <param name="recQuality">画質</param>
        /// <param name="recRate">レート</param>
        /// <param name="recFText">FTextあり</param>
        /// <param name="recAlm">アラーム情報あり</param>
        /// <param name="recAv">音声情報あり</param>
        public void UpdateTimeLineInfo(string recIpAddress, int recPort, int recCh, int recEquipmentId, int recCameraId, DateTime recStart, DateTime recFin, string recTzn, int recInterval, string recDst, string recEvent, string recFormat, int recQuality, string recRate, int recFText, string recAlm, string recAv)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.AddLog()");

            // Same flow as AddTimeLineInfo. All seventeen fields are overwritten, so any argument
            // left at a default value is written into the model as that default; callers must pass
            // every field, not only the changed ones.
            try
            {
                // パラメータを設定
                sqlTimeLineInfo.DataTimeLineInfoModel.IpAddress = recIpAddress;
                sqlTimeLineInfo.DataTimeLineInfoModel.Port = recPort;
                sqlTimeLineInfo.DataTimeLineInfoModel.Ch = recCh;
                sqlTimeLineInfo.DataTimeLineInfoModel.EquipmentId = recEquipmentId;
                sqlTimeLineInfo.DataTimeLineInfoModel.CameraId = recCameraId;
                sqlTimeLineInfo.DataTimeLineInfoModel.Start = recStart;
                sqlTimeLineInfo.DataTimeLineInfoModel.Fin = recFin;
                sqlTimeLineInfo.DataTimeLineInfoModel.Tzn = recTzn;
                sqlTimeLineInfo.DataTimeLineInfoModel.Interval = recInterval;
                sqlTimeLineInfo.DataTimeLineInfoModel.Dst = recDst;
                sqlTimeLineInfo.DataTimeLineInfoModel.Event = recEvent;
                sqlTimeLineInfo.DataTimeLineInfoModel.Format = recFormat;
                sqlTimeLineInfo.DataTimeLineInfoModel.Quality = recQuality;
                sqlTimeLineInfo.DataTimeLineInfoModel.Rate = recRate;
                sqlTimeLineInfo.DataTimeLineInfoModel.Ftext = recFText;
                sqlTimeLineInfo.DataTimeLineInfoModel.Alm = recAlm;
                sqlTimeLineInfo.DataTimeLineInfoModel.Av = recAv;

                // Only the bound callback differs from the registration path; the connection name
                // and the remaining arguments are identical.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.UpdateTimeLineInfoExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "UpdateTimeLineInfo() Exception ex=" + ex.ToString());
                throw;
            }
        }
        #endregion

        #region 公開メソッド(特定の録画情報削除処理)

        /// <summary>
        /// 特定の録画情報を削除します。
        /// </summary>
        /// <param name="recStart">開始日</param>
        /// <returns>0</returns>
        public int DeleteSpecificTimeLineInfo(DateTime recStart)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.DeleteSpecificTimeLineInfo()");

            // -9999 is only an initial value. If the try body completes, ret becomes 0; if it
            // throws, the exception is rethrown. Callers therefore only ever receive 0.
            int ret = -9999;
            try
            {
                // パラメータを設定
                this.sqlTimeLineInfo.DataTimeLineInfoModel.Start = recStart;

                // Only the Start field of the shared model is set here. The other fields keep
                // whatever an earlier Add, Update or Select on this instance wrote, and
                // DeleteSpecificTimeLineInfoExecTrans decides which of them it uses.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.DeleteSpecificTimeLineInfoExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);

                // Reached only when ExecTransCommand returns without throwing. Its return value is
                // not examined, so 0 means no exception occurred, not that any row was deleted.
                ret = 0;
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Fatal, "TimeLineInfo.DeleteSpecificTimeLineInfo() 特定のログ削除失敗 ex=" + ex.ToString());
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(録画情報削除処理)

        /// <summary>
        /// 保持されているすべての録画情報を削除します。
        /// </summary>
        /// <returns>0</returns>
        public int DeleteAllTimeLineInfo()
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.DeleteAllTimeLineInfo()");

            // Same -9999-then-0 pattern as DeleteSpecificTimeLineInfo. This method sets no
            // parameter on the shared models before the callback runs.
            int ret = -9999;
            try
            {
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.DeleteAllTimeLineInfoExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);

                ret = 0;
            }
            catch (Exception ex)
            {
                //例外処理
                APLog.Print("AsDB", APLog.LogLevel.Fatal, "TimeLineInfo.DeleteAllTimeLineInfo() 全ての録画情報削除失敗 ex=" + ex.ToString());
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン収集エラー情報全削除)

        /// <summary>
        /// タイムライン収集エラー情報を全削除します。
        /// </summary>
        /// <returns>0</returns>
        public int DeleteAllTimeLineColError()
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.DeleteAllTimeLineColError()");

            // Like DeleteAllTimeLineInfo, nothing is set before the callback and only 0 can be
            // returned. Any failure surfaces as a rethrown exception after a Fatal log entry.
            int ret = -9999;
            try
            {
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.DeleteAllTimeLineColErrorExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);

                ret = 0;
            }
            catch (Exception ex)
            {
                //例外処理
                APLog.Print("AsDB", APLog.LogLevel.Fatal, "TimeLineInfo.DeleteAllTimeLineColError() 全ての収集エラー情報削除失敗 ex=" + ex.ToString());
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(ローカルDB情報取得)

        /// <summary>
        /// ローカルDBのタイムライン情報を取得します。
        /// </summary>
        /// <param name="recEquipmentId">機器登録ID</param>
        /// <param name="recCameraId">カメラID</param>
        /// <param name="recStart">開始時刻</param>
        /// <param name="recEvent">イベント</param>
        /// <returns>タイムライン情報</returns>
        public System.Collections.ObjectModel.Collection<TimeLineInfoModel> SelectTimeLineInfo(int recEquipmentId, int recCameraId, DateTime recStart, string recEvent)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.AddLog()");

            // Four fields of the shared model are set. IpAddress, Port, Ch, Fin and the rest keep
            // the values from earlier calls on this instance.
            try
            {
                //パラメータを設定
                sqlTimeLineInfo.DataTimeLineInfoModel.EquipmentId = recEquipmentId;
                sqlTimeLineInfo.DataTimeLineInfoModel.CameraId = recCameraId;
                sqlTimeLineInfo.DataTimeLineInfoModel.Start = recStart;
                sqlTimeLineInfo.DataTimeLineInfoModel.Event = recEvent;

                // The first callback runs against the "Default" connection and the second against
                // "TimeLineLocal". Both are bound to the same sqlTimeLineInfo, so anything the
                // first leaves on that object is already there when the second runs; swapping the
                // two calls would change that.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback1 = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.PreSelectTimeLineInfoExecTrans);
                SQLiteDBConnection.ExecTransCommand("Default", "", execTransCommandCallback1, 5, 1000);

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback2 = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.SelectTimeLineInfoExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback2, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "SelectTimeLineInfo() Exception ex=" + ex.ToString());
                throw;
            }
            // The return value is sqlTimeLineInfo's own collection, with no copy made here, and it
            // is returned even when empty. There is no count check as in the status methods, so
            // callers test Count themselves. It is the same object the TimeLineInfoModels property
            // exposes.
            return sqlTimeLineInfo.TimeLineInfoModels;
        }
        #endregion

        #region 公開メソッド(タイムライン情報取得)

        /// <summary>
        /// タイムライン情報を取得します。
        /// </summary>
        /// <param name="serverUrl">サーバURL</param>
        /// <param name="recIpAddress">IPアドレス</param>
        /// <param name="recPort">ポートNo</param>
        /// <param name="recChList">Ch.Noリスト</param>
        /// <param name="recStart">開始時刻</param>
        /// <param name="recFin">終了時刻</param>
        /// <param name="timeLineData">タイムライン情報</param>
        /// <returns>結果</returns>
        public int GetTimeLineInfo(string serverUrl, string recIpAddress, int recPort, List<int> recChList, DateTime recStart, DateTime recFin, out System.Collections.ObjectModel.Collection<TimeLineInfoResult> timeLineData)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineInfo()");

            // serverResult stays 0 unless the remote branch assigns it. This lets the status logic
            // below tell an empty local result (1) from a remote call that reported a non-zero
            // code (-1).
            int serverResult = 0;
            int ret = -9999;
            // timeLineData is set to null first, so every return path other than ret 0, including
            // the catch block, leaves it null.
            timeLineData = null;
            try
            {
                //パラメータを設定
                sqlTimeLineInfo.DataTimeLineInfoParam.IpAddress = recIpAddress;
                sqlTimeLineInfo.DataTimeLineInfoParam.Port = recPort;
                sqlTimeLineInfo.DataTimeLineInfoParam.ChList = recChList;
                sqlTimeLineInfo.DataTimeLineInfoParam.Start = recStart;
                sqlTimeLineInfo.DataTimeLineInfoParam.Fin = recFin;

                // Equipment information is looked up on the "Default" connection before the
                // timeline query. Both callbacks share sqlTimeLineInfo, so whatever the first
                // stores there is available to the second.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback1 = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.GetEquipmentInfoExecTrans);
                SQLiteDBConnection.ExecTransCommand("Default", "", execTransCommandCallback1, 5, 1000);

                // The second callback is created once and used by whichever branch below runs.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback2 = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.GetTimeLineInfoExecTrans);
                //リモートの場合
                if (serverUrl.Length > 0)
                {
                    // A non-empty serverUrl selects the "TimeLineNet" connection and passes the
                    // URL through; only this branch records ExecTransCommand's return value. A
                    // null serverUrl throws a NullReferenceException at the Length check, which
                    // the catch below turns into -1.
                    serverResult = SQLiteDBConnection.ExecTransCommand("TimeLineNet", serverUrl, execTransCommandCallback2, 5, 1000);
                }
                //ローカルの場合
                else
                {
                    // With an empty URL the local database is queried and the return value is
                    // dropped. serverResult stays 0, so an empty local result is reported as 1,
                    // never -1.
                    SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback2, 5, 1000);
                }

                // Rows decide first: any row at all gives 0, even if the server reported an error.
                // Example: remote call returns 2 with no rows → -1; returns 0 with no rows → 1;
                // returns 2 with three rows → 0 and the three rows.
                if (sqlTimeLineInfo.TimeLineInfoResults.Count > 0)
                {
                    ret = 0;
                    // The out parameter receives the TimeLineInfoResults object sqlTimeLineInfo
                    // holds now; this class makes no copy of it.
                    timeLineData = sqlTimeLineInfo.TimeLineInfoResults;
                }
                else if (serverResult == 0)
                {
                    //データなし
                    ret = 1;
                }
                else
                {
                    ret = -1;
                }
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "GetTimeLineInfo() Exception ex=" + ex.ToString());
                // Unlike the other methods in this class, this one does not rethrow. Any
                // exception, including one from the "Default" lookup, is logged and reported as
                // -1, with timeLineData left null.
                ret = -1;
            }

            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン情報ステータス取得)

        /// <summary>
        /// タイムライン情報ステータスを取得します。
        /// </summary>
        /// <param name="timeLineData">タイムライン情報</param>
        /// <returns>
        /// 0           : 成功 
        /// 1           : データがありません。
        /// -1          : 取得エラー 
        /// </returns>
        public int SelectTimeLineInfoStatus(out System.Collections.ObjectModel.Collection<TimeLineInfoModel> timeLineData)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineInfo()");

            // serverResult is never assigned in this method, so when the local query returns no
            // rows the result is 1. When there is at least one row, 0 is returned together with
            // the rows.
            int serverResult = 0;
            int ret = -9999;
            timeLineData = null;
            try
            {
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.SelectTimeLineInfoStatusExecTrans);
                // Only the local connection is used and no parameters are set first, so the query
                // works from the object's current state.
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);

                // Example: two rows → 0, with timeLineData set to that collection; no rows → 1,
                // with timeLineData null.
                if (sqlTimeLineInfo.TimeLineInfoModels.Count > 0)
                {
                    ret = 0;
                    timeLineData = sqlTimeLineInfo.TimeLineInfoModels;
                }
                else if (serverResult == 0)
                {
                    //データなし
                    ret = 1;
                }
                else
                {
                    ret = -1;
                }
            }
            catch (Exception ex)
            {
                //例外処理
                APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "GetTimeLineInfo() Exception ex=" + ex.ToString());
                // Failures reach the caller as rethrown exceptions rather than as a return code.
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン収集範囲情報取得（最新データ）)

        /// <summary>
        /// タイムライン収集範囲情報を取得します（最新データ）。
        /// </summary>
        /// <param name="equipmentID">機器登録ＩＤ</param>
        /// <param name="timeLineColRangeData">タイムライン収集範囲情報</param>
        /// <returns>
        /// 0           : 成功 
        /// 1           ：データが存在しない
        /// 上記以外    : 取得エラー 
        /// </returns>
        public int SelectNewestTimeLineColRangeInfo(int equipmentID, out System.Collections.ObjectModel.Collection<TimeLineColRangeModel> timeLineColRangeData)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineCountInfo()");

            int ret = -9999;
            timeLineColRangeData = null;
            try
            {
                //パラメータを設定
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.EquipmentID = equipmentID;

                // Only EquipmentID is set in the shared range model. RecNo, PeriodStart and
                // PeriodEnd keep whatever an earlier range call on this instance left.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;

                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.SelectNewestTimeLineColRangeExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);

                // Success requires exactly one row. Example: one row → 0 with the collection; zero
                // rows or two rows → 1 with the out value null, so an extra row is reported the
                // same way as no data.
                if (this.sqlTimeLineInfo.TimeLineColRangeModels.Count == 1)
                {
                    ret = 0;
                    timeLineColRangeData = this.sqlTimeLineInfo.TimeLineColRangeModels;
                }
                else
                {
                    ret = 1; // 取得したが、データが存在しない
                }

            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "SelectNewestTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン収集範囲情報流用取得（equipmentIDリスト）)

        /// <summary>
        /// タイムライン収集範囲（ローカル）と収集エラーに登録されているequipmentIDを取得します。
        /// </summary>
        /// <param name="timeLineColRangeData">タイムライン収集範囲情報</param>
        /// <returns>
        /// Ret                          :0：成功 
        /// 上記以外                     :取得エラー
        /// </returns>
        public int SelectTimeLineColRangeEquipmentIdListInfo(out System.Collections.ObjectModel.Collection<TimeLineColRangeModel> timeLineColRangeData)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineCountInfo()");

            int ret = -9999;
            timeLineColRangeData = null;
            try
            {
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.SelectTimeLineColRangeEquipmentIDListExecTrans);
                // The count is checked only when ExecTransCommand returns 0. For any other return
                // value, ret stays -9999 and timeLineColRangeData stays null, which falls under
                // the error case of the documented return codes.
                if (SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000) == 0)
                {
                    // Any number of rows counts as success here, unlike
                    // SelectNewestTimeLineColRangeInfo, which needs exactly one.
                    if (this.sqlTimeLineInfo.TimeLineColRangeModels.Count > 0)
                    {
                        ret = 0;
                        timeLineColRangeData = this.sqlTimeLineInfo.TimeLineColRangeModels;
                    }
                    else
                    {
                        ret = 1; // 取得したが、データが存在しない
                    }
                }
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "SelectTimeLineColRangeEquipmentIdListInfo() Exception ex=" + ex.ToString());
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン収集範囲情報取得)

        /// <summary>
        /// 機器登録ＩＤと録画情報番号をキーとしてレコードを取得します（ローカル用）。
        /// タイムライン収集範囲情報を取得します。
        /// </summary>
        /// <param name="equipmentID">機器登録ＩＤ</param>
        /// <param name="recNo">録画情報番号</param>
        /// <param name="timeLineColRangeData">タイムライン収集範囲情報</param>
        /// <returns>
        /// 0           : 成功 
        /// 1           ：データが存在しない
        /// 上記以外    : 取得エラー 
        /// </returns>
        public int SelectTimeLineColRangeInfo(int equipmentID, int recNo, out System.Collections.ObjectModel.Collection<TimeLineColRangeModel> timeLineColRangeData)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineCountInfo()");

            int ret = -9999;
            timeLineColRangeData = null;
            try
            {
                //パラメータを設定
                sqlTimeLineInfo.DataTimeLineColRangeModel.EquipmentID = equipmentID;
                // Both EquipmentID and RecNo are written to the shared range model before the
                // callback; PeriodStart and PeriodEnd are left from earlier calls.
                sqlTimeLineInfo.DataTimeLineColRangeModel.RecNo = recNo;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;

                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.SelectTimeLineColRangeExecTrans);
                // The return value of ExecTransCommand is not examined here. A call that reports
                // failure without throwing and finds no rows therefore yields 1, the same as no
                // data.
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
                // One or more rows → 0 with the collection; none → 1 with the out value null.
                if (sqlTimeLineInfo.TimeLineColRangeModels.Count > 0)
                {
                    ret = 0;
                    timeLineColRangeData = sqlTimeLineInfo.TimeLineColRangeModels;
                }
                else
                {
                    ret = 1; // 取得したが、データが存在しない
                }

            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "SelectTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン収集範囲情報取得)

        /// <summary>
        /// タイムライン収集範囲情報を取得します。
        /// </summary>
        /// <param name="serverUrl">サーバURL</param>
        /// <param name="recIpAddress">IPアドレス</param>
        /// <param name="recPort">ポートNo</param>
        /// <param name="timeLineColRangeData">タイムライン収集範囲情報</param>
        /// <returns>
        /// 0           : 成功 
        /// 1           ：データが存在しない
        /// 上記以外    : 取得エラー 
        /// </returns>
        public int GetTimeLineColRangeInfo(string serverUrl, string recIpAddress, int recPort, out System.Collections.ObjectModel.Collection<TimeLineColRangeResult> timeLineColRangeData)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineColRangeInfo()");

            // Same remote/local pattern as GetTimeLineInfo: serverResult is assigned only on the
            // remote branch.
            int serverResult = 0;
            int ret = -9999;
            timeLineColRangeData = null;
            try
            {
                //パラメータを設定
                this.sqlTimeLineInfo.DataTimeLineColRangeParam.IpAddress = recIpAddress;
                // Parameters go to DataTimeLineColRangeParam, a different object from the
                // DataTimeLineColRangeModel used by the local range methods.
                this.sqlTimeLineInfo.DataTimeLineColRangeParam.PortNo = recPort;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback1 = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.GetEquipmentInfo2ExecTrans);
                // GetEquipmentInfo2ExecTrans runs on the "Default" connection before the range
                // query, with the same ordering dependency on the shared sqlTimeLineInfo as in
                // GetTimeLineInfo.
                SQLiteDBConnection.ExecTransCommand("Default", "", execTransCommandCallback1, 5, 1000);

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback2 = null;

                execTransCommandCallback2 = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.GetTimeLineColRangeExecTrans);

                //リモートの場合
                if (serverUrl.Length > 0)
                {
                    // A null serverUrl throws a NullReferenceException at the Length check; here,
                    // unlike GetTimeLineInfo, it is logged and rethrown.
                    serverResult = SQLiteDBConnection.ExecTransCommand("TimeLineNet", serverUrl, execTransCommandCallback2, 5, 1000);
                }
                //ローカルの場合
                else
                {
                    SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback2, 5, 1000);
                }

                // Exactly one row is needed for 0. Example: local query with two rows → 1, since
                // serverResult is 0 on the local path; remote call returning non-zero with two
                // rows → -1.
                if (sqlTimeLineInfo.TimeLineColRangeResults.Count == 1)
                {
                    ret = 0;
                    timeLineColRangeData = sqlTimeLineInfo.TimeLineColRangeResults;
                }
                else if (serverResult == 0)
                {
                    //データなし
                    ret = 1;
                }
                else
                {
                    ret = -1;
                }

            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "GetTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }

            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン収集範囲情報登録)

        /// <summary>
        /// タイムライン収集範囲情報を登録します。
        /// </summary>
        /// <param name="equipmentID">機器登録ＩＤ</param>
        /// <param name="recNo">録画情報番号</param>
        /// <param name="periodStart">収集開始日時</param>
        /// <param name="periodEnd">収集終了日時</param>
        /// <returns>なし</returns>
        public void AddTimeLineColRangeInfo(int equipmentID, int recNo, DateTime periodStart, DateTime periodEnd)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.AddLog()");

            try
            {
                //パラメータを設定
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.EquipmentID = equipmentID;
                // Equipment ID, record number and both period ends are all written, so each field
                // of the shared range model that this class touches is fresh for the insert.
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.RecNo = recNo;
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.PeriodStart = periodStart;
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.PeriodEnd = periodEnd;

                // Nothing is returned; only an exception, logged and rethrown, tells the caller
                // the insert failed.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.InsertTimeLineColRangeExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "AddTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }
        }
        #endregion

        #region 公開メソッド(タイムライン収集範囲情報更新登録)

        /// <summary>
        /// タイムライン収集範囲情報を更新登録します。
        /// </summary>
        /// <param name="equipmentID">機器登録ＩＤ（ｐｋ）</param>
        /// <param name="recNo">録画情報番号（ｐｋ）</param>
        /// <param name="periodStart">収集開始日時</param>
        /// <param name="periodEnd">収集終了日時</param>
        /// <returns>なし</returns>
        public void UpdateTimeLineColRangeInfo(int equipmentID, int recNo, DateTime periodStart, DateTime periodEnd)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.AddLog()");

            try
            {
                // Sets the same four fields as AddTimeLineColRangeInfo; only the callback bound
                // below differs.
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.EquipmentID = equipmentID;
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.RecNo = recNo;
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.PeriodStart = periodStart;
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.PeriodEnd = periodEnd;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.UpdateTimeLineColRangeExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "UpdateTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }
        }
        #endregion

        #region 公開メソッド(タイムライン情報削除)

        /// <summary>
        /// タイムライン情報を削除します。
        /// </summary>
        /// <param name="equipmentID">機器登録ＩＤ</param>
        /// <param name="recNo">録画情報番号</param>
        /// <returns>0</returns>
        public int DeleteTimeLineColRangeInfo(int equipmentID, int recNo)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineCountInfo()");

            try
            {
                // Only the two identifying fields are set; the periods left in the shared model
                // from earlier calls are not cleared.
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.EquipmentID = equipmentID;
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.RecNo = recNo;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.DeleteTimeLineColRangeExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "DeleteTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }
            // Always 0 on return; failures arrive as exceptions.
            return 0;
        }
        #endregion

        #region 公開メソッド(タイムライン収集範囲情報全削除)

        /// <summary>
        /// ローカルのタイムライン収集範囲情報をすべて削除します。
        /// </summary>
        /// <returns>0</returns>
        public int DeleteAllTimeLineColRangeInfo()
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineCountInfo()");

            try
            {
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                // No parameter is set before the callback, and 0 is returned whenever no exception
                // occurs.
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.DeleteAllTimeLineColRangeExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "DeleteAllTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }
            return 0;
        }
        #endregion


        #region 公開メソッド(タイムライン生存期間情報取得)

        /// <summary>
        /// タイムライン生存期間情報を取得します。
        /// </summary>
        /// <param name="serverUrl">サーバURL</param>
        /// <param name="lifeTime">生存時間</param>
        /// <returns>
        /// 0           : 成功
        /// 1           : データが存在しない
        /// -1          : 取得エラー
        /// </returns>
        public int GetLifeTimeInfo(string serverUrl, out DateTime lifeTime)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetLifeTimeInfo()");

            // serverResult changes only on the remote branch, as in GetTimeLineInfo.
            int serverResult = 0;
            int ret = -9999;
            // lifeTime starts as default(DateTime), 0001-01-01 00:00:00, and keeps that value on
            // every path except success.
            lifeTime = new DateTime();
            try
            {
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.SelectLifetimeExecTrans);
                // The shared DataLifeTime is reset to the same default before the query. A value
                // left by an earlier GetLifeTimeInfo or AddLifeTimeInfo on this instance is
                // therefore not mistaken for a fresh result, and the check below depends on this
                // reset.
                this.sqlTimeLineInfo.DataLifeTime = new DateTime();

                if (serverUrl.Length > 0)
                {
                    serverResult = SQLiteDBConnection.ExecTransCommand("TimeLineNet", serverUrl, execTransCommandCallback, 5, 1000);
                }
                else
                {
                    SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
                }

                // Success is detected by the value moving away from default(DateTime), so a stored
                // lifetime equal to 0001-01-01 00:00:00 cannot be told apart from no data.
                // Example: remote returns 0 and leaves the default → 1; remote returns non-zero
                // and leaves the default → -1.
                if (sqlTimeLineInfo.DataLifeTime != new DateTime())
                {
                    //成功応答
                    ret = 0;
                    lifeTime = sqlTimeLineInfo.DataLifeTime;
                }
                else if (serverResult == 0)
                {
                    ret = 1;
                }
                else
                {
                    ret = -1;
                }
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "GetLifeTimeInfo() Exception ex=" + ex.ToString());
                // A null serverUrl throws at the Length check and, like any exception in this
                // method, is rethrown rather than mapped to -1.
                throw;
            }

            return ret;

        }
        #endregion

        #region 公開メソッド(タイムライン生存期間情報登録)

        /// <summary>
        /// タイムライン生存期間情報を登録します。
        /// </summary>
        /// <param name="lifeTime">生存時間</param>
        public void AddLifeTimeInfo(DateTime lifeTime)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "LifeTimeInfo.AddLog()");

            // The value is stored on the shared object before the try block, so it stays set even
            // if the insert throws. A later GetLifeTimeInfo resets it before querying.
            this.sqlTimeLineInfo.DataLifeTime = lifeTime;

            try
            {

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.InsertLifeTimeExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "AddLifeTimeInfo() Exception ex=" + ex.ToString());
                throw;
            }
        }
        #endregion

        #region 公開メソッド(タイムライン生存期間情報削除)

        /// <summary>
        /// タイムライン生存期間情報を削除します。
        /// </summary>
        /// <returns>0</returns>
        public int DeleteLifeTimeInfo()
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.DeleteLifeTimeInfo()");

            try
            {
                // No parameter is set first, and 0 is returned whenever no exception occurs.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.DeleteLifeTimeExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "DeleteLifeTimeInfo() Exception ex=" + ex.ToString());
                throw;
            }
            return 0;

        }
        #endregion

        #region 公開メソッド(タイムライン収集エラー情報流用取得)

        /// <summary>
        /// タイムライン収集エラー情報を取得します。
        /// （ローカル用　流用）
        /// </summary>
        /// <param name="equipmentId">機器情報ID</param>
        /// <param name="timeLineColErrorData">タイムライン収集エラー情報</param>
        /// <returns>
        /// 0           : 成功
        /// 1           : データが存在しない
        /// 上記以外    : 取得エラー
        /// </returns>
        public int SelectTimeLineColErrorInfo(int equipmentId, out System.Collections.ObjectModel.Collection<TimeLineColErrorResult> timeLineColErrorData)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.SelectTimeLineColErrorInfo()");

            int ret = -9999;
            timeLineColErrorData = null;
            try
            {
                //パラメータを設定
                this.sqlTimeLineInfo.DataTimeLineColErrorParam.EquipmentId = equipmentId;

                // The filter was written to DataTimeLineColErrorParam, a different property from
                // the DataTimeLineColErrorModel used by the add and delete methods.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;

                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.SelectTimeLineColErrorExecTrans);
                // Runs only against the local connection, and its return value is not examined, so
                // the outcome is decided by the row count alone.
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
                // One or more rows → 0 with the collection; none → 1 with the out value null.
                if (this.sqlTimeLineInfo.TimeLineColErrorResults.Count > 0)
                {
                    ret = 0;
                    timeLineColErrorData = this.sqlTimeLineInfo.TimeLineColErrorResults;
                }
                else
                {
                    ret = 1; // 取得したが、データが存在しない
                }
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "SelectTimeLineColErrorInfo() Exception ex=" + ex.ToString());
                throw;
            }
            return ret;
        }
        #endregion

        #region 公開メソッド(タイムライン収集エラー情報登録)

        /// <summary>
        /// タイムライン収集エラー情報を登録します。
        /// </summary>
        /// <param name="generateTime">録画情報作成日時</param>
        /// <param name="equipmentId">機器情報ID</param>
        /// <param name="periodStart">収集開始日時</param>
        /// <param name="periodEnd">収集終了日時</param>
        /// <returns>なし</returns>
        public void AddTimeLineColErrorInfo(DateTime generateTime, int equipmentId, DateTime periodStart, DateTime periodEnd)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.AddLog()");

            try
            {
                //パラメータを設定
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.GenerateTime = generateTime;
                // All four fields of the shared error model that this class uses are written, so
                // nothing from an earlier call carries into the insert.
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.EquipmentId = equipmentId;
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.PeriodStart = periodStart;
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.PeriodEnd = periodEnd;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.InsertTimeLineColErrorExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "SelectTimeLineColErrorInfo() Exception ex=" + ex.ToString());
                throw;
            }
        }
        #endregion

        #region 公開メソッド(タイムライン収集エラー情報削除)

        /// <summary>
        /// 特定のタイムライン収集エラー情報を削除します。
        /// </summary>
        /// <param name="generateTime">録画情報作成日時</param>
        /// <param name="equipmentId">機器情報ID</param>
        /// <returns>0</returns>
        public int DeleteTimeLineColErrorInfo(DateTime generateTime, int equipmentId)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineCountInfo()");

            try
            {
                // GenerateTime and EquipmentId are set; PeriodStart and PeriodEnd keep whatever an
                // earlier add or delete left in the shared error model.
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.GenerateTime = generateTime;
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.EquipmentId = equipmentId;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.DeleteTimeLineColErrorExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "DeleteTimeLineColErrorInfo() Exception ex=" + ex.ToString());
                throw;
            }
            // Always 0; failures reach the caller as exceptions.
            return 0;
        }
        #endregion

        #region 公開メソッド(タイムライン収集エラー情報削除)▲

        /// <summary>
        /// 機器情報IDをキーとして削除します。
        /// </summary>
        /// <param name="equipmentId">機器情報ID</param>
        /// <returns>0</returns>
        public int DeleteTimeLineColErrorInfo2(int equipmentId)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.GetTimeLineCountInfo()");

            try
            {
                // Only EquipmentId is set, so GenerateTime and the periods keep earlier values;
                // which fields DeleteTimeLineColError2ExecTrans reads is decided there, not here.
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.EquipmentId = equipmentId;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.DeleteTimeLineColError2ExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "DeleteTimeLineColErrorInfo2() Exception ex=" + ex.ToString());
                throw;
            }
            return 0;
        }
        #endregion

        #region 公開メソッド(特定のタイムライン収集エラー情報削除処理)▲

        /// <summary>
        /// 特定のタイムライン収集エラー情報を削除します。
        /// </summary>
        /// <param name="recStart">開始日</param>
        /// <returns>0</returns>
        public int DeleteSpecificTimeLineColErrorInfo(DateTime recStart)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.DeleteSpecificTimeLineColErrorInfo()");

            try
            {
                // The recStart argument is stored in PeriodEnd, not PeriodStart, of the shared
                // error model; the other fields keep values from earlier calls.
                this.sqlTimeLineInfo.DataTimeLineColErrorModel.PeriodEnd = recStart;

                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(sqlTimeLineInfo.DeleteSpecificTimeLineColErrorExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "DeleteSpecificTimeLineColErrorInfo() Exception ex=" + ex.ToString());
                throw;
            }
            return 0;
        }
        #endregion

        #region 公開メソッド(特定のタイムライン収集範囲情報削除処理)▲

        /// <summary>
        /// 特定のタイムライン収集範囲情報を削除します。
        /// </summary>
        /// <param name="recStart">開始日</param>
        /// <returns>0</returns>
        public int DeleteSpecificTimeLineColRangeInfo(DateTime recStart)
        {
            //ログ出力
            FW.APLogLib.APLog.Print("AsDB", APLog.LogLevel.Debug, "TimeLineInfo.DeleteSpecificTimeLineColRangeInfo()");

            try
            {
                // パラメータを設定
                this.sqlTimeLineInfo.DataTimeLineColRangeModel.PeriodEnd = recStart;

                // As in the error variant, recStart was stored in the range model's PeriodEnd
                // field above, leaving EquipmentID, RecNo and PeriodStart as earlier calls left
                // them.
                SQLiteDBConnection.ExecTransCommandCallback execTransCommandCallback = null;
                execTransCommandCallback = new SQLiteDBConnection.ExecTransCommandCallback(this.sqlTimeLineInfo.DeleteSpecificColRangeInfoExecTrans);
                SQLiteDBConnection.ExecTransCommand("TimeLineLocal", "", execTransCommandCallback, 5, 1000);
            }
            catch (Exception ex)
            {
                //例外処理
                FW.APLogLib.APLog.Print("TimeLineInfo", APLog.LogLevel.Debug, "DeleteSpecificTimeLineColRangeInfo() Exception ex=" + ex.ToString());
                throw;
            }
            // Always 0; failures reach the caller as exceptions.
            return 0;
        }
        #endregion

        #region Disposeメソッド

        /// <summary>
        /// Disposeメソッド。
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases sqlTimeLineInfo. SuppressFinalize then tells the runtime not
            // to run a finalizer for this object; this class declares none, but a derived class
            // could.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposeメソッド。
        /// </summary>
        /// <param name="disposing">破棄パターン</param>
        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false nothing is released, since the only resource held is the
            // managed sqlTimeLineInfo object.
            if (disposing)
            {
                // The null check makes repeated Dispose calls do nothing after the first: the
                // first call disposes and clears the field, and later calls find null.
                if (sqlTimeLineInfo != null)
                {
                    // マネージ・リソースの解放
                    sqlTimeLineInfo.Dispose();
                    // Clearing the field means any later use of this instance fails on the null
                    // reference instead of reaching an already disposed SqlTimeLineInfo.
                    sqlTimeLineInfo = null;
                }
            }
        }
        #endregion
    }
}
