using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using System;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// The Cropping Resolution class.
    /// </summary>
    public class CroppingResolution : IDisposable
    {
        //Definition of member variable.
        private SqlCroppingResolution _sqlCroppingResolution;

        /// <summary>
        /// Initializes a new instance of the <see cref="CroppingResolution"/> class.
        /// </summary>
        public CroppingResolution()
        {
            APLog.Print("AsDB", APLog.LogLevel.DEBUG, "CroppingResolution.CroppingResolution()");

            //Create instance.
            _sqlCroppingResolution = new SqlCroppingResolution();
        }

        /// <summary>
        /// Judge exist or not.
        /// </summary>
        /// <param name="camId">camera ID.</param>
        /// <param name="resolutionWidth">resolution width.</param>
        /// <param name="resolutionHeight">resolution height.</param>
        /// <returns>true:found, false:not-found</returns>
        public bool JudgeCroppingResolutionExist(int camId, int resolutionWidth, int resolutionHeight)
        {
            bool result = false;

            APLog.Print("AsDB", APLog.LogLevel.DEBUG, "CroppingResolution.GetCroppingResolutionList()");

            //Get Cropping Resolution list.
            SQLiteDBConnection.ExecTransCommandCallback GetCroppingResolutionInfoCallback
                = new SQLiteDBConnection.ExecTransCommandCallback(_sqlCroppingResolution.GetCroppingResolutionInfo);
            // The callback is bound to the shared _sqlCroppingResolution instance and takes no
            // camera ID, so the ID is passed through its property and must be set before the
            // command runs.
            _sqlCroppingResolution.CameraId = camId;
            // The result is read back from CroppingResolutionInfo on the same instance. Because
            // the camera ID and the result share fields, calls that overlap on one object would
            // mix them up.
            SQLiteDBConnection.ExecTransCommand(GetCroppingResolutionInfoCallback, 0, 1000);

            // Perform to judge
            if (_sqlCroppingResolution.CroppingResolutionInfo != null && resolutionWidth == _sqlCroppingResolution.CroppingResolutionInfo.ResolutionWidth 
                && resolutionHeight == _sqlCroppingResolution.CroppingResolutionInfo.ResolutionHeight)
            {
                // A match needs an existing record whose width and height both equal the
                // arguments. A null record reports not found.
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Judge exist or not, and get cropping type.
        /// </summary>
        /// <param name="cameraId">camera ID.</param>
        /// <param name="croppingType">cropping type.</param>
        /// <returns>true:found, false:not-found</returns>
        public bool JudgeAndGetCroppingType(int cameraId, out int croppingType)
        {
            bool result = false;

            APLog.Print("AsDB", APLog.LogLevel.DEBUG, "CroppingResolution.GetCroppingResolutionList()");

            //Get Cropping Resolution list.
            SQLiteDBConnection.ExecTransCommandCallback GetCroppingResolutionInfoCallback
                = new SQLiteDBConnection.ExecTransCommandCallback(_sqlCroppingResolution.GetCroppingResolutionInfo);
            _sqlCroppingResolution.CameraId = cameraId;
            SQLiteDBConnection.ExecTransCommand(GetCroppingResolutionInfoCallback, 0, 1000);

            // Perform to judge
            if (_sqlCroppingResolution.CroppingResolutionInfo != null)
            {
                croppingType = _sqlCroppingResolution.CroppingResolutionInfo.CroppingType;
                result = true;
            }
            else
            {
                // -1 marks that no record exists. Callers should check the return value before
                // using croppingType.
                croppingType = -1;
            }

            return result;
        }

        /// <summary>
        /// Sets cropping resolution information.
        /// </summary>
        /// <param name="croppingResolutionInfo">cropping resolution model.</param>
        /// <returns>the returned value.</returns>
        public int SetCroppingResolution(CroppingResolutionModel croppingResolutionInfo)
        {
            APLog.Print("AsDB", APLog.LogLevel.DEBUG, "CroppingInfo.SetCroppingSettingInfoList()");

            //Set instance.
            _sqlCroppingResolution.CroppingResolutionInfo = croppingResolutionInfo;

            // Process behind the transaction.
            SQLiteDBConnection.ExecTransCommandCallback setCroppingResolutionCallback
                = new SQLiteDBConnection.ExecTransCommandCallback(_sqlCroppingResolution.SetCroppingResolutionInfo);
            // The model is set on the shared instance before the command so the bound callback
            // writes it. This also replaces any record left there by an earlier lookup.
            SQLiteDBConnection.ExecTransCommand(setCroppingResolutionCallback, 0, 1000);

            // This always returns 0, so the return value carries no success or failure.
            return 0;
        }

        /// <summary>
        /// Sets cropping type.
        /// </summary>
        /// <param name="croppingResolutionInfo">cropping resolution model.</param>
        /// <returns>the returned value.</returns>
        public int SetCroppingType(CroppingResolutionModel croppingResolutionInfo)
        {
            APLog.Print("AsDB", APLog.LogLevel.DEBUG, "CroppingInfo.SetCroppingType()");

            //Set instance.
            _sqlCroppingResolution.CroppingResolutionInfo = croppingResolutionInfo;

            // Process behind the transaction.
            SQLiteDBConnection.ExecTransCommandCallback setCroppingResolutionCallback
                = new SQLiteDBConnection.ExecTransCommandCallback(_sqlCroppingResolution.SetCroppingType);
            // This uses the same order as SetCroppingResolution, but the callback is
            // SetCroppingType.
            SQLiteDBConnection.ExecTransCommand(setCroppingResolutionCallback, 0, 1000);

            return 0;
        }

        #region Dispose processing

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This runs after cleanup so that a finalizer in a derived class does not repeat it.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">managed/unmanaged resource Release</param>
        /// <remarks>This function is called from Dispose() function.</remarks>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_sqlCroppingResolution != null)
                {
                    _sqlCroppingResolution.Dispose();
                    // Setting the field to null makes a second Dispose a no-op. No other method
                    // may be called after this.
                    _sqlCroppingResolution = null;
                }
            }
        }

        #endregion
    }
}
