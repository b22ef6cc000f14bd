/*
 * Implements IFileRepository by forwarding every call unchanged to the IIngestDatabase given at
 * construction and returning its result as is. The repository keeps no state besides that
 * reference. Filtering, error handling and the contents of the returned pairs and lists therefore
 * rest entirely with the database object.
 */
using System;
using System.Collections.Generic;
using Elnenor.Ingest.Db;
using MI2Database;
using System.ComponentModel;

namespace MI2Database
{
    public class FileRepository : IFileRepository
    {
        /// <summary>
        /// The constructor does not check for null; with a null database the first forwarded call
        /// throws NullReferenceException.
        /// </summary>
        private IIngestDatabase m_Database;

        public FileRepository(IIngestDatabase database)
        {
            m_Database = database;
        }

        #region IFileRepository Members

        /// <summary>
        /// Whatever list the database property returns is handed out directly, with no copy made
        /// here.
        /// </summary>
        public BindingList<Elnenor.Ingest.Db.FileRecord> ExistingRecords
        {
            get { return m_Database.ExistingFileRecords; }
        }

        /// <summary>
        /// Returns whatever FileRecord the database creates for the data; nothing here adds it to a
        /// list or registers it for updates.
        /// </summary>
        public Elnenor.Ingest.Db.FileRecord AddNewRecord(FileRecordData _rec)
        {
            return m_Database.AddNewRecord(_rec);
        }

        public bool UpdateRecord(FileRecordData _rec)
        {
            return m_Database.UpdateRecord(_rec);
        }

        public bool FileUpdatePath(long _id, string filePath)
        {
            return m_Database.FileUpdatePath(_id, filePath);
        }

        public int CountOfFilesMarkedToBeDeleted()
        {
            return m_Database.CountOfFilesMarkedToBeDeleted();
        }

        public Elnenor.Ingest.Db.FileRecord FileByID(long _id)
        {
            return m_Database.FileByID(_id);
        }



        public List<KeyValuePair<long, string>> FilesMarkedToBeDeleted()
        {
            return m_Database.FilesMarkedToBeDeleted();
        }

        /// <summary>
        /// The nested pairs are returned exactly as the database built them; this class neither
        /// orders nor filters them.
        /// </summary>
        public List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransfered()
        {
            return m_Database.FilesMarkedToBeTransfered();
        }

        /// <summary>
        /// The folder string reaches the database unchanged; no path normalization happens here.
        /// </summary>
        public List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransferedUnderFolder(string _folder)
        {
            return m_Database.FilesMarkedToBeTransferedUnderFolder(_folder);
        }

        /// <summary>
        /// The minimum age travels as a TimeSpan, e.g. TimeSpan.FromHours(2); how it is compared is
        /// left to the database.
        /// </summary>
        public List<KeyValuePair<long, string>> FilesTransferableUnder
            (string _path, TimeSpan _minAge)
        {
            return m_Database.FilesTransferableUnder(_path, _minAge);
        }

        /// <summary>
        /// This call and the marking, protection and date-setting calls below take only a record ID
        /// and return nothing, so failures surface only as exceptions from the database.
        /// </summary>
        public void MarkAsLost(long _recordID)
        {
            m_Database.MarkAsLost(_recordID);
        }

        /// <summary>
        /// Only the record's ID is passed on; a null record throws NullReferenceException before
        /// the database is reached.
        /// </summary>
        public void MarkForDeletion(FileRecord _fr)
        {
            this.m_Database.MarkForDeletion(_fr.RecordID);
        }

        public void MarkForDeletion(long _recordID)
        {
            m_Database.MarkForDeletion(_recordID);
        }

        public void MarkForTransfer(long _recordID, string _target)
        {
            m_Database.MarkForTransfer(_recordID, _target);
        }

        /// <summary>
        /// The nullable result is passed through, so callers must check HasValue before reading the
        /// pair.
        /// </summary>
        public KeyValuePair<long, string>? OldestFileUnder(string _path)
        {
            return m_Database.OldestFileUnder(_path);
        }

        public void ProtectFile(long _recordID)
        {
            m_Database.ProtectFile(_recordID);
        }

        public void RemoveProtection(long _recordID)
        {
            m_Database.RemoveProtection(_recordID);
        }

        public void SetDeletionDateTime(long _recordID, DateTime _dt)
        {
            m_Database.SetDeletionDateTime(_recordID, _dt);
        }

        public void SetTransferDateTime(long _recordID, DateTime _dt)
        {
            m_Database.SetTransferDateTime(_recordID, _dt);
        }

        /// <summary>
        /// The filter string is forwarded as is; its syntax is defined by the database.
        /// </summary>
        public List<Elnenor.Ingest.Db.FileRecord> GetFilesBetween(DateTime firstDate, DateTime lastDate, string filter)
        {
            return m_Database.GetFilesBetween(firstDate, lastDate, filter);
        }

        public List<Elnenor.Ingest.Db.FileRecord> GetExistingRecordsWithFilter(string filter)
        {
            return m_Database.GetExistingRecordsWithFilter(filter);
        }

        public List<Elnenor.Ingest.Db.FileRecord> GetEncoderRecords(string encoderName, int maxRecords)
        {
            return m_Database.GetEncoderRecords(encoderName, maxRecords);
        }

        public FileRecord GetRecordByFilePath(string fullFilePath)
        {
            return m_Database.GetRecordByFilePath(fullFilePath);
        }

        /// <summary>
        /// Like the TempFile and FW_ cleanup calls below, this takes a cutoff DateTime and returns
        /// the database's boolean result unchanged.
        /// </summary>
        public Boolean DeleteFileRecordsOlderThan(DateTime date)
        {
            return m_Database.DeleteFileRecordsOlderThan(date);
        }


        /// <summary>
        /// The temp-file calls forward TempFileRecord objects, integer IDs and states unchanged; no
        /// state value is checked here.
        /// </summary>
        public bool TempFileAdd(TempFileRecord tmp)
        {
            return m_Database.TempFileAdd(tmp);
        }
        public List<TempFileRecord> TempFileGetAll() { return m_Database.TempFileGetAll(); }
        public List<TempFileRecord> TempFileGetActives() { return m_Database.TempFileGetActives(); }
        public bool TempFileUpdateState(int id, int state) { return m_Database.TempFileUpdateState(id, state); }
        public bool TempFileUpdate(TempFileRecord tmp) { return m_Database.TempFileUpdate(tmp); }
        public bool TempFileDeleteRecordsOlderThan(DateTime date) { return m_Database.TempFileDeleteRecordsOlderThan(date); }
        public int TempFileGetPendingJobCountFor(string tempFilePath) { return m_Database.TempFileGetPendingJobCountFor(tempFilePath); }
        public List<String> FW_GetProcessedFilePaths() { return m_Database.FW_GetProcessedFilePaths(); }
        public int FW_CleanAllRecords() { return m_Database.FW_CleanAllRecords(); }
        public int FW_CleanRecordsUnder(string dirPath) { return m_Database.FW_CleanRecordsUnder(dirPath); }
        /// <summary>
        /// The out value is assigned by the database call and handed straight back to the caller.
        /// </summary>
        public bool FW_IsFileExists(string filePath, Int64 fileSize, out int lastResult) { return m_Database.FW_IsFileExists(filePath, fileSize, out lastResult); }
        public bool FW_AddRecord(FWFileRecord rec) { return m_Database.FW_AddRecord(rec); }
        public bool FW_DeleteFileRecordsOlderThan(DateTime date) { return m_Database.FW_DeleteFileRecordsOlderThan(date); }
        /// <summary>
        /// The sub-file calls pass SubFileRecord rows, owner IDs and file types through unchanged,
        /// and both SubFileGetAll overloads return the database's list directly.
        /// </summary>
        public bool SubFileAdd(Elnenor.Ingest.Db.SubFileRecord rec) { return m_Database.SubFileAdd(rec); }
        public List<Elnenor.Ingest.Db.SubFileRecord> SubFileGetAll(Int64 ownerId) { return m_Database.SubFileGetAll(ownerId); }
        public List<Elnenor.Ingest.Db.SubFileRecord> SubFileGetAll(Int64 ownerId, int fileType) { return m_Database.SubFileGetAll(ownerId, fileType); }
        public bool SubFileSetLostState(long id, bool isLost) { return m_Database.SubFileSetLostState(id, isLost); }
        public bool SubFileSetDeleted(long id, DateTime deletionDate) { return m_Database.SubFileSetDeleted(id, deletionDate); }
        public bool SubFileUpdateFilePath(long id, string filePath) { return m_Database.SubFileUpdateFilePath(id, filePath); }
        #endregion
    }
}
