/*
 * Tests TimeLineInfo, which keeps recording timelines per recorder channel, collection ranges per
 * equipment, collection errors and a life time value. Each test adds rows through the Add methods
 * and checks them through the Select and Get methods, which return 0 with rows and 1 with none.
 * The Get methods take a server folder: an empty string reads the local database, and a folder
 * holding astldb.db built from ASTLDB.sql is read instead. A folder without that database gives
 * -1. Lookups by address and port go through the recorder and cameras the constructor registers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class TimeLineTests : DbTest
    {
        /// <summary>
        /// Base time that every record is offset from.
        /// </summary>
        private static readonly DateTime T = new DateTime(2026, 6, 1, 10, 0, 0);

        public TimeLineTests()
        {
            // recorder 1 at 192.0.2.1:80 with cameras 11 (ch 1) and 12 (ch 2)
            EquipmentTests.AddEquipment(Db, 1, DBEquipmentType.Recorder, "rec");
            Db("UPDATE T_MEQUIPMENT SET HTTP_PORT_NO = 80");
            EquipmentTests.AddCamera(Db, 11, 1, "A", 1);
            EquipmentTests.AddCamera(Db, 12, 1, "B", 2);
        }

        /// <summary>
        /// Adds a timeline record at the recorder's address with fixed codec, quality and rate
        /// values; only channel, camera, period and event vary.
        /// </summary>
        private static void Add(TimeLineInfo info, int ch, int cameraId, DateTime start, DateTime fin, string evt = "REC")
        {
            info.AddTimeLineInfo("192.0.2.1", 80, ch, 1, cameraId, start, fin, "+09:00", 1, "OFF", evt, "H.264", 3, "30", 0, "", "1");
        }

        [Fact]
        public void AddUpdateSelectAndDeleteRecords()
        {
            using (TimeLineInfo info = new TimeLineInfo())
            {
                Add(info, 1, 11, T, T.AddMinutes(10));
                Add(info, 1, 11, T.AddHours(1), T.AddHours(2));
                // Matched by address, port, channel, camera and start time T, the first record
                // gets a new end, quality, rate and alarm field; the record at T+1 h is not
                // touched.
                info.UpdateTimeLineInfo("192.0.2.1", 80, 1, 1, 11, T, T.AddMinutes(30), "+09:00", 1, "OFF", "REC", "H.264", 5, "15", 0, "ALM", "1");

                Collection<TimeLineInfoModel> records = info.SelectTimeLineInfo(1, 11, T, "REC");
                TimeLineInfoModel record = Assert.Single(records);
                Assert.Equal((T.AddMinutes(30), 5, "15", "ALM"), (record.Fin, record.Quality, record.Rate, record.Alm));
                // Select also filters by event, so ALARM finds nothing.
                Assert.Empty(info.SelectTimeLineInfo(1, 11, T, "ALARM"));

                // Removes the record ending at T+30 min and keeps the one ending at T+2 h.
                Assert.Equal(0, info.DeleteSpecificTimeLineInfo(T.AddMinutes(30)));
                Assert.Empty(info.SelectTimeLineInfo(1, 11, T, "REC"));
                Assert.Single(info.SelectTimeLineInfo(1, 11, T.AddHours(1), "REC"));
                Assert.Equal(0, info.DeleteAllTimeLineInfo());
                Assert.Empty(info.SelectTimeLineInfo(1, 11, T.AddHours(1), "REC"));
            }
        }

        [Fact]
        public void ReadChannelsInAPeriodLocallyAndFromTheServer()
        {
            using (TimeLineInfo info = new TimeLineInfo())
            {
                Add(info, 1, 11, T, T.AddMinutes(10));
                Add(info, 2, 12, T.AddMinutes(5), T.AddMinutes(20));
                Add(info, 2, 12, T.AddHours(3), T.AddHours(4));

                Collection<TimeLineInfoResult> data;
                // Channels 1 and 2 from T to T+1 h give one entry each; channel 2's record at T+3
                // h lies outside the period.
                Assert.Equal(0, info.GetTimeLineInfo("", "192.0.2.1", 80, new List<int> { 1, 2 }, T, T.AddHours(1), out data));
                Assert.Equal(new[] { (1, 11), (2, 12) }, data.Select(d => (d.Ch, d.CameraId)));
                Assert.Equal(1, info.GetTimeLineInfo("", "192.0.2.1", 80, new List<int> { 1 }, T.AddHours(5), T.AddHours(6), out data));

                // A separate database in a server folder, built from the ASTLDB.sql script.
                string server = Path.Combine(Folder, "server");
                Directory.CreateDirectory(server);
                string serverDb = SQLiteDBConnection.BuildConnectionString(Path.Combine(server, "astldb.db"));
                CreateDatabase(Path.Combine(server, "astldb.db"), "ASTLDB.sql");
                // The server row carries no camera or equipment id.
                Exec(serverDb, "INSERT INTO T_MTIMELINE (IP_ADDRESS, PORT, CH, START, FIN, EVENT) VALUES ('192.0.2.1', 80, 2, @p0, @p1, 'ALARM')", T.AddMinutes(1), T.AddMinutes(2));
                Assert.Equal(0, info.GetTimeLineInfo(server, "192.0.2.1", 80, new List<int> { 2 }, T, T.AddHours(1), out data));
                // Only the server's ALARM row is returned, not the local records; camera 12 and
                // equipment 1 are expected from the local recorder and its camera on channel 2.
                Assert.Equal(("ALARM", 12, 1), (Assert.Single(data).Event, data[0].CameraId, data[0].EquipmentId));

                // A folder without a database gives -1.
                Assert.Equal(-1, info.GetTimeLineInfo(Path.Combine(Folder, "no-server"), "192.0.2.1", 80, new List<int> { 2 }, T, T.AddHours(1), out data));
            }
        }

        [Fact]
        public void StatusList()
        {
            using (TimeLineInfo info = new TimeLineInfo())
            {
                Collection<TimeLineInfoModel> status;
                // An empty table gives 1.
                Assert.Equal(1, info.SelectTimeLineInfoStatus(out status));
                Add(info, 1, 11, T, T.AddMinutes(10));
                Add(info, 1, 11, T.AddHours(1), T.AddHours(2));
                Add(info, 2, 12, T.AddMinutes(5), T.AddMinutes(20));
                Assert.Equal(0, info.SelectTimeLineInfoStatus(out status));
                // One entry per channel with its earliest start and latest end: channel 1 spans T
                // to T+2 h across its two records.
                Assert.Equal(new[] { (1, T, T.AddHours(2)), (2, T.AddMinutes(5), T.AddMinutes(20)) }, status.Select(s => (s.Ch, s.Start, s.Fin)));
            }
        }

        [Fact]
        public void CollectionRanges()
        {
            using (TimeLineInfo info = new TimeLineInfo())
            {
                // Arguments are equipment id, record number, period start and period end.
                info.AddTimeLineColRangeInfo(1, 1, T, T.AddHours(1));
                info.AddTimeLineColRangeInfo(1, 2, T.AddHours(1), T.AddHours(2));
                info.AddTimeLineColRangeInfo(3, 1, T, T.AddHours(5));
                // Moves the start of equipment 1, record 1 to T−30 min.
                info.UpdateTimeLineColRangeInfo(1, 1, T.AddMinutes(-30), T.AddHours(1));

                Collection<TimeLineColRangeModel> ranges;
                Assert.Equal(0, info.SelectTimeLineColRangeInfo(1, 1, out ranges));
                Assert.Equal(T.AddMinutes(-30), Assert.Single(ranges).PeriodStart);
                // The newest range of equipment 1 is record 2.
                Assert.Equal(0, info.SelectNewestTimeLineColRangeInfo(1, out ranges));
                Assert.Equal(2, ranges[0].RecNo);
                // Equipment 9 has no ranges, so the result is 1.
                Assert.Equal(1, info.SelectNewestTimeLineColRangeInfo(9, out ranges));
                // Collection errors for equipment 5 and 3, so the id list below draws on error
                // rows as well.
                info.AddTimeLineColErrorInfo(T, 5, T, T.AddHours(1));
                info.AddTimeLineColErrorInfo(T, 3, T, T.AddHours(1));
                Assert.Equal(0, info.SelectTimeLineColRangeEquipmentIdListInfo(out ranges));
                // Ids from ranges (1, 3) and errors (3, 5) come back once each, ascending.
                Assert.Equal(new[] { 1, 3, 5 }, ranges.Select(r => r.EquipmentID));

                Collection<TimeLineColRangeResult> results;
                // Equipment 1 is the recorder at this address, so its two ranges merge into one
                // result from T−30 min to T+2 h; equipment 3's range is not included.
                Assert.Equal(0, info.GetTimeLineColRangeInfo("", "192.0.2.1", 80, out results));
                Assert.Equal((T.AddMinutes(-30), T.AddHours(2)), (Assert.Single(results).PeriodStart, results[0].PeriodEnd));
                Assert.Equal(1, info.GetTimeLineColRangeInfo("", "192.0.2.9", 80, out results));

                string server = Path.Combine(Folder, "server");
                Directory.CreateDirectory(server);
                CreateDatabase(Path.Combine(server, "astldb.db"), "ASTLDB.sql");
                // Server row for equipment 1 ending a day after T, read back below in place of the
                // local ranges.
                Exec(SQLiteDBConnection.BuildConnectionString(Path.Combine(server, "astldb.db")), "INSERT INTO T_MTIMELINE_COL_RANGE VALUES (1, 7, @p0, @p1)", T, T.AddDays(1));
                Assert.Equal(0, info.GetTimeLineColRangeInfo(server, "192.0.2.1", 80, out results));
                Assert.Equal(T.AddDays(1), results[0].PeriodEnd);
                Assert.Equal(-1, info.GetTimeLineColRangeInfo(Path.Combine(Folder, "no-server"), "192.0.2.1", 80, out results));

                // After deleting record 2, reading it gives 1.
                Assert.Equal(0, info.DeleteTimeLineColRangeInfo(1, 2));
                Assert.Equal(1, info.SelectTimeLineColRangeInfo(1, 2, out ranges));
                // Removes equipment 1's record 1 ending at T+1 h and keeps equipment 3's range
                // ending at T+5 h.
                Assert.Equal(0, info.DeleteSpecificTimeLineColRangeInfo(T.AddHours(2)));
                Assert.Equal(1, info.SelectTimeLineColRangeInfo(1, 1, out ranges));
                Assert.Equal(0, info.SelectTimeLineColRangeInfo(3, 1, out ranges));
                Assert.Equal(0, info.DeleteAllTimeLineColRangeInfo());
                // After clearing all ranges, ids 3 and 5 still come from the error rows.
                Assert.Equal(0, info.SelectTimeLineColRangeEquipmentIdListInfo(out ranges));
                Assert.Equal(new[] { 3, 5 }, ranges.Select(r => r.EquipmentID));
            }
        }

        [Fact]
        public void LifeTime()
        {
            using (TimeLineInfo info = new TimeLineInfo())
            {
                DateTime lifeTime;
                // With no life time stored yet the result is 1.
                Assert.Equal(1, info.GetLifeTimeInfo("", out lifeTime));
                info.AddLifeTimeInfo(T);
                info.AddLifeTimeInfo(T.AddDays(1));
                Assert.Equal(0, info.GetLifeTimeInfo("", out lifeTime));
                // Of the two values, T+1 day, the later and last added, is read back.
                Assert.Equal(T.AddDays(1), lifeTime);

                string server = Path.Combine(Folder, "server");
                Directory.CreateDirectory(server);
                CreateDatabase(Path.Combine(server, "astldb.db"), "ASTLDB.sql");
                Exec(SQLiteDBConnection.BuildConnectionString(Path.Combine(server, "astldb.db")), "INSERT INTO T_MTIMELINE_LIFETIME VALUES (@p0)", T.AddDays(7));
                // Read from the server database instead of the local one.
                Assert.Equal(0, info.GetLifeTimeInfo(server, out lifeTime));
                Assert.Equal(T.AddDays(7), lifeTime);
                Assert.Equal(-1, info.GetLifeTimeInfo(Path.Combine(Folder, "no-server"), out lifeTime));

                Assert.Equal(0, info.DeleteLifeTimeInfo());
                // After deleting, the local read gives 1 again.
                Assert.Equal(1, info.GetLifeTimeInfo("", out lifeTime));
            }
        }

        [Fact]
        public void CollectionErrors()
        {
            using (TimeLineInfo info = new TimeLineInfo())
            {
                // Arguments are generate time, equipment id, and the start and end of the period.
                // Equipment 1 gets three rows generated a minute apart and equipment 2 gets one.
                info.AddTimeLineColErrorInfo(T, 1, T.AddHours(-2), T.AddHours(-1));
                info.AddTimeLineColErrorInfo(T.AddMinutes(1), 1, T.AddHours(-1), T);
                info.AddTimeLineColErrorInfo(T.AddMinutes(2), 1, T, T.AddHours(1));
                info.AddTimeLineColErrorInfo(T, 2, T, T.AddHours(1));

                Collection<TimeLineColErrorResult> errors;
                Assert.Equal(0, info.SelectTimeLineColErrorInfo(1, out errors));
                // Rows come back in generate-time order.
                Assert.Equal(new[] { T, T.AddMinutes(1), T.AddMinutes(2) }, errors.Select(e => e.GenerateTime));

                // Deletes one row by its generate time and equipment.
                info.DeleteTimeLineColErrorInfo(T.AddMinutes(2), 1);
                info.SelectTimeLineColErrorInfo(1, out errors);
                Assert.Equal(2, errors.Count);
                // Removes only the row whose period ends at T−1 h; the equipment 1 row ending
                // exactly at T stays, and so does equipment 2's row generated at T.
                info.DeleteSpecificTimeLineColErrorInfo(T);
                info.SelectTimeLineColErrorInfo(1, out errors);
                Assert.Equal(T.AddMinutes(1), Assert.Single(errors).GenerateTime);
                // Deletes every remaining row of equipment 1.
                info.DeleteTimeLineColErrorInfo2(1);
                Assert.Equal(1, info.SelectTimeLineColErrorInfo(1, out errors));
                Assert.Equal(0, info.SelectTimeLineColErrorInfo(2, out errors));
                // Clears the rest, including equipment 2's row.
                Assert.Equal(0, info.DeleteAllTimeLineColError());
                Assert.Equal(1, info.SelectTimeLineColErrorInfo(2, out errors));
            }
        }
    }
}
