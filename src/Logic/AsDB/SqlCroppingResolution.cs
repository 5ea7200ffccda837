using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
	/// <summary>
	/// The Sql Cropping Resolution class.
	/// </summary>
	public class SqlCroppingResolution : Component
	{
		/// <summary>
		/// CameraId selects the row for reads. Writes use CroppingResolutionInfo.CameraID instead,
		/// so the two can point at different cameras.
		/// </summary>
		private int _cameraId;
		private CroppingResolutionModel _croppingResolutionInfo;

		/// <summary>
		/// Gets or sets the camera ID.
		/// </summary>
		/// <value>
		/// The camera ID.
		/// </value>
		public int CameraId
		{
			get { return _cameraId; }
			set { _cameraId = value; }
		}

		/// <summary>
		/// Gets or sets the cropping resolution information.
		/// </summary>
		/// <value>
		/// The cropping resolution information.
		/// </value>
		public CroppingResolutionModel CroppingResolutionInfo
		{
			get { return _croppingResolutionInfo; }
			set { _croppingResolutionInfo = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCroppingResolution"/> class.
		/// </summary>
		public SqlCroppingResolution()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlCroppingResolution"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public SqlCroppingResolution(IContainer container)
		{
			// Adding to the container first lets the container dispose this component along with
			// the rest.
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Gets the cropping resolution list.
		/// </summary>
		/// <param name="dbConnect">The database connect.</param>
		/// <exception cref="ArgumentNullException">SQLiteDBConnection is NOTHING.</exception>
		public void GetCroppingResolutionInfo(SQLiteDBConnection dbConnect)
		{
			APLog.Print("AsDB", APLog.LogLevel.DEBUG, "SqlCroppingResolution.GetCroppingResolutionInfo()");

			//Check parameters.
			if (dbConnect == null)
			{
				throw new ArgumentNullException("dbConnect");
			}

			//Set query parameter.
			sqlGetCroppingResolutionInfo.Parameters["@cameraId"].Value = CameraId;

			// The using block closes the reader even when Convert.ToInt32 throws on a NULL column.
			// In that case the model may be left partly filled.
			using (SQLiteDataReader dr = dbConnect.ExecQuery(sqlGetCroppingResolutionInfo, 0, 1000))
			{
				// Reset before reading, so a camera with no row leaves CroppingResolutionInfo null
				// rather than holding the previous camera's values.
				this.CroppingResolutionInfo = null;

				if (dr.HasRows)
				{
					this.CroppingResolutionInfo = new CroppingResolutionModel();

					// If more than one row matches, each row overwrites the same model, so the
					// last row read wins.
					while (dr.Read())
					{
						this.CroppingResolutionInfo.CameraID = Convert.ToInt32(dr["CAMERA_ID"]);
						this.CroppingResolutionInfo.ResolutionWidth = Convert.ToInt32(dr["CROPPING_RESOLUTION_WIDTH"]);
						this.CroppingResolutionInfo.ResolutionHeight = Convert.ToInt32(dr["CROPPING_RESOLUTION_HEIGHT"]);
						this.CroppingResolutionInfo.CroppingType = Convert.ToInt32(dr["CROPPING_TYPE"]);
					}
				}
			}
		}

		/// <summary>
		/// Sets the cropping resolution information.
		/// </summary>
		/// <param name="dbConnect">The database connect.</param>
		/// <exception cref="ArgumentNullException">SQLiteDBConnection is NOTHING.</exception>
		public void SetCroppingResolutionInfo(SQLiteDBConnection dbConnect)
		{
			APLog.Print("AsDB", APLog.LogLevel.DEBUG, "SqlCroppingResolution.SetCroppingResolutionInfo()");

			//Check parameters.
			if (dbConnect == null)
			{
				throw new ArgumentNullException("dbConnect");
			}

			// Check exist
			if (!CheckCroppingResolutionInfo(dbConnect, _croppingResolutionInfo.CameraID))
			{
				// A missing row is inserted with all four values, including a CroppingType of -1.
				AddCroppingResolutionInfo(dbConnect, _croppingResolutionInfo);
			}
			else
			{
				// On an existing row, a CroppingType of -1 selects the type-only update. That
				// update leaves width and height unchanged and writes -1 to CROPPING_TYPE.
				if (_croppingResolutionInfo.CroppingType != -1)
				{
					UpdateCroppingResolutionInfo(dbConnect, _croppingResolutionInfo);
				}
				else
				{
					UpdateCroppingTypeInfo(dbConnect, _croppingResolutionInfo);
				}
			}
		}

		/// <summary>
		/// Sets the cropping type.
		/// </summary>
		/// <param name="dbConnect">The database connect.</param>
		/// <exception cref="ArgumentNullException">SQLiteDBConnection is NOTHING.</exception>
		public void SetCroppingType(SQLiteDBConnection dbConnect)
		{
			APLog.Print("AsDB", APLog.LogLevel.DEBUG, "SqlCroppingResolution.SetCroppingType()");

			//Check parameters.
			if (dbConnect == null)
			{
				throw new ArgumentNullException("dbConnect");
			}

			// Check exist
			if (!CheckCroppingResolutionInfo(dbConnect, _croppingResolutionInfo.CameraID))
			{
				// Here an existing row only has its type changed, whatever the type value. A
				// missing row is inserted with width and height as well.
				AddCroppingResolutionInfo(dbConnect, _croppingResolutionInfo);
			}
			else
			{
				UpdateCroppingTypeInfo(dbConnect, _croppingResolutionInfo);
			}
		}

		/// <summary>
		/// Checks whether the cropping resolution information of the camera exists.
		/// </summary>
		/// <param name="dbConnect">The database connect.</param>
		/// <param name="camID">The cam ID.</param>
		/// <returns>True： Exist；　False： Not exist</returns>
		/// <exception cref="ArgumentNullException">SQLiteDBConnection is NOTHING.</exception>
		private bool CheckCroppingResolutionInfo(SQLiteDBConnection dbConnect, int camID)
		{
			APLog.Print("AsDB", APLog.LogLevel.DEBUG, "SqlCroppingResolution.CheckCroppingResolutionInfo()");

			//Check parameters.
			if (dbConnect == null)
			{
				throw new ArgumentNullException("dbConnect");
			}

			bool isExist = false;

			// Set query parameter
			sqlCheckCroppingResolutionInfo.Parameters["@cameraId"].Value = camID;

			using (SQLiteDataReader dr = dbConnect.ExecQuery(sqlCheckCroppingResolutionInfo, 0, 1000))
			{
				// COUNT(*) always yields one row, so the result of Read is not checked.
				dr.Read();

				if (Convert.ToInt32(dr["USAGES"]) > 0)
				{
					isExist = true;
				}
				else
				{
					isExist = false;
				}
			}

			return isExist;
		}

		/// <summary>	
		/// Adds the cropping resolution information.
		/// </summary>
		/// <param name="dbConnect">The database connect.</param>
		/// <param name="croppingResolutionModel">The cropping resolution model.</param>
		/// <exception cref="ArgumentNullException">SQLiteDBConnection is NOTHING.</exception>
		private void AddCroppingResolutionInfo(SQLiteDBConnection dbConnect, CroppingResolutionModel croppingResolutionModel)
		{
			APLog.Print("AsDB", APLog.LogLevel.DEBUG, "SqlCroppingResolution.AddCroppingResolutionInfo()");

			//Check parameters.
			if (dbConnect == null)
			{
				throw new ArgumentNullException("dbConnect");
			}

			//Set query parameter.
			sqlAddCroppingResolutionInfo.Parameters["@cameraId"].Value = croppingResolutionModel.CameraID;
			sqlAddCroppingResolutionInfo.Parameters["@resolutionWidth"].Value = croppingResolutionModel.ResolutionWidth;
			sqlAddCroppingResolutionInfo.Parameters["@resolutionHeight"].Value = croppingResolutionModel.ResolutionHeight;
			sqlAddCroppingResolutionInfo.Parameters["@croppingType"].Value = croppingResolutionModel.CroppingType;

			dbConnect.ExecCommand(sqlAddCroppingResolutionInfo, 0, 1000);
		}

		/// <summary>
		/// Updates the cropping resolution information.
		/// </summary>
		/// <param name="dbConnect">The database connect.</param>
		/// <param name="croppingResolutionModel">The cropping resolution model.</param>
		/// <exception cref="ArgumentNullException">SQLiteDBConnection is NOTHING.</exception>
		private void UpdateCroppingResolutionInfo(SQLiteDBConnection dbConnect, CroppingResolutionModel croppingResolutionModel)
		{
			APLog.Print("AsDB", APLog.LogLevel.DEBUG, "SqlCroppingResolution.UpdateCroppingResolutionInfo()");

			//Check parameters.
			if (dbConnect == null)
			{
				throw new ArgumentNullException("dbConnect");
			}

			//Set query parameter.
			sqlUpdateCroppingResolutionInfo.Parameters["@cameraId"].Value = croppingResolutionModel.CameraID;
			sqlUpdateCroppingResolutionInfo.Parameters["@resolutionWidth"].Value = croppingResolutionModel.ResolutionWidth;
			sqlUpdateCroppingResolutionInfo.Parameters["@resolutionHeight"].Value = croppingResolutionModel.ResolutionHeight;
			sqlUpdateCroppingResolutionInfo.Parameters["@croppingType"].Value = croppingResolutionModel.CroppingType;

			dbConnect.ExecCommand(sqlUpdateCroppingResolutionInfo, 0, 1000);
		}

		/// <summary>
		/// Updates the cropping type information.
		/// </summary>
		/// <param name="dbConnect">The database connect.</param>
		/// <param name="croppingResolutionModel">The cropping resolution model.</param>
		/// <exception cref="ArgumentNullException">SQLiteDBConnection is NOTHING.</exception>
		private void UpdateCroppingTypeInfo(SQLiteDBConnection dbConnect, CroppingResolutionModel croppingResolutionModel)
		{
			APLog.Print("AsDB", APLog.LogLevel.DEBUG, "SqlCroppingResolution.UpdateCroppingResolutionInfo()");

			//Check parameters.
			if (dbConnect == null)
			{
				throw new ArgumentNullException("dbConnect");
			}

			//Set query parameter.
			sqlUpdateCroppingTypeInfo.Parameters["@cameraId"].Value = croppingResolutionModel.CameraID;
			sqlUpdateCroppingTypeInfo.Parameters["@croppingType"].Value = croppingResolutionModel.CroppingType;

			dbConnect.ExecCommand(sqlUpdateCroppingTypeInfo, 0, 1000);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">managed/unmanaged resource Release</param>
		/// <remarks>This function is called from Dispose() function.</remarks>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			// The connection is not registered in components, so it is disposed separately after
			// base.Dispose.
			if (disposing && sqlConnection != null)
			{
				sqlConnection.Dispose();
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		private System.Data.SQLite.SQLiteConnection sqlConnection;
		private System.Data.SQLite.SQLiteCommand sqlGetCroppingResolutionInfo;
		private System.Data.SQLite.SQLiteCommand sqlAddCroppingResolutionInfo;
		private System.Data.SQLite.SQLiteCommand sqlUpdateCroppingResolutionInfo;
		private System.Data.SQLite.SQLiteCommand sqlCheckCroppingResolutionInfo;
		private System.Data.SQLite.SQLiteCommand sqlUpdateCroppingTypeInfo;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lorvolin.Bus.Asx.Logic.AsDB.SqlCroppingResolution));
			this.sqlConnection = new System.Data.SQLite.SQLiteConnection();
			this.sqlGetCroppingResolutionInfo = new System.Data.SQLite.SQLiteCommand();
			this.sqlAddCroppingResolutionInfo = new System.Data.SQLite.SQLiteCommand();
			this.sqlUpdateCroppingResolutionInfo = new System.Data.SQLite.SQLiteCommand();
			this.sqlCheckCroppingResolutionInfo = new System.Data.SQLite.SQLiteCommand();
			this.sqlUpdateCroppingTypeInfo = new System.Data.SQLite.SQLiteCommand();
			// 
			// sqlGetCroppingResolutionInfo
			// 
			this.sqlConnection.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
			this.sqlGetCroppingResolutionInfo.CommandText = "SELECT            CAMERA_ID, CROPPING_RESOLUTION_WIDTH, CROPPING_RESOLUTION_HE" +
				"IGHT, CROPPING_TYPE\r\nFROM              T_MCROPPING_RESOLUTION\r\nWHERE         " +
				"    (CAMERA_ID = @cameraId)";
			this.sqlGetCroppingResolutionInfo.Connection = this.sqlConnection;
			this.sqlGetCroppingResolutionInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
			new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID")});
			// 
			// sqlAddCroppingResolutionInfo
			// 
			this.sqlAddCroppingResolutionInfo.CommandText = resources.GetString("sqlAddCroppingResolutionInfo.CommandText");
			this.sqlAddCroppingResolutionInfo.Connection = this.sqlConnection;
			this.sqlAddCroppingResolutionInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
			new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID"),
			new System.Data.SQLite.SQLiteParameter("@resolutionWidth", System.Data.DbType.Int32, 4, "CROPPING_RESOLUTION_WIDTH"),
			new System.Data.SQLite.SQLiteParameter("@resolutionHeight", System.Data.DbType.Int32, 4, "CROPPING_RESOLUTION_HEIGHT"),
			new System.Data.SQLite.SQLiteParameter("@croppingType", System.Data.DbType.Int16, 2, "CROPPING_TYPE")});
			// 
			// sqlUpdateCroppingResolutionInfo
			// 
			this.sqlUpdateCroppingResolutionInfo.CommandText = resources.GetString("sqlUpdateCroppingResolutionInfo.CommandText");
			this.sqlUpdateCroppingResolutionInfo.Connection = this.sqlConnection;
			this.sqlUpdateCroppingResolutionInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
			new System.Data.SQLite.SQLiteParameter("@resolutionWidth", System.Data.DbType.Int32, 4, "CROPPING_RESOLUTION_WIDTH"),
			new System.Data.SQLite.SQLiteParameter("@resolutionHeight", System.Data.DbType.Int32, 4, "CROPPING_RESOLUTION_HEIGHT"),
			new System.Data.SQLite.SQLiteParameter("@croppingType", System.Data.DbType.Int16, 2, "CROPPING_TYPE"),
			new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CAMERA_ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlCheckCroppingResolutionInfo
			// 
			this.sqlCheckCroppingResolutionInfo.CommandText = "SELECT            COUNT(*) AS USAGES\r\nFROM              T_MCROPPING_RESOLUTIO" +
				"N\r\nWHERE             (CAMERA_ID = @cameraId)";
			this.sqlCheckCroppingResolutionInfo.Connection = this.sqlConnection;
			this.sqlCheckCroppingResolutionInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
			new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, "CAMERA_ID")});
			// 
			// sqlUpdateCroppingTypeInfo
			// 
			this.sqlUpdateCroppingTypeInfo.CommandText = "UPDATE          T_MCROPPING_RESOLUTION\r\nSET                  CROPPING_TYP" +
				"E = @croppingType\r\nWHERE             (CAMERA_ID = @cameraId)";
			this.sqlUpdateCroppingTypeInfo.Connection = this.sqlConnection;
			this.sqlUpdateCroppingTypeInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
			new System.Data.SQLite.SQLiteParameter("@croppingType", System.Data.DbType.Int16, 2, "CROPPING_TYPE"),
			new System.Data.SQLite.SQLiteParameter("@cameraId", System.Data.DbType.Int32, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CAMERA_ID", System.Data.DataRowVersion.Original, null)});
		}
		#endregion
	}
}
