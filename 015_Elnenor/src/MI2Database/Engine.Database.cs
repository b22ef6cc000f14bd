using Elnenor.Ingest.Db;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace MI2Database
{

    /// <summary>
    /// Report storage; the level-named methods all write through to the database.
    /// </summary>
    public interface IReportRepository
    {
        // Write a Debug/Error level message into the database  
        void DebugError(string source, string details);
        // Write a Debug/Info level message into the database  
        void DebugInformation(string source, string details);
        // Write a Debug/Warning level message into the database  
        void DebugWarning(string source, string details);
        // Write a internal Error level message into the database  
        void Error(string source, string details);
        // Add a new report event item  
        EventReport AddNewRecord(NewEventReport report);

        /// <summary>
        /// The info, warning and error flags select which EventType values are returned; filter
        /// narrows further.
        /// </summary>
        List<EventReport> GetReportsBetween(DateTime firstDate, DateTime lastDate, bool info, bool warning, bool error, string filter);

        // Write a internal Information level message into the database  
        void Information(string source, string details);
        // Get all report items later than specified date  
        BindingList<EventReport> ReportsAfter(DateTime dateTime);
        /// <summary>
        /// Same as ReportsAfter but leaves out Information level reports.
        /// </summary>
        BindingList<EventReport> ReportsAfterNoInfo(DateTime dateTime);
        List<EventReport> GetReportsAfterWithFilter(DateTime dateTime, bool noInfo, string filter);
        // Write a internal Warning level message into the database      
        void Warning(string source, string details);
        /// <summary>
        /// Persisted in the database, not just held in memory.
        /// </summary>
        bool HideInfoReports { get; set; }
        DateTime StartupTime { get; set; }
        /// <summary>
        /// Returns false when the deletion fails.
        /// </summary>
        bool DeleteReportsOlderThan(DateTime date);

    }

    /// <summary>
    /// Storage contract for captured files, their subfiles, watched-folder entries and temporary
    /// encoding jobs.
    /// </summary>
    public interface IFileRepository
    {
        // Add a new record to media backup table  
        FileRecord AddNewRecord(FileRecordData _rec);
        // Update an existing record in media backup table  
        bool UpdateRecord(FileRecordData _rec);
        // Return count of all existing records in the media backup table marked to be delete  
        int CountOfFilesMarkedToBeDeleted();
        // Get all existing records that are NOT deleted  
        BindingList<FileRecord> ExistingRecords { get; }
        // Get a FileRecord instance from list of all backup files  
        FileRecord FileByID(long _id);
        // Retrieve a list of all files that are marked to be deleted  
        List<KeyValuePair<long, string>> FilesMarkedToBeDeleted();
        // Retrieve a list of all files that are marked for transfer  
        List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransfered();
        // Retrieve a list of all files that are marked for transfer  
        List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransferedUnderFolder(string _folder);
        // Retrieve a list of all files under a directory that are transferable(according to min age)  
        List<KeyValuePair<long, string>> FilesTransferableUnder(string _path, TimeSpan _minAge);
        /// <summary>
        /// Rewrites a record's stored path after the file is moved; returns false on failure.
        /// </summary>
        bool FileUpdatePath(long _id, string filePath);
        /// <summary>
        /// FW_ members manage watched-folder entries, kept apart from the main file records.
        /// </summary>
        bool FW_AddRecord(FWFileRecord rec);
        int FW_CleanAllRecords();
        int FW_CleanRecordsUnder(string dirPath);
        List<string> FW_GetProcessedFilePaths();
        /// <summary>
        /// Matches on both path and size, so a file with the same path but a changed size counts as
        /// new; lastResult reports the previous outcome.
        /// </summary>
        bool FW_IsFileExists(string filePath, long fileSize, out int lastResult);

        /// <summary>
        /// Age-based cleanup of watched-folder entries only.
        /// </summary>
        bool FW_DeleteFileRecordsOlderThan(DateTime date);
        List<FileRecord> GetFilesBetween(DateTime firstDate, DateTime lastDate, string filter);
        List<FileRecord> GetExistingRecordsWithFilter(string filter);
        /// <summary>
        /// maxRecords caps the number of rows returned for the named encoder.
        /// </summary>
        List<FileRecord> GetEncoderRecords(string encoderName, int maxRecords);
        /// <summary>
        /// Expects a full path, since records are looked up by the stored path text.
        /// </summary>
        FileRecord GetRecordByFilePath(string fullFilePath);

        /// <summary>
        /// Age-based cleanup of file records.
        /// </summary>
        bool DeleteFileRecordsOlderThan(DateTime date);
        // Mark a single file as lost  
        void MarkAsLost(long _recordID);
        // Mark a single file to be deleted  
        void MarkForDeletion(FileRecord _fr);
        // Mark a single file to be deleted by record ID  
        void MarkForDeletion(long _recordID);
        // Mark a single file to be transfered to another vault  
        void MarkForTransfer(long _recordID, string _target);
        // Get an existing record that is oldest in a vault's directory tree that is NOT protected  
        KeyValuePair<long, string>? OldestFileUnder(string _path);
        // Mark a single file as Protected  
        void ProtectFile(long _recordID);
        // Remove protection of a single file  
        void RemoveProtection(long _recordID);
        // Set a single file's deletion date and time, call MarkToDelete() first.  
        void SetDeletionDateTime(long _recordID, DateTime _dt);
        // Set a single file's transfer date and time, call MarkToTransfer() first.  
        void SetTransferDateTime(long _recordID, DateTime _dt);
        /// <summary>
        /// TempFile members manage rows of TempFileRecord.
        /// </summary>
        bool TempFileAdd(TempFileRecord tmp);
        /// <summary>
        /// Returns only jobs not yet finished, as opposed to TempFileGetAll.
        /// </summary>
        List<TempFileRecord> TempFileGetActives();
        List<TempFileRecord> TempFileGetAll();
        bool TempFileUpdate(TempFileRecord tmp);
        /// <summary>
        /// state is written to IsFinished; see TempFileRecord for its meaning.
        /// </summary>
        bool TempFileUpdateState(int id, int state);
        bool TempFileDeleteRecordsOlderThan(DateTime date);
        /// <summary>
        /// Counts jobs still pending for one temporary file, so a caller can hold off deleting it
        /// while any remain.
        /// </summary>
        int TempFileGetPendingJobCountFor(string tempFilePath);

        /// <summary>
        /// Subfiles belong to an owner record given by ownerId.
        /// </summary>
        bool SubFileAdd(SubFileRecord rec);
        List<SubFileRecord> SubFileGetAll(long ownerId);
        /// <summary>
        /// fileType narrows the result to one kind of subfile.
        /// </summary>
        List<SubFileRecord> SubFileGetAll(long ownerId, int fileType);
        bool SubFileSetLostState(long id, bool isLost);
        /// <summary>
        /// Stores the deletion date alongside the deleted mark.
        /// </summary>
        bool SubFileSetDeleted(long id, DateTime deletionDate);

        /// <summary>
        /// Rewrites a subfile's stored path after it is moved.
        /// </summary>
        bool SubFileUpdateFilePath(long id, string filePath);
    }

    /// <summary>
    /// Base contract shared by every database.
    /// </summary>
    public interface IDatabase
    {
        /// <summary>
        /// Reclaims unused space in the store; returns false on failure.
        /// </summary>
        bool ShrinkDatabase();
        void Close();
    }

    /// <summary>
    /// Full ingest database contract; repeats many IFileRepository and IReportRepository members
    /// without inheriting those interfaces.
    /// </summary>
    public interface IIngestDatabase : IDatabase
    {
        /// <summary>
        /// Add a new record to media backup table
        /// </summary>
        FileRecord AddNewRecord(FileRecordData _rec);

        /// <summary>
        /// Add a new report event item
        /// </summary>
        EventReport AddReport(NewEventReport report);

        /// <summary>
        /// Update an existing record in media backup table
        /// </summary>
        bool UpdateRecord(FileRecordData _rec);

        /// <summary>
        /// Get all existing records
        /// </summary>
        BindingList<FileRecord> AllRecords { get; }

        /// <summary>
        /// Close database connection
        /// </summary>
        void Close();

        /// <summary>
        /// Return count of all existing records in the media backup table marked to be delete
        /// </summary>
        int CountOfFilesMarkedToBeDeleted();

        /// <summary>
        /// Create a backup database file and fill it with scripts
        /// </summary>
        bool CreateDatabase(string scriptFile, string dbFile);

        /// <summary>
        /// Database file path
        /// </summary>
        string DatabaseFile { get; set; }

        /// <summary>
        /// Remove all database file records older than specified date
        /// </summary>
        bool DeleteFileRecordsOlderThan(DateTime date);

        /// <summary>
        /// Remove all report records older than specified date
        /// </summary>
        bool DeleteReportsOlderThan(DateTime date);

        /// <summary>
        /// Get all existing backup file records that are NOT deleted
        /// </summary>
        BindingList<FileRecord> ExistingFileRecords { get; }

        /// <summary>
        /// Get a FileRecord instance from list of all backup files
        /// </summary>
        FileRecord FileByID(long _id);

        /// <summary>
        /// Retrieve a list of all files that are marked to be deleted
        /// </summary>
        List<KeyValuePair<long, string>> FilesMarkedToBeDeleted();

        /// <summary>
        /// Retrieve a list of all files that are marked for transfer
        /// </summary>
        List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransfered();

        /// <summary>
        /// Retrieve a list of all files that are marked for transfer
        /// </summary>
        List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransferedUnderFolder(string _folder);

        /// <summary>
        /// Retrieve a list of all files under a directory that are transferable(according to min age)
        /// </summary>
        List<KeyValuePair<long, string>> FilesTransferableUnder(string _path, TimeSpan _minAge);

        /// <summary>
        /// Rewrites a record's stored path after the file is moved.
        /// </summary>
        bool FileUpdatePath(long _id, string filePath);

        /// <summary>
        /// Adds one watched-folder entry.
        /// </summary>
        bool FW_AddRecord(FWFileRecord rec);

        /// <summary>
        /// Removes every watched-folder entry and returns how many were removed.
        /// </summary>
        int FW_CleanAllRecords();

        /// <summary>
        /// Removes entries under dirPath only and returns the count.
        /// </summary>
        int FW_CleanRecordsUnder(string dirPath);

        /// <summary>
        /// Age-based cleanup of watched-folder entries.
        /// </summary>
        bool FW_DeleteFileRecordsOlderThan(DateTime date);

        /// <summary>
        /// Paths of watched-folder files already processed.
        /// </summary>
        List<string> FW_GetProcessedFilePaths();

        /// <summary>
        /// Matches on path and size; lastResult carries the previous result for that file.
        /// </summary>
        bool FW_IsFileExists(string filePath, long fileSize, out int lastResult);

        /// <summary>
        /// Existing records narrowed by a filter expression.
        /// </summary>
        List<FileRecord> GetExistingRecordsWithFilter(string filter);

        /// <summary>
        /// At most maxRecords rows for the named encoder.
        /// </summary>
        List<FileRecord> GetEncoderRecords(string encoderName, int maxRecords);

        /// <summary>
        /// Looks up a record by its full stored path.
        /// </summary>
        FileRecord GetRecordByFilePath(string fullFilePath);

        /// <summary>
        /// Get all existing backup file records between given dates
        /// </summary>
        List<FileRecord> GetFilesBetween(DateTime firstDate, DateTime lastDate, string filter);

        /// <summary>
        /// Get all existing backup report items between given dates with given types and filter expression
        /// </summary>
        List<EventReport> GetReportsBetween(DateTime firstDate, DateTime lastDate, bool info, bool warning, bool error, string filter);

        /// <summary>
        /// noInfo leaves out Information level reports before the filter is applied.
        /// </summary>
        List<EventReport> GetReportsAfterWithFilter(DateTime dateTime, bool noInfo, string filter);

        /// <summary>
        /// Get/set 'HideInfoReports' value from/to the database
        /// </summary>
        bool HideInfoReports { get; set; }

        /// <summary>
        /// Check if object is DBNull or null
        /// </summary>
        bool IsNullOrDBNull(object obj);

        /// <summary>
        /// Mark a single file as lost
        /// </summary>
        void MarkAsLost(long _recordID);

        /// <summary>
        /// Mark a single file to be deleted
        /// </summary>
        void MarkForDeletion(long _recordID);

        /// <summary>
        /// Mark a single file to be transfered to another vault
        /// </summary>
        void MarkForTransfer(long _recordID, string _target);

        /// <summary>
        /// Get an existing record that is oldest in a vault's directory tree that is NOT protected
        /// </summary>
        KeyValuePair<long, string>? OldestFileUnder(string _path);

        /// <summary>
        /// Mark a single file as Protected
        /// </summary>
        void ProtectFile(long _recordID);

        /// <summary>
        /// Remove protection of a single file
        /// </summary>
        void RemoveProtection(long _recordID);

        /// <summary>
        /// Gets all report records
        /// </summary>
        BindingList<EventReport> ReportsAfter(DateTime dateTime);
        /// <summary>
        /// Same as ReportsAfter without Information level reports.
        /// </summary>
        BindingList<EventReport> ReportsAfterNoInfo(DateTime dateTime);

        /// <summary>
        /// Get all report items since the beginning of this session
        /// </summary>
        BindingList<EventReport> ReportsAfterStart { get; }

        /// <summary>
        /// Set a single file's deletion date and time, call MarkToDelete() first.
        /// </summary>
        void SetDeletionDateTime(long _recordID, DateTime _dt);

        /// <summary>
        /// Set a single file's transfer date and time, call MarkToTransfer() first.
        /// </summary>
        void SetTransferDateTime(long _recordID, DateTime _dt);

        /// <summary>
        /// Clean space from database by partializing etc.
        /// </summary>
        bool ShrinkDatabase();

        /// <summary>
        /// Temporary encoding job rows, mirrored from IFileRepository.
        /// </summary>
        bool TempFileAdd(TempFileRecord tmp);
        bool TempFileDeleteRecordsOlderThan(DateTime date);
        /// <summary>
        /// Only jobs not yet finished.
        /// </summary>
        List<TempFileRecord> TempFileGetActives();
        List<TempFileRecord> TempFileGetAll();
        bool TempFileUpdate(TempFileRecord tmp);
        /// <summary>
        /// state is written to IsFinished of the row with the given id.
        /// </summary>
        bool TempFileUpdateState(int id, int state);

        /// <summary>
        /// Pending jobs for one temporary file; a nonzero count means the file is still in use.
        /// </summary>
        int TempFileGetPendingJobCountFor(string tempFilePath);

        /// <summary>
        /// Updater service scripts folder
        /// </summary>
        string UpdateScriptsFolder { get; set; }


        /// <summary>
        ///  Add a new sub/temp file record
        /// </summary>
        bool SubFileAdd(SubFileRecord rec);

        /// <summary>
        /// Gets list of subfiles As Lost or Deleted
        /// </summary>
        List<SubFileRecord> SubFileGetAll(long ownerId);

        /// <summary>
        /// Gets list of subfiles With fileType As Lost or Deleted
        /// </summary>
        List<SubFileRecord> SubFileGetAll(long ownerId, int fileType);

        /// <summary>
        /// Mark a single file as lost
        /// </summary>
        bool SubFileSetLostState(long id, bool isLost);

        /// <summary>
        /// Mark a single file as deleted
        /// </summary>
        bool SubFileSetDeleted(long id, DateTime deletionDate);

        /// <summary>
        /// Rewrites a subfile's stored path after a move.
        /// </summary>
        bool SubFileUpdateFilePath(long id, string filePath);
    }

}
