/*
 * Plain equipment row with its cameras; the only logic is the constructor, which gives each
 * instance its own empty CameraList. Everything else is an auto-property at its type's default
 * until set. Daylight-saving times come as ten numbered On/Off pairs of nullable DateTime, and the
 * terminal values as two numbered sets of thirty-two nullable longs, so code that handles them all
 * has to name each property. Authentication takes its enum from HttpConnection in CgiLib.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>
    /// A piece of equipment (recorder, camera, encoder, decoder, FM server, network mic, POS) and its cameras.
    /// </summary>
    public class EquipmentModel
    {
        public EquipmentModel()
        {
            // Made in the constructor, and the setter is private, so the dictionary instance never
            // changes and is filled in place. Add throws ArgumentException on a camera number
            // already present, while the indexer replaces that entry.
            CameraList = new Dictionary<int, CameraModel>();
        }

        /// <summary>The equipment's cameras, by number.</summary>
        public Dictionary<int, CameraModel> CameraList { get; private set; }

        /// <summary>
        /// CameraModel.EquipmentId refers to this value.
        /// </summary>
        public int EquipmentId { get; set; }
        public string CatalogName { get; set; }
        public string DispCatalogName { get; set; }
        public string VersionNo { get; set; }
        public string EquipmentName { get; set; }
        public int EquipmentType { get; set; }
        public string IPAddress { get; set; }
        public int HttpPortNo { get; set; }
        public int FtpPortNo { get; set; }
        public string MacAddress { get; set; }
        public int TimeZone { get; set; }
        public int TimeZoneType { get; set; }
        /// <summary>
        /// Null means the slot holds no time, which stays apart from DateTime.MinValue. Pairs 1 to
        /// 10 follow, each On with the Off of the same number.
        /// </summary>
        public DateTime? SummerOnDateTime1 { get; set; }
        public DateTime? SummerOffDateTime1 { get; set; }
        public DateTime? SummerOnDateTime2 { get; set; }
        public DateTime? SummerOffDateTime2 { get; set; }
        public DateTime? SummerOnDateTime3 { get; set; }
        public DateTime? SummerOffDateTime3 { get; set; }
        public DateTime? SummerOnDateTime4 { get; set; }
        public DateTime? SummerOffDateTime4 { get; set; }
        public DateTime? SummerOnDateTime5 { get; set; }
        public DateTime? SummerOffDateTime5 { get; set; }
        public DateTime? SummerOnDateTime6 { get; set; }
        public DateTime? SummerOffDateTime6 { get; set; }
        public DateTime? SummerOnDateTime7 { get; set; }
        public DateTime? SummerOffDateTime7 { get; set; }
        public DateTime? SummerOnDateTime8 { get; set; }
        public DateTime? SummerOffDateTime8 { get; set; }
        public DateTime? SummerOnDateTime9 { get; set; }
        public DateTime? SummerOffDateTime9 { get; set; }
        public DateTime? SummerOnDateTime10 { get; set; }
        public DateTime? SummerOffDateTime10 { get; set; }
        /// <summary>
        /// All three flags start false in a new instance.
        /// </summary>
        public bool UseHttpFlag { get; set; }
        public bool UseFtpFlag { get; set; }
        public bool SslFlag { get; set; }
        public int LiveResolutionScreen1 { get; set; }
        public int LiveResolutionScreen4 { get; set; }
        /// <summary>
        /// Terminal1 to Terminal32 follow in this set and again in the Camera65_128 set below, 64
        /// properties in all; long? keeps an unset value as null rather than 0.
        /// </summary>
        public long? Terminal1Camera164 { get; set; }
        public long? Terminal2Camera164 { get; set; }
        public long? Terminal3Camera164 { get; set; }
        public long? Terminal4Camera164 { get; set; }
        public long? Terminal5Camera164 { get; set; }
        public long? Terminal6Camera164 { get; set; }
        public long? Terminal7Camera164 { get; set; }
        public long? Terminal8Camera164 { get; set; }
        public long? Terminal9Camera164 { get; set; }
        public long? Terminal10Camera164 { get; set; }
        public long? Terminal11Camera164 { get; set; }
        public long? Terminal12Camera164 { get; set; }
        public long? Terminal13Camera164 { get; set; }
        public long? Terminal14Camera164 { get; set; }
        public long? Terminal15Camera164 { get; set; }
        public long? Terminal16Camera164 { get; set; }
        public long? Terminal17Camera164 { get; set; }
        public long? Terminal18Camera164 { get; set; }
        public long? Terminal19Camera164 { get; set; }
        public long? Terminal20Camera164 { get; set; }
        public long? Terminal21Camera164 { get; set; }
        public long? Terminal22Camera164 { get; set; }
        public long? Terminal23Camera164 { get; set; }
        public long? Terminal24Camera164 { get; set; }
        public long? Terminal25Camera164 { get; set; }
        public long? Terminal26Camera164 { get; set; }
        public long? Terminal27Camera164 { get; set; }
        public long? Terminal28Camera164 { get; set; }
        public long? Terminal29Camera164 { get; set; }
        public long? Terminal30Camera164 { get; set; }
        public long? Terminal31Camera164 { get; set; }
        public long? Terminal32Camera164 { get; set; }
        /// <summary>
        /// Terminal n of this set has the same number as Terminal n of the set above.
        /// </summary>
        public long? Terminal1Camera65_128 { get; set; }
        public long? Terminal2Camera65_128 { get; set; }
        public long? Terminal3Camera65_128 { get; set; }
        public long? Terminal4Camera65_128 { get; set; }
        public long? Terminal5Camera65_128 { get; set; }
        public long? Terminal6Camera65_128 { get; set; }
        public long? Terminal7Camera65_128 { get; set; }
        public long? Terminal8Camera65_128 { get; set; }
        public long? Terminal9Camera65_128 { get; set; }
        public long? Terminal10Camera65_128 { get; set; }
        public long? Terminal11Camera65_128 { get; set; }
        public long? Terminal12Camera65_128 { get; set; }
        public long? Terminal13Camera65_128 { get; set; }
        public long? Terminal14Camera65_128 { get; set; }
        public long? Terminal15Camera65_128 { get; set; }
        public long? Terminal16Camera65_128 { get; set; }
        public long? Terminal17Camera65_128 { get; set; }
        public long? Terminal18Camera65_128 { get; set; }
        public long? Terminal19Camera65_128 { get; set; }
        public long? Terminal20Camera65_128 { get; set; }
        public long? Terminal21Camera65_128 { get; set; }
        public long? Terminal22Camera65_128 { get; set; }
        public long? Terminal23Camera65_128 { get; set; }
        public long? Terminal24Camera65_128 { get; set; }
        public long? Terminal25Camera65_128 { get; set; }
        public long? Terminal26Camera65_128 { get; set; }
        public long? Terminal27Camera65_128 { get; set; }
        public long? Terminal28Camera65_128 { get; set; }
        public long? Terminal29Camera65_128 { get; set; }
        public long? Terminal30Camera65_128 { get; set; }
        public long? Terminal31Camera65_128 { get; set; }
        public long? Terminal32Camera65_128 { get; set; }
        public string EquipmentLoginId { get; set; }
        public string EquipmentLoginPass { get; set; }
        public int AutoTracking { get; set; }
        public int FourStreamMode { get; set; }
        /// <summary>
        /// A string, kept beside the int TimeZone and TimeZoneType above.
        /// </summary>
        public string TimeZoneArea { get; set; }
        public bool TimeSync { get; set; }
        public int FailoverMode { get; set; }
        /// <summary>
        /// A new instance holds the enum's zero value, whichever member that is.
        /// </summary>
        public HttpConnection.AuthenticationType Authentication { get; set; }
    }
}
