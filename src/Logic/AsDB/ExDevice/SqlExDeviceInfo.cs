using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : 外部デバイス情報データベースアクセスクラス
    /// <para>ClassName : SqlExDeviceInfo</para>
    /// </summary>
    public class SqlExDeviceInfo : Component
    {
        /// <summary>
        /// The commands are built once in InitializeComponent and reused for every call.
        /// </summary>
        public SqlExDeviceInfo()
        {
            InitializeComponent();
        }

        /// <summary>外部デバイス設定</summary>
        public ExDeviceSetting ExDeviceSettingInfo { get; private set; }

        /// <summary>外部デバイス連動情報</summary>
        public List<ExDeviceLinkageModel> ExDeviceLinkageInfo { get; private set; }

        /// <summary>
        /// 外部デバイス設定を取得する
        /// </summary>
        public void GetExDeviceSettingExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Debug, "SqlExDeviceInfo.GetExDeviceSettingExecTrans()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // IPAddress starts as "" so that an empty table gives a non-null address. The other
            // fields keep their defaults.
            ExDeviceSetting setting = new ExDeviceSetting { IPAddress = "" };
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetExDeviceSetting, 0, 1000))
            {
                // Only the first row, the one with the lowest EXDEVICE_SEQ, is used.
                if (reader.Read())
                {
                    // Convert.ToBoolean and Convert.ToInt32 throw on NULL columns, so these
                    // columns must hold values.
                    setting.ExDeviceUsed = Convert.ToBoolean(reader["EXDEVICE_USED"]);
                    setting.IPAddress = reader["IP_ADDRESS"].ToString();
                    setting.PortNo = Convert.ToInt32(reader["PORT_NO"]);
                    setting.ExDeviceType = Convert.ToInt32(reader["EXDEVICE_TYPE"]);
                }
            }
            this.ExDeviceSettingInfo = setting;
        }

        /// <summary>
        /// 外部デバイス連動情報をカメラ・メール設定とともに取得する
        /// </summary>
        public void GetExDeviceLinkageExecTrans(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Debug, "SqlExDeviceInfo.GetExDeviceLinkageExecTrans()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            List<ExDeviceLinkageModel> linkList = new List<ExDeviceLinkageModel>();
            // links indexes the same objects as linkList, so the camera and mail rows below attach
            // to the models that are returned.
            Dictionary<int, ExDeviceLinkageModel> links = new Dictionary<int, ExDeviceLinkageModel>();
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetExDeviceLinkage, 0, 1000))
            {
                while (reader.Read())
                {
                    ExDeviceLinkageModel link = new ExDeviceLinkageModel();
                    link.ExDeviceLinkageID = Convert.ToInt32(reader["EXDEVICE_LINKAGE_ID"]);
                    link.EquipmentID = Convert.ToInt32(reader["EQUIPMENT_ID"]);
                    link.CameraID = Convert.ToInt32(reader["CAMERA_ID"]);
                    // The cast accepts any integer, including values that no ActionType member
                    // names.
                    link.Action = (ExDeviceLinkageModel.ActionType)Convert.ToInt32(reader["ACTION"]);
                    link.ActionTargetID = Convert.ToInt32(reader["ACTION_TARGET_ID"]);
                    link.AlarmType = Convert.ToInt32(reader["ALARM_TYPE"]);
                    link.Category = Convert.ToInt32(reader["CATEGORY"]);
                    link.LightingType = Convert.ToInt32(reader["LIGHTING_TYPE"]);
                    link.LightingTime = Convert.ToInt32(reader["LIGHTING_TIME"]);
                    link.BuzzerType = Convert.ToInt32(reader["BUZZER_TYPE"]);
                    link.BuzzerTime = Convert.ToInt32(reader["BUZZER_TIME"]);
                    link.BuzzerType1 = Convert.ToInt32(reader["BUZZER_TYPE1"]);
                    link.BuzzerType2 = Convert.ToInt32(reader["BUZZER_TYPE2"]);
                    link.BuzzerType3 = Convert.ToInt32(reader["BUZZER_TYPE3"]);
                    link.BuzzerType4 = Convert.ToInt32(reader["BUZZER_TYPE4"]);
                    link.Threshold1 = Convert.ToInt32(reader["THRESHOLD1"]);
                    link.Threshold2 = Convert.ToInt32(reader["THRESHOLD2"]);
                    link.Threshold3 = Convert.ToInt32(reader["THRESHOLD3"]);
                    link.Threshold4 = Convert.ToInt32(reader["THRESHOLD4"]);
                    link.PTZPreset = Convert.ToInt32(reader["PTZ_PRESET"]);
                    link.BuzzerFilePath = reader["BUZZER_FILE_PATH"].ToString();
                    link.Title = reader["TITLE"].ToString();
                    link.Message = reader["MESSAGE"].ToString();
                    linkList.Add(link);
                    // Dictionary.Add throws on a duplicate EXDEVICE_LINKAGE_ID, which aborts the
                    // whole read.
                    links.Add(link.ExDeviceLinkageID, link);
                }
            }

            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetExDeviceLinkageCamera, 0, 1000))
            {
                while (reader.Read())
                {
                    ExDeviceLinkageModel link;
                    // A camera row whose linkage ID has no linkage row is skipped.
                    if (!links.TryGetValue(Convert.ToInt32(reader["EXDEVICE_LINKAGE_ID"]), out link))
                    {
                        continue;
                    }
                    int equipmentId = Convert.ToInt32(reader["EQUIPMENT_ID"]);
                    // The model must already hold a non-null CamIDList. Rows are grouped under
                    // their equipment ID.
                    if (!link.CamIDList.ContainsKey(equipmentId))
                    {
                        link.CamIDList.Add(equipmentId, new List<LinkageCamData>());
                    }
                    link.CamIDList[equipmentId].Add(new LinkageCamData { CameraID = Convert.ToInt32(reader["CAMERA_ID"]), GUID = reader["GUID"].ToString() });
                }
            }

            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetExDeviceLinkageMail, 0, 1000))
            {
                while (reader.Read())
                {
                    ExDeviceLinkageModel link;
                    if (links.TryGetValue(Convert.ToInt32(reader["EXDEVICE_LINKAGE_ID"]), out link))
                    {
                        // The model must already hold a non-null MailSettingList. Mail rows with
                        // an unknown linkage ID are ignored.
                        link.MailSettingList.Add(Convert.ToInt32(reader["MAIL_SETTING_ID"]));
                    }
                }
            }

            // The property is assigned only after all three reads succeed, so an exception leaves
            // the previous list in place.
            this.ExDeviceLinkageInfo = linkList;
        }

        /// <summary>
        /// The ORDER BY in each query fixes the order of linkList and of each camera and mail list.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlGetExDeviceSetting = new SQLiteCommand("SELECT EXDEVICE_USED, IP_ADDRESS, PORT_NO, EXDEVICE_TYPE FROM T_MEXDEVICE_SETTING\r\nORDER BY EXDEVICE_SEQ");
            this.sqlGetExDeviceLinkage = new SQLiteCommand("SELECT * FROM T_MEXDEVICE_LINKAGE\r\nORDER BY EXDEVICE_LINKAGE_ID");
            this.sqlGetExDeviceLinkageCamera = new SQLiteCommand("SELECT EXDEVICE_LINKAGE_ID, EQUIPMENT_ID, CAMERA_ID, GUID FROM T_MEXDEVICE_LINKAGE_CAMERA\r\nORDER BY EXDEVICE_LINKAGE_ID, EQUIPMENT_ID, CAMERA_ID");
            this.sqlGetExDeviceLinkageMail = new SQLiteCommand("SELECT EXDEVICE_LINKAGE_ID, MAIL_SETTING_ID FROM T_MEXDEVICE_LINKAGE_MAIL\r\nORDER BY EXDEVICE_LINKAGE_ID, MAIL_SETTING_ID");
        }

        private SQLiteCommand sqlGetExDeviceSetting;
        private SQLiteCommand sqlGetExDeviceLinkage;
        private SQLiteCommand sqlGetExDeviceLinkageCamera;
        private SQLiteCommand sqlGetExDeviceLinkageMail;
    }
}
