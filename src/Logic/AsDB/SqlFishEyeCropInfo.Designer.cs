namespace Lorvolin.Bus.Asx.Logic.AsDB {
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SQLite;


	public partial class SqlFishEyeCropInfo {
		private global::System.ComponentModel.IContainer components;
		private SQLiteConnection sqlConnection;
		private SQLiteCommand sqlGetFishEyeCropInfo;
		private SQLiteCommand sqlAddFishEyeCropInfo;
		private SQLiteCommand sqlUpdateFishEyeCropInfo;
		private SQLiteCommand sqlCheckFishEyeCropInfo;
		private SQLiteCommand sqlDeleteFishEyeCropInfo;

		#region このクラスで使用できるデザイナが生成したコードを含むメソッド - このコンテンツを変更しないでください
		/// <summary>
		/// デザイナ サポートに必要なメソッドです - このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SqlFishEyeCropInfo));
			this.sqlConnection = new global::System.Data.SQLite.SQLiteConnection();
			this.sqlGetFishEyeCropInfo = new global::System.Data.SQLite.SQLiteCommand();
			this.sqlAddFishEyeCropInfo = new global::System.Data.SQLite.SQLiteCommand();
			this.sqlUpdateFishEyeCropInfo = new global::System.Data.SQLite.SQLiteCommand();
			this.sqlCheckFishEyeCropInfo = new global::System.Data.SQLite.SQLiteCommand();
			this.sqlDeleteFishEyeCropInfo = new global::System.Data.SQLite.SQLiteCommand();
			// 
			// sqlConnection
			// 
			this.sqlConnection.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Persist Security Info=True";
			// 
			// sqlGetFishEyeCropInfo
			// 
			this.sqlGetFishEyeCropInfo.CommandText = resources.GetString("sqlGetFishEyeCropInfo.CommandText");
			this.sqlGetFishEyeCropInfo.Connection = this.sqlConnection;
			this.sqlGetFishEyeCropInfo.Parameters.AddRange(new global::System.Data.SQLite.SQLiteParameter[] {
			new global::System.Data.SQLite.SQLiteParameter("@cameraId", global::System.Data.DbType.Int32, 4, "CAMERA_ID")});
			// 
			// sqlAddFishEyeCropInfo
			// 
			this.sqlAddFishEyeCropInfo.CommandText = resources.GetString("sqlAddFishEyeCropInfo.CommandText");
			this.sqlAddFishEyeCropInfo.Connection = this.sqlConnection;
			this.sqlAddFishEyeCropInfo.Parameters.AddRange(new global::System.Data.SQLite.SQLiteParameter[] {
			new global::System.Data.SQLite.SQLiteParameter("@cameraId", global::System.Data.DbType.Int32, 4, "CAMERA_ID"),
			new global::System.Data.SQLite.SQLiteParameter("@crop1ptzX", global::System.Data.DbType.Single, 4, "CROP_1PTZ_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop1ptzY", global::System.Data.DbType.Single, 4, "CROP_1PTZ_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop1ptzZ", global::System.Data.DbType.Single, 4, "CROP_1PTZ_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz1X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_1_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz1Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_1_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz1Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_1_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz2X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_2_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz2Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_2_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz2Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_2_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz3X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_3_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz3Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_3_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz3Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_3_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz4X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_4_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz4Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_4_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz4Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_4_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@panoramaStartAngle", global::System.Data.DbType.Int32, 4, "CROP_PANORAMA_START_ANGLE"),
			new global::System.Data.SQLite.SQLiteParameter("@wpanoramaUpsideDown", global::System.Data.DbType.Int32, 4, "CROP_WPANORAMA_UPSIDEDOWN"),
			new global::System.Data.SQLite.SQLiteParameter("@wpanoramaStartAngle", global::System.Data.DbType.Single, 4, "CROP_WPANORAMA_START_ANGLE")});
			// 
			// sqlUpdateFishEyeCropInfo
			// 
			this.sqlUpdateFishEyeCropInfo.CommandText = resources.GetString("sqlUpdateFishEyeCropInfo.CommandText");
			this.sqlUpdateFishEyeCropInfo.Connection = this.sqlConnection;
			this.sqlUpdateFishEyeCropInfo.Parameters.AddRange(new global::System.Data.SQLite.SQLiteParameter[] {
			new global::System.Data.SQLite.SQLiteParameter("@crop1ptzX", global::System.Data.DbType.Single, 4, "CROP_1PTZ_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop1ptzY", global::System.Data.DbType.Single, 4, "CROP_1PTZ_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop1ptzZ", global::System.Data.DbType.Single, 4, "CROP_1PTZ_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz1X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_1_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz1Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_1_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz1Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_1_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz2X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_2_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz2Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_2_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz2Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_2_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz3X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_3_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz3Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_3_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz3Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_3_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz4X", global::System.Data.DbType.Single, 4, "CROP_4PTZ_4_X"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz4Y", global::System.Data.DbType.Single, 4, "CROP_4PTZ_4_Y"),
			new global::System.Data.SQLite.SQLiteParameter("@crop4ptz4Z", global::System.Data.DbType.Single, 4, "CROP_4PTZ_4_Z"),
			new global::System.Data.SQLite.SQLiteParameter("@panoramaStartAngle", global::System.Data.DbType.Int32, 4, "CROP_PANORAMA_START_ANGLE"),
			new global::System.Data.SQLite.SQLiteParameter("@wpanoramaUpsideDown", global::System.Data.DbType.Int32, 4, "CROP_WPANORAMA_UPSIDEDOWN"),
			new global::System.Data.SQLite.SQLiteParameter("@wpanoramaStartAngle", global::System.Data.DbType.Single, 4, "CROP_WPANORAMA_START_ANGLE"),
			new global::System.Data.SQLite.SQLiteParameter("@cameraId", global::System.Data.DbType.Int32, 4, global::System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CAMERA_ID", global::System.Data.DataRowVersion.Original, null)});
			// 
			// sqlCheckFishEyeCropInfo
			// 
			this.sqlCheckFishEyeCropInfo.CommandText = "SELECT            COUNT(*) AS USAGES\r\nFROM              T_MCAMERA_FISHEYE_CROP\r\nWHERE           " +
    "  (CAMERA_ID = @cameraId)";
			this.sqlCheckFishEyeCropInfo.Connection = this.sqlConnection;
			this.sqlCheckFishEyeCropInfo.Parameters.AddRange(new global::System.Data.SQLite.SQLiteParameter[] {
			new global::System.Data.SQLite.SQLiteParameter("@cameraId", global::System.Data.DbType.Int32, 4, "CAMERA_ID")});
			// 
			// sqlDeleteFishEyeCropInfo
			// 
			this.sqlDeleteFishEyeCropInfo.CommandText = resources.GetString("sqlDeleteFishEyeCropInfo.CommandText");
			this.sqlDeleteFishEyeCropInfo.Connection = this.sqlConnection;
			this.sqlDeleteFishEyeCropInfo.Parameters.AddRange(new global::System.Data.SQLite.SQLiteParameter[] {
			new global::System.Data.SQLite.SQLiteParameter("@cameraId", global::System.Data.DbType.Int32, 4, "CAMERA_ID")});

		}

		#endregion
	}
}
