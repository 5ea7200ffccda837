using System.Collections.Generic;
using System.Collections.ObjectModel;

using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Equipment Info.
    /// </summary>
    public interface IEquipmentInfo : ICommand
    {
        /// <summary>
        /// Connection Setting.
        /// </summary>
        /// <param name="connectionName"></param>
        void SetConnection(string connectionName);
        
        /// <summary>
        /// Gets the Equipment List.
        /// </summary>
        /// <param name="equipmentData">Equipment Infomation(Out).</param>
        /// <returns>the returned value.</returns>
        int GetEquipmentList(out Collection<EquipmentModel> equipmentData);

        /// <summary>
        /// Gets Equipment Info from Equipment ID.
        /// </summary>
        /// <param name="equipmentId">Equipment ID.</param>
        /// <param name="equipmentData">Equipment Info(Out).</param>
        /// <returns>the returned value.</returns>
        int GetEquipmentInfo(int equipmentId, out EquipmentModel equipmentData);
       
        /// <summary>
        /// Gets the list of ASR500 equipment.
        /// </summary>
        /// <param name="equipmentData">Equipment List Infomation (Out).</param>
        /// <returns>the returned value.</returns>
        int GetASR500EquipmentList(out Collection<EquipmentModel> equipmentData);

        /// <summary>
        /// Gets the folder hierarchy of the equipment ID specified.
        /// </summary>
        /// <param name="eqID"></param>
        /// <param name="nodeList"></param>
        /// <param name="particularPersonServerInfo"></param>
        /// <param name="particularPersonServerName"></param>
        /// <returns></returns>
        int GetFMServerNodeList(int eqID, out List<string> nodeList, out int particularPersonServerInfo, out string particularPersonServerName, out int encryptionSupport, out string encryptionKey);

        /// <summary>
        /// Gets POS Info from EQUIPMENT ID.
        /// </summary>
        /// <param name="equipmentID">Equipment ID.</param>
        /// <returns>the returned value.</returns>
        int GetPOSInfo(int equipmentID, out List<DataModel.SettingDataModel.POSLinkageCameraModel> POSInfo);
    }
}
