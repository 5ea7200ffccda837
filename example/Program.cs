/*
 * Builds two SQLite database files in one folder from schema scripts and registers a connection
 * string for each under a name. Only then does it make the AuxInfo and LogInfo objects, so every
 * library call below runs after both names are set. Each library object is disposed by its using
 * block before the next one is made. CreateDatabase runs a schema only for an absent file, so a
 * rerun keeps the rows of earlier runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

// AsDB example: makes asdb.db and astldb.db from the shipped schema in a folder, points "Default" and
// "TimeLineLocal" at them, writes AUX names and an alarm log through the library, then reads them back.
class Program
{
    static void Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "asdb-example");
        // CreateDirectory does nothing if the folder already exists, so the same folder serves
        // every run.
        Directory.CreateDirectory(folder);
        SQLiteDBConnection.SetConnectionString("Default", CreateDatabase(Path.Combine(folder, "asdb.db"), "ASDB.sql"));
        SQLiteDBConnection.SetConnectionString("TimeLineLocal", CreateDatabase(Path.Combine(folder, "astldb.db"), "ASTLDB.sql"));

        using (AuxInfo aux = new AuxInfo())
        {
            aux.SetAuxList(new List<AuxInfoModel>
            {
                new AuxInfoModel { CameraID = 1, AuxID = 1, AuxName = "Light" },
                new AuxInfoModel { CameraID = 1, AuxID = 2, AuxName = "Door" },
            });
            List<AuxInfoModel> names;
            aux.GetAuxInfoList(1, out names);
            foreach (AuxInfoModel name in names)
            {
                Console.WriteLine("AUX " + name.AuxID + " of camera " + name.CameraID + ": " + name.AuxName);
            }
        }

        using (LogInfo log = new LogInfo())
        {
            // A fixed DateTime is passed twice to AddAlarmLog, so each run writes the same times.
            DateTime now = new DateTime(2026, 12, 10, 9, 30, 0);
            log.AddAlarmLog(now, "MOTION DETECTED", 1, 1, false, 540, 1, 0, now);
            Collection<LogInfoModel> alarms;
            log.GetAlarmLog(false, out alarms);
            foreach (LogInfoModel alarm in alarms)
            {
                Console.WriteLine("Alarm " + alarm.LogSeq + " at " + alarm.OutbreakTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + alarm.LogContents);
            }
        }
    }

    /// <summary>Makes a database file from a shipped schema (once); returns its connection string.</summary>
    static string CreateDatabase(string path, string schema)
    {
        // The string is returned whether or not the file is made, so an existing database is
        // reused unchanged.
        string connectionString = SQLiteDBConnection.BuildConnectionString(path);
        if (!File.Exists(path))
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                // The whole script file, from a Schema folder beside the executable, becomes one
                // command text, and ExecuteNonQuery runs each statement in it in turn.
                using (SQLiteCommand command = new SQLiteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema", schema)), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
        return connectionString;
    }
}
