using System.Collections.ObjectModel;
using System.IO;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The cameras of FM servers.</summary>
    public class FMServerCameraInfoModel
    {
        /// <summary>A camera of an FM server.</summary>
        public class FMSERVER_CAMERA_INFO
        {
            public int CameraID { get; set; }
            public int ChannelID { get; set; }
            public string GUID { get; set; }
        }
    }

    /// <summary>A network mic linked to a camera.</summary>
    public class NetworkMicModel
    {
        public int NetworkMicId { get; set; }
        public int LinkageCameraId { get; set; }
        public bool AVTimingRevision { get; set; }
    }

    /// <summary>A map with its cameras; MapImage is filled when one map's image is read.</summary>
    public class MapMonitorInfoModel
    {
        public int MapSequence { get; set; }
        public string MapName { get; set; }
        public MemoryStream MapImage { get; set; }
        public Collection<MapMonitorCameraModel> Cameras { get; } = new Collection<MapMonitorCameraModel>();
    }

    /// <summary>A camera placed on a map; IconImage is filled when its icon is read.</summary>
    public class MapMonitorCameraModel
    {
        public int CameraArrangeSeq { get; set; }
        public int MapSequence { get; set; }
        public int CameraId { get; set; }
        public int PosX { get; set; }
        public int PosY { get; set; }
        public byte[] IconImage { get; set; }
    }
}
