/*
 * Reads the system settings record and hands it back either as a raw DataTable or mapped onto a
 * SystemSettingModel. The model overload calls the table overload and then copies the first row
 * column by column into the model. The table overload passes a callback on the held
 * SqlSystemSetting to SQLiteDBConnection.ExecTransCommand, using the caller's connection when one
 * is given. It then reads that same object's SystemSettingInfoTable property as the result. One
 * SqlSystemSetting is created per instance and shared by every call until Dispose releases it, so
 * both methods must be called before Dispose.
 */
using System;
using System.Data;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// システム設定情報の取得処理実行クラス
    /// </summary>
    public class SystemSetting : IDisposable
    {
        /// <summary>
        /// Created in the constructor and set to null by Dispose. Both GetSystemSetting overloads
        /// dereference it without a null check, so calling either one after Dispose throws
        /// NullReferenceException.
        /// </summary>
        SqlSystemSetting _sqlSystemSetting;

        ///--------------------------------------------------------------------------
        /// <summary>
        ///     コンストラクター。</summary>
        /// <remarks>
        ///     特にありません。</remarks>
        ///--------------------------------------------------------------------------
        public SystemSetting()
        {
            // Created once here and reused by every call, so each call reads the
            // SystemSettingInfoTable this same object holds after the callback has run.
            _sqlSystemSetting = new SqlSystemSetting();
        }

        ///--------------------------------------------------------------------------
        /// <summary>
        ///     システム設定情報の取得処理。</summary>
        /// <param name="systemSettingTable">
        ///     出力パラメータ。システム設定情報テーブルの取得結果。</param>>
        /// <param name="conn">
        ///     入力パラメータ。DB接続のインスタンス。</param>>
        /// <returns>
        ///     処理結果。0=正常終了/1=エラー。</returns>
        /// <remarks>
        ///     特にありません。</remarks>
        ///--------------------------------------------------------------------------
        public int GetSystemSetting(out DataTable systemSettingTable, SQLiteDBConnection conn = null)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SystemSetting.GetSystemSetting(DataTable)");

            int rtn = 0;
            // An out parameter must be assigned on every path. Setting it to null first keeps the
            // variable defined even if the lines below leave early through an exception.
            systemSettingTable = null;

            // SQL実行の準備
            SQLiteDBConnection.ExecTransCommandCallback execTransCommandDlgt =
                new SQLiteDBConnection.ExecTransCommandCallback(_sqlSystemSetting.GetSystemSettingExecTrans);

            // A null conn selects the ExecTransCommand overload that takes no connection. Any
            // other value is passed through unchanged. The callback, 0 and 1000 are the same on
            // both paths.
            if(conn == null)
            {
                SQLiteDBConnection.ExecTransCommand(execTransCommandDlgt, 0, 1000);
            }
            else
            {
                SQLiteDBConnection.ExecTransCommand(conn, execTransCommandDlgt, 0, 1000);
            }

            // The result is not returned by ExecTransCommand. It is read from the shared object's
            // property after the call, so this line must come after the call above.
            systemSettingTable = _sqlSystemSetting.SystemSettingInfoTable;

            // Only a null table counts as an error (1). A table with no rows still returns 0.
            if (systemSettingTable == null)
            {
                rtn = 1;
            }
            else
            {
                rtn = 0;
            }
            return rtn;
        }

        ///--------------------------------------------------------------------------
        /// <summary>
        ///     システム設定情報の取得処理。</summary>
        /// <param name="systemSettingModel">
        ///     出力パラメータ。システム設定情報のモデル。</param>
        /// <param name="conn">
        ///     入力パラメータ。DB接続のインスタンス。</param>>
        /// <returns>
        ///     処理結果。0=正常終了/1=エラー/-1=異常終了。</returns>
        /// <remarks>
        ///     特にありません。</remarks>
        ///--------------------------------------------------------------------------
        public int GetSystemSetting(out SystemSettingModel systemSettingModel, SQLiteDBConnection conn = null)
        {
            APLog.Print("AsDB", APLog.LogLevel.Info, "SystemSetting.GetSystemSetting(SystemSettingModel)");

            DataTable systemSettingTable = null;
            // The model is created before the query, so on an error result the caller still gets a
            // default SystemSettingModel rather than null.
            systemSettingModel = new SystemSettingModel();

            // The return code is passed through unchanged. The model is filled only when it is 0;
            // otherwise the default model from above is what the caller receives.
            int rtn = GetSystemSetting(out systemSettingTable, conn);
            if (rtn == 0)
            {
                                // Only the first row is read, and any further rows are ignored.
                                // This block relies on the table holding at least one row, because
                                // Rows[0] on an empty table throws. Convert.ToInt32 accepts any
                                // numeric column type, such as a 64-bit SQLite integer, but throws
                                // OverflowException if the value is outside the Int32 range.
                                systemSettingModel.ManagementSeq = Convert.ToInt32(systemSettingTable.Rows[0]["MANAGEMENT_SEQ"]);
                // A direct (bool) cast unboxes, so the column value must already be a boxed
                // Boolean. A DBNull or numeric value here throws InvalidCastException.
                systemSettingModel.AutoLogOnFlag = (bool)systemSettingTable.Rows[0]["AUTO_LOGIN_FLG"];
                systemSettingModel.AuthenticationFlag = Convert.ToInt32(systemSettingTable.Rows[0]["AUTHENTICATION_FLG"]);
                systemSettingModel.LimitDaysFlag = (bool)systemSettingTable.Rows[0]["LIMIT_DAYS_FLG"];
                systemSettingModel.AutoLogOnUserSeq = Convert.ToInt32(systemSettingTable.Rows[0]["AUTO_LOGIN_USER_SEQ"]);
                systemSettingModel.LimitDays = Convert.ToInt32(systemSettingTable.Rows[0]["LIMIT_DAYS"]);
                systemSettingModel.AutoLiveSwitchFlag = (bool)systemSettingTable.Rows[0]["AUTO_LIVE_SWITCH_FLG"];
                systemSettingModel.AutoLiveSwitchType = Convert.ToInt32(systemSettingTable.Rows[0]["AUTO_LIVE_SWITCH_TYPE"]);
                systemSettingModel.AutoLiveScreenCount = Convert.ToInt32(systemSettingTable.Rows[0]["AUTO_LIVE_SCREEN_COUNT"]);
                systemSettingModel.AutoRetTime = Convert.ToInt32(systemSettingTable.Rows[0]["AUTO_RET_TIME"]);
                systemSettingModel.TroubleDispFlag = (bool)systemSettingTable.Rows[0]["TROUBLE_DISP_FLG"];
                // ToString on a DBNull value yields an empty string instead of throwing, so a
                // missing proxy address arrives as "".
                systemSettingModel.HttpProxyAddress = systemSettingTable.Rows[0]["HTTP_PROXY_ADDRESS"].ToString();
                systemSettingModel.HttpProxyPortNo = Convert.ToInt32(systemSettingTable.Rows[0]["HTTP_PROXY_PORT_NO"]);
                systemSettingModel.FtpProxyAddress = systemSettingTable.Rows[0]["FTP_PROXY_ADDRESS"].ToString();
                systemSettingModel.FtpProxyPortNo = Convert.ToInt32(systemSettingTable.Rows[0]["FTP_PROXY_PORT_NO"]);
                systemSettingModel.FtpMode = (bool)systemSettingTable.Rows[0]["FTP_MODE"];
                systemSettingModel.OriginalAlarmReceptionFlag = (bool)systemSettingTable.Rows[0]["ORIGINAL_ALARM_RECEPT_FLG"];
                systemSettingModel.OriginalPortNo = Convert.ToInt32(systemSettingTable.Rows[0]["ORIGINAL_PORT_NO"]);
                systemSettingModel.LogAutoDelFlag = (bool)systemSettingTable.Rows[0]["LOG_AUTO_DEL_FLG"];
                systemSettingModel.LogSaveDays = Convert.ToInt32(systemSettingTable.Rows[0]["LOG_SAVE_DAYS"]);
                // LiveMonitor
                systemSettingModel.MonitorUseFlag = (bool)systemSettingTable.Rows[0]["MONITOR_USE_FLG"];
                systemSettingModel.StartMonitorStatus = Convert.ToInt32(systemSettingTable.Rows[0]["START_MONITOR_STATUS"]);
                systemSettingModel.StartGroupSeq = Convert.ToInt32(systemSettingTable.Rows[0]["START_GROUP_SEQ"]);
                systemSettingModel.StartGroupSeq1 = Convert.ToInt32(systemSettingTable.Rows[0]["START_GROUP_SEQ1"]);
                systemSettingModel.StartGroupSeq2 = Convert.ToInt32(systemSettingTable.Rows[0]["START_GROUP_SEQ2"]);
                systemSettingModel.StartGroupSeq3 = Convert.ToInt32(systemSettingTable.Rows[0]["START_GROUP_SEQ3"]);
                systemSettingModel.StartSequenceSeq = Convert.ToInt32(systemSettingTable.Rows[0]["START_SEQUENCE_SEQ"]);
                systemSettingModel.StartSequenceSeq1 = Convert.ToInt32(systemSettingTable.Rows[0]["START_SEQUENCE_SEQ1"]);
                systemSettingModel.StartSequenceSeq2 = Convert.ToInt32(systemSettingTable.Rows[0]["START_SEQUENCE_SEQ2"]);
                systemSettingModel.StartSequenceSeq3 = Convert.ToInt32(systemSettingTable.Rows[0]["START_SEQUENCE_SEQ3"]);
                systemSettingModel.SequenceInterval = Convert.ToInt32(systemSettingTable.Rows[0]["SEQUENCE_INTERVAL"]);
                systemSettingModel.ControlUseFlag = (bool)systemSettingTable.Rows[0]["CONTROL_USE_FLG"];
                // The port number is kept as text, read with ToString like the proxy addresses,
                // instead of being converted to an integer.
                systemSettingModel.ComportNo = systemSettingTable.Rows[0]["COM_PORT_NO"].ToString();
                systemSettingModel.ReceptionFrameRate = Convert.ToInt32(systemSettingTable.Rows[0]["RECEPT_FRAME_RATE"]);
                systemSettingModel.AlarmDispFlag = (bool)systemSettingTable.Rows[0]["ALARM_DISP_FLG"];
                systemSettingModel.CameraTitleUseFlag = (bool)systemSettingTable.Rows[0]["DISP_TEXT_FLG"];
                systemSettingModel.CameraTitleFontSize = Convert.ToInt32(systemSettingTable.Rows[0]["DISP_TEXT_FONT_SIZ"]);
                systemSettingModel.CameraTitlePosition = Convert.ToInt32(systemSettingTable.Rows[0]["DISP_TEXT_POSITION"]);
                systemSettingModel.OpeMonitorMax = Convert.ToInt32(systemSettingTable.Rows[0]["OPE_MONITOR_MAX"]);
                systemSettingModel.LiveMonitorMax = Convert.ToInt32(systemSettingTable.Rows[0]["LIVE_MONITOR_MAX"]);
                systemSettingModel.LiveMonitor1Max = Convert.ToInt32(systemSettingTable.Rows[0]["LIVE_MONITOR1_MAX"]);
                systemSettingModel.LiveMonitor2Max = Convert.ToInt32(systemSettingTable.Rows[0]["LIVE_MONITOR2_MAX"]);
                systemSettingModel.LiveMonitor3Max = Convert.ToInt32(systemSettingTable.Rows[0]["LIVE_MONITOR3_MAX"]);
                // The column names and property names differ here: ALARM_BUZZER_COUNT fills
                // AlarmSoundOutStatus, and the next line maps TROUBLE_BUZZER_COUNT the same way.
                systemSettingModel.AlarmSoundOutStatus = Convert.ToInt32(systemSettingTable.Rows[0]["ALARM_BUZZER_COUNT"]);
                systemSettingModel.TroubleSoundOutStatus = Convert.ToInt32(systemSettingTable.Rows[0]["TROUBLE_BUZZER_COUNT"]);
                systemSettingModel.AutoFSMonitorSwitchFlg = (bool)systemSettingTable.Rows[0]["AUTO_FSMONITOR_SWITCH_FLG"];
                systemSettingModel.FSMAgeGenderEnable = (bool)systemSettingTable.Rows[0]["FSM_AGE_GENDER_ENABLE_FLG"];
                systemSettingModel.CautionFaceListEnable = (bool)systemSettingTable.Rows[0]["CAUTION_FACE_LIST_ENABLE_FLG"];
                systemSettingModel.AlarmDeleteDialogEnable = (bool)systemSettingTable.Rows[0]["ALARM_DELETE_DIALOG_ENABLE_FLG"];
                // The timeline columns are read from the table only when the constant "HSMode" is
                // 0. For example, with HSMode 1 the two timeline flags become false whatever the
                // database holds.
                if (ConstantManager.Instance.GetAsInt("HSMode") == 0)
                {
                    systemSettingModel.TimelinePannelDisp = (bool)systemSettingTable.Rows[0]["TIMELINE_PANNEL_DISP_FLG"];
                    systemSettingModel.LocalTLServerEnable = (bool)systemSettingTable.Rows[0]["LOCAL_TL_SVR_ENABLE_FLG"];
                    systemSettingModel.LocalTLServerRetentionPeriod = Convert.ToInt32(systemSettingTable.Rows[0]["TL_SVR_RETENTION_PERIOD"]);
                    // A (string) cast throws InvalidCastException on DBNull, unlike the ToString
                    // calls used for the proxy addresses.
                    systemSettingModel.TLServerIpAddress = (string)systemSettingTable.Rows[0]["TL_SVR_IP_ADDRESS"];
                }
                else
                {
                    // The two flags are forced off in this branch. The retention period and IP
                    // address below are still read exactly as in the branch above, so those
                    // columns must hold valid values in both modes.
                    systemSettingModel.TimelinePannelDisp = false;
                    systemSettingModel.LocalTLServerEnable = false;
                    systemSettingModel.LocalTLServerRetentionPeriod = Convert.ToInt32(systemSettingTable.Rows[0]["TL_SVR_RETENTION_PERIOD"]);
                    systemSettingModel.TLServerIpAddress = (string)systemSettingTable.Rows[0]["TL_SVR_IP_ADDRESS"];
                }
                // These two fields are filled after the HSMode branch and do not depend on it.
                systemSettingModel.PcMorDispTextFlag = (bool)systemSettingTable.Rows[0]["PCMOR_DISP_TEXT_FLG"];
                systemSettingModel.PcMorDispTextPosition = Convert.ToInt32(systemSettingTable.Rows[0]["PCMOR_DISP_TEXT_POSITION"]);
            }
            return rtn;
        }

        /// <summary> Releases the unmanaged resources used by the SystemSetting
        /// and optionally releases the managed resources. </summary>
        /// <remarks>
        /// This function disposes of the SqlSystemSetting.
        /// </remarks>
        public void Dispose()
        {
            // Runs the shared release logic with disposing set to true, so managed resources are
            // released too.
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this instance, since its
            // resources have already been released by the call above.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed objects are released only when disposing is true. With false, nothing is
        /// touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check together with the reset below makes a second Dispose call do
                // nothing, instead of disposing the SqlSystemSetting twice.
                if (_sqlSystemSetting != null)
                {
                    _sqlSystemSetting.Dispose();
                    // Clearing the field marks the instance as disposed. This is also why the
                    // GetSystemSetting methods fail if they are called afterwards.
                    _sqlSystemSetting = null;
                }
            }
        }
    }
}
