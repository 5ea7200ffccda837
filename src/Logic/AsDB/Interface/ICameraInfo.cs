using System.Collections.ObjectModel;

using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Camera Info.
    /// </summary>
    public interface ICameraInfo : ICommand
    {
        /// <summary>
        /// Connection setting
        /// </summary>
        /// <param name="connectionName"></param>
        void SetConnection(string connectionName);

        /// <summary>
        /// Gets selected Camera Info List.
        /// </summary>
        /// <param name="equipmentId">Equipment ID.</param>
        /// <param name="cameraData">Camera Infomation(Out).</param>
        /// <returns>the returned value.</returns>
        int GetCameraList(int equipmentId, out Collection<CameraModel> cameraData);

        /// <summary>
        /// Gets Camera Info from camera ID.
        /// </summary>
        /// <param name="cameraId">Camera ID.</param>
        /// <param name="cameraModel">Camera model(Out).</param>
        /// <returns>the returned value.</returns>
        int GetCameraInfo(int cameraId, out CameraModel cameraModel);

        /// <summary>
        /// Gets Camera Info List.
        /// </summary>
        /// <param name="cameraData">Camera Info List(Out).</param>
        /// <returns></returns>
        int GetCameraList(out Collection<CameraModel> cameraData);
    }
}
