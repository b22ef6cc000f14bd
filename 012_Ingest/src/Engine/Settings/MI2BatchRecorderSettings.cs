/*
 * Gathers a batch recorder's record list, settings, record start, start timecode and timecode mode
 * in one object; the parameterless constructor leaves all of them at their defaults.
 */
using Engine.Utility;

namespace Engine.Settings
{
    public class MI2BatchRecorderSettings
    {
        #region Variables

        public Ingest.Batch.BatchRecord.BatchRecordList RecordList;
        public Engine.Settings.BatchRecorderSettings Settings;
        public Engine.Utility.TimeCode RecordStart;
        public Engine.Utility.TimeCode StartTC;
        public Ingest.Batch.BatchRecord.MI2TapeRecordTCMode RecordTCMode;

        #endregion

        public MI2BatchRecorderSettings()
        {

        }

        /// <summary>
        /// Reads each member straight from rec, so rec must not be null.
        /// </summary>
        public MI2BatchRecorderSettings(Ingest.Batch.BatchRecord.IBatchRecorder rec)
        {
            this.RecordList = rec.Items;
            this.Settings = rec.Settings;
            this.RecordStart = rec.RecordStart;
            this.StartTC = rec.StartTC;
            this.RecordTCMode = rec.RecordTCMode;
        }
    }
}
