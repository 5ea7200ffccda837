namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>A folder of a target's camera hierarchy.</summary>
    public class HierarchySettingModel
    {
        public int TargetID { get; set; }
        public int HierarchyID { get; set; }
        public int ParentID { get; set; }
        public string HierarchyName { get; set; }
        public int SortNo { get; set; }
    }

    /// <summary>A camera placed in a folder of a target's hierarchy.</summary>
    public class HierarchyCameraModel
    {
        public int TargetID { get; set; }
        public int HierarchyID { get; set; }
        public int CameraID { get; set; }
        public int SortNo { get; set; }
    }
}
