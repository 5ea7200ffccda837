/*
 * Looks up the display name of an alarm type in T_MALARM_TYPE through a single shared instance.
 * The query runs inside the callback given to SQLiteDBConnection.ExecTransCommand, which receives
 * the connection. The name read there reaches the caller through a captured local.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// アラーム種別とアラーム名称の対応 (T_MALARM_TYPE)
    /// </summary>
    public class AlarmLinkageManager
    {
        /// <summary>
        /// Created once when the class is initialised; every caller shares it through Instance.
        /// </summary>
        private static readonly AlarmLinkageManager _instance = new AlarmLinkageManager();

        public static AlarmLinkageManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// アラーム種別のアラーム名称 ("ALL" = 全アラーム、未登録 = "")
        /// </summary>
        public string GetAsString(int alarmType)
        {
            // Stays "" when no row matches, so an unregistered type gives an empty name rather
            // than null.
            string alarmName = "";
            // The lambda writes alarmName, which is a captured variable, so the value set inside
            // it is the one returned after the call.
            SQLiteDBConnection.ExecTransCommand(dbConnect =>
            {
                using (SQLiteCommand command = new SQLiteCommand("SELECT ALARM_NAME FROM T_MALARM_TYPE WHERE (ALARM_TYPE = @alarmType)"))
                {
                    command.Parameters.Add(new SQLiteParameter("@alarmType", DbType.Int32) { Value = alarmType });
                    using (SQLiteDataReader reader = dbConnect.ExecQuery(command, 0, 1000))
                    {
                        // Only the first matching row is read; any further rows for the same type
                        // are ignored.
                        if (reader.Read())
                        {
                            // Convert.ToString turns a NULL ALARM_NAME (DBNull) into "" as well.
                            alarmName = Convert.ToString(reader["ALARM_NAME"]);
                        }
                    }
                }
            }, 0, 1000);
            return alarmName;
        }
    }
}
