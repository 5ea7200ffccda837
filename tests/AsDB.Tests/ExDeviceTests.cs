/*
 * Tests ExDeviceInfoModule lookups that choose a linkage row for an incoming alarm, for external
 * device, PTZ preset, buzzer and mail actions, plus the plain reads in ExDeviceInfoModuleSub. All
 * tests share the rows from AddLinks: one device setting, four named alarm types, six linkage rows
 * that differ in equipment, camera, action and alarm type, and camera and mail lists attached to
 * linkage 5. Each lookup takes an equipment id, camera id, alarm text and category, and returns
 * null when no row matches.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class ExDeviceTests : DbTest
    {
        private void AddLinks()
        {
            // The expected setting has use flag true, port 9000 and row count 2.
            Db("INSERT INTO T_MEXDEVICE_SETTING VALUES (1, 1, '127.0.0.1', 9000, 2)");
            // Linkage rows refer to these ids: 1 MOTION, 2 ALL, 3 FACE MATCHING, 4 TERMINAL.
            Db("INSERT INTO T_MALARM_TYPE VALUES (1, 'MOTION'), (2, 'ALL'), (3, 'FACE MATCHING'), (4, 'TERMINAL')");
            // id, equipment, camera, action, target, alarm type, category, ... ptz preset, buzzer file, title, message
            Db("INSERT INTO T_MEXDEVICE_LINKAGE (EXDEVICE_LINKAGE_ID, EQUIPMENT_ID, CAMERA_ID, ACTION, ACTION_TARGET_ID, ALARM_TYPE, CATEGORY, THRESHOLD2, PTZ_PRESET, BUZZER_FILE_PATH, TITLE, MESSAGE) VALUES " +
               "(1, 10, 0, 0, 5, 1, 0, 0, 0, '', '', ''), " +
               "(2, 20, 0, 0, 6, 1, 7, 0, 0, '', '', ''), " +
               "(3, 10, 101, 1, 0, 3, 0, 0, 4, '', '', ''), " +
               "(4, 10, 101, 2, 0, 2, 0, 9, 0, 'buzz.wav', '', ''), " +
               "(5, 0, 0, 3, 0, 1, 0, 0, 0, '', 'Alarm', 'Motion seen'), " +
               "(6, 10, 0, 0, 8, 99, 0, 0, 0, '', '', '')");
            // Linkage 5 lists cameras 101 and 102 of equipment 10, each with its own GUID.
            Db("INSERT INTO T_MEXDEVICE_LINKAGE_CAMERA VALUES (5, 10, 101, 'g-1'), (5, 10, 102, 'g-2')");
            // Mail ids are inserted as 2 then 1, and read back as 1, 2.
            Db("INSERT INTO T_MEXDEVICE_LINKAGE_MAIL VALUES (5, 2), (5, 1)");
        }

        [Fact]
        public void ExDeviceSetting()
        {
            AddLinks();
            using (ExDeviceInfoModule module = new ExDeviceInfoModule())
            {
                ExDeviceInfoModule.ExDeviceSetting setting = module.GetExDeviceSetting();
                Assert.True(setting.ExDeviceUse);
                Assert.Equal(("127.0.0.1", 9000, 2), (setting.IPAddress, setting.PortNo, setting.ExDeviceRow));
            }
        }

        [Fact]
        public void ExternalDeviceLinkByEquipmentOrCategory()
        {
            AddLinks();
            using (ExDeviceInfoModule module = new ExDeviceInfoModule())
            {
                // The text "VMD MOTION 1" is longer than the type name MOTION, yet linkage 1
                // (equipment 10, action 0) is returned, so the text need not equal the name
                // exactly.
                ExDeviceLinkageModel link = module.GetExDeviceAlarmInfo(10, 55, "VMD MOTION 1", 0);
                Assert.Equal((1, 5, 1), (link.ExDeviceLinkageID, link.ActionTargetID, link.AlarmType));
                // Equipment 99 has no row, but category 7 matches linkage 2 even though that row
                // belongs to equipment 20.
                Assert.Equal(2, module.GetExDeviceAlarmInfo(99, 55, "MOTION", 7).ExDeviceLinkageID);
                // Equipment 10 has no action-0 row for TERMINAL; linkage 6 names alarm type 99,
                // which has no name.
                Assert.Null(module.GetExDeviceAlarmInfo(10, 55, "TERMINAL 1", 0));
                // Equipment 30 with category 0 matches no row.
                Assert.Null(module.GetExDeviceAlarmInfo(30, 55, "MOTION", 0));
            }
        }

        [Fact]
        public void PTZPresetLinkIncludingFaceMatching()
        {
            AddLinks();
            using (ExDeviceInfoModule module = new ExDeviceInfoModule())
            {
                // Linkage 3 is the action-1 row for camera 101 and FACE MATCHING, with preset 4.
                Assert.Equal(4, module.GetPTZPresetAlarmInfo(10, 101, "FACE MATCHING", 0).PTZPreset);
                // With equipment 77 the face matching alarm still finds linkage 3 through camera
                // 101, while camera 102 finds nothing.
                Assert.Equal(4, module.GetPTZPresetAlarmInfo(77, 101, "FACE MATCHING", 0).PTZPreset);
                Assert.Null(module.GetPTZPresetAlarmInfo(77, 102, "FACE MATCHING", 0));
                // Camera 101's preset row is only for FACE MATCHING, so MOTION gives null.
                Assert.Null(module.GetPTZPresetAlarmInfo(10, 101, "MOTION", 0));
            }
        }

        [Fact]
        public void BuzzerLinkForAllAlarms()
        {
            AddLinks();
            using (ExDeviceInfoModule module = new ExDeviceInfoModule())
            {
                // Linkage 4 has alarm type ALL, so any text matches on camera 101.
                ExDeviceLinkageModel link = module.GetBuzzerAlarmInfo(10, 101, "ANYTHING", 0);
                Assert.Equal(("buzz.wav", 9), (link.BuzzerFilePath, link.Threshold2));
                // Camera 102 has no buzzer row.
                Assert.Null(module.GetBuzzerAlarmInfo(10, 102, "ANYTHING", 0));
            }
        }

        [Fact]
        public void MailLinkByCameraAndGuid()
        {
            AddLinks();
            using (ExDeviceInfoModule module = new ExDeviceInfoModule())
            {
                // Linkage 5 has equipment and camera 0; it is matched through its camera list,
                // where g-2 belongs to camera 102.
                ExDeviceLinkageModel link = module.GetMailSettingInfo(10, 102, "MOTION", 0, "g-2");
                Assert.Equal(("Alarm", "Motion seen"), (link.Title, link.Message));
                Assert.Equal(new[] { 1, 2 }, link.MailSettingList);
                Assert.Equal(new[] { 101, 102 }, link.CamIDList[10].Select(c => c.CameraID));
                // g-1 belongs to camera 101, so it does not match camera 102.
                Assert.Null(module.GetMailSettingInfo(10, 102, "MOTION", 0, "g-1"));
            }
        }

        [Fact]
        public void ServerSideReads()
        {
            AddLinks();
            // The instance is not in a using block, so Dispose is called at the end; an assertion
            // failure skips that call.
            ExDeviceInfoModuleSub sub = new ExDeviceInfoModuleSub();
            ExDeviceSetting setting;
            List<ExDeviceLinkageModel> links;
            Assert.Equal(0, sub.GetExDeviceSettingInfo(out setting));
            Assert.Equal(9000, setting.PortNo);
            Assert.Equal(0, sub.GetExDeviceLinkageInfo(out links));
            // All six rows come back in linkage id order, and links[4] is linkage 5, whose action
            // 3 reads as MAIL.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, links.Select(l => l.ExDeviceLinkageID));
            Assert.Equal(ExDeviceLinkageModel.ActionType.MAIL, links[4].Action);
            sub.Dispose();
        }
    }
}
