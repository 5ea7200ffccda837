/*
 * Gives map-monitoring data from the local SQLite database: the map list, one map image and one
 * camera icon image. Every method runs a callback of the single SqlMapMonitorInfo created with the
 * instance inside SQLiteDBConnection.ExecTransCommand. The image methods first place their key on
 * sqlMap and afterward read the result back from the same object. Each method returns 0 when data
 * is found and 1 when it is not, and exceptions are rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// マップ監視機能に関するAsDBのIF.
    /// </summary>
    public class MapMonitorInfo : IMapMonitor, ICommand, IDisposable
    {

        /// <summary>
        /// Created with the instance and set to null by Dispose; every method dereferences it, so
        /// none can be used after disposal.
        /// </summary>
        private SqlMapMonitorInfo sqlMap = new SqlMapMonitorInfo();

        public MapMonitorInfo() { }

        /// <summary>
        /// GetMapListで取得したフィールドのリストを参照できるプロパティー
        /// </summary>
        public Collection<MapMonitorInfoModel> MapMonitorInfoModels { get { return sqlMap.MapMonitorInfoModels; } }

        #region IDisposable メンバ

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && sqlMap != null)
            {
                sqlMap.Dispose();
                sqlMap = null;
            }
        }
        #endregion

        #region IMapMonitor メンバ

        /// <summary>
        /// マップ情報のリスト取得
        /// </summary>
        /// <param name="mapData">マップ情報のリスト</param>
        /// <returns>
        /// 0     : 正常にリストが取得できた時
        /// 1     : データが見つからない,またはデータが存在しない
        /// 上記以外: 致命的なエラー。
        /// </returns>
        public int GetMapList(out Collection<MapMonitorInfoModel> mapData)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "MapMonitorInfo.GetMapList()");
            // -9999 is only the starting value: a completed try sets 0 or 1 and an exception is
            // rethrown, so no shown path returns it.
            int ret = -9999;
            // A new empty collection is assigned first so the out value is not null when the
            // result is 1.
            mapData = new Collection<MapMonitorInfoModel>();

            try
            {
                SQLiteDBConnection.ExecTransCommand(
                        new SQLiteDBConnection.ExecTransCommandCallback(sqlMap.MapInfoExecTrans)
                        );

                if (sqlMap.MapMonitorInfoModels.Count > 0)
                {
                    ret = 0;
                    mapData = sqlMap.MapMonitorInfoModels;
                }
                else
                {
                    ret = 1;
                }
            }
            catch
            {
                // The bare throw rethrows the exception with its original stack trace.
                throw;
            }
            return ret;
        }

        /// <summary>
        /// マップ画像取得
        /// </summary>
        /// <param name="sequenceSeq">シーケンスSEQ</param>
        /// <param name="mapImage">マップ画像</param>
        /// <returns>
        /// 0     : 正常にリストが取得できた時
        /// 1     : データが見つからない,またはデータが存在しない
        /// 上記以外: 致命的なエラー。
        /// </returns>
        public int GetMapImage(int sequenceSeq, out MemoryStream mapImage)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "MapMonitorInfo.GetMapImage()");
            int ret = -9999;
            mapImage = new MemoryStream();

            // The sequence number must be stored on sqlMap before the transaction, because the
            // call passes only the callback itself. On success the out stream is the one held in
            // DataMapMonitorInfo.MapImage.
            sqlMap.DataMapMonitorInfo.MapSequence = sequenceSeq;

            try
            {
                SQLiteDBConnection.ExecTransCommand(
                    new SQLiteDBConnection.ExecTransCommandCallback(sqlMap.MapImageExecTrans)
                    );

                if (sqlMap.DataMapMonitorInfo.MapImage != null)
                {
                    mapImage = sqlMap.DataMapMonitorInfo.MapImage;
                    ret = 0;
                }
                else
                {
                    ret = 1;
                }
            }
            catch
            {
                throw;
            }
            return ret;
        }

        /// <summary>
        /// アイコン画像取得
        /// </summary>
        /// <param name="arrangeSeq">カメラ配置SEQ</param>
        /// <param name="iconImage">アイコン画像</param>
        /// <returns>
        /// 0     : 正常にリストが取得できた時
        /// 1     : データが見つからない,またはデータが存在しない
        /// 上記以外: 致命的なエラー。
        /// </returns>
        public int GetIconImage(int arrangeSeq, out MemoryStream iconImage)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "MapMonitorInfo.GetIconImage()");
            int ret = -9999;
            iconImage = new MemoryStream();

            sqlMap.DataMapMonitorInfoCamera.CameraArrangeSeq = arrangeSeq;

            try
            {
                SQLiteDBConnection.ExecTransCommand(
                    new SQLiteDBConnection.ExecTransCommandCallback(sqlMap.IconImageExecTrans)
                    );

                if (sqlMap.DataMapMonitorInfoCamera.IconImage != null)
                {
                    // Unlike the map image, the icon arrives as a byte array and is wrapped in a
                    // new MemoryStream over that array, which cannot grow.
                    iconImage = new MemoryStream(sqlMap.DataMapMonitorInfoCamera.IconImage);
                    ret = 0;
                }
                else
                {
                    ret = 1;
                }
            }
            catch
            {
                throw;
            }
            return ret;
        }
        #endregion
    }
}
