/*
 * Plain camera row with no logic: each member is an auto-property holding its type's default (0,
 * 0.0, false or null) until a caller sets it. The connection fields (address, ports, login) sit on
 * the camera as well as on EquipmentModel, and EquipmentId names the equipment whose CameraList
 * can hold this camera.
 */
namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>
    /// A camera (or a network mic's channel) with its equipment's connection data.
    /// </summary>
    public class CameraModel
    {
        public int CameraId { get; set; }
        public string CameraName { get; set; }
        public int ChannelId { get; set; }
        /// <summary>
        /// Matches EquipmentModel.EquipmentId of the owning equipment; nothing here keeps the two
        /// in step.
        /// </summary>
        public int EquipmentId { get; set; }
        public string CatalogName { get; set; }
        public string DispCatalogName { get; set; }
        public int EncChannelId { get; set; }
        public string VersionNo { get; set; }
        public string CameraLogId { get; set; }
        public string CameraLogPass { get; set; }
        public string IPAddress { get; set; }
        public int HttpPortNo { get; set; }
        public int FtpPortNo { get; set; }
        public int GetTarget { get; set; }
        public int PanTiltType { get; set; }
        public int TimeZone { get; set; }
        public int ResolutionType { get; set; }
        /// <summary>
        /// The only float here; the other numeric settings are ints.
        /// </summary>
        public float FrameRate { get; set; }
        public int CompressType { get; set; }
        public int AudioBitrate { get; set; }
        public int AudionInterval { get; set; }
        public int StreamType { get; set; }
        public int InternetModeType { get; set; }
        public int AutoTracking { get; set; }
        public int FourStreamMode { get; set; }
        public string FourStreamChName { get; set; }
        public int Mikami { get; set; }
        public bool PCMOREnableFlag { get; set; }
        public int PCMORInitialLearn { get; set; }
        public int PCMORNormalLearn { get; set; }
    }
}
