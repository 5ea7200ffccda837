using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A recording of a recorder's channel.</summary>
    public class TimeLineInfoModel
    {
        public string IpAddress { get; set; }
        public int Port { get; set; }
        public int Ch { get; set; }
        public int EquipmentId { get; set; }
        public int CameraId { get; set; }
        public DateTime Start { get; set; }
        public DateTime Fin { get; set; }
        public string Tzn { get; set; }
        public int Interval { get; set; }
        public string Dst { get; set; }
        public string Event { get; set; }
        public string Format { get; set; }
        public int Quality { get; set; }
        public string Rate { get; set; }
        public int Ftext { get; set; }
        public string Alm { get; set; }
        public string Av { get; set; }
    }

    /// <summary>The recorder and channels of a timeline read, and its period.</summary>
    public class TimeLineInfoParam
    {
        public string IpAddress { get; set; }
        public int Port { get; set; }
        public List<int> ChList { get; set; }
        public DateTime Start { get; set; }
        public DateTime Fin { get; set; }
    }

    /// <summary>A recording found by a timeline read, with this system's equipment and camera.</summary>
    public class TimeLineInfoResult
    {
        public int EquipmentId { get; set; }
        public int CameraId { get; set; }
        public int Ch { get; set; }
        public DateTime Start { get; set; }
        public DateTime Fin { get; set; }
        public string Event { get; set; }
        public string Alm { get; set; }
        public string Av { get; set; }
    }

    /// <summary>A collected range of a recorder's timeline.</summary>
    public class TimeLineColRangeModel
    {
        public int EquipmentID { get; set; }
        public int RecNo { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }

    /// <summary>The recorder of a collection-range read.</summary>
    public class TimeLineColRangeParam
    {
        public string IpAddress { get; set; }
        public int PortNo { get; set; }
    }

    /// <summary>The whole collected range of a recorder.</summary>
    public class TimeLineColRangeResult
    {
        public int EquipmentID { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }

    /// <summary>A collection error of a recorder.</summary>
    public class TimeLineColErrorResult
    {
        public DateTime GenerateTime { get; set; }
        public int EquipmentId { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }

    /// <summary>The recorder of a collection-error read.</summary>
    public class TimeLineColErrorParam
    {
        public int EquipmentId { get; set; }
    }
}
