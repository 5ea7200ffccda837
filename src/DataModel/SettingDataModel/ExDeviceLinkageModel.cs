using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>A camera (and GUID) that a link applies to.</summary>
    public class LinkageCamData
    {
        public int CameraID { get; set; }
        public string GUID { get; set; }
    }

    /// <summary>What an alarm sets off: an external device, a PTZ preset, a buzzer or a mail.</summary>
    public class ExDeviceLinkageModel
    {
        public enum ActionType
        {
            EXTERNAL_DEVICE = 0,
            PTZ_PRESET = 1,
            BUZZER = 2,
            MAIL = 3
        }

        public int ExDeviceLinkageID { get; set; }
        public int EquipmentID { get; set; }
        public int CameraID { get; set; }
        public ActionType Action { get; set; }
        public int ActionTargetID { get; set; }
        public int AlarmType { get; set; }
        public int Category { get; set; }
        public int LightingType { get; set; }
        public int LightingTime { get; set; }
        public int BuzzerType { get; set; }
        public int BuzzerTime { get; set; }
        public int BuzzerType1 { get; set; }
        public int BuzzerType2 { get; set; }
        public int BuzzerType3 { get; set; }
        public int BuzzerType4 { get; set; }
        public int Threshold1 { get; set; }
        public int Threshold2 { get; set; }
        public int Threshold3 { get; set; }
        public int Threshold4 { get; set; }
        public int PTZPreset { get; set; }
        public string BuzzerFilePath { get; set; }
        /// <summary>The link's cameras, by equipment id.</summary>
        public Dictionary<int, List<LinkageCamData>> CamIDList { get; set; } = new Dictionary<int, List<LinkageCamData>>();
        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>The mail settings the link sends with.</summary>
        public List<int> MailSettingList { get; set; } = new List<int>();
    }
}
