using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
	/// <summary>
	/// Interface of Alarm Log Infomation.
	/// </summary>
	public interface IAlarmLog : ICommand
	{
		/// <summary>
		/// Gets all Alarm Log Infomation List.
		/// </summary>
		/// <param name="logAll">all mode(true) or not(false).</param>
		/// <param name="logData">Alarm Log Infomation(Out).</param>
		/// <param name="logCount">Alarm Log Count(Out).</param>
		/// <returns>the returned value.</returns>
		int GetAlarmLog(bool logAll, out Collection<LogInfoModel> logData, out int logCount);

		/// <summary>
		/// Gets the alarm log.
		/// </summary>
		/// <returns></returns>
		/// <param name="logAll">all mode(true) or not(false).</param>
		/// <param name="logData">Alarm Log Infomation(Out).</param>
		int GetAlarmLog(bool logAll, out Collection<LogInfoModel> logData);

		/// <summary>
		/// Gets the alarm log.
		/// </summary>
		/// <param name="logAll">if set to <c>true</c> [log all].</param>
		/// <param name="startDate">The start date.</param>
		/// <param name="endDate">The end date.</param>
		/// <param name="logData">The log data.</param>
		/// <param name="logCount">The log count.</param>
		/// <returns></returns>
		int GetAlarmLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData,
			out int logCount);

		/// <summary>
		/// Gets the alarm log.
		/// </summary>
		/// <returns></returns>
		/// <param name="logAll">all mode(true) or not(false).</param>
		/// <param name="startDate">Search conditions begin date.</param>
		/// <param name="endDate">Search conditions end date.</param>
		/// <param name="logData">Alarm Log Infomation(Out).</param>
		int GetAlarmLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData);

		/// <summary>
		/// Gets the alarm log.
		/// </summary>
		/// <param name="logSequences">Array of log sequence.</param>
		/// <param name="logData">Alarm log data result output.</param>
		/// <returns>0: successful. 0 or higher: failure.</returns>
		int GetAlarmLog(int[] logSequences, out Collection<LogInfoModel> logData);

		/// <summary>
		/// Updates the alarm log.
		/// </summary>
		/// <param name="logSeq">The log seq.</param>
		/// <param name="reportId">The report id.</param>
		/// <param name="sexId">The sex id.</param>
		/// <param name="ageId">The age id.</param>
		/// <param name="groupId">The group id.</param>
		/// <param name="note">The note.</param>
		void UpdateAlarmLog(int logSeq, int reportId, int sexId, int ageId, int groupId,
			string note, int countryId, int weekId, int resultId);

		/// <summary>
		/// Gets the alarm log.
		/// </summary>
		/// <param name="logSeq">The log seq.</param>
		/// <param name="logData">The log data.</param>
		/// <returns></returns>
		int GetAlarmLog(int logSeq, out Collection<LogInfoModel> logData);

		/// <summary>
		/// Gets the alarm log for reporting.
		/// </summary>
		/// <returns></returns>
		/// <param name="logAll">all mode(true) or not(false).</param>
		/// <param name="startDate">Search conditions begin date.</param>
		/// <param name="endDate">Search conditions end date.</param>
		/// <param name="condDayOfWeek">Day of the week cretrieval conditions.</param> 
		/// <param name="condCameras">Camera list cretrieval conditions.</param>
		/// <param name="condColContentId">Columns object ID.</param>
		/// <param name="condColCountryId">Columns page 2 time in country ID.</param>
		/// <param name="condColAgeId">getColumns page 2 setting age ID.</param>
		/// <param name="condColGroupId">Columns page 2 setting group ID.</param>
		/// <param name="condColResultId">Column page 2 Reporting Result ID.</param>
		/// <param name="condIdList">optional column Retrieval condition ID list.</param>
		/// <param name="logData">Alarm Log Infomation(Out).</param>
		int GetAlarmLogForReporting(bool logAll, DateTime startDate, DateTime endDate,
			int condDayOfWeek, Collection<string> condCameras,
			Collection<int> condColContentId, Collection<int> condColCountryId,
			Collection<int> condColAgeId, Collection<int> condColGroupId,
			Collection<int> condColResultId, Dictionary<int, Collection<int>> condIdList,
			out Collection<LogInfoModel> logData);

		/// <summary>
		///  官公庁用 図形認識　images転送表示
		/// </summary>
		/// <param name="logAll">all mode(true) or not(false).</param>
		/// <param name="logData">Alarm Log Infomation(Out).</param>
		/// <returns></returns>
		int GetAlarmLog2(bool logAll, out Collection<LogInfoModel> logData);
	}
}
