using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Control Number Infomation.
    /// </summary>
    public interface IControlNmberInfo : ICommand
    {
        /// <summary>
        /// Gets Sequence info base on control No.
        /// </summary>
        /// <param name="controllerSequenceId">Controller SequenceId No.</param>
        /// <param name="sequenceListData">Sequence info</param>
        /// <returns></returns>
        int GetControllerSequenceInfo(int controllerSequenceId, out SequenceListModel sequenceListData);

        /// <summary>
        /// Gets Camera group info base on control No.
        /// </summary>
        /// <param name="controllerGroupId">Controller group No.</param>
        /// <param name="cameraGroupModel">Camera group Info</param>
        /// <returns></returns>
        int GetControllerGroupInfo(int controllerGroupId, out CameraGroupModel cameraGroupModel);

        /// <summary>
        /// Gets Camera info base on control No.
        /// </summary>
        /// <param name="controllerCameraId">Controller camera No.</param>
        /// <param name="cameraModel">Camera Info</param>
        /// <returns></returns>
        int GetControllerCameraInfo(int controllerCameraId, out CameraModel cameraModel);
    }
}
