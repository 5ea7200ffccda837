/*
 * Tests for the AsDB classes that read and write audio extraction settings, per-target hierarchies
 * and sequence lists. The tests that need data seed rows with SQL INSERT statements, then check
 * what the info classes return. The Get methods are expected to return 1 when nothing is stored
 * and 0 once data exists. The sequence tests share one seeding helper and one assertion helper, so
 * a cached read and a fresh database read can be checked against the same expected shape.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class AudioSequenceTests : DbTest
    {
        [Fact]
        public void ExtractionAudioSavedAndReadByCameraThenGroup()
        {
            using (ExtractionAudioInfo info = new ExtractionAudioInfo())
            {
                Dictionary<int, Dictionary<int, ExtractionAudioModel>> read;
                // On an empty table the read returns 1, so this case is checked before anything is
                // written.
                Assert.Equal(1, info.GetExtractionAudioInfo(out read));

                info.SetExtractionAudioInfo(new Dictionary<int, Dictionary<int, ExtractionAudioModel>>
                {
                    { 1, new Dictionary<int, ExtractionAudioModel> {
                        { 10, new ExtractionAudioModel { CameraID = 1, GroupSeqID = 10, ExtractionAudioEnable01 = true, MicVolume = 3 } },
                        { 11, new ExtractionAudioModel { CameraID = 1, GroupSeqID = 11, ExtractionAudioHorizontal02 = 45 } } } },
                });
                // The second write covers camera 1, group 10 again and adds camera 2. Group 11 is
                // not part of it.
                info.SetExtractionAudioInfo(new Dictionary<int, Dictionary<int, ExtractionAudioModel>>
                {
                    { 1, new Dictionary<int, ExtractionAudioModel> { { 10, new ExtractionAudioModel { CameraID = 1, GroupSeqID = 10, ExtractionAudioEnable02 = true, MicVolume = 5 } } } },
                    { 2, new Dictionary<int, ExtractionAudioModel> { { 10, new ExtractionAudioModel { CameraID = 2, GroupSeqID = 10, VoiceClear = 1 } } } },
                });

                // Once rows exist the return code drops to 0.
                Assert.Equal(0, info.GetExtractionAudioInfo(out read));
                Assert.Equal(new[] { 1, 2 }, read.Keys.OrderBy(k => k));
                ExtractionAudioModel updated = read[1][10];
                // ExtractionAudioEnable01 was true after the first write and false after the
                // second, so a write replaces the whole row for its camera and group rather than
                // merging fields.
                Assert.False(updated.ExtractionAudioEnable01);
                Assert.True(updated.ExtractionAudioEnable02);
                Assert.Equal(5, updated.MicVolume);
                // Group 11 keeps its value because the second write left it out, so missing
                // entries are not deleted.
                Assert.Equal(45, read[1][11].ExtractionAudioHorizontal02);
                Assert.Equal(1, read[2][10].VoiceClear);
            }
        }

        [Fact]
        public void HierarchyOfOneTarget()
        {
            // The rows whose first value is 2 belong to another target, and the read for target 1
            // must leave them out.
            Db("INSERT INTO T_MHIERARCHY_SETTING VALUES (1, 1, 0, 'Site', 1), (1, 2, 1, 'Floor', 1), (2, 1, 0, 'Other', 1)");
            // The camera rows are inserted as 11 then 12, so the expected order 12, 11 shows that
            // the read does not follow insertion order.
            Db("INSERT INTO T_MHIERARCHY_CAMERA VALUES (1, 2, 11, 2), (1, 2, 12, 1), (2, 1, 13, 1)");
            using (HierarchyInfo info = new HierarchyInfo())
            {
                List<HierarchySettingModel> settings;
                List<HierarchyCameraModel> cameras;
                Assert.Equal(0, info.GetHierarchyInfo(1, out settings, out cameras));
                Assert.Equal(new[] { "Site", "Floor" }, settings.Select(s => s.HierarchyName));
                Assert.Equal(1, settings[1].ParentID);
                Assert.Equal(new[] { 12, 11 }, cameras.Select(c => c.CameraID));
            }
        }

        /// <summary>
        /// Day (ID 2) holds camera groups 100 and 200, and Night (ID 1) holds only group 200. Group
        /// 100, Quad, has 4 areas, with camera 11 in area 1 and camera 12 in area 3.
        /// </summary>
        private void AddSequences()
        {
            EquipmentTests.AddEquipment(Db, 1, DBEquipmentType.Camera, "cam");
            EquipmentTests.AddCamera(Db, 11, 1, "North");
            EquipmentTests.AddCamera(Db, 12, 1, "South", 2);
            Db("INSERT INTO T_MSEQUENCE_GRP VALUES (1, 'Night'), (2, 'Day')");
            Db("INSERT INTO T_MCAMERA_GRP VALUES (100, 'Quad', 4), (200, 'Single', 1)");
            Db("INSERT INTO T_MSEQUENCE_GRP_INFO VALUES (2, 1, 100), (2, 2, 200), (1, 1, 200)");
            Db("INSERT INTO T_MCAMERA_GRP_INFO VALUES (100, 1, 11), (100, 3, 12), (200, 1, 12)");
        }

        private static void AssertSequences(Collection<SequenceListModel> list, string southName)
        {
            // Day comes before Night even though its ID is higher.
            Assert.Equal(new[] { "Day", "Night" }, list.Select(s => s.SequenceName));
            Assert.Equal(new[] { 100, 200 }, list[0].SeqCameraGroupData.Select(g => g.GroupSeq));
            CameraGroupModel quad = list[0].SeqCameraGroupData[0];
            Assert.Equal(4, quad.CameraGroupData.Count);
            // Quad is padded to its area count of 4. The slots with no camera come back with
            // AreaNo 0.
            Assert.Equal(new[] { 1, 0, 3, 0 }, quad.CameraGroupData.Select(d => d.AreaNo));
            Assert.Equal("North", quad.CameraGroupData[0].CameraName);
            // The South name is a parameter, so one check serves both the cached read and the
            // fresh read.
            Assert.Equal(southName, quad.CameraGroupData[2].CameraName);
            // The trailing 2 passed for South in AddCamera comes back here as ChannelId 2.
            Assert.Equal(2, quad.CameraGroupData[2].ChannelId);
            Assert.Equal(12, Assert.Single(Assert.Single(list[1].SeqCameraGroupData).CameraGroupData).CameraId);
        }

        [Fact]
        public void SequenceListFromDatabase()
        {
            AddSequences();
            using (SequenceList sequences = new SequenceList())
            {
                Collection<SequenceListModel> list;
                Assert.Equal(0, sequences.GetSequenceList(out list));
                AssertSequences(list, "South");
            }
        }

        [Fact]
        public void SequenceListFromLoadedDBDataTableUnlessSetting()
        {
            AddSequences();
            // The load takes a snapshot before the rename below.
            DBDataTable.Load();
            Db("UPDATE T_MCAMERA SET CAMERA_NAME = 'Renamed' WHERE CAMERA_ID = 12");
            using (SequenceList sequences = new SequenceList())
            {
                Collection<SequenceListModel> list;
                // With false, the list comes from the loaded tables, so the old name South still
                // shows.
                sequences.GetSequenceList(out list, false);
                AssertSequences(list, "South");
                // With true, the list is read from the database and picks up the rename.
                sequences.GetSequenceList(out list, true);
                AssertSequences(list, "Renamed");
            }
        }

        [Fact]
        public void NoSequencesGivesOne()
        {
            using (SequenceList sequences = new SequenceList())
            {
                Collection<SequenceListModel> list;
                Assert.Equal(1, sequences.GetSequenceList(out list));
                // With no sequences the code is 1, and the out list is still set to an empty
                // collection rather than null.
                Assert.Empty(list);
            }
        }
    }
}
