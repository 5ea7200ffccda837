/*
 * Three plain setting rows with no logic, each member an auto-property: an alarm linked to a
 * camera group, the LDAP connection and a PC-MOR area.
 */
namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>An alarm of a camera linked to a camera group.</summary>
    public class AlarmLinkageModel
    {
        public int AlarmLinkageID { get; set; }
        public int CameraID { get; set; }
        public int AlarmType { get; set; }
        public int GroupSeq { get; set; }
    }

    /// <summary>The Active Directory (LDAP) connection setting.</summary>
    public class ADConnectModel
    {
        public int ActiveDirectoryID { get; set; }
        public bool DirectroryServiceFlag { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// Port is a string, unlike the int port numbers elsewhere, so numeric use has to parse it
        /// first.
        /// </summary>
        public string Port { get; set; }
        public int Schema { get; set; }
        public string BaseDN { get; set; }
        public string LogonUser { get; set; }
        public string LogonPassword { get; set; }
    }

    /// <summary>A PC-MOR area of a camera.</summary>
    public class PCMORSettingModel
    {
        public int CameraID { get; set; }
        public int AreaNo { get; set; }
        public string AreaName { get; set; }
        /// <summary>
        /// Position and size are doubles, as in CroppingInfoModel.
        /// </summary>
        public double RatePosX { get; set; }
        public double RatePosY { get; set; }
        public double RateWidth { get; set; }
        public double RateHeight { get; set; }
    }
}
