/*
 * Exercises LogInfo against the test database from DbTest: each log kind (alarm, hardware error,
 * network error, system error, operation) is written through its Add methods and read back through
 * the matching Get methods. The expectations show all kinds sharing one table, T_MLOG, with one
 * sequence numbering across kinds and LOG_STATUS telling them apart. So sequence numbers and
 * pruning counts in a test depend on every row added before them in that test. The Get calls
 * checked here return 0 when rows are found and 1 when none match, and alarm, hardware and network
 * reads list newest first. Some tests seed T_MLOG with SQL to reach large row counts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class LogTests : DbTest
    {
        /// <summary>
        /// Fixed noon timestamp that every test offsets from, so date-range and ordering
        /// expectations don't depend on the clock.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 5, 10, 12, 0, 0);

        /// <summary>
        /// Adds three alarms a day apart, which get sequence numbers 1, 2 and 3. Two go through the
        /// overload ending in the camera time, and MOTION 3 (equipment 20, camera 201) through the
        /// overload with an extra false argument before it. Later tests rely on these sequence
        /// numbers and on cameras 101, 102 and 201.
        /// </summary>
        private static void AddAlarms(LogInfo log)
        {
            log.AddAlarmLog(Day, "MOTION 1", 10, 101, false, 540, 1, 0, Day.AddSeconds(-5));
            log.AddAlarmLog(Day.AddDays(1), "TERMINAL 2", 10, 102, false, 540, 2, 0, Day.AddDays(1).AddSeconds(-5));
            log.AddAlarmLog(Day.AddDays(2), "MOTION 3", 20, 201, false, 540, 3, 0, false, Day.AddDays(2));
        }

        [Fact]
        public void AddAndReadEachKindNewestFirst()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                // Each kind gets rows at different times or through different overloads, so the
                // reads below can check order and which fields each overload fills.
                log.AddHardwareErrorLog(Day, "fan", 10, 0, true, 540, 7, 1);
                log.AddHardwareErrorLog(Day.AddHours(1), "disk", 10, 0, true, 540, 8, 1);
                log.AddNetworkErrorLog(Day, "lost", 10, 101, false, 540);
                log.AddNetworkErrorLogExp(Day.AddHours(1), "lost again", 10, 101, false, 540, "Recorder A");
                log.AddNetworkErrorLog("now lost", 10, 101);
                log.AddSystemErrorLog("sys", 0, 0, 3);
                log.AddSystemErrorLogExt("sys ext", 0, 0, "admin");
                log.AddOperationLog("login", 0, 0, 3, "S01");
                log.AddOperationLog("logout", 0, 0, "guard", "S02");

                Collection<LogInfoModel> data; int count;
                // Reads with the false flag; count reports the total number of alarm rows, here 3.
                Assert.Equal(0, log.GetAlarmLog(false, out data, out count));
                Assert.Equal(new[] { "MOTION 3", "TERMINAL 2", "MOTION 1" }, data.Select(d => d.LogContents));
                Assert.Equal(3, count);
                // MOTION 1 is the oldest, so it comes last; its equipment, camera, time zone,
                // message id and camera time come back as passed.
                Assert.Equal((10, 101, 540, 1, Day.AddSeconds(-5)), (data[2].LogEquipmentSeq, data[2].LogCameraSeq, data[2].TimeZone, data[2].MessageId, data[2].CameraDateTime));
                // MOTION 3 passed an explicit false, while TERMINAL 2, added through the shorter
                // overload, is expected to read RepFlag true.
                Assert.False(data[0].RepFlag);
                Assert.True(data[1].RepFlag);

                Assert.Equal(0, log.GetHardwareErrorLog(true, out data));
                Assert.Equal(new[] { "disk", "fan" }, data.Select(d => d.LogContents));
                // The true passed fifth to AddHardwareErrorLog is expected back as
                // SummerTimesFlag.
                Assert.True(data[0].SummerTimesFlag);

                Assert.Equal(0, log.GetNetworkErrorLog(false, out data, out count));
                Assert.Equal(new[] { "now lost", "lost again", "lost" }, data.Select(d => d.LogContents));
                // Only AddNetworkErrorLogExp takes a display name, and it is returned in
                // DispEquipmentName.
                Assert.Equal("Recorder A", data[1].DispEquipmentName);

                Assert.Equal(0, log.GetSystemErrorLog(false, out data));
                // Sorted by sequence and reversed, this reads sys ext then sys. The overload
                // taking a user sequence leaves LogUserName null and stores 3 in LogUserSeq, while
                // the Ext overload stores the name.
                Assert.Equal(new[] { "admin", null }, data.OrderBy(d => d.LogSeq).Select(d => d.LogUserName).Reverse());
                Assert.Equal(3, data.Single(d => d.LogContents == "sys").LogUserSeq);

                Assert.Equal(0, log.GetOperationLog(false, out data));
                // Both AddOperationLog overloads store the screen id; the one with a string user
                // fills LogUserName instead of a user sequence.
                Assert.Equal(new[] { "S01", "S02" }, data.OrderBy(d => d.LogSeq).Select(d => d.ScreenId));
                Assert.Equal("guard", data.Single(d => d.LogContents == "logout").LogUserName);
            }
        }

        [Fact]
        public void DisplayLimitApplied()
        {
            // Seeds 1005 alarm rows (LOG_STATUS 0) at Day through a recursive CTE; the alarm added
            // next, a day later, makes 1006.
            Db("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 1005) " +
               "INSERT INTO T_MLOG (LOG_STATUS, OUTBREAK_TIME, LOG_CONTENTS) SELECT 0, @p0, 'old ' || i FROM n", Day);
            using (LogInfo log = new LogInfo())
            {
                log.AddAlarmLog(Day.AddDays(1), "newest", 10, 101, false, 540, 1, 0, Day);
                Collection<LogInfoModel> data; int count;
                log.GetAlarmLog(false, out data, out count);
                // With false at most 1000 rows come back, newest first, while count still reports
                // all 1006; with true the cap is not applied.
                Assert.Equal((1000, 1006, "newest"), (data.Count, count, data[0].LogContents));
                log.GetAlarmLog(true, out data, out count);
                Assert.Equal(1006, data.Count);
            }
        }

        [Fact]
        public void ReadWithinDates()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                Collection<LogInfoModel> data; int count;
                // The end bound is midnight of the 11th, yet TERMINAL 2 at noon on the 11th is
                // expected, so the end date covers its whole day; MOTION 3 on the 12th stays out.
                Assert.Equal(0, log.GetAlarmLog(false, Day.Date, Day.Date.AddDays(1), out data, out count));
                Assert.Equal(new[] { "TERMINAL 2", "MOTION 1" }, data.Select(d => d.LogContents));
                // With no alarms in the range the result is 1 and data is left null rather than
                // empty.
                Assert.Equal(1, log.GetAlarmLog(false, Day.Date.AddDays(5), Day.Date.AddDays(6), out data));
                Assert.Null(data);
            }
        }

        [Fact]
        public void ReadBySequenceNumbersAndOneAlarm()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                // This hardware error takes sequence 4, sharing the numbering with the three
                // alarms.
                log.AddHardwareErrorLog(Day, "fan", 10, 0, true, 540, 7, 1);
                Collection<LogInfoModel> data;
                // Sequence 4 is not an alarm, so only 3 and 1 match, newest first.
                Assert.Equal(0, log.GetAlarmLog(new[] { 1, 3, 4 }, out data));
                Assert.Equal(new[] { 3, 1 }, data.Select(d => d.LogSeq));
                Assert.Equal(0, log.GetHardwareErrorLog(new[] { 4 }, out data));
                Assert.Equal("fan", Assert.Single(data).LogContents);

                Assert.Equal(0, log.GetAlarmLog(2, out data));
                Assert.Equal("TERMINAL 2", Assert.Single(data).LogContents);
                // Reading one alarm by a sequence that belongs to another kind returns 1.
                Assert.Equal(1, log.GetAlarmLog(4, out data));
            }
        }

        [Fact]
        public void ReportingReadWithConditions()
        {
            // Camera names Gate and Hall belong to cameras 101 and 102 of equipment 10; camera 201
            // of MOTION 3 gets no name here.
            EquipmentTests.AddEquipment(Db, 10, DBEquipmentType.Camera, "cam");
            EquipmentTests.AddCamera(Db, 101, 10, "Gate");
            EquipmentTests.AddCamera(Db, 102, 10, "Hall");
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                // Sets report id 5 on alarm 1 and 6 on alarm 2, both with country 81, in the
                // argument order AnnotateAnAlarmLog checks.
                log.UpdateAlarmLog(1, 5, 1, 2, 3, "", 81, 2, 0);
                log.UpdateAlarmLog(2, 6, 1, 2, 3, "", 81, 2, 0);
                var none = new Collection<int>();
                Collection<LogInfoModel> data;

                // With the named cameras and the collections {5} and {81}, only alarm 1 is
                // expected: alarm 2 carries report 6 and alarm 3's camera is not named.
                Assert.Equal(0, log.GetAlarmLogForReporting(false, Day.Date, Day.Date.AddDays(3), 2, new Collection<string> { "Gate", "Hall" },
                    new Collection<int> { 5 }, new Collection<int> { 81 }, none, none, none, new Dictionary<int, Collection<int>>(), out data));
                Assert.Equal(1, Assert.Single(data).LogSeq);

                // Each dictionary value pairs an equipment id with a camera id; (10, 102) and (20,
                // 201) pick alarms 2 and 3, newest first.
                Assert.Equal(0, log.GetAlarmLogForReporting(false, Day.Date, Day.Date.AddDays(3), 0, new Collection<string>(),
                    none, none, none, none, none, new Dictionary<int, Collection<int>> { { 1, new Collection<int> { 10, 102 } }, { 2, new Collection<int> { 20, 201 } } }, out data));
                Assert.Equal(new[] { 3, 2 }, data.Select(d => d.LogSeq));

                // A camera name with no match gives 1.
                Assert.Equal(1, log.GetAlarmLogForReporting(false, Day.Date, Day.Date.AddDays(3), 0, new Collection<string> { "Nowhere" },
                    none, none, none, none, none, new Dictionary<int, Collection<int>>(), out data));
            }
        }

        [Fact]
        public void PlainReadAfterAReportingReadIsNotFiltered()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                var none = new Collection<int>();
                Collection<LogInfoModel> data;
                // A reporting read whose filters match nothing.
                Assert.Equal(1, log.GetAlarmLogForReporting(false, Day.Date, Day.Date.AddDays(3), 2, new Collection<string> { "Nowhere" },
                    new Collection<int> { 5 }, none, none, none, none, new Dictionary<int, Collection<int>> { { 1, new Collection<int> { 10, 102 } } }, out data));
                // The plain read afterwards still returns all three alarms, so the reporting
                // call's filters don't carry over on the instance.
                Assert.Equal(0, log.GetAlarmLog(true, out data));
                Assert.Equal(3, data.Count);
            }
        }

        [Fact]
        public void ALogHoldsNoValuesOfTheOneBefore()
        {
            using (LogInfo log = new LogInfo())
            {
                // This alarm sets a camera time and passes true for the flag read back as RepFlag.
                log.AddAlarmLog(Day, "MOTION 1", 10, 101, false, 540, 1, 0, true, Day.AddSeconds(-5));
                log.AddSystemErrorLogExt("sys ext", 0, 0, "admin");
                Collection<LogInfoModel> data;
                Assert.Equal(0, log.GetSystemErrorLog(false, out data));
                LogInfoModel row = Assert.Single(data);
                // The system error row written next has a default camera time and false RepFlag,
                // so nothing from the alarm before it leaks into it.
                Assert.Equal(("admin", new DateTime(), false), (row.LogUserName, row.CameraDateTime, row.RepFlag));
            }
        }

        [Fact]
        public void GetAlarmLog2ReadsAll()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                Collection<LogInfoModel> data;
                Assert.Equal(0, log.GetAlarmLog2(true, out data));
                Assert.Equal(3, data.Count);
            }
        }

        [Fact]
        public void AlarmReportLog()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                // MOTION 4 is on camera 103, outside the camera list passed below.
                log.AddAlarmLog(Day, "MOTION 4", 10, 103, false, 540, 1, 0, Day);
                Collection<LogInfoModel> data; int count;
                // Only MOTION 1 is expected. TERMINAL 2 lacks the word MOTION and MOTION 4's
                // camera is not listed. MOTION 3, the listed-camera row added through the overload
                // with the explicit false argument, is left out as well.
                Assert.Equal(0, log.GetAlarmReportLog(new Collection<int> { 101, 201 }, new Collection<string> { "MOTION" }, Day.Date, Day.Date.AddDays(5), out data, out count));
                Assert.Equal(1, count);
                Assert.Equal("MOTION 1", data[0].LogContents);
                // Camera 102 has only TERMINAL 2, which lacks MOTION, so nothing matches and 1
                // comes back.
                Assert.Equal(1, log.GetAlarmReportLog(new Collection<int> { 102 }, new Collection<string> { "MOTION" }, Day.Date, Day.Date.AddDays(5), out data, out count));
            }
        }

        [Fact]
        public void PeriodReadsOfAnyKind()
        {
            using (LogInfo log = new LogInfo())
            {
                log.AddHardwareErrorLog(Day, "fan", 10, 0, true, 540, 7, 1);
                log.AddHardwareErrorLog(Day.AddDays(3), "disk", 10, 0, true, 540, 8, 1);
                Collection<LogInfoModel> data; int count;
                // The second argument picks the kind by LOG_STATUS, 1 being hardware errors; the
                // range from the 10th to the 11th holds fan but not disk three days later.
                Assert.Equal(0, log.GetDatPeriodLog(false, 1, Day.Date, Day.Date.AddDays(1), out data, out count));
                Assert.Equal("fan", Assert.Single(data).LogContents);
                Assert.Equal(0, log.GetDatePeriodLog(true, 1, out data, out count));
                Assert.Equal(new[] { "disk", "fan" }, data.Select(d => d.LogContents));
                // No rows of kind 3 exist, so the result is 1.
                Assert.Equal(1, log.GetDatePeriodLog(false, 3, out data, out count));
            }
        }

        [Fact]
        public void PruningWhenAKindReachesItsMaximum()
        {
            // Seeds 1000 hardware-error rows (LOG_STATUS 1), old 1 to old 1000, one second apart
            // after Day.
            Db("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 1000) " +
               "INSERT INTO T_MLOG (LOG_STATUS, OUTBREAK_TIME, LOG_CONTENTS) SELECT 1, datetime(@p0, '+' || i || ' seconds'), 'old ' || i FROM n", Day);
            using (LogInfo log = new LogInfo())
            {
                log.AddAlarmLog(Day, "alarm", 10, 101, false, 540, 1, 0, Day);
                log.AddHardwareErrorLog(Day.AddDays(1), "newest", 10, 0, false, 540, 0, 0);
            }
            // Adding one more hardware error to 1000 is expected to drop the oldest 100 (old 1 to
            // old 100) and keep old 101 onward: 900 + 1 = 901. The single alarm with LOG_STATUS 0
            // is untouched, so each kind is pruned on its own. The counts are read after the
            // LogInfo is disposed.
            Assert.Equal(901L, Scalar("SELECT COUNT(*) FROM T_MLOG WHERE LOG_STATUS = 1"));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM T_MLOG WHERE LOG_CONTENTS IN ('old 1', 'old 100')"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM T_MLOG WHERE LOG_CONTENTS = 'old 101'"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM T_MLOG WHERE LOG_STATUS = 0"));
        }

        [Fact]
        public void AnnotateAnAlarmLog()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                // Arguments are the sequence, then report, sex, age and group ids, the note, then
                // country, day-of-week and result ids; the note holds a quote.
                log.UpdateAlarmLog(2, 4, 1, 3, 2, "it's a cat", -1, 5, 9);
                Collection<LogInfoModel> data;
                log.GetAlarmLog(2, out data);
                LogInfoModel row = data[0];
                // The country id of -1 passed above reads back as 0.
                Assert.Equal((4, 1, 3, 2, "it's a cat", 0, 5, 9), (row.ReportId, row.SexId, row.AgeId, row.GroupId, row.Note, row.CountryId, row.SearchDayOfWeek, row.ResultId));
                // Sequence 0 is rejected with ArgumentException.
                Assert.Throws<ArgumentException>(() => log.UpdateAlarmLog(0, 4, 1, 3, 2, "", 0, 0, 0));
            }
        }

        [Fact]
        public void UpdateSimilarAlarmsWithTheCount()
        {
            using (LogInfo log = new LogInfo())
            {
                // All three alarms share this camera time; two are on camera 101 and one on camera
                // 102.
                DateTime cameraTime = Day.AddSeconds(-5);
                log.AddAlarmLog(Day, "MOTION", 10, 101, false, 540, 1, 0, cameraTime);
                log.AddAlarmLog(Day.AddSeconds(1), "MOTION", 10, 101, false, 540, 1, 0, cameraTime);
                log.AddAlarmLog(Day, "MOTION", 10, 102, false, 540, 1, 0, cameraTime);
                int updated;
                // Matches by camera time, equipment 10 and camera 101, so alarms 1 and 2 are
                // updated and updated is 2.
                log.UpdateSimilarAlarmLog(cameraTime, Day.AddMinutes(1), true, 600, "MOTION (recorded)", 2, 10, 101, true, out updated);
                Assert.Equal(2, updated);
                Collection<LogInfoModel> data;
                log.GetAlarmLog(1, out data);
                // Alarm 1 gets the new contents, outbreak time, time zone 600 and Picout true.
                Assert.Equal(("MOTION (recorded)", Day.AddMinutes(1), 600, true), (data[0].LogContents, data[0].OutbreakTime, data[0].TimeZone, data[0].Picout));
                log.GetAlarmLog(3, out data);
                // Alarm 3 on camera 102 keeps its original contents.
                Assert.Equal("MOTION", data[0].LogContents);
            }
        }

        [Fact]
        public void DeleteAllAndListedLogs()
        {
            using (LogInfo log = new LogInfo())
            {
                AddAlarms(log);
                Collection<LogInfoModel> data;
                // Sequences are passed as one comma-separated string; 1 and 3 go and 2 stays.
                log.DeleteSpecificLogInfo("1, 3");
                log.GetAlarmLog(true, out data);
                Assert.Equal(2, Assert.Single(data).LogSeq);
                Assert.True(log.DeleteAllLogInfo());
                // After DeleteAllLogInfo returns true no alarms remain, so the read returns 1.
                Assert.Equal(1, log.GetAlarmLog(true, out data));
            }
        }

        [Fact]
        public void LongContentsAreCutAndQuotesSurvive()
        {
            using (LogInfo log = new LogInfo())
            {
                // A 15-character prefix with single quotes plus 120 x's makes 135 characters.
                string contents = "camera 'front' " + new string('x', 120);
                log.AddOperationLog(contents, 0, 0, 1, "it's");
                Collection<LogInfoModel> data;
                log.GetOperationLog(true, out data);
                // Contents are cut to their first 100 characters, and the quote in the screen id
                // comes back intact.
                Assert.Equal(contents.Substring(0, 100), data[0].LogContents);
                Assert.Equal("it's", data[0].ScreenId);
            }
        }
    }
}
