/*
 * Presents one file's stored fields as properties over a FileRecordData held by reference, reading
 * and writing straight through to it. Updates reach listeners through the static
 * FileRecord.Updated event inherited from UpdateEventSource. Fire runs when FireUpdated is called
 * or when the data raises ChangesSubmitted, and it passes along only the handlers registered on
 * this instance. The setters fire nothing, so a caller that edits a property and wants bound lists
 * refreshed must call FireUpdated afterwards.
 */
using System;
using MI2Database;

namespace Elnenor.Ingest.Db
{
    public class FileRecord : UpdateEventSource<FileRecord>
    {
        private FileRecordData m_Rec;

        /// <summary>
        /// With a null source the record never subscribes to ChangesSubmitted, so only FireUpdated
        /// can raise its updates.
        /// </summary>
        internal FileRecord(FileRecordData _rec, IChangesSubmittedSource _db)
        {
            m_Rec = _rec;

            if (_db == null)
                return;
            m_Rec.Register(_db);
            this.m_Rec.ChangesSubmitted += new ChangesSubmittedEventHandler(m_Rec_ChangesSubmitted);
        }

        void m_Rec_ChangesSubmitted()
        {
            this.Fire();
        }

        public void FireUpdated()
        {
            this.Fire();
        }

        /// <summary>
        /// Returns the held instance itself, not a copy, so edits made through it show up in this
        /// record's properties too.
        /// </summary>
        public FileRecordData GetRecordData()
        {
            return this.m_Rec;
        }

        /// <summary>
        /// The getter-only properties change only through the FileRecordData returned by
        /// GetRecordData.
        /// </summary>
        public int? AudioBitrate { get { return this.m_Rec.AudioBitrate; } }
        public byte AudioStreamCount { get { return this.m_Rec.AudioStreamCount; } }
        public DateTime? DeletionDate { get { return this.m_Rec.DeletionDate; } set { this.m_Rec.DeletionDate = value; } }
        public string EncoderName { get { return this.m_Rec.EncoderName; } }
        public byte EncoderType { get { return this.m_Rec.EncoderType; } }
        public string FileName { get { return this.m_Rec.FileName; } set { this.m_Rec.FileName = value; } }
        public long FileSize { get { return this.m_Rec.FileSize; } }
        public string FileType { get { return this.m_Rec.FileType; } }
        public Int16 FolderLength { get { return this.m_Rec.FolderLength; } }
        public bool IsProtected { get { return this.m_Rec.IsProtected; } set { this.m_Rec.IsProtected = value; } }
        public long MediaDuration { get { return this.m_Rec.MediaDuration; } }
        public DateTime RecordDate { get { return this.m_Rec.RecordDate; } }
        public long RecordID { get { return this.m_Rec.RecordID; } }
        public byte RecordMode { get { return this.m_Rec.RecordMode; } }
        public DateTime? TransferDate { get { return this.m_Rec.TransferDate; } set { this.m_Rec.TransferDate = value; } }
        public string TransferPath { get { return this.m_Rec.TransferPath; } set { this.m_Rec.TransferPath = value; } }
        public int? VideoBitrate { get { return this.m_Rec.VideoBitrate; } }
        public byte VideoStreamCount { get { return this.m_Rec.VideoStreamCount; } }
        public short? VideoWidth { get { return this.m_Rec.VideoWidth; } }
        public short? VideoHeight { get { return this.m_Rec.VideoHeight; } }
        public long IngesterID { get { return this.m_Rec.IngesterID; } }
        public bool IsLost { get { return  m_Rec.IsLost ; } set { m_Rec.IsLost = value; } }
        public bool IsGarbage { get { return m_Rec.IsGarbage; } set { m_Rec.IsGarbage = value; } }
        public string MetadataFile { get { return m_Rec.MetadataFile; } set { m_Rec.MetadataFile = value; } }
        public string IndexFile { get { return m_Rec.IndexFile; } set { m_Rec.IndexFile = value; } }
        public string OutputFormat { get { return m_Rec.OutputFormat; } set { m_Rec.OutputFormat = value; } }

        /// <summary>
        /// Only the ID appears, e.g. "Record: 7" for RecordID 7.
        /// </summary>
        public override string ToString()
        {
            return "Record: " + m_Rec.RecordID.ToString();
        }
    }
}
