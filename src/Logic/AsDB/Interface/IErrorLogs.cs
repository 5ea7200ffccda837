/*
 * Declares three error-log queries that are handed out as commands, so callers dispose them after
 * use. Each has overloads with and without a startDate/endDate range, and with or without a
 * logCount out value. All of them fill a Collection<LogInfoModel> and return an int status.
 */
using System;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>Interface of Hardware Error Log.</summary>
    public interface IHardwareErrorLog : ICommand
    {
        int GetHardwareErrorLog(bool logAll, out Collection<LogInfoModel> logData, out int logCount);
        int GetHardwareErrorLog(bool logAll, out Collection<LogInfoModel> logData);
        int GetHardwareErrorLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData, out int logCount);
        int GetHardwareErrorLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData);
        /// <summary>
        /// Only the hardware log can also be queried by an array of log sequence values.
        /// </summary>
        int GetHardwareErrorLog(int[] logSequences, out Collection<LogInfoModel> logData);
    }

    /// <summary>Interface of Network Error Log.</summary>
    public interface INetworkErrorLog : ICommand
    {
        /// <summary>
        /// Same overload set as the hardware log, without the query by sequence array.
        /// </summary>
        int GetNetworkErrorLog(bool logAll, out Collection<LogInfoModel> logData, out int logCount);
        int GetNetworkErrorLog(bool logAll, out Collection<LogInfoModel> logData);
        int GetNetworkErrorLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData, out int logCount);
        int GetNetworkErrorLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData);
    }

    /// <summary>Interface of System Error Log.</summary>
    public interface ISystemErrorLog : ICommand
    {
        int GetSystemErrorLog(bool logAll, out Collection<LogInfoModel> logData, out int logCount);
        int GetSystemErrorLog(bool logAll, out Collection<LogInfoModel> logData);
        int GetSystemErrorLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData, out int logCount);
        int GetSystemErrorLog(bool logAll, DateTime startDate, DateTime endDate, out Collection<LogInfoModel> logData);
    }
}
