/*
 * Reads the PC-MOR area settings from T_MPCMOR_SETTING and groups them by camera.
 * GetPCMORSettingInfo needs an open connection. It replaces PCMORSettingInfo with a SortedList
 * keyed by CAMERA_ID; each key holds that camera's areas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : PC-MOR設定データベースアクセスクラス
    /// <para>ClassName : SqlPCMORInfo</para>
    /// </summary>
    public class SqlPCMORInfo : Component
    {
        public SqlPCMORInfo()
        {
            InitializeComponent();
        }

        /// <summary>PC-MOR設定 (キー: カメラID)</summary>
        public SortedList<int, List<PCMORSettingModel>> PCMORSettingInfo { get; private set; }

        /// <summary>
        /// PC-MOR設定をカメラごとに取得する
        /// </summary>
        public void GetPCMORSettingInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Debug, "SqlPCMORInfo.GetPCMORSettingInfo()");

            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }

            // Filled locally and assigned at the end, so an exception keeps the earlier result.
            SortedList<int, List<PCMORSettingModel>> settingInfo = new SortedList<int, List<PCMORSettingModel>>();
            using (SQLiteDataReader reader = dbConnect.ExecQuery(this.sqlGetPCMORSetting, 0, 1000))
            {
                while (reader.Read())
                {
                    PCMORSettingModel model = new PCMORSettingModel();
                    model.CameraID = Convert.ToInt32(reader["CAMERA_ID"]);
                    model.AreaNo = Convert.ToInt32(reader["AREA_NO"]);
                    model.AreaName = reader["AREA_NAME"].ToString();
                    // Areas are stored as rates (doubles) of position and size, not as pixel
                    // values.
                    model.RatePosX = Convert.ToDouble(reader["RATE_POS_X"]);
                    model.RatePosY = Convert.ToDouble(reader["RATE_POS_Y"]);
                    model.RateWidth = Convert.ToDouble(reader["RATE_WIDTH"]);
                    model.RateHeight = Convert.ToDouble(reader["RATE_HEIGHT"]);
                    // A camera's list is created on its first row. For example, rows (camera 5,
                    // area 1), (5, 2), (7, 1) become {5: [1, 2], 7: [1]}.
                    if (!settingInfo.ContainsKey(model.CameraID))
                    {
                        settingInfo.Add(model.CameraID, new List<PCMORSettingModel>());
                    }
                    // The query orders by CAMERA_ID and AREA_NO, so each list stays in area order;
                    // SortedList keeps the keys ascending in any case.
                    settingInfo[model.CameraID].Add(model);
                }
            }
            this.PCMORSettingInfo = settingInfo;
        }

        private void InitializeComponent()
        {
            this.sqlGetPCMORSetting = new SQLiteCommand(
                "SELECT CAMERA_ID, AREA_NO, AREA_NAME, RATE_POS_X, RATE_POS_Y, RATE_WIDTH, RATE_HEIGHT\r\nFROM T_MPCMOR_SETTING\r\nORDER BY CAMERA_ID, AREA_NO");
        }

        private SQLiteCommand sqlGetPCMORSetting;
    }
}
