// STAND-IN: in the full system ASDBRemoteObjectManager hands out the management server's remote ASDB object.
// No such server can be had here, so this stand-in answers in-process from this machine's "Default" database
// through the project's own classes.
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Logic.ASDBRemoteObject
{
    /// <summary>Stand-in for the manager of the management server's remote objects.</summary>
    public class ASDBRemoteObjectManager
    {
        private static readonly ASDBRemoteObjectManager _instance = new ASDBRemoteObjectManager();

        public static ASDBRemoteObjectManager Instance
        {
            get { return _instance; }
        }

        /// <summary>The management server's database object.</summary>
        public ASDBRemoteObject ASDB { get; } = new ASDBRemoteObject();
    }

    /// <summary>Stand-in for the management server's database object.</summary>
    public class ASDBRemoteObject
    {
        /// <summary>The user's account data, ready to use, as the local load makes it.</summary>
        public bool LoadData(string userId, ref AccountDataSet accountDataSet)
        {
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider())
            {
                provider.UserId = userId;
                bool ret = provider.LoadData();
                accountDataSet = provider.AccountData;
                return ret;
            }
        }

        /// <summary>The external device setting, through ExDeviceInfoModuleSub.</summary>
        public int GetExDeviceSettingInfo(out ExDeviceSetting exdeviceInfo)
        {
            ExDeviceInfoModuleSub sub = new ExDeviceInfoModuleSub();
            try
            {
                return sub.GetExDeviceSettingInfo(out exdeviceInfo);
            }
            finally
            {
                sub.Dispose();
            }
        }

        /// <summary>The external device links, through ExDeviceInfoModuleSub.</summary>
        public int GetExDeviceLinkageInfo(out List<ExDeviceLinkageModel> exdeviceLinkageInfo)
        {
            ExDeviceInfoModuleSub sub = new ExDeviceInfoModuleSub();
            try
            {
                return sub.GetExDeviceLinkageInfo(out exdeviceLinkageInfo);
            }
            finally
            {
                sub.Dispose();
            }
        }
    }
}
