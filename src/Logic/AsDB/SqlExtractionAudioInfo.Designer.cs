namespace Lorvolin.Bus.Asx.Logic.AsDB {
    partial class SqlExtractionAudioInfo {
        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlExtractionAudioInfo));
            this.sqlConnection1 = new System.Data.SQLite.SQLiteConnection();
            this.sqlGetExAudioInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlCheckExtractionAudioInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlAddExtractionAudioInfo = new System.Data.SQLite.SQLiteCommand();
            this.sqlUpdateExtractionAudioInfo = new System.Data.SQLite.SQLiteCommand();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=(local)\\ASM200;Initial Catalog=ASDB;Integrated Security=True;Persist" +
    " Security Info=True";
            // 
            // sqlGetExAudioInfo
            // 
            this.sqlGetExAudioInfo.CommandText = resources.GetString("sqlGetExAudioInfo.CommandText");
            this.sqlGetExAudioInfo.Connection = this.sqlConnection1;
            // 
            // sqlCheckExtractionAudioInfo
            // 
            this.sqlCheckExtractionAudioInfo.CommandText = "SELECT            COUNT(*) AS USAGES\r\nFROM              T_MEXTRACTION_AUDIO_INFO\r\nWHERE             (CAMERA_ID = @cameraID) AND (GROUP_SEQ_ID = @grpSeqID)";
            this.sqlCheckExtractionAudioInfo.Connection = this.sqlConnection1;
            this.sqlCheckExtractionAudioInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraID", System.Data.DbType.Int32, 4, "CAMERA_ID"),
            new System.Data.SQLite.SQLiteParameter("@grpSeqID", System.Data.DbType.Int32, 4, "GROUP_SEQ_ID")});
            // 
            // sqlAddExtractionAudioInfo
            // 
            this.sqlAddExtractionAudioInfo.CommandText = resources.GetString("sqlAddExtractionAudioInfo.CommandText");
            this.sqlAddExtractionAudioInfo.Connection = this.sqlConnection1;
            this.sqlAddExtractionAudioInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@cameraID", System.Data.DbType.Int32, 4, "CAMERA_ID"),
            new System.Data.SQLite.SQLiteParameter("@grpSeqID", System.Data.DbType.Int32, 4, "GROUP_SEQ_ID"),
            new System.Data.SQLite.SQLiteParameter("@exAudioEnable01", System.Data.DbType.Boolean, 1, "EXTRACTION_AUDIO_ENABLE_01"),
            new System.Data.SQLite.SQLiteParameter("@exAudioHorizontal01", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_HORIZONTAL_01"),
            new System.Data.SQLite.SQLiteParameter("@exAudioVertical01", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_VERTICAL_01"),
            new System.Data.SQLite.SQLiteParameter("@exAudioEnable02", System.Data.DbType.Boolean, 1, "EXTRACTION_AUDIO_ENABLE_02"),
            new System.Data.SQLite.SQLiteParameter("@exAudioHorizontal02", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_HORIZONTAL_02"),
            new System.Data.SQLite.SQLiteParameter("@exAudioVertical02", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_VERTICAL_02"),
            new System.Data.SQLite.SQLiteParameter("@voiceClear", System.Data.DbType.Byte, 1, "VOICE_CLEAR"),
            new System.Data.SQLite.SQLiteParameter("@noiseReduction", System.Data.DbType.Byte, 1, "NOISE_REDUCTION"),
            new System.Data.SQLite.SQLiteParameter("@micVolume", System.Data.DbType.Byte, 1, "MIC_VOLUME")});
            // 
            // sqlUpdateExtractionAudioInfo
            // 
            this.sqlUpdateExtractionAudioInfo.CommandText = resources.GetString("sqlUpdateExtractionAudioInfo.CommandText");
            this.sqlUpdateExtractionAudioInfo.Connection = this.sqlConnection1;
            this.sqlUpdateExtractionAudioInfo.Parameters.AddRange(new System.Data.SQLite.SQLiteParameter[] {
            new System.Data.SQLite.SQLiteParameter("@exAudioEnable01", System.Data.DbType.Boolean, 1, "EXTRACTION_AUDIO_ENABLE_01"),
            new System.Data.SQLite.SQLiteParameter("@exAudioHorizontal01", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_HORIZONTAL_01"),
            new System.Data.SQLite.SQLiteParameter("@exAudioVertical01", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_VERTICAL_01"),
            new System.Data.SQLite.SQLiteParameter("@exAudioEnable02", System.Data.DbType.Boolean, 1, "EXTRACTION_AUDIO_ENABLE_02"),
            new System.Data.SQLite.SQLiteParameter("@exAudioHorizontal02", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_HORIZONTAL_02"),
            new System.Data.SQLite.SQLiteParameter("@exAudioVertical02", System.Data.DbType.Int32, 4, "EXTRACTION_AUDIO_VERTICAL_02"),
            new System.Data.SQLite.SQLiteParameter("@voiceClear", System.Data.DbType.Byte, 1, "VOICE_CLEAR"),
            new System.Data.SQLite.SQLiteParameter("@noiseReduction", System.Data.DbType.Byte, 1, "NOISE_REDUCTION"),
            new System.Data.SQLite.SQLiteParameter("@micVolume", System.Data.DbType.Byte, 1, "MIC_VOLUME"),
            new System.Data.SQLite.SQLiteParameter("@cameraID", System.Data.DbType.Int32, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CAMERA_ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SQLite.SQLiteParameter("@grpSeqID", System.Data.DbType.Int32, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "GROUP_SEQ_ID", System.Data.DataRowVersion.Original, null)});
        }

        #endregion
    }
}
