/*
 * Exercises the read-only info classes for FM server cameras, categories, alarm linkage, network
 * mics, AD settings, PCMOR areas, maps and recovery checks. Each test seeds rows with Db, opens an
 * info object in a using block and checks the int return code together with the out values. The
 * expected codes are 0 when rows were read and 1 when nothing matched, a stored value could not be
 * converted or a database check failed; an id of 0 throws ArgumentException instead. The last two
 * tests repoint or damage the database files to drive RecoveryInfo into its failure results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class DeviceTests : DbTest
    {
        [Fact]
        public void FMServerCamerasOfOneEquipmentAndOfAll()
        {
            // Values follow the schema column order: equipment id, camera id, channel id, GUID.
            // Camera 41 comes before 40, and equipment 5 is mixed in, so the first assertions show
            // filtering to equipment 4 and ordering by camera id.
            Db("INSERT INTO T_MFMSERVER_CAMERA VALUES (4, 41, 2, 'g-41'), (4, 40, 1, 'g-40'), (5, 50, 1, 'g-50')");
            using (FMServerCameraInfo info = new FMServerCameraInfo())
            {
                Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> cameras;
                Assert.Equal(0, info.GetFMServerCameraList(4, out cameras));
                Assert.Equal(new[] { (40, 1, "g-40"), (41, 2, "g-41") }, cameras.Select(c => (c.CameraID, c.ChannelID, c.GUID)));
                // An equipment id of 0 is rejected with an exception rather than with a return
                // code.
                Assert.Throws<ArgumentException>(() => info.GetFMServerCameraList(0, out cameras));
            }
            // A second instance calls the overload without an equipment id, which returns cameras
            // of every equipment.
            using (FMServerCameraInfo info = new FMServerCameraInfo())
            {
                Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> cameras;
                Assert.Equal(0, info.GetFMServerCameraList(out cameras));
                Assert.Equal(new[] { 40, 41, 50 }, cameras.Select(c => c.CameraID));

                // 3000000000 is above int.MaxValue (2147483647), so the channel cannot be read as
                // an int; the whole call is expected to return 1 with an empty collection, not a
                // list of the rows that could be read.
                Db("INSERT INTO T_MFMSERVER_CAMERA VALUES (5, 51, 3000000000, 'g-51')");
                Assert.Equal(1, info.GetFMServerCameraList(out cameras));
                Assert.Empty(cameras);
            }
        }

        [Fact]
        public void CategoriesWithColours()
        {
            using (FMServerCameraInfo info = new FMServerCameraInfo())
            {
                SortedList<int, string> names;
                SortedList<int, int[]> colours;
                // With T_MCATEGORY_SETTING still empty the call is expected to return 1.
                Assert.Equal(1, info.GetCategoryInfoList(out names, out colours));
                // Columns are id, name and three colour values; id 2 is inserted first so the
                // result shows the SortedList ordering by id.
                Db("INSERT INTO T_MCATEGORY_SETTING VALUES (2, 'VIP', 255, 0, 0), (1, 'Staff', 0, 128, 255)");
                Assert.Equal(0, info.GetCategoryInfoList(out names, out colours));
                Assert.Equal(new[] { "Staff", "VIP" }, names.Values);
                // Each category's colours come back as one int array in column order, here Staff's
                // 0, 128, 255.
                Assert.Equal(new[] { 0, 128, 255 }, colours[1]);
            }
        }

        [Fact]
        public void AlarmLinkageList()
        {
            // Columns are linkage id, camera id, alarm type and group sequence; linkage 2 is
            // inserted first, and the result is expected in linkage id order.
            Db("INSERT INTO T_MALARM_LINKAGE VALUES (2, 11, 3, 100), (1, 12, 1, 200)");
            using (AlarmLinkageInfo info = new AlarmLinkageInfo())
            {
                Collection<AlarmLinkageModel> links;
                Assert.Equal(0, info.GetAlarmLinkageList(out links));
                Assert.Equal(new[] { (1, 12, 1, 200), (2, 11, 3, 100) }, links.Select(l => (l.AlarmLinkageID, l.CameraID, l.AlarmType, l.GroupSeq)));

                // As with the FM cameras, one camera id outside the int range makes the whole list
                // fail with 1 and an empty collection.
                Db("INSERT INTO T_MALARM_LINKAGE VALUES (3, 3000000000, 1, 300)");
                Assert.Equal(1, info.GetAlarmLinkageList(out links));
                Assert.Empty(links);
            }
        }

        [Fact]
        public void NetworkMicWithItsEquipment()
        {
            // The Db method group fits Action<string, object[]> because its params parameter is an
            // object[].
            EquipmentTests.AddEquipment(Db, 7, DBEquipmentType.NetworkMic, "mic-unit");
            // The mic's channel is a T_MCAMERA row on the equipment added above, with an encrypted
            // password and PCMOR flag 1.
            Db("INSERT INTO T_MCAMERA (CAMERA_ID, EQUIPMENT_ID, CAMERA_NAME, CAMERA_LOG_PASS, FRAME_RATE, PCMOR_ENABLE_FLG) VALUES (70, 7, 'Mic', @p0, 7.5, 1)", Encrypt("micpw"));
            using (NetworkMicInfo info = new NetworkMicInfo())
            {
                EquipmentModel mic;
                Assert.Equal(0, info.GetNetworkMicInfo(70, out mic));
                Assert.Equal("mic-unit", mic.EquipmentName);
                CameraModel channel = mic.CameraList[1];
                // The stored password comes back decrypted, the stored flag 1 reads as true and
                // the REAL frame rate reads as the float 7.5.
                Assert.Equal((70, "Mic", "micpw", 7.5f, true), (channel.CameraId, channel.CameraName, channel.CameraLogPass, channel.FrameRate, channel.PCMOREnableFlag));

                // Camera id 99 has no row, so the call is expected to return 1.
                Assert.Equal(1, info.GetNetworkMicInfo(99, out mic));
            }
        }

        [Fact]
        public void MicLinks()
        {
            // Columns are mic id, linked camera id and AV timing flag.
            Db("INSERT INTO T_MMIC_LINKAGE VALUES (70, 11, 1), (71, 12, 0)");
            using (NetworkMicInfo info = new NetworkMicInfo())
            {
                NetworkMicModel link;
                // The bool selects the id being searched: true looks up by mic id (70), false by
                // linked camera id, so 12 finds mic 71 in the next call.
                Assert.Equal(0, info.GetMicLinkageInfo(70, out link, true));
                Assert.Equal((70, 11, true), (link.NetworkMicId, link.LinkageCameraId, link.AVTimingRevision));
                Assert.Equal(0, info.GetMicLinkageInfo(12, out link, false));
                Assert.Equal((71, 12, false), (link.NetworkMicId, link.LinkageCameraId, link.AVTimingRevision));
                // No mic is linked to camera 13, so the result is 1.
                Assert.Equal(1, info.GetMicLinkageInfo(13, out link, false));

                Dictionary<int, NetworkMicModel> all;
                // This overload returns every link keyed by linked camera id, so all[12] is mic
                // 71.
                Assert.Equal(0, info.GetMicLinkageInfo(out all));
                Assert.Equal(new[] { 11, 12 }, all.Keys.OrderBy(k => k));
                Assert.Equal(71, all[12].NetworkMicId);
            }
        }

        [Fact]
        public void ADSettingsWithPasswordDecrypted()
        {
            // The stored password is the Base64 text from Encrypt; the setting is expected to
            // return it decrypted.
            Db("INSERT INTO T_MAD_CONNECT VALUES (1, 1, 'ldap.example', '389', 2, 'dc=example', 'cn=reader', @p0)", Encrypt("ldap-secret"));
            using (ADConnectInfo info = new ADConnectInfo())
            {
                ADConnectModel setting;
                Assert.Equal(0, info.GetADConnectInfo(out setting));
                // The stored flag 1 reads as true; the property name is used as spelt.
                Assert.True(setting.DirectroryServiceFlag);
                Assert.Equal(("ldap.example", "389", 2, "cn=reader", "ldap-secret"), (setting.IPAddress, setting.Port, setting.Schema, setting.LogonUser, setting.LogonPassword));
            }
        }

        [Fact]
        public void PCMORSettingsGroupedByCamera()
        {
            // Columns are camera id, area sequence, area name, four rates and a flag. For camera
            // 11, 'door' with sequence 2 is inserted before 'gate' with sequence 1.
            Db("INSERT INTO T_MPCMOR_SETTING VALUES (11, 2, 'door', 0.5, 0, 0.5, 1), (11, 1, 'gate', 0, 0, 0.5, 1), (12, 1, 'hall', 0, 0, 1, 1)");
            using (PCMORInfo info = new PCMORInfo())
            {
                SortedList<int, List<PCMORSettingModel>> settings;
                Assert.Equal(0, info.GetPCMORInfoList(out settings));
                Assert.Equal(new[] { 11, 12 }, settings.Keys);
                // Areas are grouped under their camera id and ordered by sequence inside each
                // group, so 'gate' (1) comes before 'door' (2).
                Assert.Equal(new[] { "gate", "door" }, settings[11].Select(a => a.AreaName));
                // settings[11][1] is 'door', whose first rate column is 0.5.
                Assert.Equal(0.5, settings[11][1].RatePosX);
            }
        }

        [Fact]
        public void MapsMapImageAndCameraIcon()
        {
            // Map 2 has a NULL image, for the failing GetMapImage call below.
            Db("INSERT INTO T_MMAP VALUES (1, 'Floor 1', @p0), (2, 'Floor 2', NULL)", new byte[] { 1, 2, 3 });
            // Columns start with the icon id, map id and camera id; icon 11 has a NULL image.
            Db("INSERT INTO T_MMAP_CAMERA VALUES (10, 1, 11, 5, 6, @p0), (11, 1, 12, 7, 8, NULL)", new byte[] { 9, 8 });
            using (MapMonitorInfo info = new MapMonitorInfo())
            {
                Collection<MapMonitorInfoModel> maps;
                Assert.Equal(0, info.GetMapList(out maps));
                Assert.Equal(new[] { "Floor 1", "Floor 2" }, maps.Select(m => m.MapName));
                // Map 1's camera ids come from the third column (11, 12), while GetIconImage takes
                // the icon id from the first column (10, 11).
                Assert.Equal(new[] { 11, 12 }, maps[0].Cameras.Select(c => c.CameraId));

                MemoryStream image;
                Assert.Equal(0, info.GetMapImage(1, out image));
                Assert.Equal(new byte[] { 1, 2, 3 }, image.ToArray());
                // A NULL image gives 1 rather than an empty stream.
                Assert.Equal(1, info.GetMapImage(2, out image));

                Assert.Equal(0, info.GetIconImage(10, out image));
                Assert.Equal(new byte[] { 9, 8 }, image.ToArray());
                Assert.Equal(1, info.GetIconImage(11, out image));
            }
        }

        [Fact]
        public void RecoveryInfoOfBothDatabases()
        {
            using (RecoveryInfo info = new RecoveryInfo())
            {
                // Both checks return 0 while the files are valid databases made from the schema.
                Assert.Equal(0, info.GetASDBRecoveryInfo());
                Assert.Equal(0, info.GetASTLDBRecoveryInfo());
                // The test never creates missing.db, so the timeline check is expected to fail
                // with 1.
                SQLiteDBConnection.SetConnectionString("TimeLineLocal", SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "missing.db")));
                Assert.Equal(1, info.GetASTLDBRecoveryInfo());
            }
        }

        [Fact]
        public void DamagedTimeLineAndEmptyMainDatabase()
        {
            Db("INSERT INTO T_MALARM_LINKAGE VALUES (1, 12, 1, 200)");
            // Overwrites the timeline file with plain text so that it is no longer a valid SQLite
            // file; the main file is left unchanged.
            File.WriteAllText(Path.Combine(Folder, "astldb.db"), new string('x', 8192));
            using (RecoveryInfo info = new RecoveryInfo())
            using (AlarmLinkageInfo linkage = new AlarmLinkageInfo())
            {
                // Only the timeline check fails; the main database still checks and reads
                // normally.
                Assert.Equal(1, info.GetASTLDBRecoveryInfo());
                Assert.Equal(0, info.GetASDBRecoveryInfo());
                Collection<AlarmLinkageModel> links;
                Assert.Equal(0, linkage.GetAlarmLinkageList(out links));
                Assert.Equal(200, Assert.Single(links).GroupSeq);

                // empty.db is a path the test never creates or seeds, so the main database check
                // is expected to return 1.
                SQLiteDBConnection.SetConnectionString("Default", SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "empty.db")));
                Assert.Equal(1, info.GetASDBRecoveryInfo());
            }
        }
    }
}
