using Lorvolin.Bus.Asx.FW.Common;
using System;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
	/// <summary>
	/// Interface of Add Log Infomation.
	/// </summary>
	public interface IAddLogInfo : ICommand
	{
		/// <summary>
		/// Adds the alarm log.
		/// </summary>
		/// <param name="outbreakTime">The outbreak time.</param>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		/// <param name="summerTimesFlag">if set to <c>true</c> [summer times flag].</param>
		/// <param name="timeZone">The time zone.</param>
		/// <param name="messageId">The message id.</param>
		/// <param name="categoryDiv">The category div.</param>
		/// <param name="cameraOutbreakTime">The camera outbreak time.</param>
		void AddAlarmLog(DateTime outbreakTime, string logContents, int logEquipmentId, int logCameraId,
						 bool summerTimesFlag, int timeZone, int messageId, int categoryDiv,
						 DateTime cameraOutbreakTime);

		/// <summary>
		/// Adds the hardware error log.
		/// </summary>
		/// <param name="outbreakTime">The outbreak time.</param>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		/// <param name="summerTimesFlag">if set to <c>true</c> [summer times flag].</param>
		/// <param name="timeZone">The time zone.</param>
		/// <param name="messageId">The message id.</param>
		/// <param name="categoryDiv">The category div.</param>
		void AddHardwareErrorLog(DateTime outbreakTime, string logContents, int logEquipmentId, int logCameraId,
								 bool summerTimesFlag, int timeZone, int messageId, int categoryDiv);

		/// <summary>
		/// Adds the network error log.
		/// </summary>
		/// <param name="outbreakTime">The outbreak time.</param>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		/// <param name="summerTimesFlag">if set to <c>true</c> [summer times flag].</param>
		/// <param name="timeZone">The time zone.</param>
		void AddNetworkErrorLog(DateTime outbreakTime, string logContents, int logEquipmentId, int logCameraId,
								bool summerTimesFlag, int timeZone);

		/// <summary>
		/// Adds the system error log.
		/// </summary>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		/// <param name="logUserSeq">The log user seq.</param>
		void AddSystemErrorLog(string logContents, int logEquipmentId, int logCameraId, int logUserSeq);

		/// <summary>
		/// Adds the operation log.
		/// </summary>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		/// <param name="logUserSeq">The log user seq.</param>
		void AddOperationLog(string logContents, int logEquipmentId, int logCameraId, int logUserSeq, string screenId);
	}

	/// <summary>
	/// Interface of Add Log Infomation.(Operation Mainの以下処理用)
	/// </summary>
	public interface IAddMainLogInfo : ICommand
	{
		/// <summary>
		/// Adds the network error log.
		/// </summary>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		void AddNetworkErrorLog(string logContents, int logEquipmentId, int logCameraId);

		/// <summary>
		/// Adds the system error log.
		/// </summary>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		/// <param name="logUserSeq">The log user seq.</param>
		void AddSystemErrorLog(string logContents, int logEquipmentId, int logCameraId, int logUserSeq);

		/// <summary>
		/// Adds the operation log.
		/// </summary>
		/// <param name="logContents">The log contents.</param>
		/// <param name="logEquipmentId">The log equipment id.</param>
		/// <param name="logCameraId">The log camera id.</param>
		/// <param name="logUserSeq">The log user seq.</param>
		void AddOperationLog(string logContents, int logEquipmentId, int logCameraId, int logUserSeq, string screenId);
	}
}
