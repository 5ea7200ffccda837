/*
 * Tests for the camera setting classes in AsDB: cropping ROIs, cropping resolution and type,
 * fisheye crop data, aux names and presets. Most tests write twice with the same key and then read
 * back, showing that a Set updates a matching row and inserts a new one. The preset test uses
 * SqlPresetInfo as a command object: inputs are set through properties, one of its methods is
 * handed to SQLiteDBConnection.ExecTransCommand, and the output is read from PresetInfo or Result.
 */
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace Lorvolin.Bus.Asx.Logic.AsDB.Tests
{
    public class CameraSettingTests : DbTest
    {
        [Fact]
        public void CroppingRoisAreInsertedUpdatedAndReadByType()
        {
            using (CroppingInfo info = new CroppingInfo())
            {
                info.SetCroppingSettingInfoList(new List<CroppingInfoModel>
                {
                    new CroppingInfoModel { CameraID = 1, CroppingType = 2, RoiNo = 1, RatePosX = 0.1, RatePosY = 0.2, RateWidth = 0.3, RateHeight = 0.4 },
                    new CroppingInfoModel { CameraID = 1, CroppingType = 3, RoiNo = 1, RatePosX = 0.5 },
                });
                // Same camera, type and ROI number as before, so this changes the existing type-2
                // row.
                info.SetCroppingSettingInfoList(new List<CroppingInfoModel>
                {
                    new CroppingInfoModel { CameraID = 1, CroppingType = 2, RoiNo = 1, RatePosX = 0.6, RatePosY = 0.2, RateWidth = 0.3, RateHeight = 0.4 },
                });

                List<CroppingInfoModel> rois;
                // Only type 2 is asked for, so the type-3 ROI written earlier must not appear.
                Assert.Equal(0, info.GetCroppingSettingInfoList(out rois, 2));
                CroppingInfoModel roi = Assert.Single(rois);
                // The doubles are compared to 5 decimal places. The value 0.6 proves that the row
                // was updated in place.
                Assert.Equal(0.6, roi.RatePosX, 5);
                Assert.Equal(0.4, roi.RateHeight, 5);
                Assert.Equal((short)2, roi.CroppingType);
            }
        }

        [Fact]
        public void CroppingResolution()
        {
            using (CroppingResolution resolution = new CroppingResolution())
            {
                int type;
                // A camera with no resolution row gives false and a type of -1.
                Assert.False(resolution.JudgeAndGetCroppingType(5, out type));
                Assert.Equal(-1, type);

                resolution.SetCroppingResolution(new CroppingResolutionModel { CameraID = 5, ResolutionWidth = 1920, ResolutionHeight = 1080, CroppingType = 1 });
                Assert.True(resolution.JudgeCroppingResolutionExist(5, 1920, 1080));
                Assert.False(resolution.JudgeCroppingResolutionExist(5, 1280, 720));

                // A second Set for camera 5 with a new size makes 1280x720 known and sets the type
                // to 2.
                resolution.SetCroppingResolution(new CroppingResolutionModel { CameraID = 5, ResolutionWidth = 1280, ResolutionHeight = 720, CroppingType = 2 });
                Assert.True(resolution.JudgeCroppingResolutionExist(5, 1280, 720));
                Assert.True(resolution.JudgeAndGetCroppingType(5, out type));
                Assert.Equal(2, type);

                // type -1 on an existing row changes only the type
                resolution.SetCroppingResolution(new CroppingResolutionModel { CameraID = 5, ResolutionWidth = 640, ResolutionHeight = 480, CroppingType = -1 });
                // The stored size is still 1280x720 even though 640x480 was passed.
                Assert.True(resolution.JudgeCroppingResolutionExist(5, 1280, 720));

                // SetCroppingType uses only CameraID and CroppingType. The next lines show the
                // type becomes 3 while the stored size stays 1280x720.
                resolution.SetCroppingType(new CroppingResolutionModel { CameraID = 5, CroppingType = 3 });
                Assert.True(resolution.JudgeAndGetCroppingType(5, out type));
                Assert.Equal(3, type);
                Assert.True(resolution.JudgeCroppingResolutionExist(5, 1280, 720));
            }
        }

        [Fact]
        public void FishEyeCrop()
        {
            using (FishEyeCropInfo info = new FishEyeCropInfo())
            {
                Assert.False(info.CheckFishEyeCropInfo(7));
                FishEyeCropInfoModel model = new FishEyeCropInfoModel { CameraID = 7, PanoramaStartAngle = 90, WPanoramaUpsideDown = 1, WPanoramaStartAngle = 1.5 };
                // The test writes straight into Crop1PtzPos and Crop4PtzPos, so a new model must
                // already hold these position arrays.
                model.Crop1PtzPos[0].PosZ = 3;
                model.Crop4PtzPos[3].PosX = 4;
                info.SetFishEyeCropInfoList(new List<FishEyeCropInfoModel> { model });
                model.PanoramaStartAngle = 180;
                // The same model is saved again with a new angle. Assert.Single below shows this
                // updates the camera 7 row instead of adding a second one.
                info.SetFishEyeCropInfoList(new List<FishEyeCropInfoModel> { model });

                List<FishEyeCropInfoModel> read;
                info.GetFishEyeCropInfoList(7, out read);
                FishEyeCropInfoModel back = Assert.Single(read);
                Assert.Equal(3, back.Crop1PtzPos[0].PosZ);
                Assert.Equal(4, back.Crop4PtzPos[3].PosX);
                Assert.Equal(180, back.PanoramaStartAngle);
                // The fractional angle 1.5 survives the round trip.
                Assert.Equal(1.5, back.WPanoramaStartAngle);
                Assert.True(info.CheckFishEyeCropInfo(7));

                // Delete is keyed by camera only, and afterwards the check returns false.
                info.DeleteFishEyeCropInfo(7);
                Assert.False(info.CheckFishEyeCropInfo(7));
            }
        }

        [Fact]
        public void AuxNames()
        {
            using (AuxInfo info = new AuxInfo())
            {
                info.SetAuxList(new List<AuxInfoModel> { new AuxInfoModel { CameraID = 3, AuxID = 1, AuxName = "Light" }, new AuxInfoModel { CameraID = 3, AuxID = 2, AuxName = "Door" } });
                // Only AuxID 1 is written here, so it is renamed to Lamp while Door (AuxID 2)
                // stays.
                info.SetAuxList(new List<AuxInfoModel> { new AuxInfoModel { CameraID = 3, AuxID = 1, AuxName = "Lamp" } });

                List<AuxInfoModel> list;
                info.GetAuxInfoList(3, out list);
                Assert.Equal(new[] { "Lamp", "Door" }, list.ConvertAll(a => a.AuxName));
                Assert.True(info.CheckAuxInfo(3, 2));
                Assert.False(info.CheckAuxInfo(3, 3));

                // The delete takes just the camera ID and clears every aux row for camera 3.
                info.DeleteAuxInfo(3);
                info.GetAuxInfoList(3, out list);
                Assert.Empty(list);
            }
        }

        [Fact]
        public void PresetsThroughExecTransCommand()
        {
            using (SqlPresetInfo sql = new SqlPresetInfo())
            {
                sql.PresetInfo = new List<PresetInfoModel> { new PresetInfoModel { CameraID = 4, PresetID = 1, PresetName = "Gate" } };
                // The 0 and 1000 passed to ExecTransCommand are the same in every call in this
                // test.
                SQLiteDBConnection.ExecTransCommand(sql.SetPresetInfo, 0, 1000);
                sql.PresetInfo = new List<PresetInfoModel> { new PresetInfoModel { CameraID = 4, PresetID = 1, PresetName = "Gate 2" } };
                // The same camera and preset key is written again, so the name is replaced rather
                // than a second preset being added.
                SQLiteDBConnection.ExecTransCommand(sql.SetPresetInfo, 0, 1000);

                sql.CameraID = 4;
                // GetPresetInfo reads the presets for the camera in CameraID and puts them in
                // PresetInfo.
                SQLiteDBConnection.ExecTransCommand(sql.GetPresetInfo, 0, 1000);
                Assert.Equal("Gate 2", Assert.Single(sql.PresetInfo).PresetName);

                sql.PresetID = 1;
                SQLiteDBConnection.ExecTransCommand(sql.CheckPresetInfo, 0, 1000);
                // Result is 0 for a preset that exists and -2 for one that does not.
                Assert.Equal(0, sql.Result);
                sql.PresetID = 2;
                SQLiteDBConnection.ExecTransCommand(sql.CheckPresetInfo, 0, 1000);
                Assert.Equal(-2, sql.Result);

                // PresetID is still 2 here, yet preset 1 is gone afterwards, so the delete is not
                // limited to the PresetID value.
                SQLiteDBConnection.ExecTransCommand(sql.DeletePresetInfo, 0, 1000);
                SQLiteDBConnection.ExecTransCommand(sql.GetPresetInfo, 0, 1000);
                Assert.Empty(sql.PresetInfo);
            }
        }
    }
}
