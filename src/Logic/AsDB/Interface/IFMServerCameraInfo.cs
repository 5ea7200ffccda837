using System.Collections.Generic;
using System.Collections.ObjectModel;

using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of FMServer Camera Info.
    /// </summary>
    public interface IFMServerCameraInfo : ICommand
    {
        /// <summary>
        /// Gets selected Camera Info List.
        /// </summary>
        /// <param name="equipmentId">Equipment ID.</param>
        /// <param name="fmsCamInfoData">Camera Infomation(Out).</param>
        /// <returns>the returned value.</returns>
        int GetFMServerCameraList(int equipmentId, out Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> fmsCamInfoData);

        /// <summary>
        /// Gets Camera Info List.
        /// </summary>
        /// <param name="fmsCamInfoData">Camera Info List(Out).</param>
        /// <returns></returns>
        int GetFMServerCameraList(out Collection<FMServerCameraInfoModel.FMSERVER_CAMERA_INFO> fmsCamInfoData);

        /// <summary>
        /// category info  名前とid
        /// </summary>
        /// <param name="categoryList"></param>
        /// <returns></returns>
        int GetCategoryInfoList(out SortedList<int, string> categoryList,
            out SortedList<int, int[]> colorList);
    }
}
