namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>A camera linked to a POS device.</summary>
    public class POSLinkageCameraModel
    {
        public int CameraID { get; set; }
        public int DeviceID { get; set; }
        public int DeviceType { get; set; }
    }
}
