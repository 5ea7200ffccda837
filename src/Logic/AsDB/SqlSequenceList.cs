/*
 * Reads every sequence row, LEFT JOINed through its sequence info, camera group and group camera
 * rows, and builds one SequenceListModel per sequence, each holding its camera groups in order.
 * Consecutive rows are grouped by comparing each row's SEQUENCE_SEQ, GROUP_SEQ and
 * SEQUENCE_INFO_SEQ with the previous row's. AddSequenceCameraGroupData makes a group with one
 * placeholder per screen. AddCameraIds then overwrites the placeholder slot named by AREA_NO.
 * Camera details come from the DBDataTable cache, or from the database while the static setting
 * flag is set.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : シーケンス機能対応のテーブルからデータを取得する
    /// <para>ClassName : SqlSequenceList</para>
    /// </summary>
    public class SqlSequenceList : Component
    {
        /// <summary>
        /// シーケンスリストを返す
        /// </summary>
        public Collection<SequenceListModel> SequenceListModels
        {
            get
            {
                // Null until SequenceListExecTrans runs; each run replaces it with a new
                // collection.
                return _sequenceListModels;
            }
        }

        //シーケンス一覧モデル
        private Collection<SequenceListModel> _sequenceListModels;

        //設定処理実行中フラグ
        private static bool _settingExec;

        /// <summary>
        /// 設定処理実行中かどうかを設定する
        /// </summary>
        public bool SettingExec
        {
            set
            {
                // The backing field is static, so setting this on any instance changes where
                // AddCameraIds reads camera details for every instance.
                _settingExec = value;
            }
        }

        /// <summary>
        /// シーケンスデータ取得
        /// </summary>
        /// <remarks>
        /// <para>groupsequを0に設定するため、group_infoにレコードが無くても、1行目を取得する</para>
        /// </remarks>
        /// <param name="connection">データベースコネクション</param>
        public void SequenceListExecTrans(SQLiteDBConnection connection)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlSequenceList.SequenceListExecTrans()");

            // シーケンスリストの取得
            string sql =
                "SELECT s.SEQUENCE_SEQ,s.SEQUENCE_NAME,CASE WHEN i.SEQUENCE_INFO_SEQ " +
                "IS NULL THEN 0 ELSE i.SEQUENCE_INFO_SEQ END SEQUENCE_INFO_SEQ, " +
                "CASE WHEN g.SCREEN_COUNT IS NULL THEN 0 ELSE g.SCREEN_COUNT END " +
                "SCREEN_COUNT, CASE WHEN g.GROUP_SEQ IS NULL THEN 0 ELSE g.GROUP_SEQ " +
                "END GROUP_SEQ, CASE WHEN g.GROUP_NAME IS NULL THEN '' ELSE g.GROUP_NAME " +
                "END GROUP_NAME, CASE WHEN c.CAMERA_ID IS NULL THEN 0 ELSE c.CAMERA_ID " +
                "END CAMERA_ID, CASE WHEN c.AREA_NO IS NULL THEN 0 ELSE c.AREA_NO END " +
                "AREA_NO FROM T_MSEQUENCE_GRP s LEFT OUTER JOIN T_MSEQUENCE_GRP_INFO i " +
                "ON s.SEQUENCE_SEQ = i.SEQUENCE_SEQ LEFT OUTER JOIN T_MCAMERA_GRP g " +
                "ON i.GROUP_SEQ = g.GROUP_SEQ LEFT OUTER JOIN T_MCAMERA_GRP_INFO c " +
                "ON g.GROUP_SEQ = c.GROUP_SEQ ORDER BY s.SEQUENCE_NAME,i.SEQUENCE_INFO_SEQ";

            // The check comes before the command is built, so nothing is executed when the
            // connection is null.
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            SQLiteCommand sqlCommand = new SQLiteCommand(sql);
            // The reader is opened outside the try, so the finally block only closes a reader that
            // was actually returned.
            SQLiteDataReader reader = connection.ExecQuery(sqlCommand, 0, 1000);

            try
            {
                // The collection is created before the HasRows check, so a query with no rows
                // leaves an empty list rather than null.
                _sequenceListModels = new Collection<SequenceListModel>();
                // Each sql* variable holds the current row's key and its partner holds the
                // previous row's key; all start at 0 so the first row is always seen as a new
                // sequence.
                int sequenceSeq = 0;
                int sqlSequenceSeq = 0;
                int groupSeq = 0;
                int sqlGroupSeq = 0;
                int sequenceInfoSeq = 0;
                int sqlSequenceInfoSeq = 0;

                if (!reader.HasRows)
                {
                    return;
                }
                SequenceListModel sequenceListModel = new SequenceListModel();
                Collection<CameraGroupModel> cgmCollection = new Collection<CameraGroupModel>();
                CameraGroupModel cgm = new CameraGroupModel();
                while (reader.Read())
                {
                    sqlSequenceSeq = Convert.ToInt32(reader["SEQUENCE_SEQ"], null);
                    sqlGroupSeq = Convert.ToInt32(reader["GROUP_SEQ"], null);
                    sqlSequenceInfoSeq = Convert.ToInt32(reader["SEQUENCE_INFO_SEQ"], null);
                    // Example: rows (seq 5, info 1, group 3, area 1), (5, 1, 3, area 2), (5, 2, 4,
                    // area 1), (7, 0, 0, 0). Row one starts model 5 with group 3 filled at area 1.
                    // Row two matches and fills area 2. Row three changes info, so group 3 is
                    // stored and group 4 begins. Row four changes seq, so model 5 is finished and
                    // model 7 begins.
                    if (sequenceSeq != sqlSequenceSeq)
                    {
                        // On the first row there is no earlier model yet, so nothing is flushed.
                        if (sequenceSeq != 0)
                        {
                            cgmCollection.Add(cgm);
                            sequenceListModel.SeqCameraGroupData = cgmCollection;
                            cgmCollection = new Collection<CameraGroupModel>();
                            _sequenceListModels.Add(sequenceListModel);
                        }

                        sequenceListModel = AddSequenceIdData(reader);
                        cgm = AddSequenceCameraGroupData(reader);
                        cgm = AddCameraIds(cgm, connection, reader);
                    }
                    else if (groupSeq.Equals(sqlGroupSeq) && sequenceInfoSeq.Equals(sqlSequenceInfoSeq))
                    {
                        // Same sequence, group and info row: only another camera slot is filled in
                        // the current group.
                        cgm = AddCameraIds(cgm, connection, reader);
                    }
                    else
                    {
                        // A new info row or group within the same sequence: the finished group is
                        // stored and a fresh one is started.
                        cgmCollection.Add(cgm);
                        cgm = AddSequenceCameraGroupData(reader);
                        cgm = AddCameraIds(cgm, connection, reader);
                    }

                    sequenceSeq = sqlSequenceSeq;
                    groupSeq = sqlGroupSeq;
                    sequenceInfoSeq = sqlSequenceInfoSeq;
                }

                // The loop only stores a model when the next sequence appears, so the last group
                // and model must be stored here.
                cgmCollection.Add(cgm);
                sequenceListModel.SeqCameraGroupData = cgmCollection;
                _sequenceListModels.Add(sequenceListModel);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// シーケンスリストにシーケンス名とシーケンスシーケンスが格納される
        /// </summary>
        private static SequenceListModel AddSequenceIdData(SQLiteDataReader reader)
        {
            return new SequenceListModel
            {
                SequenceSeq = Convert.ToInt32(reader["SEQUENCE_SEQ"], null),
                SequenceName = (string)reader["SEQUENCE_NAME"]
            };
        }

        /// <summary>
        /// 画面数分の空のカメラグループデータを生成する
        /// </summary>
        private static CameraGroupModel AddSequenceCameraGroupData(SQLiteDataReader reader)
        {
            CameraGroupModel cgm = new CameraGroupModel();
            cgm.CameraGroupData = new Collection<CameraGroupDataModel>();
            CameraGroupDataModel cgmd = new CameraGroupDataModel();
            cgmd.AreaNo = 0;
            // Every placeholder slot refers to the same CameraGroupDataModel with AreaNo 0;
            // AddCameraIds replaces slots rather than editing them.
            int screenCount = SqlControllerNumberInfo.GetScreenCount(Convert.ToInt32(reader["SCREEN_COUNT"], null));
            for (int i = 0; i < screenCount; i++)
            {
                cgm.CameraGroupData.Add(cgmd);
            }

            return cgm;
        }

        /// <summary>
        /// シーケンスリストにカメラIDが格納される
        /// </summary>
        private static CameraGroupModel AddCameraIds(CameraGroupModel cgm, SQLiteDBConnection conn, SQLiteDataReader reader)
        {
            DataTable dt;

            int areaNo = Convert.ToInt32(reader["AREA_NO"], null);
            // An AREA_NO of 0 comes from a missing camera row through the NULL-to-0 mapping in the
            // query. In that case the group keeps its placeholders and default GroupSeq and
            // GroupName.
            if (areaNo > 0)
            {
                cgm.GroupSeq = Convert.ToInt32(reader["GROUP_SEQ"], null);
                cgm.GroupName = (string)reader["GROUP_NAME"];
                cgm.ScreenCount = Convert.ToInt32(reader["SCREEN_COUNT"], null);
                CameraGroupDataModel cgmd = new CameraGroupDataModel();
                cgmd.AreaNo = areaNo;
                cgmd.CameraId = Convert.ToInt32(reader["CAMERA_ID"], null);

                Camera camera = new Camera();
                // The cached table is used only when it is initialized and no settings run is
                // marked; otherwise the camera is looked up through the given connection.
                if (DBDataTable.Initialized && !_settingExec)
                {
                    DBDataTable.GetCameraInfo(Convert.ToInt32(reader["CAMERA_ID"], null), out dt);
                }
                else
                {
                    camera.GetCameraInfo(Convert.ToInt32(reader["CAMERA_ID"], null),  out dt, conn);
                }

                // Only the first row of the camera lookup is read, so the camera ID must return at
                // least one row.
                cgmd.CameraName = dt.Rows[0]["CAMERA_NAME"].ToString();
                cgmd.ChannelId = Convert.ToInt32(dt.Rows[0]["CHANNEL_ID"], null);
                cgmd.EquipmentId = Convert.ToInt32(dt.Rows[0]["EQUIPMENT_ID"], null);
                cgmd.CatalogName = dt.Rows[0]["CATALOG_NAME"].ToString();
                cgmd.VersionNo = dt.Rows[0]["VERSION_NO"].ToString();
                cgmd.GetTarget = Convert.ToInt32(dt.Rows[0]["GET_TARGET"], null);
                cgmd.PanTiltType = Convert.ToInt32(dt.Rows[0]["PAN_TILT_TYPE"], null);
                cgmd.CompressType = Convert.ToInt32(dt.Rows[0]["COMPRESS_TYPE"], null);
                // Replaces the slot for area N at index N-1. AREA_NO must be between 1 and the
                // number of screen slots, or RemoveAt throws ArgumentOutOfRangeException.
                cgm.CameraGroupData.RemoveAt(areaNo - 1);
                cgm.CameraGroupData.Insert(areaNo - 1, cgmd);
            }

            return cgm;
        }
    }
}
