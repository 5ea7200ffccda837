/*
 * Serves both as a log row and as the settings of a log read, with the row, the read and the
 * reporting conditions as separate groups of one class. The conditions differ in access. The
 * CondCol lists have public setters. The equipment, camera, target and alarm-type lists are
 * replaced only through their Set methods. Camera names change only in place, through Add and
 * Clear. LogMaxCountModel holds three counts for one log kind.
 */
using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>
    /// A log row (alarm 0, hardware 1, network 2, system 3, operation 4), and the conditions of a log read.
    /// </summary>
    public class LogInfoModel
    {
        /// <summary>
        /// Readonly, so CondCameraNames returns this same instance for the object's life, and a
        /// caller holding it sees later Add and Clear calls.
        /// </summary>
        private readonly Collection<string> _condCameraNames = new Collection<string>();

        // the row
        public int LogSeq { get; set; }
        public int LogStatus { get; set; }
        public DateTime OutbreakTime { get; set; }
        public DateTime CameraDateTime { get; set; }
        public string LogContents { get; set; }
        public int LogEquipmentSeq { get; set; }
        public int LogCameraSeq { get; set; }
        public int LogUserSeq { get; set; }
        public string LogUserName { get; set; }
        public bool SummerTimesFlag { get; set; }
        public int TimeZone { get; set; }
        public string ScreenId { get; set; }
        public int MessageId { get; set; }
        public int CategoryDiv { get; set; }
        public int ReportId { get; set; }
        public int SexId { get; set; }
        public int AgeId { get; set; }
        public int GroupId { get; set; }
        public string Note { get; set; }
        public int CountryId { get; set; }
        public int ResultId { get; set; }
        /// <summary>The day of week an annotation gives the alarm.</summary>
        public int SearchDayOfWeek { get; set; }
        public bool RepFlag { get; set; }
        public bool Picout { get; set; }
        public string DispEquipmentName { get; set; }

        // the read
        public int MaxNumber { get; set; }
        public int LogCount { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Unlike the collections below, it has no initializer and starts null.
        /// </summary>
        public int[] LogSequences { get; set; }
        /// <summary>The camera time of the alarms to update.</summary>
        public DateTime SearchDateTime { get; set; }

        // the reporting conditions (empty: no condition)
        public int CondDayOfWeek { get; set; }
        /// <summary>
        /// Each CondCol list starts empty, but a public setter lets a caller assign null or a
        /// collection shared with other code.
        /// </summary>
        public Collection<int> CondColContentId { get; set; } = new Collection<int>();
        public Collection<int> CondColCountryId { get; set; } = new Collection<int>();
        public Collection<int> CondColAgeId { get; set; } = new Collection<int>();
        public Collection<int> CondColGroupId { get; set; } = new Collection<int>();
        public Collection<int> CondColResultId { get; set; } = new Collection<int>();
        public Collection<int> CondEquipmentIds { get; private set; } = new Collection<int>();
        public Collection<int> CondCameraIds { get; private set; } = new Collection<int>();
        public Collection<int> CondTargets { get; private set; } = new Collection<int>();
        public Collection<string> CondAlarmTypes { get; private set; } = new Collection<string>();

        public Collection<string> CondCameraNames
        {
            get { return _condCameraNames; }
        }

        public void ClearCondCameraName()
        {
            _condCameraNames.Clear();
        }

        public void AddCondCameraName(string cameraName)
        {
            _condCameraNames.Add(cameraName);
        }

        /// <summary>Equipment ids, paired by index with the camera ids.</summary>
        public void SetCondEquipmentIds(Collection<int> equipmentIds)
        {
            // Collection<int>(list) wraps the given list rather than copying it, so later changes
            // to the caller's list show here, and a null argument throws ArgumentNullException;
            // the same holds for the three Set methods below. Pairing by index holds only when
            // equipment and camera ids are set in the same order and count.
            CondEquipmentIds = new Collection<int>(equipmentIds);
        }

        public void SetCondCameraIds(Collection<int> cameraIds)
        {
            CondCameraIds = new Collection<int>(cameraIds);
        }

        /// <summary>The cameras whose alarms are reported.</summary>
        public void SetCondTargets(Collection<int> targets)
        {
            CondTargets = new Collection<int>(targets);
        }

        /// <summary>Alarm names, any of which the log contents hold.</summary>
        public void SetCondAlarmTypes(Collection<string> alarmTypes)
        {
            CondAlarmTypes = new Collection<string>(alarmTypes);
        }
    }

    /// <summary>The limits of one log kind, from the settings XML.</summary>
    public class LogMaxCountModel
    {
        public int MaxDispCount { get; set; }
        public int MaxRegisterCount { get; set; }
        public int DeleteLogCount { get; set; }
    }
}
