/*
 * Checks EquipmentInfo, Camera and the static DBDataTable cache against a small seeded system of
 * equipment rows of several types with two cameras. AddEquipment and AddCamera take the SQL runner
 * as a delegate, so the same rows can go into the main file, into another database file, or be
 * reused by DeviceTests. The tests cover mapping of single rows into models and DataTables, list
 * order, the ASR500 filter, FM server nodes and settings, POS linkage, reads from the cache after
 * DBDataTable.Load, and reads through a connection name given to the constructor or to
 * SetConnection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class EquipmentTests : DbTest
    {
        /// <summary>
        /// The password is stored encrypted as "pw" plus the id, so equipment 2 is expected to read
        /// back "pw2"; the IP address is built in SQL from the id. Only the first summer-on time
        /// and the first terminal slot are set, so the other such columns stay NULL.
        /// </summary>
        internal static void AddEquipment(Action<string, object[]> db, int id, DBEquipmentType type, string name, string catalog = "WV")
        {
            db("INSERT INTO T_MEQUIPMENT (EQUIPMENT_ID, EQUIPMENT_TYPE, EQUIPMENT_NAME, CATALOG_NAME, IP_ADDRESS, USE_HTTP_FLG, EQUIPMENT_LOGIN_PASS, SUMMER_ON_DATETIME1, TERMINAL1_CAM1_64) VALUES (@p0, @p1, @p2, @p3, '192.0.2.' || @p0, 1, @p4, @p5, @p6)",
                new object[] { id, (int)type, name, catalog, Encrypt("pw" + id), new DateTime(2026, 3, 29, 1, 0, 0), 5L });
        }

        /// <summary>
        /// Every camera gets pan-tilt type 2, and channel 1 unless one is given.
        /// </summary>
        internal static void AddCamera(Action<string, object[]> db, int id, int equipmentId, string name, int channel = 1)
        {
            db("INSERT INTO T_MCAMERA (CAMERA_ID, EQUIPMENT_ID, CAMERA_NAME, CHANNEL_ID, PAN_TILT_TYPE) VALUES (@p0, @p1, @p2, @p3, 2)", new object[] { id, equipmentId, name, channel });
        }

        /// <summary>
        /// Cameras are named so that their name order (Alpha on equipment 3, Zulu on equipment 1)
        /// runs opposite to equipment id order; two recorders with different catalog names exercise
        /// the ASR500 filter.
        /// </summary>
        private void AddSystem()
        {
            AddEquipment(Db, 1, DBEquipmentType.Camera, "cam-z");
            AddEquipment(Db, 2, DBEquipmentType.Recorder, "rec", "ASR500");
            AddEquipment(Db, 3, DBEquipmentType.Camera, "cam-a");
            AddEquipment(Db, 4, DBEquipmentType.FMServer, "fm");
            AddEquipment(Db, 5, DBEquipmentType.POS, "pos");
            AddEquipment(Db, 6, DBEquipmentType.Recorder, "rec2", "ND400");
            AddCamera(Db, 11, 1, "Zulu");
            AddCamera(Db, 12, 3, "Alpha");
        }

        [Fact]
        public void ReadOneEquipmentAsTableAndModel()
        {
            AddSystem();
            using (EquipmentInfo info = new EquipmentInfo())
            {
                EquipmentModel model;
                // The model overload decrypts the password, reads flag 1 as true and maps NULL
                // columns to null.
                Assert.Equal(0, info.GetEquipmentInfo(2, out model));
                Assert.Equal("rec", model.EquipmentName);
                Assert.Equal("pw2", model.EquipmentLoginPass);
                Assert.True(model.UseHttpFlag);
                Assert.Equal(new DateTime(2026, 3, 29, 1, 0, 0), model.SummerOnDateTime1);
                Assert.Null(model.SummerOffDateTime1);
                Assert.Equal(5L, model.Terminal1Camera164);
                Assert.Null(model.Terminal2Camera164);

                DataTable table;
                Assert.Equal(0, info.GetEquipmentInfo(5, out table));
                // The DataTable overload keeps the raw columns by name.
                Assert.Equal("pos", Assert.Single(table.Select())["EQUIPMENT_NAME"]);

                // Both overloads reject equipment id 0 with an exception.
                Assert.Throws<ArgumentException>(() => info.GetEquipmentInfo(0, out model));
                Assert.Throws<ArgumentException>(() => info.GetEquipmentInfo(0, out table));
            }
        }

        [Fact]
        public void EquipmentListInTypeOrderWithCamerasByName()
        {
            AddSystem();
            AddEquipment(Db, 7, DBEquipmentType.Camera, "cam-none");
            using (EquipmentInfo info = new EquipmentInfo())
            {
                Collection<EquipmentModel> list;
                Assert.Equal(0, info.GetEquipmentList(out list));
                // Recorders come first, then cameras, FM server and POS. Camera equipment is
                // ordered by camera name: cam-none has no camera row and leads, then cam-a (Alpha)
                // and cam-z (Zulu), which is the reverse of their ids 3 and 1.
                Assert.Equal(new[] { "rec", "rec2", "cam-none", "cam-a", "cam-z", "fm", "pos" }, list.Select(e => e.EquipmentName));

                // Only equipment whose catalog name is ASR500 is returned, so rec2 with ND400 is
                // left out.
                Assert.Equal(0, info.GetASR500EquipmentList(out list));
                Assert.Equal("rec", Assert.Single(list).EquipmentName);
            }
        }

        [Fact]
        public void EquipmentListFromLoadedDBDataTable()
        {
            AddSystem();
            // Load fills the static cache; the following UPDATE changes only the file, so reads
            // from the cache still see 'Alpha'.
            DBDataTable.Load();
            Db("UPDATE T_MCAMERA SET CAMERA_NAME = 'Zz' WHERE CAMERA_ID = 12");
            using (EquipmentInfo info = new EquipmentInfo())
            {
                Collection<EquipmentModel> list;
                info.GetEquipmentList(out list);
                // Were names read from the file, camera 12 would be 'Zz' and sort after 'Zulu'
                // ('u' is before 'z'), giving cam-z, cam-a; the expected cam-a, cam-z shows the
                // cached names are used.
                Assert.Equal(new[] { "cam-a", "cam-z" }, list.Where(e => e.EquipmentType == 1).Select(e => e.EquipmentName));
            }
            Collection<CameraModel> cameras;
            DBDataTable.GetCameraList(3, out cameras);
            // The camera list for equipment 3 still has the cached name.
            Assert.Equal("Alpha", Assert.Single(cameras).CameraName);
            DataTable table;
            DBDataTable.GetCameraInfo(11, out table);
            // Camera info for camera 11 is read from the cache as well.
            Assert.Equal("Zulu", table.Rows[0]["CAMERA_NAME"]);
        }

        [Fact]
        public void FMServerNodesSettingsAndIP()
        {
            AddSystem();
            // Columns are equipment id, node sequence, node name and IP address; node 2 is
            // inserted first so the result shows ordering by sequence.
            Db("INSERT INTO T_MFMSERVER_NODE VALUES (4, 2, 'node-b', '198.51.100.2'), (4, 1, 'node-a', '198.51.100.1')");
            // Columns are equipment id, then the values returned in ppInfo, ppName, enc and key.
            Db("INSERT INTO T_MFMSERVER_SETTING VALUES (4, 1, 'face', 1, 'key')");
            using (EquipmentInfo info = new EquipmentInfo())
            {
                List<string> nodes; int ppInfo; string ppName; int enc; string key;
                Assert.Equal(0, info.GetFMServerNodeList(4, out nodes, out ppInfo, out ppName, out enc, out key));
                Assert.Equal(new[] { "node-a", "node-b" }, nodes);
                Assert.Equal((1, "face", 1, "key"), (ppInfo, ppName, enc, key));

                string ip;
                info.GetFMServerIP(4, 2, out ip);
                Assert.Equal("198.51.100.2", ip);
                // Node 3 does not exist, so the IP is expected to be an empty string rather than
                // null; the return code is not checked.
                info.GetFMServerIP(4, 3, out ip);
                Assert.Equal("", ip);
            }
        }

        [Fact]
        public void POSLinkageMarksMissingCameras()
        {
            AddSystem();
            // Columns are POS equipment id, device id, device type and camera id; camera 99 is not
            // in T_MCAMERA.
            Db("INSERT INTO T_MPOS_LINKAGE VALUES (5, 1, 7, 11), (5, 2, 8, 99)");
            using (EquipmentInfo info = new EquipmentInfo())
            {
                List<POSLinkageCameraModel> links;
                Assert.Equal(0, info.GetPOSInfo(5, out links));
                // A link whose camera is missing keeps its device fields and is reported with
                // camera id -1.
                Assert.Equal(new[] { (11, 1, 7), (-1, 2, 8) }, links.Select(l => (l.CameraID, l.DeviceID, l.DeviceType)));
            }
        }

        [Fact]
        public void CamerasByEquipmentAllAndById()
        {
            AddSystem();
            // The camera password and frame rate are set on camera 12, and the HTTP port on its
            // equipment row 3, so the model must combine both tables.
            Db("UPDATE T_MCAMERA SET CAMERA_LOG_PASS = @p0, FRAME_RATE = 7.5 WHERE CAMERA_ID = 12", Encrypt("camPw"));
            Db("UPDATE T_MEQUIPMENT SET HTTP_PORT_NO = 8001 WHERE EQUIPMENT_ID = 3");
            using (Camera camera = new Camera())
            {
                Collection<CameraModel> cameras;
                // Only equipment 1's camera is returned; the return code is not checked here.
                camera.GetCameraList(1, out cameras);
                Assert.Equal("Zulu", Assert.Single(cameras).CameraName);
                camera.GetCameraList(out cameras);
                Assert.Equal(new[] { 11, 12 }, cameras.Select(c => c.CameraId));

                CameraModel model;
                Assert.Equal(0, camera.GetCameraInfo(12, out model));
                // CatalogName comes from the equipment row, the other values from the camera row.
                Assert.Equal((3, "Alpha", "WV", 2), (model.EquipmentId, model.CameraName, model.CatalogName, model.PanTiltType));
                Assert.Equal(("camPw", 8001, 7.5f), (model.CameraLogPass, model.HttpPortNo, model.FrameRate));
                // Camera 99 has no row, so the result is 1.
                Assert.Equal(1, camera.GetCameraInfo(99, out model));

                DataTable table;
                using (SQLiteDBConnection conn = new SQLiteDBConnection("Default"))
                {
                    // This overload runs on the caller's connection; the filled table stays usable
                    // after that connection is disposed.
                    camera.GetCameraInfo(11, out table, conn);
                }
                Assert.Equal("Zulu", table.Rows[0]["CAMERA_NAME"]);
                // Converted so that the check does not depend on which boxed integer type the
                // table holds.
                Assert.Equal(1L, Convert.ToInt64(table.Rows[0]["CHANNEL_ID"]));
            }
        }

        [Fact]
        public void ReadsThroughANamedConnection()
        {
            AddSystem();
            // Registers a third name pointing at its own database built from the main schema.
            SQLiteDBConnection.SetConnectionString("Other", CreateDatabase(Path.Combine(Folder, "other.db"), "ASDB.sql"));
            // The lambda adapts Exec to the delegate shape so the row goes into other.db and not
            // asdb.db.
            AddEquipment((sql, args) => Exec(SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "other.db")), sql, args), 1, DBEquipmentType.Camera, "other-cam");
            AddCamera((sql, args) => Exec(SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "other.db")), sql, args), 21, 1, "Other");
            // FM node 4 exists only in other.db, so finding it proves the lookup used the named
            // connection.
            Exec(SQLiteDBConnection.BuildConnectionString(Path.Combine(Folder, "other.db")), "INSERT INTO T_MFMSERVER_NODE VALUES (4, 1, 'other-node', '198.51.100.9')");
            using (EquipmentInfo info = new EquipmentInfo("Other"))
            {
                Collection<EquipmentModel> list;
                info.GetEquipmentList(out list);
                // The main file holds the full seeded system, so a single result shows the list
                // came from other.db.
                Assert.Equal("other-cam", Assert.Single(list).EquipmentName);

                List<string> nodes; int ppInfo; string ppName; int enc; string key; string ip;
                info.GetFMServerNodeList(4, out nodes, out ppInfo, out ppName, out enc, out key);
                Assert.Equal("other-node", Assert.Single(nodes));
                info.GetFMServerIP(4, 1, out ip);
                Assert.Equal("198.51.100.9", ip);
            }
            using (EquipmentInfo info = new EquipmentInfo())
            {
                // SetConnection switches an already constructed instance to another named
                // connection.
                info.SetConnection("Other");
                DataTable table;
                info.GetEquipmentInfo(1, out table);
                Assert.Equal("other-cam", table.Rows[0]["EQUIPMENT_NAME"]);
            }
            using (Camera camera = new Camera())
            {
                camera.SetConnection("Other");
                CameraModel model;
                camera.GetCameraInfo(21, out model);
                Assert.Equal("Other", model.CameraName);
            }
        }
    }
}
