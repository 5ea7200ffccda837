using System;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Commands built in code by the Sql* classes that have no designer resources.
    /// </summary>
    internal static class SqlCommandHelper
    {
        /// <summary>A command with its parameters: names and values alternate (null binds DBNull).</summary>
        internal static SQLiteCommand NewCommand(string commandText, params object[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(commandText);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            }
            return command;
        }

        internal static int Exec(SQLiteDBConnection dbConnect, SQLiteCommand command)
        {
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            return dbConnect.ExecCommand(command, 0, 1000);
        }

        internal static SQLiteDataReader Query(SQLiteDBConnection dbConnect, SQLiteCommand command)
        {
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            return dbConnect.ExecQuery(command, 0, 1000);
        }
    }
}
