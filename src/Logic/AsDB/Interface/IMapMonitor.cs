/*
 * Declares map queries as a disposable command: a list of map models, plus map and icon images
 * returned as MemoryStream, each with an int status.
 */
using System.Collections.ObjectModel;
using System.IO;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Map Monitor.
    /// </summary>
    public interface IMapMonitor : ICommand
    {
        int GetMapList(out Collection<MapMonitorInfoModel> mapData);

        int GetMapImage(int sequenceSeq, out MemoryStream mapImage);

        int GetIconImage(int arrangeSeq, out MemoryStream iconImage);
    }
}
