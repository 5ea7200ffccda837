/*
 * Serves external-device settings and alarm-linkage rules from a snapshot loaded once in the
 * constructor. The constructor pulls the common device settings and every linkage record through
 * ASDBRemoteObjectManager. It then sorts the records by Action into four lists: external device,
 * PTZ preset, buzzer and mail. GetExDeviceSetting repacks the cached settings into the nested
 * struct. Each of the four lookup methods scans its own list and keeps entries whose alarm type
 * string fits the alarm name. It then applies its own equipment, camera, category or GUID test and
 * returns a copy of the first match, or null. Nothing here reloads the lists, so an existing
 * instance does not see later database changes.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 外部デバイスの情報を取得するためのクラス.
    /// </summary>
    public class ExDeviceInfoModule : IExDeviceInfo, ICommand, IDisposable
    {
        #region define

        /// <summary>
        /// Nested result type handed out by GetExDeviceSetting; as a struct it is returned by
        /// value, so each caller gets its own copy. Inside this class its simple name hides the
        /// ExDeviceSetting type of the ExDeviceSettingModel namespace, which is why the cached
        /// field below is declared with the fully qualified name.
        /// </summary>
        public struct ExDeviceSetting
        {
            /// <summary>
            /// 外部デバイス使用有無
            /// </summary>
            public bool ExDeviceUse;
            /// <summary>
            /// IPアドレス
            /// </summary>
            public string IPAddress;
            /// <summary>
            /// ポート番号
            /// </summary>
            public int PortNo;
            /// <summary>
            /// 外部デバイス種別
            /// </summary>
            public int ExDeviceRow;
        }

        #endregion define

        #region field

        /// <summary>
        /// Cached common settings, filled once by the constructor through the remote ASDB object
        /// and read by GetExDeviceSetting.
        /// </summary>
        private Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel.ExDeviceSetting _exdeviceInfo;
        private SqlExDeviceInfo _sqlExDeviceSetting;

        //list
        private List<ExDeviceLinkageModel> _exDeviceLinkageList;
        /// <summary>
        /// Per-action partitions of the linkage records; each lookup scans its list in load order,
        /// so the first qualifying record loaded wins.
        /// </summary>
        private List<ExDeviceLinkageModel> _ptzPresetLinkageList;
        private List<ExDeviceLinkageModel> _buzzerFileLinkageList;
        private List<ExDeviceLinkageModel> _mailLinkageList;

        #endregion field

        /// <summary>
        /// 生成メソッド
        /// </summary>
        public ExDeviceInfoModule()
        {
            // The four lists must exist before the sorting loop below adds to them, and they stay
            // empty rather than null when no records of a kind are loaded.
            _exDeviceLinkageList = new List<ExDeviceLinkageModel>();
            _ptzPresetLinkageList = new List<ExDeviceLinkageModel>();
            _buzzerFileLinkageList = new List<ExDeviceLinkageModel>();
            _mailLinkageList = new List<ExDeviceLinkageModel>();

            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.ExDeviceInfoModule()");

            _sqlExDeviceSetting = new SqlExDeviceInfo();

            // The constructor has no error handling, so a failure in either remote read propagates
            // out of the constructor.
            ASDBRemoteObjectManager.Instance.ASDB.GetExDeviceSettingInfo(out _exdeviceInfo);

            List<ExDeviceLinkageModel> linkList = new List<ExDeviceLinkageModel>();
            // All linkage records arrive in one call and are distributed below rather than kept as
            // one list.
            ASDBRemoteObjectManager.Instance.ASDB.GetExDeviceLinkageInfo(out linkList);
            foreach (ExDeviceLinkageModel linkInfo in linkList)
            {
                // Records whose Action is none of the four handled types fall through the switch
                // and are dropped, so no lookup can return them.
                switch (linkInfo.Action)
                {
                    case ExDeviceLinkageModel.ActionType.EXTERNAL_DEVICE:
                        _exDeviceLinkageList.Add(linkInfo);
                        break;
                    case ExDeviceLinkageModel.ActionType.PTZ_PRESET:
                        _ptzPresetLinkageList.Add(linkInfo);
                        break;
                    case ExDeviceLinkageModel.ActionType.BUZZER:
                        _buzzerFileLinkageList.Add(linkInfo);
                        break;
                    case ExDeviceLinkageModel.ActionType.MAIL:
                        _mailLinkageList.Add(linkInfo);
                        break;
                }
            }
        }

        /// <summary>
        /// リソース解放メソッド
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup and tells the garbage collector that no finalizer pass is
            // needed for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソース解放メソッド
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Clearing the field after disposing makes repeated Dispose calls do nothing; with
            // disposing false nothing is released.
            if (disposing && _sqlExDeviceSetting != null)
            {
                _sqlExDeviceSetting.Dispose();
                _sqlExDeviceSetting = null;
            }
        }

        /// <summary>
        /// 外部デバイス情報を取得する.
        /// </summary>
        public virtual ExDeviceSetting GetExDeviceSetting()
        {
            // A fresh struct is built from the cached settings on every call, with no database
            // access; ExDeviceRow is filled from ExDeviceType.
            ExDeviceSetting deviceInfo = new ExDeviceSetting();

            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetExDeviceSetting()");
            // 共通で利用する外付けデバイス情報
            deviceInfo.ExDeviceUse = _exdeviceInfo.ExDeviceUsed;
            deviceInfo.IPAddress = _exdeviceInfo.IPAddress;
            deviceInfo.PortNo = _exdeviceInfo.PortNo;
            deviceInfo.ExDeviceRow = _exdeviceInfo.ExDeviceType;
            return deviceInfo;
        }

        /// <summary>
        /// 外部デバイスアラーム情報を取得する.
        /// </summary>
        public virtual ExDeviceLinkageModel GetExDeviceAlarmInfo(int equipmentID, int cameraID, string alarmName, int category)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetExDeviceAlarmInfo() : equipmentID = " + equipmentID + ", cameraID = " + cameraID + ", alarmName = " + alarmName + ", category = " + category);
            ExDeviceLinkageModel linkModel = null;

            foreach (ExDeviceLinkageModel linkInfo in _exDeviceLinkageList)
            {
                // An entry qualifies on alarm type when its type string occurs inside alarmName,
                // or when the string is exactly "ALL". The != "" test is needed because
                // String.Contains of an empty string is true, so an empty type string would
                // otherwise match every alarm. For example, a type string "MOTION" matches
                // alarmName "MOTION DETECT", while "ALL" matches any name. alarmName must not be
                // null, or Contains throws.
                if ((alarmName.Contains(AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType)) && AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) != "")
                    || AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) == "ALL")
                {
                    bool checkMatching = false;
                    // With category 0 the match is by device: the equipment ID must be equal, and
                    // a stored CameraID of 0 acts as a wildcard for any camera. With any other
                    // category only the category must be equal, and equipment and camera are
                    // ignored. Example: equipmentID 3, cameraID 5, category 0 matches stored pairs
                    // (3,0) and (3,5) but not (3,6) or (4,5).
                    if (category == 0)
                    {
                        if (equipmentID == linkInfo.EquipmentID && (linkInfo.CameraID == 0 || cameraID == linkInfo.CameraID))
                        {
                            checkMatching = true;
                        }
                    }
                    else if (category == linkInfo.Category)
                    {
                        checkMatching = true;
                    }

                    // The loop stops at the first match and returns a new copy, so callers can
                    // change the returned model's scalar fields without changing the cached
                    // record; null is returned when nothing matches.
                    if (checkMatching)
                    {
                        //アラームID一致
                        linkModel = GetExDeviceModelCopy(linkInfo);
                        APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetExDeviceAlarmInfo() : Matching! ExDeviceLinkageID[" + linkInfo.ExDeviceLinkageID + "]");
                        break;
                    }
                }
            }

            return linkModel;
        }

        /// <summary>
        /// PTZプリセット連動情報を取得する.
        /// </summary>
        public virtual ExDeviceLinkageModel GetPTZPresetAlarmInfo(int equipmentID, int cameraID, string alarmName, int category)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetPTZPresetAlarmInfo() : equipmentID = " + equipmentID + ", cameraID = " + cameraID + ", alarmName = " + alarmName + ", category = " + category);
            ExDeviceLinkageModel linkModel = null;

            foreach (ExDeviceLinkageModel linkInfo in _ptzPresetLinkageList)
            {
                if ((alarmName.Contains(AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType)) && AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) != "")
                    || AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) == "ALL")
                {
                    bool checkMatching = false;
                    // Matching is by equipment ID first, with a stored CameraID of 0 accepting any
                    // camera. Failing that, a face-matching alarm needs only equal camera IDs,
                    // whatever the equipment ID. For example, equipmentID 7, cameraID 2 and an
                    // alarm name containing "FACE MATCHING" match a stored entry (4,2); on that
                    // path the CameraID 0 wildcard does not apply.
                    if (equipmentID == linkInfo.EquipmentID)
                    {
                        if (linkInfo.CameraID == 0 || cameraID == linkInfo.CameraID)
                        {
                            checkMatching = true;
                        }
                    }
                    else if (alarmName.Contains("FACE MATCHING") && cameraID == linkInfo.CameraID)
                    {
                        checkMatching = true;
                    }

                    if (checkMatching)
                    {
                        //アラームID一致
                        linkModel = GetExDeviceModelCopy(linkInfo);
                        APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetPTZPresetAlarmInfo() : Matching! ExDeviceLinkageID[" + linkInfo.ExDeviceLinkageID + "]");
                        break;
                    }
                }
            }

            return linkModel;
        }

        /// <summary>
        /// ブザー連動情報を取得する.
        /// </summary>
        public virtual ExDeviceLinkageModel GetBuzzerAlarmInfo(int equipmentID, int cameraID, string alarmName, int category)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetBuzzerAlarmInfo() : equipmentID = " + equipmentID + ", cameraID = " + cameraID + ", alarmName = " + alarmName + ", category = " + category);
            ExDeviceLinkageModel linkModel = null;

            // Same alarm-type, category and device rules as GetExDeviceAlarmInfo, applied to the
            // buzzer records.
            foreach (ExDeviceLinkageModel linkInfo in _buzzerFileLinkageList)
            {
                if ((alarmName.Contains(AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType)) && AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) != "")
                    || AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) == "ALL")
                {
                    bool checkMatching = false;
                    if (category == 0)
                    {
                        if (equipmentID == linkInfo.EquipmentID && (linkInfo.CameraID == 0 || cameraID == linkInfo.CameraID))
                        {
                            checkMatching = true;
                        }
                    }
                    else if (category == linkInfo.Category)
                    {
                        checkMatching = true;
                    }

                    if (checkMatching)
                    {
                        //アラームID一致
                        linkModel = GetExDeviceModelCopy(linkInfo);
                        APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetBuzzerAlarmInfo() : Matching! ExDeviceLinkageID[" + linkInfo.ExDeviceLinkageID + "]");
                        break;
                    }
                }
            }

            return linkModel;
        }

        /// <summary>
        /// メール送信情報を取得する.
        /// </summary>
        public virtual ExDeviceLinkageModel GetMailSettingInfo(int equipmentID, int cameraID, string alarmName, int category, string guid)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetMailSettingInfo() : equipmentID = " + equipmentID + ", cameraID = " + cameraID + ", alarmName = " + alarmName + ", category = " + category + ", guid = " + guid);
            ExDeviceLinkageModel linkModel = null;

            foreach (ExDeviceLinkageModel linkInfo in _mailLinkageList)
            {
                if ((alarmName.Contains(AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType)) && AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) != "")
                    || AlarmLinkageManager.Instance.GetAsString(linkInfo.AlarmType) == "ALL")
                {
                    bool checkMatching = false;
                    // Mail records carry CamIDList, keyed by equipment ID. A record matches when
                    // the list under equipmentID holds an entry with both the same camera ID and
                    // the same GUID, compared as exact, case-sensitive strings. ContainsKey is
                    // checked before indexing, so a record with no key for equipmentID is skipped
                    // instead of throwing.
                    if (linkInfo.CamIDList.ContainsKey(equipmentID))
                    {
                        foreach (LinkageCamData linkageCamData in linkInfo.CamIDList[equipmentID])
                        {
                            if (linkageCamData.CameraID == cameraID && linkageCamData.GUID == guid)
                            {
                                checkMatching = true;
                                // This leaves only the inner camera loop; the outer loop breaks
                                // below once the match is recorded.
                                break;
                            }
                        }
                    }

                    if (checkMatching)
                    {
                        //アラームID一致
                        linkModel = GetExDeviceModelCopy(linkInfo);
                        APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetMailSettingInfo() : Matching! ExDeviceLinkageID[" + linkInfo.ExDeviceLinkageID + "]");
                        break;
                    }
                }
            }

            return linkModel;
        }

        /// <summary>
        /// Builds a new model and copies each listed member from the source one at a time.
        /// CamIDList and MailSettingList are assigned through their properties rather than rebuilt
        /// by this method. A member added to ExDeviceLinkageModel is not carried into copies unless
        /// it is also added here.
        /// </summary>
        private ExDeviceLinkageModel GetExDeviceModelCopy(ExDeviceLinkageModel exdSrc)
        {
            ExDeviceLinkageModel newExDeviceLinkageModel = new ExDeviceLinkageModel();

            newExDeviceLinkageModel.ExDeviceLinkageID = exdSrc.ExDeviceLinkageID;
            newExDeviceLinkageModel.EquipmentID = exdSrc.EquipmentID;
            newExDeviceLinkageModel.CameraID = exdSrc.CameraID;
            newExDeviceLinkageModel.Action = exdSrc.Action;
            newExDeviceLinkageModel.ActionTargetID = exdSrc.ActionTargetID;
            newExDeviceLinkageModel.AlarmType = exdSrc.AlarmType;
            newExDeviceLinkageModel.LightingType = exdSrc.LightingType;
            newExDeviceLinkageModel.LightingTime = exdSrc.LightingTime;
            newExDeviceLinkageModel.BuzzerType = exdSrc.BuzzerType;
            newExDeviceLinkageModel.BuzzerTime = exdSrc.BuzzerTime;

            newExDeviceLinkageModel.BuzzerType1 = exdSrc.BuzzerType1;
            newExDeviceLinkageModel.BuzzerType2 = exdSrc.BuzzerType2;
            newExDeviceLinkageModel.BuzzerType3 = exdSrc.BuzzerType3;
            newExDeviceLinkageModel.BuzzerType4 = exdSrc.BuzzerType4;
            newExDeviceLinkageModel.Category = exdSrc.Category;
            newExDeviceLinkageModel.Threshold1 = exdSrc.Threshold1;
            newExDeviceLinkageModel.Threshold2 = exdSrc.Threshold2;
            newExDeviceLinkageModel.Threshold3 = exdSrc.Threshold3;
            newExDeviceLinkageModel.Threshold4 = exdSrc.Threshold4;

            newExDeviceLinkageModel.PTZPreset = exdSrc.PTZPreset;
            newExDeviceLinkageModel.BuzzerFilePath = exdSrc.BuzzerFilePath;
            newExDeviceLinkageModel.CamIDList = exdSrc.CamIDList;
            newExDeviceLinkageModel.Title = exdSrc.Title;
            newExDeviceLinkageModel.Message = exdSrc.Message;
            newExDeviceLinkageModel.MailSettingList = exdSrc.MailSettingList;

            return newExDeviceLinkageModel;
        }

    }
}
