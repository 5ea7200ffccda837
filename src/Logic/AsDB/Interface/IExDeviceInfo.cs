using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of External Device Infomation.
    /// </summary>
    public interface IExDeviceInfo : ICommand
    {
        /// <summary>
        /// Gets the external device setting.
        /// </summary>
        /// <returns>
        /// External device setting.
        /// </returns>
        ExDeviceInfoModule.ExDeviceSetting GetExDeviceSetting();

        /// <summary>
        /// Gets the external device alarm setting.
        /// </summary>
        /// <param name="equipmentID">The equipment identifier.</param>
        /// <param name="cameraID">The camera identifier.</param>
        /// <param name="alarmName">Name of the alarm.</param>
        /// <param name="category">The category.</param>
        /// <returns>
        /// External device alarm setting.
        /// </returns>
        ExDeviceLinkageModel GetExDeviceAlarmInfo(int equipmentID, int cameraID, string alarmName, int category);
    }
}
