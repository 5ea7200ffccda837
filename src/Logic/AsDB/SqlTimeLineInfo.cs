/*
 * Stores and reads four tables: T_MTIMELINE (recordings keyed by recorder IP address, port,
 * channel and start), T_MTIMELINE_COL_RANGE (collected ranges per equipment and record number),
 * T_MTIMELINE_LIFETIME (one retention date) and T_MTIMELINE_COL_ERROR. A caller fills the matching
 * Data* object, calls an ExecTrans method with an open connection, and then reads the matching
 * result property. GetEquipmentInfoExecTrans and GetEquipmentInfo2ExecTrans fill _equipmentId and
 * _cameraIdByCh from the equipment tables. GetTimeLineInfoExecTrans and
 * GetTimeLineColRangeExecTrans then use these values, so each lookup must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using static Lorvolin.Bus.Asx.Logic.AsDB.SqlCommandHelper;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : タイムライン情報データベースアクセスクラス
    /// <para>ClassName : SqlTimeLineInfo</para>
    /// <para>タイムラインはレコーダーのIPアドレス・ポート・チャンネルで記録し (タイムラインサーバーで共有するため)、
    /// 機器ID・カメラIDとの対応は主データベース (Default) で引く。</para>
    /// </summary>
    public class SqlTimeLineInfo : Component
    {
        /// <summary>
        /// Shared by the INSERT column list and the SELECT of SelectTimeLineInfoExecTrans. Its
        /// order matches the VALUES placeholders. ReadTimeLineInfoModels reads all 17 names, so any
        /// SELECT passed to it must return each one.
        /// </summary>
        private const string TimeLineColumns = "IP_ADDRESS, PORT, CH, EQUIPMENT_ID, CAMERA_ID, START, FIN, TZN, INTERVAL, DST, EVENT, FORMAT, QUALITY, RATE, FTEXT, ALM, AV";

        // チャンネル → カメラID (GetEquipmentInfoExecTrans で取得)
        private Dictionary<int, int> _cameraIdByCh = new Dictionary<int, int>();
        /// <summary>
        /// Set by GetEquipmentInfoExecTrans or GetEquipmentInfo2ExecTrans and read by
        /// GetTimeLineInfoExecTrans and GetTimeLineColRangeExecTrans. It is 0 when no recorder
        /// matched or no lookup ran.
        /// </summary>
        private int _equipmentId;

        /// <summary>
        /// The result collections start empty, so callers never see null before the first read.
        /// </summary>
        public SqlTimeLineInfo()
        {
            this.TimeLineInfoModels = new Collection<TimeLineInfoModel>();
            this.TimeLineInfoResults = new Collection<TimeLineInfoResult>();
            this.TimeLineColRangeModels = new Collection<TimeLineColRangeModel>();
            this.TimeLineColRangeResults = new Collection<TimeLineColRangeResult>();
            this.TimeLineColErrorResults = new Collection<TimeLineColErrorResult>();
        }

        /// <summary>
        /// Input of the register, update, delete-before, pre-select and select calls;
        /// TimeLineCommand binds all of its fields.
        /// </summary>
        public TimeLineInfoModel DataTimeLineInfoModel { get; } = new TimeLineInfoModel();

        /// <summary>
        /// Input of GetEquipmentInfoExecTrans (IpAddress and Port) and GetTimeLineInfoExecTrans
        /// (adds ChList, Start and Fin).
        /// </summary>
        public TimeLineInfoParam DataTimeLineInfoParam { get; } = new TimeLineInfoParam();

        /// <summary>
        /// Input of every call that uses ColRangeCommand, and of
        /// DeleteSpecificColRangeInfoExecTrans (PeriodEnd).
        /// </summary>
        public TimeLineColRangeModel DataTimeLineColRangeModel { get; } = new TimeLineColRangeModel();

        /// <summary>
        /// Input of GetEquipmentInfo2ExecTrans.
        /// </summary>
        public TimeLineColRangeParam DataTimeLineColRangeParam { get; } = new TimeLineColRangeParam();

        /// <summary>
        /// Although typed as a result, this object is the input of the error insert and delete
        /// calls.
        /// </summary>
        public TimeLineColErrorResult DataTimeLineColErrorModel { get; } = new TimeLineColErrorResult();

        /// <summary>
        /// Input of SelectTimeLineColErrorExecTrans.
        /// </summary>
        public TimeLineColErrorParam DataTimeLineColErrorParam { get; } = new TimeLineColErrorParam();

        /// <summary>
        /// These collections are replaced, not cleared, by each read, so a reference taken earlier
        /// keeps its old rows.
        /// </summary>
        public Collection<TimeLineInfoModel> TimeLineInfoModels { get; private set; }

        public Collection<TimeLineInfoResult> TimeLineInfoResults { get; private set; }

        public Collection<TimeLineColRangeModel> TimeLineColRangeModels { get; private set; }

        public Collection<TimeLineColRangeResult> TimeLineColRangeResults { get; private set; }

        public Collection<TimeLineColErrorResult> TimeLineColErrorResults { get; private set; }

        /// <summary>タイムラインの保持期限</summary>
        public DateTime DataLifeTime { get; set; }

        #region タイムライン情報

        public void RegisterTimeLineInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.RegisterTimeLineInfoExecTrans()");
            // Every field of DataTimeLineInfoModel is bound; a null string field is stored as NULL
            // through NewCommand.
            Exec(dbConnect, this.TimeLineCommand(
                "INSERT INTO T_MTIMELINE (" + TimeLineColumns + ")\r\nVALUES (@ipAddress, @port, @ch, @equipmentId, @cameraId, @start, @fin, @tzn, @interval, @dst, @event, @format, @quality, @rate, @ftext, @alm, @av)"));
        }

        public void UpdateTimeLineInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.UpdateTimeLineInfoExecTrans()");
            // The row is found by IP address, port, channel and START, so these four values cannot
            // be changed by this update; every other column is overwritten.
            Exec(dbConnect, this.TimeLineCommand(
                "UPDATE T_MTIMELINE SET EQUIPMENT_ID = @equipmentId, CAMERA_ID = @cameraId, FIN = @fin, TZN = @tzn, INTERVAL = @interval, DST = @dst,\r\n" +
                "    EVENT = @event, FORMAT = @format, QUALITY = @quality, RATE = @rate, FTEXT = @ftext, ALM = @alm, AV = @av\r\n" +
                "WHERE IP_ADDRESS = @ipAddress AND PORT = @port AND CH = @ch AND START = @start"));
        }

        /// <summary>開始日時より前に始まったタイムラインを削除する</summary>
        public void DeleteSpecificTimeLineInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteSpecificTimeLineInfoExecTrans()");
            // The comparison is strict: with Start at 10:00, a timeline starting at 09:59 is
            // deleted and one starting at 10:00 is kept.
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE WHERE START < @start", "@start", this.DataTimeLineInfoModel.Start));
        }

        public void DeleteAllTimeLineInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteAllTimeLineInfoExecTrans()");
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE"));
        }

        /// <summary>機器ID・カメラIDからレコーダーのIPアドレス・ポート・チャンネルを引く (Default)</summary>
        public void PreSelectTimeLineInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            // Reads EquipmentId and CameraId from DataTimeLineInfoModel, and writes the recorder
            // address back into the same object.
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.PreSelectTimeLineInfoExecTrans()");
            TimeLineInfoModel m = this.DataTimeLineInfoModel;
            // Cleared first, so a null IpAddress after the call means no camera matched. Port and
            // Ch keep their earlier values in that case.
            m.IpAddress = null;
            using (SQLiteDataReader reader = Query(dbConnect, NewCommand(
                "SELECT E.IP_ADDRESS, E.HTTP_PORT_NO, C.CHANNEL_ID FROM T_MEQUIPMENT E INNER JOIN T_MCAMERA C ON C.EQUIPMENT_ID = E.EQUIPMENT_ID\r\n" +
                "WHERE E.EQUIPMENT_ID = @equipmentId AND C.CAMERA_ID = @cameraId", "@equipmentId", m.EquipmentId, "@cameraId", m.CameraId)))
            {
                if (reader.Read())
                {
                    m.IpAddress = reader["IP_ADDRESS"].ToString();
                    // The recorder's HTTP_PORT_NO is the value used as the timeline's PORT key.
                    m.Port = Convert.ToInt32(reader["HTTP_PORT_NO"]);
                    m.Ch = Convert.ToInt32(reader["CHANNEL_ID"]);
                }
            }
        }

        /// <summary>カメラの開始日時・イベントのタイムラインを取得する</summary>
        public void SelectTimeLineInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.SelectTimeLineInfoExecTrans()");
            TimeLineInfoModel m = this.DataTimeLineInfoModel;
            // Exact match on all five keys, including EVENT, so a different event text finds
            // nothing.
            this.ReadTimeLineInfoModels(dbConnect, NewCommand(
                "SELECT " + TimeLineColumns + " FROM T_MTIMELINE\r\nWHERE IP_ADDRESS = @ipAddress AND PORT = @port AND CH = @ch AND START = @start AND EVENT = @event",
                "@ipAddress", m.IpAddress, "@port", m.Port, "@ch", m.Ch, "@start", m.Start, "@event", m.Event));
        }

        /// <summary>レコーダー・チャンネルのカメラIDを引く (Default)。続く読み出しの結果を空にする。</summary>
        public void GetEquipmentInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.GetEquipmentInfoExecTrans()");
            // All three are reset before the query, so a recorder that is not found leaves
            // equipment 0, no channels and an empty TimeLineInfoResults.
            this._cameraIdByCh = new Dictionary<int, int>();
            this._equipmentId = 0;
            this.TimeLineInfoResults = new Collection<TimeLineInfoResult>();
            using (SQLiteDataReader reader = Query(dbConnect, NewCommand(
                "SELECT E.EQUIPMENT_ID, C.CHANNEL_ID, C.CAMERA_ID FROM T_MEQUIPMENT E INNER JOIN T_MCAMERA C ON C.EQUIPMENT_ID = E.EQUIPMENT_ID\r\n" +
                "WHERE E.IP_ADDRESS = @ipAddress AND E.HTTP_PORT_NO = @port", "@ipAddress", this.DataTimeLineInfoParam.IpAddress, "@port", this.DataTimeLineInfoParam.Port)))
            {
                while (reader.Read())
                {
                    // Overwritten on each row, so if several equipment rows share the IP address
                    // and port, the last one read wins and their channels are merged.
                    this._equipmentId = Convert.ToInt32(reader["EQUIPMENT_ID"]);
                    // The indexer assignment means a repeated channel keeps the camera of its last
                    // row instead of throwing.
                    this._cameraIdByCh[Convert.ToInt32(reader["CHANNEL_ID"])] = Convert.ToInt32(reader["CAMERA_ID"]);
                }
            }
        }

        /// <summary>レコーダーのチャンネルの、期間に掛かるタイムラインを取得する</summary>
        public void GetTimeLineInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.GetTimeLineInfoExecTrans()");
            TimeLineInfoParam p = this.DataTimeLineInfoParam;
            // The text is empty at first, because the channel placeholders are only known after
            // the loop; the command text is set below.
            SQLiteCommand command = NewCommand("", "@ipAddress", p.IpAddress, "@port", p.Port, "@start", p.Start, "@fin", p.Fin);
            List<string> chs = new List<string>();
            // A null ChList is treated as an empty list.
            foreach (int ch in p.ChList ?? new List<int>())
            {
                // Placeholders are numbered by position. For example, ChList [3, 5] gives "CH IN
                // (@ch0, @ch1)" with 3 and 5 bound.
                chs.Add("@ch" + chs.Count);
                command.Parameters.AddWithValue(chs[chs.Count - 1], ch);
            }
            // The overlap test keeps recordings that cross the period only in part. For a period
            // of 10:00 to 11:00, a recording from 09:30 to 10:15 is included, but one from 09:00
            // to 10:00 is not, because its end only touches the start.
            command.CommandText = "SELECT CH, START, FIN, EVENT, ALM, AV FROM T_MTIMELINE\r\n" +
                "WHERE IP_ADDRESS = @ipAddress AND PORT = @port AND CH IN (" + string.Join(", ", chs) + ") AND START < @fin AND FIN > @start\r\nORDER BY CH, START";

            Collection<TimeLineInfoResult> results = new Collection<TimeLineInfoResult>();
            using (SQLiteDataReader reader = Query(dbConnect, command))
            {
                while (reader.Read())
                {
                    TimeLineInfoResult result = new TimeLineInfoResult();
                    result.Ch = Convert.ToInt32(reader["CH"]);
                    // Every result gets the single equipment id from the last lookup, not a value
                    // from the timeline row.
                    result.EquipmentId = this._equipmentId;
                    int cameraId;
                    // A channel missing from the lookup gets camera 0.
                    result.CameraId = this._cameraIdByCh.TryGetValue(result.Ch, out cameraId) ? cameraId : 0;
                    result.Start = Convert.ToDateTime(reader["START"]);
                    result.Fin = Convert.ToDateTime(reader["FIN"]);
                    result.Event = reader["EVENT"].ToString();
                    result.Alm = reader["ALM"].ToString();
                    result.Av = reader["AV"].ToString();
                    results.Add(result);
                }
            }
            this.TimeLineInfoResults = results;
        }

        /// <summary>レコーダー・チャンネルごとの記録期間 (最初の開始・最後の終了)</summary>
        public void SelectTimeLineInfoStatusExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.SelectTimeLineInfoStatusExecTrans()");
            // Gives one row per IP address, port and channel. MIN(START) and MAX(FIN) give the
            // span, so rows 10:00–11:00 and 12:00–13:00 become 10:00–13:00. MAX picks one
            // equipment and one camera id. The constant columns exist only so that
            // ReadTimeLineInfoModels finds all 17 names.
            this.ReadTimeLineInfoModels(dbConnect, NewCommand(
                "SELECT IP_ADDRESS, PORT, CH, MAX(EQUIPMENT_ID) EQUIPMENT_ID, MAX(CAMERA_ID) CAMERA_ID, MIN(START) START, MAX(FIN) FIN,\r\n" +
                "    '' TZN, 0 INTERVAL, '' DST, '' EVENT, '' FORMAT, 0 QUALITY, '' RATE, 0 FTEXT, '' ALM, '' AV\r\n" +
                "FROM T_MTIMELINE GROUP BY IP_ADDRESS, PORT, CH ORDER BY IP_ADDRESS, PORT, CH"));
        }

        #endregion

        #region 収集範囲

        public void InsertTimeLineColRangeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.InsertTimeLineColRangeExecTrans()");
            // Binds all four fields of DataTimeLineColRangeModel.
            Exec(dbConnect, this.ColRangeCommand("INSERT INTO T_MTIMELINE_COL_RANGE (EQUIPMENT_ID, REC_NO, PERIOD_START, PERIOD_END) VALUES (@equipmentId, @recNo, @periodStart, @periodEnd)"));
        }

        public void UpdateTimeLineColRangeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.UpdateTimeLineColRangeExecTrans()");
            // The row is found by EQUIPMENT_ID and REC_NO; only the period is changed.
            Exec(dbConnect, this.ColRangeCommand("UPDATE T_MTIMELINE_COL_RANGE SET PERIOD_START = @periodStart, PERIOD_END = @periodEnd WHERE EQUIPMENT_ID = @equipmentId AND REC_NO = @recNo"));
        }

        public void SelectTimeLineColRangeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.SelectTimeLineColRangeExecTrans()");
            // Filtered by EquipmentID and RecNo; the result replaces TimeLineColRangeModels.
            this.ReadColRangeModels(dbConnect, this.ColRangeCommand("SELECT * FROM T_MTIMELINE_COL_RANGE WHERE EQUIPMENT_ID = @equipmentId AND REC_NO = @recNo"));
        }

        /// <summary>機器の最新 (終了が最後) の収集範囲</summary>
        public void SelectNewestTimeLineColRangeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.SelectNewestTimeLineColRangeExecTrans()");
            // Returns at most one row. A tie on PERIOD_END is settled by the higher REC_NO, and
            // the result is empty when the equipment has no range.
            this.ReadColRangeModels(dbConnect, this.ColRangeCommand("SELECT * FROM T_MTIMELINE_COL_RANGE WHERE EQUIPMENT_ID = @equipmentId ORDER BY PERIOD_END DESC, REC_NO DESC LIMIT 1"));
        }

        /// <summary>収集範囲のある機器ID</summary>
        public void SelectTimeLineColRangeEquipmentIDListExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.SelectTimeLineColRangeEquipmentIDListExecTrans()");
            // Gives one row per equipment: one from its ranges, or from its errors when it has no
            // range. PeriodStart and PeriodEnd are the min and max of those rows. REC_NO is the
            // constant 0 because ReadColRangeModels reads that column by name. The final ORDER BY
            // sorts the combined list.
            this.ReadColRangeModels(dbConnect, NewCommand(
                "SELECT EQUIPMENT_ID, 0 REC_NO, MIN(PERIOD_START) PERIOD_START, MAX(PERIOD_END) PERIOD_END FROM T_MTIMELINE_COL_RANGE GROUP BY EQUIPMENT_ID\r\n" +
                "UNION ALL SELECT EQUIPMENT_ID, 0, MIN(PERIOD_START), MAX(PERIOD_END) FROM T_MTIMELINE_COL_ERROR\r\n" +
                "WHERE EQUIPMENT_ID NOT IN (SELECT EQUIPMENT_ID FROM T_MTIMELINE_COL_RANGE) GROUP BY EQUIPMENT_ID ORDER BY EQUIPMENT_ID"));
        }

        public void DeleteTimeLineColRangeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteTimeLineColRangeExecTrans()");
            // Deletes the single range identified by equipment and record number.
            Exec(dbConnect, this.ColRangeCommand("DELETE FROM T_MTIMELINE_COL_RANGE WHERE EQUIPMENT_ID = @equipmentId AND REC_NO = @recNo"));
        }

        public void DeleteAllTimeLineColRangeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteAllTimeLineColRangeExecTrans()");
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_COL_RANGE"));
        }

        /// <summary>終了が指定日時より前の収集範囲を削除する</summary>
        public void DeleteSpecificColRangeInfoExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteSpecificColRangeInfoExecTrans()");
            // Strict comparison: a range ending exactly at PeriodEnd is kept.
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_COL_RANGE WHERE PERIOD_END < @periodEnd", "@periodEnd", this.DataTimeLineColRangeModel.PeriodEnd));
        }

        /// <summary>レコーダーのIPアドレス・ポートから機器IDを引く (Default)。続く読み出しの結果を空にする。</summary>
        public void GetEquipmentInfo2ExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.GetEquipmentInfo2ExecTrans()");
            // Resets the equipment id and TimeLineColRangeResults (not TimeLineColRangeModels), so
            // a recorder that is not found leaves 0 and an empty result.
            this._equipmentId = 0;
            this.TimeLineColRangeResults = new Collection<TimeLineColRangeResult>();
            using (SQLiteDataReader reader = Query(dbConnect, NewCommand(
                "SELECT EQUIPMENT_ID FROM T_MEQUIPMENT WHERE IP_ADDRESS = @ipAddress AND HTTP_PORT_NO = @port",
                "@ipAddress", this.DataTimeLineColRangeParam.IpAddress, "@port", this.DataTimeLineColRangeParam.PortNo)))
            {
                // Only the first matching equipment is used.
                if (reader.Read())
                {
                    this._equipmentId = Convert.ToInt32(reader["EQUIPMENT_ID"]);
                }
            }
        }

        /// <summary>レコーダーの収集範囲全体 (レコーダーにつき1行)</summary>
        public void GetTimeLineColRangeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.GetTimeLineColRangeExecTrans()");
            Collection<TimeLineColRangeResult> results = new Collection<TimeLineColRangeResult>();
            // The aggregate is limited to _equipmentId, so it yields at most one row, and none
            // when that id has no range.
            using (SQLiteDataReader reader = Query(dbConnect, NewCommand(
                "SELECT EQUIPMENT_ID, MIN(PERIOD_START) PERIOD_START, MAX(PERIOD_END) PERIOD_END FROM T_MTIMELINE_COL_RANGE\r\n" +
                "WHERE EQUIPMENT_ID = @equipmentId GROUP BY EQUIPMENT_ID", "@equipmentId", this._equipmentId)))
            {
                while (reader.Read())
                {
                    results.Add(new TimeLineColRangeResult
                    {
                        EquipmentID = Convert.ToInt32(reader["EQUIPMENT_ID"]),
                        PeriodStart = Convert.ToDateTime(reader["PERIOD_START"]),
                        PeriodEnd = Convert.ToDateTime(reader["PERIOD_END"]),
                    });
                }
            }
            // Replaced only after the read completes.
            this.TimeLineColRangeResults = results;
        }

        #endregion

        #region 保持期限

        public void InsertLifeTimeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.InsertLifeTimeExecTrans()");
            // Deleting first keeps T_MTIMELINE_LIFETIME to the single value inserted next.
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_LIFETIME"));
            Exec(dbConnect, NewCommand("INSERT INTO T_MTIMELINE_LIFETIME (LIFE_TIME) VALUES (@lifeTime)", "@lifeTime", this.DataLifeTime));
        }

        public void SelectLifetimeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.SelectLifetimeExecTrans()");
            // Reset to default(DateTime) (DateTime.MinValue), which the caller sees when no
            // lifetime is stored.
            this.DataLifeTime = new DateTime();
            using (SQLiteDataReader reader = Query(dbConnect, NewCommand("SELECT LIFE_TIME FROM T_MTIMELINE_LIFETIME")))
            {
                if (reader.Read())
                {
                    // Only the first row is read.
                    this.DataLifeTime = Convert.ToDateTime(reader["LIFE_TIME"]);
                }
            }
        }

        public void DeleteLifeTimeExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteLifeTimeExecTrans()");
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_LIFETIME"));
        }

        #endregion

        #region 収集エラー

        public void InsertTimeLineColErrorExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.InsertTimeLineColErrorExecTrans()");
            TimeLineColErrorResult m = this.DataTimeLineColErrorModel;
            // All four fields of DataTimeLineColErrorModel are bound, including GenerateTime,
            // which the delete below uses as part of the key.
            Exec(dbConnect, NewCommand(
                "INSERT INTO T_MTIMELINE_COL_ERROR (GENERATE_TIME, EQUIPMENT_ID, PERIOD_START, PERIOD_END) VALUES (@generateTime, @equipmentId, @periodStart, @periodEnd)",
                "@generateTime", m.GenerateTime, "@equipmentId", m.EquipmentId, "@periodStart", m.PeriodStart, "@periodEnd", m.PeriodEnd));
        }

        public void SelectTimeLineColErrorExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.SelectTimeLineColErrorExecTrans()");
            Collection<TimeLineColErrorResult> results = new Collection<TimeLineColErrorResult>();
            // Filtered by DataTimeLineColErrorParam.EquipmentId and ordered oldest first by
            // GENERATE_TIME.
            using (SQLiteDataReader reader = Query(dbConnect, NewCommand(
                "SELECT * FROM T_MTIMELINE_COL_ERROR WHERE EQUIPMENT_ID = @equipmentId ORDER BY GENERATE_TIME", "@equipmentId", this.DataTimeLineColErrorParam.EquipmentId)))
            {
                while (reader.Read())
                {
                    results.Add(new TimeLineColErrorResult
                    {
                        GenerateTime = Convert.ToDateTime(reader["GENERATE_TIME"]),
                        EquipmentId = Convert.ToInt32(reader["EQUIPMENT_ID"]),
                        PeriodStart = Convert.ToDateTime(reader["PERIOD_START"]),
                        PeriodEnd = Convert.ToDateTime(reader["PERIOD_END"]),
                    });
                }
            }
            this.TimeLineColErrorResults = results;
        }

        public void DeleteTimeLineColErrorExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteTimeLineColErrorExecTrans()");
            // Deletes the errors of one equipment with exactly this GenerateTime.
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_COL_ERROR WHERE GENERATE_TIME = @generateTime AND EQUIPMENT_ID = @equipmentId",
                "@generateTime", this.DataTimeLineColErrorModel.GenerateTime, "@equipmentId", this.DataTimeLineColErrorModel.EquipmentId));
        }

        public void DeleteTimeLineColError2ExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteTimeLineColError2ExecTrans()");
            // Unlike the call above, this deletes every error of the equipment, whatever its time.
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_COL_ERROR WHERE EQUIPMENT_ID = @equipmentId", "@equipmentId", this.DataTimeLineColErrorModel.EquipmentId));
        }

        /// <summary>終了が指定日時より前の収集エラーを削除する</summary>
        public void DeleteSpecificTimeLineColErrorExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteSpecificTimeLineColErrorExecTrans()");
            // Strict comparison: an error ending exactly at PeriodEnd is kept.
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_COL_ERROR WHERE PERIOD_END < @periodEnd", "@periodEnd", this.DataTimeLineColErrorModel.PeriodEnd));
        }

        public void DeleteAllTimeLineColErrorExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print("AsDB", APLog.LogLevel.Debug, "SqlTimeLineInfo.DeleteAllTimeLineColErrorExecTrans()");
            Exec(dbConnect, NewCommand("DELETE FROM T_MTIMELINE_COL_ERROR"));
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// Binds all 17 timeline parameters from DataTimeLineInfoModel whatever the command text
        /// uses, so the insert and the update share one binding.
        /// </summary>
        private SQLiteCommand TimeLineCommand(string commandText)
        {
            TimeLineInfoModel m = this.DataTimeLineInfoModel;
            return NewCommand(commandText,
                "@ipAddress", m.IpAddress, "@port", m.Port, "@ch", m.Ch, "@equipmentId", m.EquipmentId, "@cameraId", m.CameraId,
                "@start", m.Start, "@fin", m.Fin, "@tzn", m.Tzn, "@interval", m.Interval, "@dst", m.Dst, "@event", m.Event,
                "@format", m.Format, "@quality", m.Quality, "@rate", m.Rate, "@ftext", m.Ftext, "@alm", m.Alm, "@av", m.Av);
        }

        /// <summary>
        /// Binds the four range parameters, whichever of them the text uses.
        /// </summary>
        private SQLiteCommand ColRangeCommand(string commandText)
        {
            TimeLineColRangeModel m = this.DataTimeLineColRangeModel;
            return NewCommand(commandText, "@equipmentId", m.EquipmentID, "@recNo", m.RecNo, "@periodStart", m.PeriodStart, "@periodEnd", m.PeriodEnd);
        }

        /// <summary>
        /// Reads the 17 timeline columns by name into new models and then replaces
        /// TimeLineInfoModels; any column the SELECT does not return makes the read fail.
        /// </summary>
        private void ReadTimeLineInfoModels(SQLiteDBConnection dbConnect, SQLiteCommand command)
        {
            Collection<TimeLineInfoModel> models = new Collection<TimeLineInfoModel>();
            using (SQLiteDataReader reader = Query(dbConnect, command))
            {
                while (reader.Read())
                {
                    models.Add(new TimeLineInfoModel
                    {
                        IpAddress = reader["IP_ADDRESS"].ToString(),
                        Port = Convert.ToInt32(reader["PORT"]),
                        Ch = Convert.ToInt32(reader["CH"]),
                        EquipmentId = Convert.ToInt32(reader["EQUIPMENT_ID"]),
                        CameraId = Convert.ToInt32(reader["CAMERA_ID"]),
                        Start = Convert.ToDateTime(reader["START"]),
                        Fin = Convert.ToDateTime(reader["FIN"]),
                        Tzn = reader["TZN"].ToString(),
                        Interval = Convert.ToInt32(reader["INTERVAL"]),
                        Dst = reader["DST"].ToString(),
                        Event = reader["EVENT"].ToString(),
                        Format = reader["FORMAT"].ToString(),
                        Quality = Convert.ToInt32(reader["QUALITY"]),
                        Rate = reader["RATE"].ToString(),
                        Ftext = Convert.ToInt32(reader["FTEXT"]),
                        Alm = reader["ALM"].ToString(),
                        Av = reader["AV"].ToString(),
                    });
                }
            }
            this.TimeLineInfoModels = models;
        }

        /// <summary>
        /// Reads EQUIPMENT_ID, REC_NO, PERIOD_START and PERIOD_END by name, so aggregate queries
        /// must alias their columns to these names, and the new list replaces
        /// TimeLineColRangeModels.
        /// </summary>
        private void ReadColRangeModels(SQLiteDBConnection dbConnect, SQLiteCommand command)
        {
            Collection<TimeLineColRangeModel> models = new Collection<TimeLineColRangeModel>();
            using (SQLiteDataReader reader = Query(dbConnect, command))
            {
                while (reader.Read())
                {
                    models.Add(new TimeLineColRangeModel
                    {
                        EquipmentID = Convert.ToInt32(reader["EQUIPMENT_ID"]),
                        RecNo = Convert.ToInt32(reader["REC_NO"]),
                        PeriodStart = Convert.ToDateTime(reader["PERIOD_START"]),
                        PeriodEnd = Convert.ToDateTime(reader["PERIOD_END"]),
                    });
                }
            }
            this.TimeLineColRangeModels = models;
        }

        #endregion
    }
}
