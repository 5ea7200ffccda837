/*
 * Plain per-camera setting rows with no logic, each carrying CameraID to tie it to a camera.
 * FishEyeCropInfoModel is the only one that builds objects of its own: two get-only PtzPos arrays
 * made with each instance.
 */
namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A cropping ROI of a camera.</summary>
    public class CroppingInfoModel
    {
        public int CameraID { get; set; }
        /// <summary>
        /// A short here but an int in CroppingResolutionModel, so copying a value from there needs
        /// an explicit cast, which drops the high bits of values outside -32768 to 32767 in an
        /// unchecked context.
        /// </summary>
        public short CroppingType { get; set; }
        public int RoiNo { get; set; }
        public double RatePosX { get; set; }
        public double RatePosY { get; set; }
        public double RateWidth { get; set; }
        public double RateHeight { get; set; }
    }

    /// <summary>The cropping resolution of a camera.</summary>
    public class CroppingResolutionModel
    {
        public int CameraID { get; set; }
        public int ResolutionWidth { get; set; }
        public int ResolutionHeight { get; set; }
        public int CroppingType { get; set; }
    }

    /// <summary>The fisheye crop positions of a camera.</summary>
    public class FishEyeCropInfoModel
    {
        /// <summary>A PTZ position.</summary>
        public class PtzPos
        {
            public double PosX { get; set; }
            public double PosY { get; set; }
            public double PosZ { get; set; }
        }

        public int CameraID { get; set; }
        /// <summary>
        /// Starts with one PtzPos, and the next line with four, none of them null. With no setter,
        /// callers change the elements in place, and each new instance starts every position at 0,
        /// 0, 0.
        /// </summary>
        public PtzPos[] Crop1PtzPos { get; } = { new PtzPos() };
        public PtzPos[] Crop4PtzPos { get; } = { new PtzPos(), new PtzPos(), new PtzPos(), new PtzPos() };
        public int PanoramaStartAngle { get; set; }
        public int WPanoramaUpsideDown { get; set; }
        public double WPanoramaStartAngle { get; set; }
    }

    /// <summary>An AUX name of a camera.</summary>
    public class AuxInfoModel
    {
        public int CameraID { get; set; }
        public int AuxID { get; set; }
        public string AuxName { get; set; }
    }

    /// <summary>A preset of a camera.</summary>
    public class PresetInfoModel
    {
        public int CameraID { get; set; }
        public int PresetID { get; set; }
        public string PresetName { get; set; }
    }
}
