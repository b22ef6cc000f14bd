CREATE TABLE Reports (ReportID INTEGER PRIMARY KEY, IngesterID INTEGER, ReportType INTEGER, Source TEXT, Details TEXT, ReportDate DATETIME)
<SCRIPT>
CREATE TABLE Records (RecordID INTEGER PRIMARY KEY, RecordDate DATETIME, FileType TEXT, IngesterID INTEGER, IsProtected INTEGER, IsGarbage INTEGER, DeletionDate DATETIME, TransferPath TEXT, TransferDate DATETIME, IsLost INTEGER, FolderLength INTEGER, FileName TEXT, MediaDuration INTEGER, FileSize INTEGER, VideoStreamCount INTEGER, AudioStreamCount INTEGER, VideoWidth INTEGER, VideoHeight INTEGER, VideoBitrate INTEGER, AudioBitrate INTEGER, EncoderName TEXT, EncoderType INTEGER, RecordMode INTEGER, OutputFormat TEXT, MetadataFile TEXT, IndexFile TEXT)
<SCRIPT>
CREATE TABLE RecordFiles (ID INTEGER PRIMARY KEY, RecordID INTEGER, CreationDate DATETIME, FileType INTEGER, FilePath TEXT, FileSize INTEGER, IsLost INTEGER, IsDeleted INTEGER, DeletionDate DATETIME)
<SCRIPT>
CREATE TABLE TEMPFILES (ID INTEGER PRIMARY KEY, FileRecordID INTEGER, FileFormat INTEGER, EncoderName TEXT, RequestedFileName TEXT, TempFileName TEXT, IsFinished INTEGER, CreateIndex INTEGER, StartTime DATETIME, Status INTEGER)
<SCRIPT>
CREATE TABLE FOLDERWATCHERFILES (ID INTEGER PRIMARY KEY, FilePath TEXT, Result INTEGER, LastOperation TEXT, LastMessage TEXT, RecordTime DATETIME, FileSize INTEGER, OutputFile TEXT, OutputFileSize INTEGER)
<SCRIPT>
CREATE TABLE DBINFO (DbVersion INTEGER)
<SCRIPT>
INSERT INTO DBINFO (DbVersion) VALUES (8)
