namespace Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel
{
    /// <summary>The external device setting shared by all alarms.</summary>
    public class ExDeviceSetting
    {
        public bool ExDeviceUsed { get; set; }
        public string IPAddress { get; set; }
        public int PortNo { get; set; }
        public int ExDeviceType { get; set; }
    }
}
