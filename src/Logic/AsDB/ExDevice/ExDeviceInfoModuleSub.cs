/*
 * Reads external-device settings and linkage records from the local SQLite database. Each getter
 * runs one callback of the owned SqlExDeviceInfo inside SQLiteDBConnection.ExecTransCommand. It
 * then reads the matching result property from that same object, so the property is read only
 * after the command has run. Both getters return 0 whenever they return, and failures surface only
 * as exceptions.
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
    public class ExDeviceInfoModuleSub
    {
        private SqlExDeviceInfo _sqlExDeviceSetting;

        public ExDeviceInfoModuleSub()
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.ExDeviceInfoModule()");

            _sqlExDeviceSetting = new SqlExDeviceInfo();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Clearing the field after disposing makes a second Dispose call do nothing; with
            // disposing false nothing is released.
            if (disposing && _sqlExDeviceSetting != null)
            {
                _sqlExDeviceSetting.Dispose();
                _sqlExDeviceSetting = null;
            }
        }

        public int GetExDeviceSettingInfo(out ExDeviceSetting exdeviceInfo)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetExDeviceSettingInfo()");
            // 共通で利用する外付けデバイス情報
            SQLiteDBConnection.ExecTransCommand(
                new SQLiteDBConnection.ExecTransCommandCallback(_sqlExDeviceSetting.GetExDeviceSettingExecTrans)
            );
            // The out value is whatever the callback left in ExDeviceSettingInfo.
            exdeviceInfo = _sqlExDeviceSetting.ExDeviceSettingInfo;
            return 0;
        }

        public int GetExDeviceLinkageInfo(out List<ExDeviceLinkageModel> exdeviceLinkageInfo)
        {
            APLog.Print(APLog.LogLabel.AsDB, APLog.LogLevel.Info, "ExDeviceInfoModule.GetExDeviceLinkageInfo()");

            // 共通で利用する外付けデバイス連動情報
            SQLiteDBConnection.ExecTransCommand(
                new SQLiteDBConnection.ExecTransCommandCallback(_sqlExDeviceSetting.GetExDeviceLinkageExecTrans)
            );
            exdeviceLinkageInfo = _sqlExDeviceSetting.ExDeviceLinkageInfo;
            return 0;
        }
    }
}
