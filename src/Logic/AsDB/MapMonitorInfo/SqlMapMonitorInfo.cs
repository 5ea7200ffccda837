/*
 * Reads the map screen data from T_MMAP and T_MMAP_CAMERA. MapInfoExecTrans reads the map list and
 * the placed cameras in two queries, and joins them in memory by MAP_SEQUENCE. Images are read one
 * at a time and are not loaded with the list. To read a map image, set MapSequence on
 * DataMapMonitorInfo, call MapImageExecTrans, then read MapImage. To read a camera icon, set
 * CameraArrangeSeq on DataMapMonitorInfoCamera, call IconImageExecTrans, then read IconImage. Both
 * image reads go through ReadImage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : マップ監視情報データベースアクセスクラス
    /// <para>ClassName : SqlMapMonitorInfo</para>
    /// </summary>
    public class SqlMapMonitorInfo : Component
    {
        public SqlMapMonitorInfo()
        {
            // Builds the four commands that the reads reuse.
            InitializeComponent();
        }

        /// <summary>マップ一覧</summary>
        public Collection<MapMonitorInfoModel> MapMonitorInfoModels { get; private set; } = new Collection<MapMonitorInfoModel>();

        /// <summary>マップ画像の入出力 (MapSequence → MapImage)</summary>
        public MapMonitorInfoModel DataMapMonitorInfo { get; } = new MapMonitorInfoModel();

        /// <summary>カメラアイコンの入出力 (CameraArrangeSeq → IconImage)</summary>
        public MapMonitorCameraModel DataMapMonitorInfoCamera { get; } = new MapMonitorCameraModel();

        /// <summary>
        /// マップ一覧を配置カメラとともに取得する
        /// </summary>
        public void MapInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Debug, "SqlMapMonitorInfo.MapInfoExecTrans()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // A local list is filled and MapMonitorInfoModels is replaced only after both queries
            // finish, so a failure keeps the previous list.
            Collection<MapMonitorInfoModel> maps = new Collection<MapMonitorInfoModel>();
            // Index used to attach camera rows to their maps without scanning the list for each
            // camera.
            Dictionary<int, MapMonitorInfoModel> mapBySeq = new Dictionary<int, MapMonitorInfoModel>();
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetMapList, 0, 1000))
            {
                while (reader.Read())
                {
                    MapMonitorInfoModel map = new MapMonitorInfoModel();
                    map.MapSequence = Convert.ToInt32(reader["MAP_SEQUENCE"]);
                    map.MapName = reader["MAP_NAME"].ToString();
                    maps.Add(map);
                    // Dictionary.Add throws on a repeated MAP_SEQUENCE, so each map sequence must
                    // be unique in T_MMAP.
                    mapBySeq.Add(map.MapSequence, map);
                }
            }

            // Rows come ordered by MAP_SEQUENCE and then CAMERA_ARRANGE_SEQ, so each map's Cameras
            // list ends up in arrange order.
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetMapCameraList, 0, 1000))
            {
                while (reader.Read())
                {
                    MapMonitorInfoModel map;
                    // A camera row whose map sequence is not among the maps read is skipped, not
                    // added.
                    if (mapBySeq.TryGetValue(Convert.ToInt32(reader["MAP_SEQUENCE"]), out map))
                    {
                        MapMonitorCameraModel camera = new MapMonitorCameraModel();
                        camera.CameraArrangeSeq = Convert.ToInt32(reader["CAMERA_ARRANGE_SEQ"]);
                        // Copied from the map found, which is the same number as the row's
                        // MAP_SEQUENCE.
                        camera.MapSequence = map.MapSequence;
                        camera.CameraId = Convert.ToInt32(reader["CAMERA_ID"]);
                        camera.PosX = Convert.ToInt32(reader["POS_X"]);
                        camera.PosY = Convert.ToInt32(reader["POS_Y"]);
                        map.Cameras.Add(camera);
                    }
                }
            }
            this.MapMonitorInfoModels = maps;
        }

        /// <summary>
        /// マップ画像を取得する (なければ null)
        /// </summary>
        public void MapImageExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Debug, "SqlMapMonitorInfo.MapImageExecTrans()");

            // The input is taken from DataMapMonitorInfo, so MapSequence must be set before the
            // call.
            this.sqlGetMapImage.Parameters["@mapSequence"].Value = this.DataMapMonitorInfo.MapSequence;
            byte[] image = ReadImage(dbConnect, this.sqlGetMapImage);
            // A new MemoryStream wraps the bytes on each call. MapImage becomes null when no row
            // matches or the column is NULL.
            this.DataMapMonitorInfo.MapImage = image == null ? null : new MemoryStream(image);
        }

        /// <summary>
        /// カメラアイコン画像を取得する (なければ null)
        /// </summary>
        public void IconImageExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Debug, "SqlMapMonitorInfo.IconImageExecTrans()");

            this.sqlGetIconImage.Parameters["@cameraArrangeSeq"].Value = this.DataMapMonitorInfoCamera.CameraArrangeSeq;
            // Same pattern as the map image, but the bytes are kept as they are, and IconImage is
            // null when there is no image.
            this.DataMapMonitorInfoCamera.IconImage = ReadImage(dbConnect, this.sqlGetIconImage);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there is no row or the value is
        /// NULL.
        /// </summary>
        private static byte[] ReadImage(SQLiteDBConnection dbConnect, SQLiteCommand command)
        {
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            using (SQLiteDataReader reader = dbConnect.ExecQuery(command, 0, 1000))
            {
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    // The cast requires the column to hold a blob; any other stored type throws
                    // InvalidCastException.
                    return (byte[])reader[0];
                }
            }
            return null;
        }

        private void InitializeComponent()
        {
            this.sqlGetMapList = new SQLiteCommand("SELECT MAP_SEQUENCE, MAP_NAME FROM T_MMAP\r\nORDER BY MAP_SEQUENCE");
            this.sqlGetMapCameraList = new SQLiteCommand("SELECT CAMERA_ARRANGE_SEQ, MAP_SEQUENCE, CAMERA_ID, POS_X, POS_Y FROM T_MMAP_CAMERA\r\nORDER BY MAP_SEQUENCE, CAMERA_ARRANGE_SEQ");
            this.sqlGetMapImage = new SQLiteCommand("SELECT MAP_IMAGE FROM T_MMAP\r\nWHERE (MAP_SEQUENCE = @mapSequence)");
            this.sqlGetMapImage.Parameters.Add(new SQLiteParameter("@mapSequence", DbType.Int32, 4, "MAP_SEQUENCE"));
            this.sqlGetIconImage = new SQLiteCommand("SELECT ICON_IMAGE FROM T_MMAP_CAMERA\r\nWHERE (CAMERA_ARRANGE_SEQ = @cameraArrangeSeq)");
            this.sqlGetIconImage.Parameters.Add(new SQLiteParameter("@cameraArrangeSeq", DbType.Int32, 4, "CAMERA_ARRANGE_SEQ"));
        }

        private SQLiteCommand sqlGetMapList;
        private SQLiteCommand sqlGetMapCameraList;
        private SQLiteCommand sqlGetMapImage;
        private SQLiteCommand sqlGetIconImage;
    }
}
