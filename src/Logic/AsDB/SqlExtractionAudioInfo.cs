/*
 * Loads and saves per-camera, per-group audio extraction settings kept in the SQLite table
 * T_MEXTRACTION_AUDIO_INFO. GetExtractionAudioInfo reads every row into a two-level dictionary,
 * keyed first by camera ID and then by group sequence ID. That dictionary is held in a field that
 * ExAudioInfo also exposes. SetExtractionAudioInfo walks the same dictionary and, for each entry,
 * runs a count query to choose between insert and update. The map must therefore be loaded or
 * assigned before saving, and every method works through the SQLiteDBConnection passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    ///  Ａｎａｌｙｓｉｓ
    ///  Ａｎａｌｙｓｉｓ Ｄａｔａｂａｓｅ
    ///               エクストラクトオーディオ情報
    /// </summary>
    public partial class SqlExtractionAudioInfo : Component
    {
        /// <summary>
        /// Outer key is CameraID and inner key is GroupSeqID, so each camera/group pair maps to
        /// exactly one model. It is null until GetExtractionAudioInfo runs or the setter assigns
        /// it.
        /// </summary>
        private Dictionary<int, Dictionary<int, ExtractionAudioModel>> _exAudioInfo;

        /// <summary>
        /// The connection and commands are built once with their SQL text and parameter lists; the
        /// methods below only overwrite parameter values before each execution.
        /// </summary>
        private SQLiteConnection sqlConnection1;
        private SQLiteCommand sqlGetExAudioInfo;
        private SQLiteCommand sqlCheckExtractionAudioInfo;
        private SQLiteCommand sqlAddExtractionAudioInfo;
        private SQLiteCommand sqlUpdateExtractionAudioInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SqlExtractionAudioInfo()
        {
            // Creates the four commands with their parameter collections, so every
            // Parameters["@…"] lookup below depends on the names registered there.
            InitializeComponent();
        }

        /// <summary>
        /// エクストラクトオーディオ情報　アクセサメソッド
        /// </summary>
        public Dictionary<int, Dictionary<int, ExtractionAudioModel>> ExAudioInfo
        {
            // Stores the caller's dictionary reference as is, so later edits the caller makes to
            // it are what SetExtractionAudioInfo writes.
            set { _exAudioInfo = value; }
            get { return this._exAudioInfo; }
        }

        /// <summary>
        /// エクストラクトオーディオ情報テーブルを取得
        /// <para>SQLiteデータベース：T_MEXTRACTION_AUDIO_INFO　 --- エクストラクトオーディオ情報</para>
        /// </summary>
        /// <param name="dbConnect">dbConnect</param>
        public void GetExtractionAudioInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "SqlExtractionAudioInfo.GetExtractionAudioInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            
            SQLiteDataReader dr = null;
            try
            {
                // The reader stays open while rows are read and is closed in the finally block,
                // even when a conversion or a duplicate key throws partway.
                dr = dbConnect.ExecQuery(sqlGetExAudioInfo, 0, 1000);

                // The field is replaced only after the query returns, so a failing query leaves
                // the previous map in place. A successful query with no rows leaves an empty map,
                // not null.
                _exAudioInfo = new Dictionary<int, Dictionary<int, ExtractionAudioModel>>();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        ExtractionAudioModel exAudio = new ExtractionAudioModel();

                        exAudio.CameraID = Convert.ToInt32(dr["CAMERA_ID"]);
                        exAudio.GroupSeqID = Convert.ToInt32(dr["GROUP_SEQ_ID"]);
                        // The column is read as an integer and then turned into a bool, so 0 gives
                        // false and any nonzero value, such as 1, gives true.
                        exAudio.ExtractionAudioEnable01 = Convert.ToBoolean(Convert.ToInt32(dr["EXTRACTION_AUDIO_ENABLE_01"]));
                        exAudio.ExtractionAudioHorizontal01 = Convert.ToInt32(dr["EXTRACTION_AUDIO_HORIZONTAL_01"]);
                        exAudio.ExtractionAudioVertical01 = Convert.ToInt32(dr["EXTRACTION_AUDIO_VERTICAL_01"]);
                        exAudio.ExtractionAudioEnable02 = Convert.ToBoolean(Convert.ToInt32(dr["EXTRACTION_AUDIO_ENABLE_02"]));
                        exAudio.ExtractionAudioHorizontal02 = Convert.ToInt32(dr["EXTRACTION_AUDIO_HORIZONTAL_02"]);
                        exAudio.ExtractionAudioVertical02 = Convert.ToInt32(dr["EXTRACTION_AUDIO_VERTICAL_02"]);
                        exAudio.VoiceClear = Convert.ToInt32(dr["VOICE_CLEAR"]);
                        exAudio.NoiseReduction = Convert.ToInt32(dr["NOISE_REDUCTION"]);
                        exAudio.MicVolume = Convert.ToInt32(dr["MIC_VOLUME"]);

                        // Rows for a camera already seen go into its existing inner map. A second
                        // row with the same camera and group pair makes Dictionary.Add throw
                        // ArgumentException, which ends the load.
                        if (_exAudioInfo.ContainsKey(exAudio.CameraID))
                        {
                            // カメラＩＤで既にテーブルに作成されている場合
                            _exAudioInfo[exAudio.CameraID].Add(exAudio.GroupSeqID, exAudio);
                        }
                        else
                        {
                            // The first row for a camera creates its inner map. For example, rows
                            // (5,1) and (5,2) end up as one outer entry 5 holding groups 1 and 2.
                            Dictionary<int, ExtractionAudioModel> exAudioByGroup = new Dictionary<int, ExtractionAudioModel>();
                            exAudioByGroup.Add(exAudio.GroupSeqID, exAudio);
                            _exAudioInfo.Add(exAudio.CameraID, exAudioByGroup);
                        }
                    }
                }
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// エクストラクトオーディオ情報テーブルを登録
        /// <para>SQLiteデータベース：T_MEXTRACTION_AUDIO_INFO　 --- エクストラクトオーディオ情報</para>
        /// </summary>
        /// <param name="dbConnect">dbConnect</param>
        public void SetExtractionAudioInfo(SQLiteDBConnection dbConnect)
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "SqlExtractionAudioInfo.CheckExtractionAudioInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            
            // A null map, because neither the load nor the setter ran first, throws
            // NullReferenceException here before any row is written. Each entry is written in its
            // own command, so a failure partway leaves earlier entries already saved.
            foreach (KeyValuePair<int, Dictionary<int, ExtractionAudioModel>> _exInfoByGrp in _exAudioInfo)
            {
                foreach (KeyValuePair<int, ExtractionAudioModel> _exAudio in _exInfoByGrp.Value)
                {
                    // The IDs come from the model itself, not from the dictionary keys, so a model
                    // whose IDs differ from its keys is saved under its own IDs.
                    if (!CheckExtractionAudioInfo(dbConnect, _exAudio.Value.CameraID, _exAudio.Value.GroupSeqID))
                    {
                        AddExtractionAudioInfo(dbConnect, _exAudio.Value);
                    }
                    else
                    {
                        UpdateExtractionAudioInfo(dbConnect, _exAudio.Value);
                    }
                }
            }
        }

        /// <summary>
        /// エクストラクトオーディオ情報テーブル確認
        /// </summary>
        /// <param name="dbConnect">dbConnect</param>
        /// <param name="camID">カメラＩＤ</param>
        /// <param name="grpID">グループＩＤ</param>
        bool CheckExtractionAudioInfo(SQLiteDBConnection dbConnect,
                        int camID, int grpID)
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "SqlExtractionAudioInfo.CheckExtractionAudioInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            
            bool exists = false;

            // These values overwrite whatever the previous call left on the shared command, so
            // each check binds the current pair before running.
            sqlCheckExtractionAudioInfo.Parameters["@cameraID"].Value = camID;
            sqlCheckExtractionAudioInfo.Parameters["@grpSeqID"].Value = grpID;

            SQLiteDataReader dr = dbConnect.ExecQuery(sqlCheckExtractionAudioInfo, 0, 1000);

            try
            {
                // COUNT(*) without GROUP BY always returns exactly one row, so a single Read
                // positions on the USAGES value.
                dr.Read();
                // Any count above zero counts as existing. For example, 1 leads to an update and 0
                // leads to an insert.
                if (Convert.ToInt32(dr["USAGES"]) > 0)
                {
                    exists = true;
                }
                else
                {
                    exists = false;
                }
            }
            finally
            {
                dr.Close();
            }
            return exists;
        }

        /// <summary>
        /// エクストラクトオーディオ情報テーブル登録
        /// </summary>
        /// <param name="dbConnect">dbConnect</param>
        /// <param name="exA">エクストラクトオーディオデータモデル</param>
        void AddExtractionAudioInfo(SQLiteDBConnection dbConnect, 
                        ExtractionAudioModel exA)
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "SqlExtractionAudioInfo.AddExtractionAudioInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            // Every parameter on the shared insert command is set on each call, so no value can
            // carry over from an earlier entry.
            sqlAddExtractionAudioInfo.Parameters["@cameraID"].Value = exA.CameraID;
            sqlAddExtractionAudioInfo.Parameters["@grpSeqID"].Value = exA.GroupSeqID;
            // The bool is bound to a DbType.Boolean parameter, and the load path reads the column
            // back as an integer before converting it to bool.
            sqlAddExtractionAudioInfo.Parameters["@exAudioEnable01"].Value = exA.ExtractionAudioEnable01;
            sqlAddExtractionAudioInfo.Parameters["@exAudioHorizontal01"].Value = exA.ExtractionAudioHorizontal01;
            sqlAddExtractionAudioInfo.Parameters["@exAudioVertical01"].Value = exA.ExtractionAudioVertical01;
            sqlAddExtractionAudioInfo.Parameters["@exAudioEnable02"].Value = exA.ExtractionAudioEnable02;
            sqlAddExtractionAudioInfo.Parameters["@exAudioHorizontal02"].Value = exA.ExtractionAudioHorizontal02;
            sqlAddExtractionAudioInfo.Parameters["@exAudioVertical02"].Value = exA.ExtractionAudioVertical02;
            // These int values go into parameters declared as DbType.Byte with size 1 on the
            // insert and update commands.
            sqlAddExtractionAudioInfo.Parameters["@voiceClear"].Value = exA.VoiceClear;
            sqlAddExtractionAudioInfo.Parameters["@noiseReduction"].Value = exA.NoiseReduction;
            sqlAddExtractionAudioInfo.Parameters["@micVolume"].Value = exA.MicVolume;

            // The insert runs right after the count check, with no transaction around the pair.
            dbConnect.ExecCommand(sqlAddExtractionAudioInfo, 0, 1000);
        }

        /// <summary>
        /// エクストラクトオーディオ情報テーブル更新
        /// </summary>
        /// <param name="dbConnect">dbConnect</param>
        /// <param name="exA">エクストラクトオーディオデータモデル</param>
        void UpdateExtractionAudioInfo(SQLiteDBConnection dbConnect, 
                        ExtractionAudioModel exA)
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "SqlExtractionAudioInfo.UpdateExtractionAudioInfo()");
            if (dbConnect == null)
            {
                throw new ArgumentNullException("dbConnect");
            }
            // Both key values are set here alongside the data fields; the update command declares
            // them after the nine data parameters, but they are looked up by name.
            sqlUpdateExtractionAudioInfo.Parameters["@cameraID"].Value = exA.CameraID;
            sqlUpdateExtractionAudioInfo.Parameters["@grpSeqID"].Value = exA.GroupSeqID;
            sqlUpdateExtractionAudioInfo.Parameters["@exAudioEnable01"].Value = exA.ExtractionAudioEnable01;
            sqlUpdateExtractionAudioInfo.Parameters["@exAudioHorizontal01"].Value = exA.ExtractionAudioHorizontal01;
            sqlUpdateExtractionAudioInfo.Parameters["@exAudioVertical01"].Value = exA.ExtractionAudioVertical01;
            sqlUpdateExtractionAudioInfo.Parameters["@exAudioEnable02"].Value = exA.ExtractionAudioEnable02;
            sqlUpdateExtractionAudioInfo.Parameters["@exAudioHorizontal02"].Value = exA.ExtractionAudioHorizontal02;
            sqlUpdateExtractionAudioInfo.Parameters["@exAudioVertical02"].Value = exA.ExtractionAudioVertical02;
            sqlUpdateExtractionAudioInfo.Parameters["@voiceClear"].Value = exA.VoiceClear;
            sqlUpdateExtractionAudioInfo.Parameters["@noiseReduction"].Value = exA.NoiseReduction;
            sqlUpdateExtractionAudioInfo.Parameters["@micVolume"].Value = exA.MicVolume;

            // The command is run for one model at a time, so SetExtractionAudioInfo issues one
            // count query plus one insert or update per camera/group entry.
            dbConnect.ExecCommand(sqlUpdateExtractionAudioInfo, 0, 1000);
        }
    }
}
