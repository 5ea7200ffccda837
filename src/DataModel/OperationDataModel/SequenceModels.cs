/*
 * Three levels of plain data: a sequence holds camera groups, and each group holds one
 * CameraGroupDataModel per screen slot. The Collection properties have no initializer, so they are
 * null until a caller assigns them. ExtractionAudioModel stands apart, tied to a camera and a
 * group by CameraID and GroupSeqID.
 */
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A sequence and its camera groups in order.</summary>
    public class SequenceListModel
    {
        public int SequenceSeq { get; set; }
        public string SequenceName { get; set; }
        public Collection<CameraGroupModel> SeqCameraGroupData { get; set; }
    }

    /// <summary>A camera group: one entry per screen slot.</summary>
    public class CameraGroupModel
    {
        public int GroupSeq { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Set independently of CameraGroupData, so the count of slots and the count of entries can
        /// differ unless the caller keeps them equal.
        /// </summary>
        public int ScreenCount { get; set; }
        public Collection<CameraGroupDataModel> CameraGroupData { get; set; }
    }

    /// <summary>The camera in one screen slot (AreaNo 0: empty).</summary>
    public class CameraGroupDataModel
    {
        public int AreaNo { get; set; }
        public int CameraId { get; set; }
        public string CameraName { get; set; }
        public int ChannelId { get; set; }
        public int EquipmentId { get; set; }
        public string CatalogName { get; set; }
        public string VersionNo { get; set; }
        public int GetTarget { get; set; }
        public int PanTiltType { get; set; }
        public int CompressType { get; set; }
    }

    /// <summary>The extraction audio setting of a camera in a group.</summary>
    public class ExtractionAudioModel
    {
        public int CameraID { get; set; }
        public int GroupSeqID { get; set; }
        /// <summary>
        /// Two numbered sets, 01 and 02, each have an enable flag with a horizontal and a vertical
        /// int.
        /// </summary>
        public bool ExtractionAudioEnable01 { get; set; }
        public int ExtractionAudioHorizontal01 { get; set; }
        public int ExtractionAudioVertical01 { get; set; }
        public bool ExtractionAudioEnable02 { get; set; }
        public int ExtractionAudioHorizontal02 { get; set; }
        public int ExtractionAudioVertical02 { get; set; }
        public int VoiceClear { get; set; }
        public int NoiseReduction { get; set; }
        public int MicVolume { get; set; }
    }
}
