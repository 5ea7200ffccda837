/*
 * Writes tab-separated log lines through System.Diagnostics.Trace, so where they end up depends on
 * the configured trace listeners. The enum overloads write the enum's name as the label, and the
 * level is also written by name, e.g. "AsDB\tError\tmessage".
 */
using System.Diagnostics;

namespace Lorvolin.Bus.Asx.FW.APLogLib
{
    /// <summary>
    /// Application log: one line per call to System.Diagnostics.Trace.
    /// </summary>
    public static class APLog
    {
        public enum LogLevel
        {
            Fatal, Error, WAN, Notice, Info, API, Method, Debug, DEBUG, Trace, TRACE
        }

        public enum LogLabel
        {
            AsDB
        }

        public enum LogType
        {
            AsDBLogic, TraceLog
        }

        public static void Print(string label, LogLevel level, string message)
        {
            Trace.WriteLine(label + "\t" + level + "\t" + message);
        }

        public static void Print(LogLabel label, LogLevel level, string message)
        {
            Print(label.ToString(), level, message);
        }

        public static void Print(LogType type, LogLevel level, string message)
        {
            Print(type.ToString(), level, message);
        }
    }
}
