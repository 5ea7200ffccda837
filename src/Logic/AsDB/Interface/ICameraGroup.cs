using System.Collections.ObjectModel;

using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Camera Group Info.
    /// </summary>
    public interface ICameraGroup : ICommand
    {
        /// <summary>
        /// Gets selected Camera Group List.
        /// </summary>
        /// <param name="cameraGroup">Camera Group Infomation(Out).</param>
        /// <returns>the returned value.</returns>
        int GetGroupList(out Collection<CameraGroupModel> cameraGroup);
    }
}
