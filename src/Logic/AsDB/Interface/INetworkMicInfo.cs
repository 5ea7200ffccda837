/*
 * Declares network mic queries as a disposable command: one mic's equipment data by ID, and
 * linkage data for one camera ID or for all entries keyed by int.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Network Mic Info.
    /// </summary>
    public interface INetworkMicInfo : ICommand
    {
        int GetNetworkMicInfo(int networkMicID, out EquipmentModel micInfo);

        int GetMicLinkageInfo(int camID, out NetworkMicModel micLinkageCamInfo, Boolean isMic);

        int GetMicLinkageInfo(out Dictionary<int, NetworkMicModel> micLinkageCamInfo);
    }
}
