/*
 * Holds one file record's columns as plain fields and properties. Two constructors fill it. One
 * takes caller-supplied values for a record not yet stored and sets defaults for the rest. The
 * other reads a DataRow and maps each database NULL to a default. FileRecord wraps one instance
 * and reads and writes through it, and Clone gives a shallow copy.
 */
using System;
using System.Data;
using Elnenor.Ingest.Db;

namespace MI2Database
{
    public class FileRecordData
    {

        private Int64 _RecordID;
        private DateTime _RecordDate;
        private String _FileType;
        private String _EncoderName;
        private Byte _EncoderType;
        private Byte _RecordMode;
        private Int64 _IngesterID;
        private Boolean _IsProtected;
        private Boolean _IsGarbage;
        private DateTime? _DeletionDate;
        private String _TransferPath;
        private DateTime? _TransferDate;
        private Boolean _IsLost;
        private Int16 _FolderLength;
        private String _FileName;
        private Int64 _MediaDuration;
        private Int64 _FileSize;
        private Byte _VideoStreamCount;
        private Byte _AudioStreamCount;
        private Int16? _VideoWidth;
        private Int16? _VideoHeight;
        private Int32? _VideoBitrate;
        private Int32? _AudioBitrate;
        /// <summary>
        /// These three start null. Only the DataRow constructor turns a NULL column into an empty
        /// string, so readers must handle both null and "".
        /// </summary>
        private String m_MetadataFile = null;
        private String m_IndexFile = null;
        private String m_OutputFormat = null;

        /// <summary>
        /// Leaves every field at its type default: zero IDs and counts, DateTime.MinValue dates,
        /// null strings and nullables, false flags.
        /// </summary>
        public FileRecordData() { }

        /// <summary>
        /// Fills the fields known when a file is first recorded. RecordID and IngesterID stay 0,
        /// and MetadataFile and IndexFile stay null.
        /// </summary>
        public FileRecordData(Byte _audioStreamCount,
            String _encoderName,
            Byte _encoderType,
            String _fileName,
            Int64 _fileSize,
            String _fileType,
            Int16 _folderLength,
            Int64 _mediaDuration,
            Byte _recordMode,
            Byte _videoStreamCount,
            Boolean _isGarbage,
            Boolean _isLost,
            string outputFormat)
        {
            //Always init Nullables
            this.AudioStreamCount = _audioStreamCount;
            this.AudioBitrate = null;
            this.DeletionDate = null;
            this.EncoderName = _encoderName;
            this.EncoderType = _encoderType;
            this.FileName = _fileName;
            this.FileSize = _fileSize;
            this.FileType = _fileType;
            this.FolderLength = _folderLength;
            // A new record always starts protected; no parameter sets this.
            this.IsProtected = true;
            this.MediaDuration = _mediaDuration;
            // The record date comes from the local clock at construction, not from the file
            // itself.
            this.RecordDate = DateTime.Now;
            this.RecordMode = _recordMode;
            this.TransferDate = null;
            this.TransferPath = null;
            this.VideoBitrate = null;
            this.VideoHeight = null;
            this.VideoStreamCount = _videoStreamCount;
            this.VideoWidth = null;
            this.IsGarbage = _isGarbage;
            this.IsLost = _isLost;
            this.OutputFormat = outputFormat;
        }

        /// <summary>
        /// Maps each named column by the same rule. A null or DBNull value gives 0, false, null,
        /// DateTime.MinValue or "" depending on the field, and any other value goes through
        /// Convert. Reading a column that the row's table lacks throws ArgumentException, so every
        /// column except OutputFormat must be present.
        /// </summary>
        public FileRecordData(DataRow _row)
        {
            this.AudioBitrate = (this.IsNullOrDBNull(_row["AudioBitrate"])) ? default(Nullable<int>) : Convert.ToInt32(_row["AudioBitrate"]);
            // Convert.ToByte throws OverflowException for values outside 0–255, e.g. a stored 300,
            // which aborts the whole construction.
            this.AudioStreamCount = (this.IsNullOrDBNull(_row["AudioStreamCount"])) ? (byte)0 : Convert.ToByte(_row["AudioStreamCount"]);
            this.DeletionDate = (this.IsNullOrDBNull(_row["DeletionDate"])) ? default(Nullable<DateTime>) : Convert.ToDateTime(_row["DeletionDate"]);
            this.EncoderName = (this.IsNullOrDBNull(_row["EncoderName"])) ? null : Convert.ToString(_row["EncoderName"]);
            this.EncoderType = (this.IsNullOrDBNull(_row["EncoderType"])) ? (byte)0 : Convert.ToByte(_row["EncoderType"]);
            this.FileName = (this.IsNullOrDBNull(_row["FileName"])) ? null : Convert.ToString(_row["FileName"]);
            this.FileSize = (this.IsNullOrDBNull(_row["FileSize"])) ? (long)0 : Convert.ToInt64(_row["FileSize"]);
            this.FileType = (this.IsNullOrDBNull(_row["FileType"])) ? null : Convert.ToString(_row["FileType"]);
            this.IngesterID = (this.IsNullOrDBNull(_row["IngesterID"])) ? (long)0 : Convert.ToInt64(_row["IngesterID"]);
            // Convert.ToInt16 likewise throws for values outside -32768 to 32767.
            this.FolderLength = (this.IsNullOrDBNull(_row["FolderLength"])) ? (Int16)0 : Convert.ToInt16(_row["FolderLength"]);
            // A NULL flag reads as false, so a loaded record without an IsProtected value is
            // unprotected, unlike the value constructor's default of true.
            this.IsProtected = (this.IsNullOrDBNull(_row["IsProtected"])) ? false : Convert.ToBoolean(_row["IsProtected"]);
            this.MediaDuration = (this.IsNullOrDBNull(_row["MediaDuration"])) ? (Int64)0 : Convert.ToInt64(_row["MediaDuration"]);
            // A NULL ID yields 0, the same value a record built by the value constructor has.
            this.RecordID = (this.IsNullOrDBNull(_row["RecordID"])) ? 0 : Convert.ToInt64(_row["RecordID"]);
            // A NULL RecordDate becomes DateTime.MinValue, since this property is not nullable.
            this.RecordDate = (this.IsNullOrDBNull(_row["RecordDate"])) ? DateTime.MinValue : Convert.ToDateTime(_row["RecordDate"]);
            this.RecordMode = (this.IsNullOrDBNull(_row["RecordMode"])) ? (byte)0 : Convert.ToByte(_row["RecordMode"]);
            this.TransferDate = (this.IsNullOrDBNull(_row["TransferDate"])) ? default(Nullable<DateTime>) : Convert.ToDateTime(_row["TransferDate"]);
            this.TransferPath = (this.IsNullOrDBNull(_row["TransferPath"])) ? null : Convert.ToString(_row["TransferPath"]);
            // Bitrates and video dimensions stay null for a NULL column, so an absent value stays
            // distinct from 0.
            this.VideoBitrate = (this.IsNullOrDBNull(_row["VideoBitrate"])) ? default(Nullable<Int32>) : Convert.ToInt32(_row["VideoBitrate"]);
            this.VideoHeight = (this.IsNullOrDBNull(_row["VideoHeight"])) ? default(Nullable<Int16>) : Convert.ToInt16(_row["VideoHeight"]);
            this.VideoStreamCount = (this.IsNullOrDBNull(_row["VideoStreamCount"])) ? (byte)0 : Convert.ToByte(_row["VideoStreamCount"]);
            this.VideoWidth = (this.IsNullOrDBNull(_row["VideoWidth"])) ? default(Nullable<Int16>) : Convert.ToInt16(_row["VideoWidth"]);
            this.IsLost = (this.IsNullOrDBNull(_row["IsLost"])) ? false : Convert.ToBoolean(_row["IsLost"]);
            this.IsGarbage = (this.IsNullOrDBNull(_row["IsGarbage"])) ? false : Convert.ToBoolean(_row["IsGarbage"]);
            // Unlike the value constructor, a NULL here yields "" rather than null.
            this.MetadataFile = (this.IsNullOrDBNull(_row["MetadataFile"])) ? "" : Convert.ToString(_row["MetadataFile"]);
            this.IndexFile = (this.IsNullOrDBNull(_row["IndexFile"])) ? "" : Convert.ToString(_row["IndexFile"]);
            // OutputFormat is read inside a try so rows from a table without that column still
            // load. Any failure, including a conversion error, leaves OutputFormat null.
            try
            {
                this.OutputFormat = (this.IsNullOrDBNull(_row["OutputFormat"])) ? "" : Convert.ToString(_row["OutputFormat"]);
            }
            catch { }

        }

        public Nullable<Int32> AudioBitrate
        {
            get { return this._AudioBitrate; }
            set { this._AudioBitrate = value; }
        }

        public Byte AudioStreamCount
        {
            get { return this._AudioStreamCount; }
            set { this._AudioStreamCount = value; }
        }

        /// <summary>
        /// FilesBindingList.IsInQuery lists a record only while this is null.
        /// </summary>
        public Nullable<DateTime> DeletionDate
        {
            get { return this._DeletionDate; }
            set { this._DeletionDate = value; }
        }

        public String EncoderName
        {
            get { return this._EncoderName; }
            set { this._EncoderName = value; }
        }

        public Byte EncoderType
        {
            get { return this._EncoderType; }
            set { this._EncoderType = value; }
        }

        public String FileName
        {
            get { return this._FileName; }
            set { this._FileName = value; }
        }

        public Int64 FileSize
        {
            get { return this._FileSize; }
            set { this._FileSize = value; }
        }

        public String FileType
        {
            get { return this._FileType; }
            set { this._FileType = value; }
        }

        public Int16 FolderLength
        {
            get { return this._FolderLength; }
            set { this._FolderLength = value; }
        }

        public Int64 IngesterID
        {
            get { return this._IngesterID; }
            set { this._IngesterID = value; }
        }

        /// <summary>
        /// Read by FilesBindingList.IsInQuery, where true keeps a record listed even when its
        /// garbage flag is set.
        /// </summary>
        public Boolean IsProtected
        {
            get { return this._IsProtected; }
            set { this._IsProtected = value; }
        }

        public Int64 MediaDuration
        {
            get { return this._MediaDuration; }
            set { this._MediaDuration = value; }
        }

        public DateTime RecordDate
        {
            get { return this._RecordDate; }
            set { this._RecordDate = value; }
        }

        public Int64 RecordID
        {
            get { return this._RecordID; }
            set { this._RecordID = value; }
        }

        public Byte RecordMode
        {
            get { return this._RecordMode; }
            set { this._RecordMode = value; }
        }

        public Nullable<DateTime> TransferDate
        {
            get { return this._TransferDate; }
            set { this._TransferDate = value; }
        }

        public String TransferPath
        {
            get { return this._TransferPath; }
            set { this._TransferPath = value; }
        }

        public Nullable<Int32> VideoBitrate
        {
            get { return this._VideoBitrate; }
            set { this._VideoBitrate = value; }
        }

        public Nullable<Int16> VideoHeight
        {
            get { return this._VideoHeight; }
            set { this._VideoHeight = value; }
        }

        public Byte VideoStreamCount
        {
            get { return this._VideoStreamCount; }
            set { this._VideoStreamCount = value; }
        }

        public Nullable<Int16> VideoWidth
        {
            get { return this._VideoWidth; }
            set { this._VideoWidth = value; }
        }

        public Boolean IsGarbage
        {
            get { return this._IsLost; }
            set { this._IsLost = value; }
        }

        public Boolean IsLost
        {
            get { return this._IsGarbage; }
            set { this._IsGarbage = value; }
        }

        public String MetadataFile { get { return this.m_MetadataFile; } set { this.m_MetadataFile = value; } }
        public String IndexFile { get { return this.m_IndexFile; } set { this.m_IndexFile = value; } }


        public String OutputFormat { get { return this.m_OutputFormat; } set { this.m_OutputFormat = value; } }


        #region IChangesSubmittedSource Members

        public event ChangesSubmittedEventHandler ChangesSubmitted;

        public void Register(IChangesSubmittedSource _source)
        {
        }

        #endregion

        #region Helpers
        /// <summary>
        /// DBNull.Value is a singleton, so the reference comparison catches every database NULL;
        /// plain null is covered as well.
        /// </summary>
        private Boolean IsNullOrDBNull(Object obj)
        {
            return (obj == null || obj == DBNull.Value);
        }

        /// <summary>
        /// MemberwiseClone copies every field, including the ChangesSubmitted delegate, so the
        /// clone notifies the same subscribers. The other fields are values or strings, so
        /// assigning the clone's properties leaves the original unchanged.
        /// </summary>
        public FileRecordData Clone()
        {
            return (FileRecordData)this.MemberwiseClone();
        }
        #endregion
    }
}
