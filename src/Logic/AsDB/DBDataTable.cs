/*
 * Caches the full camera table in a static field so camera lists are answered without a database
 * query. Load runs the same SqlCameraInfo query as Camera, with both filters at 0. The getters
 * filter and sort the cached rows and map them through Camera.ToCameraModels. Load must run before
 * any getter, since the getters read the table without checking it.
 */
using System.Collections.ObjectModel;
using System.Data;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// An in-memory copy of the camera data, loaded once by the host at start.
    /// </summary>
    public static class DBDataTable
    {
        private static DataTable _cameraTable;

        /// <summary>True once the copy has been loaded.</summary>
        public static bool Initialized
        {
            // Stays false after a failed Load: the SqlCameraInfo there is new, and its table is
            // cleared before loading.
            get { return _cameraTable != null; }
        }

        /// <summary>Loads the copy from the named database.</summary>
        public static void Load(string connectionName = "Default")
        {
            using (SqlCameraInfo sql = new SqlCameraInfo())
            {
                SQLiteDBConnection.ExecTransCommand(connectionName, sql.GetCameraInfoExecTrans, 0, 1000);
                _cameraTable = sql.CameraInfoTable;
            }
        }

        public static int GetCameraList(int equipmentId, out Collection<CameraModel> cameraData)
        {
            cameraData = Camera.ToCameraModels(_cameraTable.Select("EQUIPMENT_ID = " + equipmentId, "CAMERA_ID"));
            return 0;
        }

        public static int GetCameraList(out Collection<CameraModel> cameraData)
        {
            // An empty filter selects all rows, here sorted by CAMERA_ID.
            cameraData = Camera.ToCameraModels(_cameraTable.Select("", "CAMERA_ID"));
            return 0;
        }

        public static int GetCameraInfo(int cameraId, out DataTable cameraTable)
        {
            // Clone copies only the schema, and importing the matching rows gives the caller a
            // separate table, so changes to it leave the cache untouched.
            cameraTable = _cameraTable.Clone();
            foreach (DataRow row in _cameraTable.Select("CAMERA_ID = " + cameraId))
            {
                cameraTable.ImportRow(row);
            }
            return 0;
        }
    }
}
