/*
 * One flat row of system-wide settings with no logic; every member is an auto-property at its
 * type's default until set. Related values sit as numbered siblings instead of arrays, such as
 * StartGroupSeq with StartGroupSeq1 to StartGroupSeq3 and LiveMonitorMax with LiveMonitor1Max to
 * LiveMonitor3Max. Code that handles each monitor therefore names each property.
 */
namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>
    /// The system setting row.
    /// </summary>
    public class SystemSettingModel
    {
        public int ManagementSeq { get; set; }
        public bool AutoLogOnFlag { get; set; }
        public int AuthenticationFlag { get; set; }
        /// <summary>
        /// LimitDaysFlag and LimitDays are stored apart, so a day count survives while the flag is
        /// false.
        /// </summary>
        public bool LimitDaysFlag { get; set; }
        public int AutoLogOnUserSeq { get; set; }
        public int LimitDays { get; set; }
        public bool AutoLiveSwitchFlag { get; set; }
        public int AutoLiveSwitchType { get; set; }
        public int AutoLiveScreenCount { get; set; }
        public int AutoRetTime { get; set; }
        public bool TroubleDispFlag { get; set; }
        /// <summary>
        /// A new instance has null proxy addresses and port 0 for both proxies.
        /// </summary>
        public string HttpProxyAddress { get; set; }
        public int HttpProxyPortNo { get; set; }
        public string FtpProxyAddress { get; set; }
        public int FtpProxyPortNo { get; set; }
        public bool FtpMode { get; set; }
        public bool OriginalAlarmReceptionFlag { get; set; }
        public int OriginalPortNo { get; set; }
        /// <summary>
        /// LogAutoDelFlag and LogSaveDays pair the same way as LimitDaysFlag and LimitDays.
        /// </summary>
        public bool LogAutoDelFlag { get; set; }
        public int LogSaveDays { get; set; }
        public bool MonitorUseFlag { get; set; }
        public int StartMonitorStatus { get; set; }
        public int StartGroupSeq { get; set; }
        public int StartGroupSeq1 { get; set; }
        public int StartGroupSeq2 { get; set; }
        public int StartGroupSeq3 { get; set; }
        public int StartSequenceSeq { get; set; }
        public int StartSequenceSeq1 { get; set; }
        public int StartSequenceSeq2 { get; set; }
        public int StartSequenceSeq3 { get; set; }
        public int SequenceInterval { get; set; }
        public bool ControlUseFlag { get; set; }
        /// <summary>
        /// ComportNo is a string, unlike the int numbers around it.
        /// </summary>
        public string ComportNo { get; set; }
        public int ReceptionFrameRate { get; set; }
        public bool AlarmDispFlag { get; set; }
        public bool CameraTitleUseFlag { get; set; }
        public int CameraTitleFontSize { get; set; }
        public int CameraTitlePosition { get; set; }
        public int OpeMonitorMax { get; set; }
        public int LiveMonitorMax { get; set; }
        public int LiveMonitor1Max { get; set; }
        public int LiveMonitor2Max { get; set; }
        public int LiveMonitor3Max { get; set; }
        public int AlarmSoundOutStatus { get; set; }
        public int TroubleSoundOutStatus { get; set; }
        public bool AutoFSMonitorSwitchFlg { get; set; }
        public bool FSMAgeGenderEnable { get; set; }
        public bool CautionFaceListEnable { get; set; }
        public bool AlarmDeleteDialogEnable { get; set; }
        public bool TimelinePannelDisp { get; set; }
        public bool LocalTLServerEnable { get; set; }
        /// <summary>
        /// A plain int with no unit given here.
        /// </summary>
        public int LocalTLServerRetentionPeriod { get; set; }
        public string TLServerIpAddress { get; set; }
        public bool PcMorDispTextFlag { get; set; }
        public int PcMorDispTextPosition { get; set; }
    }
}
