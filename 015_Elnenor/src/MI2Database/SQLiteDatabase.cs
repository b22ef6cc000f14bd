/*
 * Stores an ingest application's event reports, main file records, sub-files, temp-file jobs and
 * folder-watcher entries in one SQLite file. All methods share one connection, which
 * checkConnection opens on first use: it checks that the file exists, makes the LIKE operator
 * case-insensitive and runs schema upgrade scripts. Public methods take the m_SyncObj lock around
 * every use of that connection and of the cached binding lists. Writes to file records and reports
 * are also pushed into whichever cached lists exist, so bound views stay current. Most failures
 * are logged through the report repository and returned as false, null or -1.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;
using System.Data;
using Elnenor.Ingest.Db;
using Ingest.Services;
using System.ComponentModel;

namespace MI2Database
{
    /// <summary>
    /// Concrete implementaion of IDatabase interface for SQLite database.
    /// </summary>
    public class SQLiteDatabase : IIngestDatabase, IDatabase
    {
        #region Variables

        /// <summary>
        /// The only connection. checkConnection creates and opens it lazily from m_DatabaseFile.
        /// Apart from the creation in CreateDatabase, nothing in this class sets it back to null,
        /// so later changes to the file path are not picked up.
        /// </summary>
        private SQLiteConnection m_Connection;

        /// <summary>
        /// Report lists most recently handed out. addToReportBindingLists offers each new report to
        /// every one of them that is non-null.
        /// </summary>
        private ReportBindingList m_AllReports;
        private ReportBindingList m_ReportsAfterStart;
        private ReportBindingList m_ReportsAfter;
        /// <summary>
        /// File record lists built once by AllRecords and ExistingFileRecords and then reused.
        /// Inserts, flag changes and updates are mirrored into them so that views bound to them see
        /// the change.
        /// </summary>
        private FilesBindingList m_AllRecords;
        private FilesBindingList m_ExistingRecords;
        /// <summary>
        /// Guards the connection and the cached lists. A C# lock can be re-entered by the thread
        /// that holds it, so nested calls under it on the same thread do not block.
        /// </summary>
        private object m_SyncObj;
        /// <summary>
        /// Time of construction. ReportsAfterStart uses it as its lower bound.
        /// </summary>
        private DateTime m_StartTime;
        /// <summary>
        /// Decides whether new information reports reach m_ReportsAfter. ReportsAfterNoInfo
        /// switches it on, and only the HideInfoReports setter can switch it off again.
        /// </summary>
        private bool m_HideInfoReports = false;

        /// <summary>
        /// Path of the SQLite file. checkConnection reads it only when it creates the connection.
        /// </summary>
        string m_DatabaseFile;
        /// <summary>
        /// Folder holding Create.sql and the numbered upgrade scripts. checkDbVersion reads it on
        /// the first connection.
        /// </summary>
        string m_UpdateScriptsFolder;

        /// <summary>
        /// Schema version this code expects. upgradeDb runs every numbered script from the stored
        /// version plus one up to this value; a stored 5 runs 6.sql, 7.sql and then 8.sql.
        /// </summary>
        const int DatabaseVersion = 8;

        /// <summary>
        /// Dependencies are held as providers and resolved through .Value at each use, not at
        /// construction.
        /// </summary>
        Provider<Engine.Utility.Language.IObmenoLanguageProvider> m_Language;
        Provider<IReportRepository> m_Reports;
        Provider<IFileRepository> m_Files;
        Engine.Events.IEventHub m_EventHub;



        #endregion

        #region Constructor

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="lang">Language service</param>
        public SQLiteDatabase(Provider<Engine.Utility.Language.IObmenoLanguageProvider> lang,
            Provider<IReportRepository> reportRep,
            Provider<IFileRepository> fileRep,
            Engine.Events.IEventHub evHub)
        {
            // The constructor only stores its dependencies. No file is touched and no connection
            // is opened until a query first calls checkConnection.
            this.m_Language = lang;
            this.m_Reports = reportRep;
            this.m_Files = fileRep;
            this.m_EventHub = evHub;
            // Reports dated strictly after this moment make up ReportsAfterStart.
            this.m_StartTime = DateTime.Now;
            this.m_SyncObj = new object();
        }

        #endregion

        #region Implementation of IDatabase

        /// <summary>
        /// Gets or sets the database file location
        /// </summary>
        public string DatabaseFile
        {
            // Setting this after the connection exists has no effect, because checkConnection only
            // reads the path while m_Connection is null.
            get { return m_DatabaseFile; }
            set { m_DatabaseFile = value; }
        }

        /// <summary>
        /// Gets or sets update scripts folder
        /// </summary>
        public string UpdateScriptsFolder{
            // Read only by checkDbVersion, which runs once, when the connection is first created.
            get{return m_UpdateScriptsFolder;}
            set{m_UpdateScriptsFolder = value;}
        }

        /// <summary>
        /// Gets or sets hide info reports
        /// </summary>
        public bool HideInfoReports
        {
            // Also switched on as a side effect of ReportsAfterNoInfo. It filters only what is
            // pushed into m_ReportsAfter.
            get { return m_HideInfoReports; }
            set { m_HideInfoReports = value; }
        }

        /// <summary>
        /// Closes the database connection
        /// </summary>
        public void Close()
        {
            // Errors from Close are swallowed. The connection object is kept, so the next
            // checkConnection sees it Closed and reopens it, and the version check does not run
            // again.
            try {
                lock (m_SyncObj) {
                    if (m_Connection != null)
                        m_Connection.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// A missing DBINFO row, or a failing query, gives 0, which is treated as version 1. In
        /// that case upgradeDb runs scripts 2.sql through 8.sql.
        /// </summary>
        void checkDbVersion() {
            int dbVersion = getDbVersion();
            if (dbVersion == 0)
                dbVersion = 1;
            if (dbVersion < DatabaseVersion) {
                this.upgradeDb(m_UpdateScriptsFolder, dbVersion);
            }
        }

        /// <summary>
        /// executeScaler logs failures and returns null, so a missing DBINFO table also yields 0
        /// instead of throwing.
        /// </summary>
        int getDbVersion() {
            object dbVersion = this.executeScaler("SELECT DbVersion FROM DBINFO");
            if (dbVersion == null)
                return 0;
            return Convert.ToInt32(dbVersion);
        }

        void upgradeDb(string scriptsFolder, int baseVersion) {
            // Scripts run in ascending order, one per version step. The first script that throws
            // stops the loop, and the exception leaves checkConnection wrapped.
            for (int vr = baseVersion + 1; vr <= DatabaseVersion; vr++) {
                // For version 3 this builds the path <scriptsFolder>/3.sql.
                string scriptFile = Path.Combine(scriptsFolder, vr.ToString() + ".sql");
                this.executeScriptFile(scriptFile);
            }
        }

        /// <summary>
        /// Create database schema with the given script file in the specified path
        /// </summary>
        /// <param name="scriptFile">Script file to be executed.</param>
        /// <param name="dbFile">SQLite database file to be created.</param>
        /// <returns>True if no error occurs, false otherwise.</returns>
        public bool CreateDatabase(string scriptFile, string dbFile) {
            // Reports false on any failure. The exception is dropped, not logged.
            bool ret = true;
            try {
                // create e new file, overwrite if exists
                File.Create(dbFile).Close();
                // create connection 
                string connStr = "Data Source=" + dbFile + ";Pooling=true;FailIfMissing=true";
                // FailIfMissing=true makes opening fail if the file is absent. The empty file
                // created just above satisfies it.
                m_Connection = new SQLiteConnection(connStr);
                m_Connection.Open();

                // create needed tables
                this.createTables(scriptFile);                
                this.executeNonQuery("PRAGMA case_sensitive_like=OFF;");
            }
            catch (Exception) {
                ret = false;
            }
            finally {
                // The connection is always closed and set to null. The next query therefore opens
                // a fresh connection on m_DatabaseFile, which need not be the dbFile created here.
                if (m_Connection != null)
                    m_Connection.Close();
                m_Connection = null;
            }
            return ret;
        }

        /// <summary>
        /// Points the database at dbFile and its update scripts at scriptsFolder, and creates the
        /// file with scriptsFolder/Create.sql when it is missing.
        /// </summary>
        /// <returns>True if the file exists or has been created, false otherwise.</returns>
        public bool Open(string dbFile, string scriptsFolder) {
            // Both paths are recorded before the existence test, so later connections use them
            // even when creation fails.
            m_DatabaseFile = dbFile;
            m_UpdateScriptsFolder = scriptsFolder;
            // The || short-circuits: an existing file returns true at once, with no check of its
            // contents and no connection opened. Only a missing file is created and closed again.
            return File.Exists(dbFile) || CreateDatabase(Path.Combine(scriptsFolder, "Create.sql"), dbFile);
        }

        /// <summary>
        /// Splits the script on the literal marker "&lt;SCRIPT&gt;" and drops empty pieces. For
        /// example, "A&lt;SCRIPT&gt;B" gives ["A","B"] and "&lt;SCRIPT&gt;A" gives ["A"]. Pieces
        /// that contain only whitespace are not empty, so they are kept.
        /// </summary>
        string[] parseScriptFile(string scriptFile) {
            string content = File.ReadAllText(scriptFile);
            string[] scripts =  content.Split(new string[] { "<SCRIPT>" }, StringSplitOptions.RemoveEmptyEntries);
            return scripts;
        }

        /// <summary>
        /// Runs the pieces one at a time in file order. No transaction is opened here, so pieces
        /// that ran before a failing one stay applied.
        /// </summary>
        void executeScriptFile(string scriptFile) {
            try {
                string[] commands = parseScriptFile(scriptFile);
                for (int i = 0; i < commands.Length; i++) {
                    this.executeNonQuery(commands[i]);
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Creating tables is simply running the creation script.
        /// </summary>
        void createTables(string scriptFile) {
            this.executeScriptFile(scriptFile);
        }

        /// <summary>
        /// Shrinks the database files to decrease the size of database files
        /// </summary>
        /// <returns>True if no error occurs, false otherwise</returns>
        public bool ShrinkDatabase() {
            // VACUUM rebuilds the whole database file, so its run time grows with the size of the
            // file.
            lock (m_SyncObj) {
                try {
                    executeNonQuery("VACUUM");
                    return true;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.ShrinkDatabase", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Adds a report record to database
        /// </summary>
        /// <param name="report">Report to be added.</param>
        /// <returns>Full report content added.</returns>
        public EventReport AddReport(NewEventReport report) {
            // The insert and the list updates run under one lock, so a concurrent caller cannot
            // see the report in the lists before it is written.
            lock (m_SyncObj) {
                // addReport sends its own failures to the trace and does not throw. The report is
                // therefore built and pushed to the lists even if it was not stored.
                this.addReport(report);
                // The returned report is built from the submitted data, not read back from the
                // Reports table.
                EventReport eventReport = new EventReport(new EventReportData(report));
                this.addToReportBindingLists(eventReport);                
                return eventReport;
            }
        }

        /// <summary>
        /// Get all reports after the application start time
        /// </summary>
        public BindingList<EventReport> ReportsAfterStart {
            // Each get runs the query again and replaces m_ReportsAfterStart. Only the list
            // returned last receives later live additions.
            get {
                lock (m_SyncObj) {
                    // The bound is written as a "yyyy-MM-dd HH:mm:ss" text literal. In that format
                    // text order matches time order, and ">" excludes reports at exactly the start
                    // second.
                    ReportBindingList reports = createBindingList(this.getReports("ReportDate > '" + m_StartTime.ToString("yyyy-MM-dd HH:mm:ss") + "'"));
                    m_ReportsAfterStart = reports;
                    return reports;
                }
            }
        }
        /// <summary>
        /// Gets all reports after the specified time
        /// </summary>
        /// <param name="dateTime">Date to list records after.</param>
        /// <returns>List of all reports after the specified date</returns>
        public BindingList<EventReport> ReportsAfter(DateTime dateTime) {
            // Replaces m_ReportsAfter, so a list returned earlier from here or from
            // ReportsAfterNoInfo stops receiving new reports.
            lock (m_SyncObj) {
                ReportBindingList reports = createBindingList(this.getReports("ReportDate > '" + dateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'"));
                // The bound is recorded on the list itself along with its contents.
                reports.AfterDate = dateTime;
                m_ReportsAfter = reports;
                return reports;
            }
        }
        /// <summary>
        /// Gets all reports after the specified time without information reports
        /// </summary>
        /// <param name="dateTime">Date to list records after.</param>
        /// <returns>List of all reports after the specified date</returns>
        public BindingList<EventReport> ReportsAfterNoInfo(DateTime dateTime) {
            lock (m_SyncObj) {
                // This flag stays on after the call. New information reports are then kept out of
                // whatever list m_ReportsAfter later holds, including lists from ReportsAfter.
                this.m_HideInfoReports = true;
                // The filter keeps only rows whose ReportType is above 0.
                ReportBindingList reports = createBindingList(this.getReports("ReportDate > '" + dateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' AND ReportType > 0"));
                reports.NoInfo = true;
                reports.AfterDate = dateTime;
                m_ReportsAfter = reports;
                return reports;
            }
        }

        /// <summary>
        /// Gets all reports (filtered) after the specified time with options
        /// </summary>
        /// <param name="dateTime">Date to list records after.</param>
        /// <param name="noInfo">If true does not list information reports.</param>
        /// <param name="filter">List reports that has the givn filter string in source or details.</param>
        /// <returns>List of all reports after the specified date</returns>
        public List<EventReport> GetReportsAfterWithFilter(DateTime dateTime, bool noInfo, string filter) {
            // Returns a plain list, which is neither cached nor kept live.
            lock (m_SyncObj) {
                // first check if filter has any single quota marks
                if (!string.IsNullOrEmpty(filter) && filter.IndexOf('\'') > -1)
                    filter = filter.Replace("'", "''");

                string query = "ReportDate > '" + dateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                if (noInfo)
                    query += " AND ReportType > 0";
                query += " AND (Source LIKE '%" + filter + "%' OR Details LIKE '%" + filter + "%') ";
                return getReports(query);
            }
        }

        /// <summary>
        /// Deletes all reports before the specified date
        /// </summary>
        /// <param name="date">Date to delete reports before.</param>
        /// <returns>True if operation is successfull, false otherwise</returns>
        public bool DeleteReportsOlderThan(DateTime date) {
            lock (m_SyncObj) {
                try {
                    // Only rows strictly older than the date are removed. Report lists already
                    // handed out keep their items.
                    executeNonQuery("DELETE FROM Reports WHERE ReportDate < '" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'");
                    return true;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.DeleteReportsOlderThan", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets reports from the system which have date between the specified dates.
        /// </summary>
        /// <param name="firstDate">The date to list reports after.</param>
        /// <param name="lastDate">The date to list reports before.</param>
        /// <param name="info">Include or exclude info reports in the selection.</param>
        /// <param name="warning">Include or exclude warning reports in the selection.</param>
        /// <param name="error">Include or exclude error reports in the selection.</param>
        /// <param name="filter">The filter to be applied to the selection.</param>
        /// <returns>List of reports in the specified time span and satisfies the given filters.</returns>
        public List<EventReport> GetReportsBetween(DateTime firstDate, DateTime lastDate, bool info, bool warning, bool error, string filter) {
            // With no report type selected, the method returns an empty list without touching the
            // database.
            if (!info && !warning && !error)
                return new List<EventReport>();

            string query = "ReportDate >= '" + firstDate.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            query += " AND ReportDate <= '" + lastDate.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            // subQ starts as null. Adding a string to a null string yields just that string, so
            // the conditional puts " OR " only before the second and third terms. With warning and
            // error only, the result is "ReportType=<Warning> OR ReportType=<Error>".
            string subQ = null;
            if (info)
                subQ = "ReportType=" + ((int)EventType.Information).ToString();
            if (warning)
                subQ += subQ == null ? "ReportType=" + ((int)EventType.Warning).ToString() : " OR ReportType=" + ((int)EventType.Warning).ToString();
            if (error)
                subQ += subQ == null ? "ReportType=" + ((int)EventType.Error).ToString() : " OR ReportType=" + ((int)EventType.Error).ToString();
            // The parentheses keep the ORs from binding with the date ANDs. Without them a single
            // matching type would bypass the date range.
            query += " AND (" + subQ + ")";

            // first check if filter has any single quota marks
            if (!string.IsNullOrEmpty(filter) && filter.IndexOf('\'') > -1)
                filter = filter.Replace("'", "''");

            // Unlike GetReportsAfterWithFilter, an empty filter adds no LIKE clause here.
            if (!string.IsNullOrEmpty(filter)) {
                // if filter provided then add filter parameters
                query += " AND (Source LIKE '%" + filter + "%' OR Details LIKE '%" + filter + "%') ";
            }

            // The query text is built outside the lock because it touches no shared state. Only
            // the read holds the lock.
            lock (m_SyncObj) {
                return getReports(query);
            }
        }

        /// <summary>
        /// Delete file records from database before the specified date
        /// </summary>
        /// <param name="date">The date to delete files before</param>
        /// <returns>True if operation is successfull, false otherwise</returns>
        public bool DeleteFileRecordsOlderThan(DateTime date) {
            lock (m_SyncObj) {
                try {
                    // The two deletes run one after the other with no transaction. If the second
                    // fails, the first stays done and the method still returns false.
                    executeNonQuery("DELETE FROM Records WHERE RecordDate < '" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'");
                    // RecordFiles rows are aged by their own CreationDate, not by the RecordDate
                    // of their owning record.
                    executeNonQuery("DELETE FROM RecordFiles WHERE CreationDate < '" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'");
                    return true;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.DeleteFileRecordsOlderThan", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Get all file records in the system
        /// </summary>
        public BindingList<FileRecord> AllRecords {
            // Built once, from the 100 newest records. Later inserts reach it only through
            // AddToFileBindingLists.
            get {
                lock (m_SyncObj) {
                    if (this.m_AllRecords == null) {
                        FilesBindingList recsBindInstance = new FilesBindingList(m_Files);
                        recsBindInstance.IsExistingRecords = false;
                        List<FileRecord> records = this.getFiles(null, 100);
                        // getFiles returns the newest first. Reversing puts the oldest of the 100
                        // first and the newest last.
                        records.Reverse();
                        for (int i = 0; i < records.Count; i++) {
                            recsBindInstance.Add(records[i]);
                        }
                        recsBindInstance.RegisterCurrentItems();
                        this.m_AllRecords = recsBindInstance;
                    }
                }
                // The reference is returned outside the lock. Callers then read the shared list
                // without holding m_SyncObj.
                return m_AllRecords;
            }
        }

        /// <summary>
        /// Gets existing records for operations only
        /// </summary>
        public BindingList<FileRecord> ExistingFileRecords {
            get {
                lock (m_SyncObj) {
                    if (this.m_ExistingRecords == null) {
                        FilesBindingList recsBindInstance = new FilesBindingList(m_Files);
                        recsBindInstance.IsExistingRecords = true;
                        // A record counts as existing if it has no deletion date, is not lost, and
                        // is either not marked for deletion or is protected.
                        List<FileRecord> records = this.getFiles("DeletionDate IS NULL AND (IsGarbage=0 OR IsProtected=1) AND IsLost=0", 100);
                        records.Reverse();
                        for (int i = 0; i < records.Count; i++) {
                            recsBindInstance.Add(records[i]);
                        }
                        recsBindInstance.RegisterCurrentItems();
                        recsBindInstance.IsExistingRecords = true;
                        this.m_ExistingRecords = recsBindInstance;
                    }
                }
                return m_ExistingRecords;
            }
        }

        /// <summary>
        /// Same existing-record condition as ExistingFileRecords, plus a text match on EncoderName
        /// or FileName. Returns at most 100 records, oldest first, and caches nothing.
        /// </summary>
        public List<FileRecord> GetExistingRecordsWithFilter(string filter) {
            lock (m_SyncObj) {
                // first check if filter has any single quota marks
                if (!string.IsNullOrEmpty(filter) && filter.IndexOf('\'') > -1)
                    filter = filter.Replace("'", "''");

                string query = "DeletionDate IS NULL AND (IsGarbage=0 OR IsProtected=1) AND IsLost=0";
                // A null filter becomes '%%' and matches every record with a non-null EncoderName
                // or FileName.
                query += " AND (EncoderName LIKE '%" + filter + "%' OR FileName LIKE '%" + filter + "%') ";
                List<FileRecord> records = this.getFiles(query, 100);
                records.Reverse();
                return records;
            }
        }

        /// <summary>
        /// Gets up to maxRecords records for the encoder with the given name.
        /// </summary>
        /// <param name="encoderName">The name of the encoder</param>
        /// <param name="maxRecords">Max number of records to retrieve.</param>
        /// <returns>List of records</returns>
        public List<FileRecord> GetEncoderRecords(string encoderName, int maxRecords) {
            // A null, empty or whitespace-only name returns an empty list without a query.
            if (string.IsNullOrWhiteSpace(encoderName))
                return new List<FileRecord>(0);

            lock (m_SyncObj) {
                // first check if filter has any single quota marks
                if (!string.IsNullOrEmpty(encoderName) && encoderName.IndexOf('\'') > -1)
                    encoderName = encoderName.Replace("'", "''");
                // The limit is capped at 50, so a request for 200 returns at most 50. A value of 0
                // or below reaches getFiles unchanged, and getFiles then adds no LIMIT at all.
                if (maxRecords > 50)
                    maxRecords = 50;

                // LIKE without % must match the whole name but ignores ASCII case. Any % or _
                // inside the name still act as wildcards.
                string query = " EncoderName LIKE '" + encoderName + "'";
                return this.getFiles(query, maxRecords);
            }
        }

        public FileRecord GetRecordByFilePath(string fullFilePath) {
            lock (m_SyncObj) {
                // The path must not be null. Replace runs outside any try block, so a null path
                // throws to the caller.
                fullFilePath = fullFilePath.Replace("'", "''");
                string query = "DeletionDate IS NULL AND IsLost=0 AND FileName='" + fullFilePath + "'";
                // getFiles orders newest first, so a limit of 1 picks the most recent live record
                // with this exact FileName.
                List<FileRecord> records = this.getFiles(query, 1);
                if (records != null && records.Count>0)
                    return records[0];
                return null;
            }
        }

        /// <summary>
        /// Adds a file record to DB
        /// </summary>
        /// <param name="_rec">Record to be added.</param>
        /// <returns>The added file record, null on error.</returns>
        public FileRecord AddNewRecord(FileRecordData _rec) {
            // The insert and the cache update happen under the lock. The event is published after
            // the lock is released, so handlers do not run while holding m_SyncObj.
            FileRecord record = null;
            lock (m_SyncObj) {
                record = this.addFileRecord(_rec);
                if (record != null)
                    this.AddToFileBindingLists(record);
            }
            // No event is published when the insert failed, because addFileRecord then returns
            // null.
            if (record != null)
                m_EventHub.Publish(new MainFileRecordAdded(record));
            return record;
        }

        /// <summary>
        /// Updates the file record data, sets protection or marks the record for
        /// deletion
        /// </summary>
        /// <param name="_rec">File record to be updated</param>
        /// <returns>True if succees, false otherwise</returns>
        public bool UpdateRecord(FileRecordData _rec) {
            // Reuses the insert parameter set, then overrides the two flags that inserts always
            // force to 0. The SET list leaves MetadataFile and IndexFile unchanged, and IngesterID
            // is rewritten as 1.
            lock (m_SyncObj) {
                try {
                    this.checkConnection();
                    SQLiteCommand cmd = this.createRecordCommand(_rec);
                    cmd.Parameters["@pIsGarbage"].Value = _rec.IsGarbage ? 1 : 0;
                    cmd.Parameters["@pIsLost"].Value = _rec.IsLost ? 1 : 0;
                    cmd.Parameters.Add("@pRecordID", DbType.Int64);
                    cmd.Parameters["@pRecordID"].Value = _rec.RecordID;

                    cmd.CommandText = "UPDATE Records SET RecordDate=@pRecordDate,FileType=@pFileType,IngesterID=@pIngesterID,IsProtected=@pIsProtected,IsGarbage=@pIsGarbage,DeletionDate=@pDeletionDate,TransferPath=@pTransferPath";
                    cmd.CommandText += ",TransferDate=@pTransferDate,IsLost=@pIsLost,FolderLength=@pFolderLength,FileName=@pFileName,MediaDuration=@pMediaDuration,FileSize=@pFileSize,VideoStreamCount=@pVideoStreamCount,AudioStreamCount=@pAudioStreamCount";
                    cmd.CommandText += ",VideoWidth=@pVideoWidth,VideoHeight=@pVideoHeight,VideoBitrate=@pVideoBitrate,AudioBitrate=@pAudioBitrate,EncoderName=@pEncoderName,EncoderType=@pEncoderType,RecordMode=@pRecordMode,OutputFormat=@pOutputFormat WHERE RecordID=@pRecordID";
                    cmd.ExecuteNonQuery();
                    // Parameters are cleared once the command has run, because the command object
                    // is not reused after this.
                    cmd.Parameters.Clear();

                    // Cached copies are not edited here. Each cached list is asked to check its
                    // item with this ID.
                    this.InformFileBindingLists(_rec.RecordID);                    

                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                    // On failure the cached lists are not told, and the error is logged under the
                    // file-management source.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// updates the file path of a main file record
        /// </summary>
        public bool FileUpdatePath(long _id, string filePath) {
            lock (m_SyncObj) {
                try {
                    // The ID is a number and is inserted directly. The path goes in as a
                    // parameter, so quotes in it need no doubling.
                    string query = "UPDATE Records SET FileName = @pFileName WHERE RecordID=" + _id.ToString();
                    SQLiteCommand cmd = new SQLiteCommand() { CommandType = CommandType.Text, CommandText = query };
                    cmd.Parameters.AddWithValue("@pFileName", filePath);
                    this.checkConnection();
                    cmd.Connection = this.m_Connection;
                    // Returns true only when a row with this ID existed. Cached binding lists are
                    // not touched by this method.
                    return cmd.ExecuteNonQuery() > 0;
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// updates the metadata path of a main file record
        /// </summary>
        public bool FileUpdateMetadataFilePath(long _id, string filePath) {
            // Same pattern as FileUpdatePath, for the MetadataFile column.
            lock (m_SyncObj) {
                try {
                    string query = "UPDATE Records SET MetadataFile = @pMetadataFile WHERE RecordID=" + _id.ToString();
                    SQLiteCommand cmd = new SQLiteCommand() { CommandType = CommandType.Text, CommandText = query };
                    cmd.Parameters.AddWithValue("@pMetadataFile", filePath);
                    this.checkConnection();
                    cmd.Connection = this.m_Connection;
                    return cmd.ExecuteNonQuery() > 0;
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// updates the index path of a main file record
        /// </summary>
        public bool FileUpdateIndexFilePath(long _id, string filePath) {
            // Same pattern as FileUpdatePath, for the IndexFile column.
            lock (m_SyncObj) {
                try {
                    string query = "UPDATE Records SET IndexFile = @pIndexFile WHERE RecordID=" + _id.ToString();
                    SQLiteCommand cmd = new SQLiteCommand() { CommandType = CommandType.Text, CommandText = query };
                    cmd.Parameters.AddWithValue("@pIndexFile", filePath);
                    this.checkConnection();
                    cmd.Connection = this.m_Connection;
                    return cmd.ExecuteNonQuery() > 0;
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Counts of the files all records having IsGarbage flag set and
        /// DeletionDate has not been set yet
        /// </summary>
        /// <returns>Count</returns>
        public int CountOfFilesMarkedToBeDeleted() {
            lock (m_SyncObj) {
                try {
                    // Counts protected records too. FilesMarkedToBeDeleted excludes them, so this
                    // count can be higher than what that method will ever hand out.
                    object res = this.executeScaler("SELECT Count(*) FROM Records WHERE IsLost=0 AND IsGarbage=1 AND DeletionDate IS NULL");
                    // executeScaler returns null on any query failure, so a failed count reads as
                    // 0 rather than reaching the catch block.
                    if (res == null)
                        return 0;
                    return Convert.ToInt32(res);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets the file record with the specified ID
        /// </summary>
        /// <param name="_id">ID of the file record</param>
        /// <returns>File record in database, null if no record is found with the specified ID</returns>
        public FileRecord FileByID(long _id) {
            // Returns null both when no row has the ID and when the read failed. In the second
            // case getFile has already logged the error.
            lock (m_SyncObj) {
                return getFile(_id);
            }
        }

        /// <summary>
        /// Gets RecordID/FilePath pairs of all records having IsGarbage flag set and
        /// DeletionDate has not been set yet
        /// </summary>
        /// <returns>List of RecordID/FilePath pairs</returns>
        public List<KeyValuePair<long, string>> FilesMarkedToBeDeleted() {
            List<KeyValuePair<long, string>> recs = new List<KeyValuePair<long, string>>();
            lock (m_SyncObj) {
                try {
                    // Hands out at most 20 unprotected candidates per call, in no stated order.
                    // Callers are expected to call again after setting DeletionDate on the ones
                    // they handle.
                    DataTable dt = this.getDataTable("SELECT RecordID,FileName FROM Records WHERE IsLost=0 AND IsGarbage=1 AND DeletionDate IS NULL AND IsProtected=0 LIMIT 20");
                    for (int i = 0; i < dt.Rows.Count; i++) {
                        DataRow row = dt.Rows[i];
                        recs.Add(new KeyValuePair<long, string>(Convert.ToInt64(row["RecordID"]),
                            row["FileName"].ToString()));
                    }
                    dt.Dispose();
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
            return recs;
        }

        /// <summary>
        /// Returns a list of file records which are going to transfer.
        /// </summary>
        /// <returns>List of RecordID/(FileName, TransferPath) pairs</returns>
        public List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransfered() {
            List<KeyValuePair<long, KeyValuePair<string, string>>> recs = new List<KeyValuePair<long, KeyValuePair<string, string>>>();
            lock (m_SyncObj) {
                try {
                    // A record is due for transfer when it has a target, no transfer date, no
                    // deletion date and is not lost. At most 20 are returned, in no stated order.
                    DataTable dt = this.getDataTable("SELECT RecordID,FileName,TransferPath FROM Records WHERE IsLost=0 AND TransferPath IS NOT NULL AND DeletionDate IS NULL AND TransferDate IS NULL LIMIT 20");
                    for (int i = 0; i < dt.Rows.Count; i++) {
                        DataRow row = dt.Rows[i];
                        recs.Add(new KeyValuePair<long, KeyValuePair<string, string>>(Convert.ToInt64(row["RecordID"]), new KeyValuePair<string, string>(row["FileName"].ToString() , row["TransferPath"].ToString())));
                    }
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
            return recs;
        }

        /// <summary>
        /// Returns a list of file records which are going to transfer.
        /// </summary>
        /// <param name="_folder">the folder to which all of these records belong</param>
        /// <returns>List of RecordID/(FileName, TransferPath) pairs</returns>
        public List<KeyValuePair<long, KeyValuePair<string, string>>> FilesMarkedToBeTransferedUnderFolder(string _folder) {
            List<KeyValuePair<long, KeyValuePair<string, string>>> recs = new List<KeyValuePair<long, KeyValuePair<string, string>>>();
            // The folder is matched as a text prefix. A folder of C:\Rec also matches
            // C:\Record2\a.mp4, and a null folder becomes '%', which matches every record.
            if (!string.IsNullOrEmpty(_folder) && _folder.IndexOf('\'') > -1)
                _folder = _folder.Replace("'", "''");
            lock (m_SyncObj) {
                try {
                    DataTable dt = this.getDataTable("SELECT RecordID,FileName,TransferPath FROM Records WHERE FileName LIKE '" + _folder + "%' AND IsLost=0 AND TransferPath IS NOT NULL AND DeletionDate IS NULL AND TransferDate IS NULL LIMIT 20");
                    for (int i = 0; i < dt.Rows.Count; i++) {
                        DataRow row = dt.Rows[i];
                        recs.Add(new KeyValuePair<long, KeyValuePair<string, string>>(Convert.ToInt64(row["RecordID"]), new KeyValuePair<string, string>(row["FileName"].ToString(), row["TransferPath"].ToString())));
                    }
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),ex.Message);
                }
            }
            return recs;
        }

        /// <summary>
        /// Lists records under a path that have no transfer target yet, are not marked for
        /// deletion, and are older than _minAge. Returns up to 20 pairs, oldest first; on error it
        /// returns the pairs read so far, possibly none.
        /// </summary>
        public List<KeyValuePair<long, string>> FilesTransferableUnder(string _path, TimeSpan _minAge) {
            List<KeyValuePair<long, string>> recs = new List<KeyValuePair<long, string>>();
            if (!string.IsNullOrEmpty(_path) && _path.IndexOf('\'') > -1)
            _path = _path.Replace("'", "''");
            lock (m_SyncObj) {
                try {
                    // The cutoff uses local time. At 14:00 with _minAge of two hours, only records
                    // dated before 12:00 qualify.
                    DateTime dt = DateTime.Now - _minAge;
                    DataTable dat = getDataTable("SELECT RecordID,FileName FROM Records WHERE FileName LIKE '" + _path 
                        + "%' AND IsLost=0 AND IsGarbage=0 AND TransferDate IS NULL AND TransferPath IS NULL AND RecordDate< '" 
                        + dt.ToString("yyyy-MM-dd HH:mm:ss") + "' ORDER BY RecordDate ASC LIMIT 20");
                    for (int i = 0; i < dat.Rows.Count; i++) {
                        DataRow row = dat.Rows[i];
                        recs.Add(new KeyValuePair<long, string>(Convert.ToInt64(row["RecordID"]),
                            row["FileName"].ToString()));
                    }
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
            return recs;
        }

        /// <summary>
        /// Marks a file record as lost, ie file deleted from file system without recording
        /// </summary>
        /// <param name="_recordID">ID of the record to mark as lost</param>
        public void MarkAsLost(long _recordID) {
            // The database is written first, then cached copies, then the lists are told. If the
            // update throws, the caches keep their old value.
            lock (m_SyncObj) {
                try {
                    this.executeNonQuery("UPDATE Records SET IsLost=1 WHERE RecordID=" + _recordID.ToString());
                    List<FileRecord> records =  this.FindInFileBindingLists(_recordID);
                    for (int i = 0; i < records.Count; i++)
                        records[i].IsLost = true;
                    this.InformFileBindingLists(_recordID);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
        }

        /// <summary>
        /// Makes the file record with the specified ID to be marked as deleted
        /// </summary>
        /// <param name="_recordID">ID of the record to be deleted</param>
        public void MarkForDeletion(long _recordID) {
            lock (m_SyncObj) {
                try {
                    // A missing ID makes rec null, and reading IsProtected then throws. The catch
                    // logs the error and nothing is updated.
                    FileRecord rec = this.getFile(_recordID);
                    // AssertLogic only logs. A protected record is still marked for deletion
                    // below, because the UPDATE does not filter on IsProtected.
                    this.AssertLogic(!rec.IsProtected, "A protected file is being marked for deletion.");
                    this.executeNonQuery("UPDATE Records SET IsGarbage=1 WHERE RecordID=" + _recordID.ToString());
                    List<FileRecord> records = this.FindInFileBindingLists(_recordID);
                    for (int i = 0; i < records.Count; i++)
                        records[i].IsGarbage = true;
                    this.InformFileBindingLists(_recordID);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
        }

        /// <summary>
        /// Marks the given record to be transfered to move to the new target.
        /// </summary>
        /// <param name="_recordID">The record ID to be marked</param>
        /// <param name="_target">The target to mark file should go</param>
        public void MarkForTransfer(long _recordID, string _target) {
            lock (m_SyncObj) {
                try {
                    FileRecord rec = this.getFile(_recordID);
                    // Both checks only log. A record that already has a target or a transfer date
                    // gets the new target anyway.
                    this.AssertLogic(rec.TransferPath == null, "A file which already has a transfer target is being marked for transfer!");
                    this.AssertLogic(!rec.TransferDate.HasValue, "A file already transfered is being marked for transfer!");
                    // A null target is stored as an empty string. That still counts as IS NOT
                    // NULL, so the record shows up in FilesMarkedToBeTransfered.
                    this.executeNonQuery("UPDATE Records SET TransferPath='" + (_target ?? string.Empty).Replace("'", "''") + "' WHERE RecordID=" + _recordID.ToString());
                    List<FileRecord> records = this.FindInFileBindingLists(_recordID);
                    for (int i = 0; i < records.Count; i++)
                        records[i].TransferPath = _target;
                    this.InformFileBindingLists(_recordID);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
        }

        /// <summary>
        /// Finds the oldes file in the database whose deletion is not marked and 
        /// not protected under the given path.
        /// </summary>
        /// <param name="_path">Path to look for records in</param>
        /// <returns>If found returns RecordID/FileName pair, otherwise null</returns>
        public KeyValuePair<long, string>? OldestFileUnder(string _path) {
            // first check if path has any single quota marks
            if (!string.IsNullOrEmpty(_path) && _path.IndexOf('\'') > -1)
                _path = _path.Replace("'", "''");

            // The query has no LIMIT. Every matching row is read and only the first, the oldest by
            // RecordDate, is returned.
            lock (m_SyncObj) {
                try {
                    this.checkConnection();
                    // Only the IsGarbage, IsProtected and IsLost flags are tested. DeletionDate is
                    // not part of the condition.
                    DataTable dt = this.getDataTable("SELECT RecordID,FileName FROM Records WHERE FileName LIKE '" + _path + 
                        "%' AND IsGarbage=0 AND IsProtected=0 AND IsLost=0 ORDER BY RecordDate ASC");
                    if (dt.Rows.Count > 0) {
                        DataRow row = dt.Rows[0];
                        return new KeyValuePair<long, string>(Convert.ToInt64(row["RecordID"]), row["FileName"].ToString());
                    }
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
            // Reached both when no record matches and after a logged error, so null does not show
            // which of the two happened.
            return null;
        }

        /// <summary>
        /// Marks a file as protected, ie fille can not be marked for deletion
        /// </summary>
        /// <param name="_recordID">ID of the record file to be marked to be protected.</param>
        public void ProtectFile(long _recordID) {
            // Protection is written to the database, then mirrored into cached copies, then the
            // lists are told. MarkForDeletion logs when it later meets this flag.
            lock (m_SyncObj) {
                try {
                    this.executeNonQuery("UPDATE Records SET IsProtected=1 WHERE RecordID=" + _recordID.ToString());
                    List<FileRecord> records = this.FindInFileBindingLists(_recordID);
                    for (int i = 0; i < records.Count; i++)
                        records[i].IsProtected = true;
                    this.InformFileBindingLists(_recordID);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
        }

        /// <summary>
        /// Unmarks the given file record for protection
        /// </summary>
        /// <param name="_recordID">ID of the record to unprotect</param>
        public void RemoveProtection(long _recordID) {
            // Clears protection in the same order as ProtectFile. FilesMarkedToBeDeleted can
            // return the record again once it is marked for deletion.
            lock (m_SyncObj) {
                try {
                    this.executeNonQuery("UPDATE Records SET IsProtected=0 WHERE RecordID=" + _recordID.ToString());
                    List<FileRecord> records = this.FindInFileBindingLists(_recordID);
                    for (int i = 0; i < records.Count; i++)
                        records[i].IsProtected = false;
                    this.InformFileBindingLists(_recordID);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the date/time that the given file record has been deleted
        /// </summary>
        /// <param name="_recordID">ID of the file record</param>
        /// <param name="_dt">Data/time the record has been deleted.</param>
        public void SetDeletionDateTime(long _recordID, DateTime _dt) {
            lock (m_SyncObj) {
                try {
                    // The date is written before the IsGarbage check, so the check below cannot
                    // stop it. This write goes through executeScaler, which logs and swallows its
                    // own failures.
                    this.executeScaler("UPDATE Records SET DeletionDate='" +
                        _dt.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE RecordID=" + _recordID.ToString());

                    // assert situation
                    object res = this.executeScaler("SELECT IsGarbage FROM Records WHERE RecordID=" + _recordID.ToString());
                    // NULL or a missing row reads as false. Any stored non-zero value converts to
                    // true.
                    bool isGarbage = !this.IsNullOrDBNull(res) && Convert.ToBoolean(res);
                    this.AssertLogic(isGarbage, "A file is being marked as deleted but it has not been marked for deletion!");


                    // The date is written again through executeNonQuery, which throws on failure
                    // into the catch below. This happens before the cached copies are changed.
                    this.executeNonQuery("UPDATE Records SET DeletionDate='" +
                        _dt.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE RecordID=" + _recordID.ToString());
                    List<FileRecord> records = this.FindInFileBindingLists(_recordID);
                    for (int i = 0; i < records.Count; i++)
                        records[i].DeletionDate = _dt;
                    this.InformFileBindingLists(_recordID);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
        }

        public void SetTransferDateTime(long _recordID, DateTime _dt) {
            lock (m_SyncObj) {
                try {
                    // A missing ID makes rec null, and reading TransferPath then throws. The catch
                    // logs the error and no date is written.
                    FileRecord rec = this.getFile(_recordID);
                    // A record whose target was stored as an empty string fails this check. The
                    // check only logs, so the transfer date is still written.
                    this.AssertLogic(!string.IsNullOrEmpty(rec.TransferPath), "A file without a target is being marked as transfered!");
                    this.executeNonQuery("UPDATE Records SET TransferDate='" +
                        _dt.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE RecordID=" + _recordID.ToString());
                    List<FileRecord> records = this.FindInFileBindingLists(_recordID);
                    for (int i = 0; i < records.Count; i++)
                        records[i].TransferDate = _dt;
                    this.InformFileBindingLists(_recordID);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                        ex.Message);
                }
            }
        }

        /// <summary>
        /// Gets files between the given date values.
        /// </summary>
        /// <param name="firstDate">The start date</param>
        /// <param name="lastDate">The end date</param>
        /// <param name="filter">The filter for the search. Filter search results file name</param>
        /// <returns>List of the file records found.</returns>
        public List<FileRecord> GetFilesBetween(DateTime firstDate, DateTime lastDate, string filter) {
            // first check if filter has single quote
            if (!string.IsNullOrEmpty(filter) && filter.IndexOf('\'') > -1)
                filter = filter.Replace("'", "''");
            // Both bounds are inclusive. The range and the optional filter are built outside the
            // lock because they touch no shared state.
            string query = "RecordDate >= '" + firstDate.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            query += " AND RecordDate <= '" + lastDate.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            if (!string.IsNullOrEmpty(filter)) {
                query += " AND (FileName LIKE '%" + filter + "%' OR EncoderName LIKE '%" + filter + "%') ";
            }
            lock (m_SyncObj) {
                // A limit of 0 means no LIMIT. Every record in the range is read, newest first,
                // and then reversed to oldest first.
                var recs = getFiles(query, 0);                
                recs.Reverse();
                return recs;
            }
        }

        /// <summary>
        /// Builds the full column parameter set shared by the insert and by UpdateRecord. The
        /// command is bound to m_Connection, so callers must call checkConnection first, as both
        /// callers do.
        /// </summary>
        private SQLiteCommand createRecordCommand(FileRecordData rec) {
            SQLiteCommand cmd = new SQLiteCommand(this.m_Connection);
            cmd.Parameters.Add("@pRecordDate", DbType.DateTime);
            cmd.Parameters.Add("@pFileType", DbType.String);
            cmd.Parameters.Add("@pIngesterID", DbType.Int32);
            cmd.Parameters.Add("@pIsProtected", DbType.Int32);
            cmd.Parameters.Add("@pIsGarbage", DbType.Int32);
            cmd.Parameters.Add("@pDeletionDate", DbType.DateTime);
            cmd.Parameters.Add("@pTransferPath", DbType.String);
            cmd.Parameters.Add("@pTransferDate", DbType.DateTime);
            cmd.Parameters.Add("@pIsLost", DbType.Int32);
            cmd.Parameters.Add("@pFolderLength", DbType.Int32);
            cmd.Parameters.Add("@pFileName", DbType.String);
            cmd.Parameters.Add("@pMediaDuration", DbType.Int64);
            cmd.Parameters.Add("@pFileSize", DbType.Int64);
            cmd.Parameters.Add("@pVideoStreamCount", DbType.Int32);
            cmd.Parameters.Add("@pAudioStreamCount", DbType.Int32);
            cmd.Parameters.Add("@pVideoWidth", DbType.Int32);
            cmd.Parameters.Add("@pVideoHeight", DbType.Int32);
            cmd.Parameters.Add("@pVideoBitrate", DbType.Int32);
            cmd.Parameters.Add("@pAudioBitrate", DbType.Int32);
            cmd.Parameters.Add("@pEncoderName", DbType.String);
            cmd.Parameters.Add("@pEncoderType", DbType.Int32);
            cmd.Parameters.Add("@pRecordMode", DbType.Int32);
            cmd.Parameters.Add("@pOutputFormat", DbType.String);

            cmd.Parameters["@pRecordDate"].Value = rec.RecordDate;
            cmd.Parameters["@pFileType"].Value = rec.FileType;
            cmd.Parameters["@pIngesterID"].Value = 1;
            // A bool is passed into an Int32 parameter. IsGarbage and IsLost below are filled with
            // 0.
            cmd.Parameters["@pIsProtected"].Value = rec.IsProtected;
            // IngesterID is always 1. Inserts write IsGarbage=0 and IsLost=0 whatever the record
            // object holds; UpdateRecord puts the record's own deletion mark and lost flag here.
            cmd.Parameters["@pIsGarbage"].Value = 0;
            cmd.Parameters["@pDeletionDate"].Value = rec.DeletionDate;
            cmd.Parameters["@pTransferPath"].Value = rec.TransferPath;
            cmd.Parameters["@pTransferDate"].Value = rec.TransferDate;
            cmd.Parameters["@pIsLost"].Value = 0;
            cmd.Parameters["@pFolderLength"].Value = rec.FolderLength;
            cmd.Parameters["@pFileName"].Value = rec.FileName;
            cmd.Parameters["@pMediaDuration"].Value = rec.MediaDuration;
            cmd.Parameters["@pFileSize"].Value = rec.FileSize;
            cmd.Parameters["@pVideoStreamCount"].Value = rec.VideoStreamCount;
            cmd.Parameters["@pAudioStreamCount"].Value = rec.AudioStreamCount;
            cmd.Parameters["@pVideoWidth"].Value = rec.VideoWidth;
            cmd.Parameters["@pVideoHeight"].Value = rec.VideoHeight;
            cmd.Parameters["@pVideoBitrate"].Value = rec.VideoBitrate;
            cmd.Parameters["@pAudioBitrate"].Value = rec.AudioBitrate;
            cmd.Parameters["@pEncoderName"].Value = rec.EncoderName;
            cmd.Parameters["@pEncoderType"].Value = rec.EncoderType;
            cmd.Parameters["@pRecordMode"].Value = rec.RecordMode;
            cmd.Parameters["@pOutputFormat"].Value = rec.OutputFormat;
            return cmd;
        }

        /// <summary>
        /// Inserts the record, locates the new row as the highest RecordID, and reloads it through
        /// getFile. The returned record therefore shows the stored values, such as the forced
        /// IsGarbage=0 and IsLost=0.
        /// </summary>
        private FileRecord addFileRecord(FileRecordData rec) {
            try {
                this.checkConnection();
                SQLiteCommand cmd = this.createRecordCommand(rec);

                cmd.CommandText = "INSERT INTO Records (RecordDate,FileType,IngesterID,IsProtected,IsGarbage,DeletionDate,TransferPath";
                cmd.CommandText += ",TransferDate,IsLost,FolderLength,FileName,MediaDuration,FileSize,VideoStreamCount,AudioStreamCount";
                cmd.CommandText += ",VideoWidth,VideoHeight,VideoBitrate,AudioBitrate,EncoderName,EncoderType,RecordMode,OutputFormat)";
                cmd.CommandText += "VALUES(@pRecordDate,@pFileType,@pIngesterID,@pIsProtected,@pIsGarbage,@pDeletionDate,@pTransferPath";
                cmd.CommandText += ",@pTransferDate,@pIsLost,@pFolderLength,@pFileName,@pMediaDuration,@pFileSize,@pVideoStreamCount";
                cmd.CommandText += ",@pAudioStreamCount,@pVideoWidth,@pVideoHeight,@pVideoBitrate,@pAudioBitrate,@pEncoderName,@pEncoderType";
                cmd.CommandText += ",@pRecordMode,@pOutputFormat)";
                cmd.ExecuteNonQuery();
                // Parameters are cleared so the SELECT below runs with none bound.
                cmd.Parameters.Clear();

                // The caller's lock keeps other writes from this instance from landing between the
                // insert and this read.
                cmd.CommandText = "SELECT MAX(RecordID) FROM Records";
                object res = cmd.ExecuteScalar();
                return this.getFile(Convert.ToInt64(res));
            }
            catch (Exception ex) {
                m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                    ex.Message);
            }
            return null;
        }

        /// <summary>
        /// A null filter reads the whole table. A maxRecs of 0 or below adds no LIMIT. Rows come
        /// back newest first, and a failed read is logged and returns the rows gathered so far,
        /// possibly none.
        /// </summary>
        private List<FileRecord> getFiles(string filter, int maxRecs) {
            List<FileRecord> recs = new List<FileRecord>();
            try{
                // construct query
                string sql = "SELECT * FROM Records";
                if (filter != null)
                    sql += " WHERE " + filter;
                sql += " ORDER BY RecordDate DESC";
                if (maxRecs > 0)
                    sql += " LIMIT " + maxRecs.ToString();
                DataTable dt = this.getDataTable(sql);
                for (int i = 0; i < dt.Rows.Count; i++) {
                    // Each row becomes a new FileRecord, so two reads of the same ID give two
                    // separate objects.
                    FileRecord rec = new FileRecord(new FileRecordData(dt.Rows[i]), null);
                    recs.Add(rec);
                }
            }
            catch (Exception ex) {
                m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                    ex.Message);
            }
            return recs;
        }

        /// <summary>
        /// Reads one row by its numeric ID. Returns null when the row is absent or the read failed.
        /// </summary>
        private FileRecord getFile(long recID) {
            try {
                DataTable dt = this.getDataTable("SELECT * FROM Records WHERE RecordID="
                    + recID.ToString());
                if (dt.Rows.Count > 0){
                    FileRecord rec = new FileRecord(new FileRecordData(dt.Rows[0]),
                        null);
                    return rec;
                }
            }
            catch (Exception ex) {
                m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "FileMng"),
                    ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Only lists that have already been built are offered the record. Each list decides
        /// through AddIfInQuery whether the record belongs in it.
        /// </summary>
        private void AddToFileBindingLists(FileRecord fileRecord) {
            if (m_AllRecords != null)
                m_AllRecords.AddIfInQuery(fileRecord);
            if (m_ExistingRecords != null)
                m_ExistingRecords.AddIfInQuery(fileRecord);
        }

        /// <summary>
        /// Only lists that have already been built are notified. Each one looks up the ID among its
        /// own items.
        /// </summary>
        private void InformFileBindingLists(long recID) {
            if (m_AllRecords != null)
                m_AllRecords.CheckItemUpdate(recID);
            if (m_ExistingRecords != null)
                m_ExistingRecords.CheckItemUpdate(recID);
        }

        /// <summary>
        /// Capacity is 2 because there is at most one hit per cached list. An empty result means
        /// neither list holds the ID.
        /// </summary>
        private List<FileRecord> FindInFileBindingLists(long recID) {
            List<FileRecord> records = new List<FileRecord>(2);
            if (m_AllRecords != null) {
                int idx = m_AllRecords.ItemIndex(recID);
                if (idx > -1)
                    records.Add(m_AllRecords[idx]);
            }
            if (m_ExistingRecords != null) {
                int idx = m_ExistingRecords.ItemIndex(recID);
                if (idx > -1)
                    records.Add(m_ExistingRecords[idx]);
            }
            return records;
        }

        public bool TempFileDeleteRecordsOlderThan(DateTime date) {
            lock (m_SyncObj) {
                try {
                    // Only jobs that started strictly before the date are removed, whatever their
                    // Status or IsFinished value.
                    executeNonQuery("DELETE FROM TEMPFILES WHERE StartTime < '" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'");
                    return true;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.TempFileDeleteRecordsOlderThan", ex.Message);
                    return false;
                }
            }
        }

        public int TempFileGetPendingJobCountFor(string tempFilePath) {
            // The count includes jobs whose Status is 0, 3 or 4 for this temp file name. A
            // result of -1 means the query failed.
            lock (m_SyncObj) {
                // A null path becomes an empty name, so it counts only jobs stored with an empty
                // TempFileName.
                return this.executeIntScaler("SELECT Count(1) FROM TEMPFILES WHERE Status IN (0,3,4) AND TempFileName='" + (tempFilePath ?? string.Empty).Replace("'", "''") +"'");
            }
        }

        /// <summary>
        /// Returns false and logs on failure, leaving tmp.ID unchanged. On success the new row's ID
        /// is written back into tmp.
        /// </summary>
        public bool TempFileAdd(TempFileRecord tmp) {
            bool succes = true;
            lock (m_SyncObj) {
                try {
                    this.checkConnection();
                    SQLiteCommand cmd = new SQLiteCommand(this.m_Connection);
                    cmd.Parameters.Add("@pFileRecordID", DbType.Int64);
                    cmd.Parameters.Add("@pFileFormat", DbType.Int32);
                    cmd.Parameters.Add("@pEncoderName", DbType.String);
                    cmd.Parameters.Add("@pRequestedFileName", DbType.String);
                    cmd.Parameters.Add("@pTempFileName", DbType.String);
                    cmd.Parameters.Add("@pIsFinished", DbType.Int32);
                    cmd.Parameters.Add("@pStartTime", DbType.DateTime);
                    cmd.Parameters.Add("@pStatus", DbType.Int32);
                    cmd.Parameters["@pFileRecordID"].Value = tmp.FileRecordID;
                    cmd.Parameters["@pFileFormat"].Value = tmp.FileFormat;
                    cmd.Parameters["@pEncoderName"].Value = tmp.EncoderName;
                    cmd.Parameters["@pRequestedFileName"].Value = tmp.RequestedFileName;
                    cmd.Parameters["@pTempFileName"].Value = tmp.TempFileName;
                    cmd.Parameters["@pIsFinished"].Value = tmp.IsFinished;
                    cmd.Parameters["@pStartTime"].Value = tmp.StartTime;
                    cmd.Parameters["@pStatus"].Value = (int)tmp.Status;
                    // CreateIndex is written as a literal 1 or 0 in the SQL text; every other
                    // column is a parameter.
                    cmd.CommandText = "INSERT INTO TEMPFILES (FileRecordID,FileFormat,EncoderName,RequestedFileName,TempFileName,IsFinished,CreateIndex,StartTime,Status)VALUES(@pFileRecordID,@pFileFormat,@pEncoderName,@pRequestedFileName,@pTempFileName,@pIsFinished," 
                        + (tmp.CreateIndex ? 1 : 0).ToString() + ",@pStartTime,@pStatus)";
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();

                    // The new ID is taken as the highest ID in the table. The lock keeps other
                    // inserts from this instance out of the gap.
                    cmd.CommandText = "SELECT MAX(ID) FROM TEMPFILES";
                    object res = cmd.ExecuteScalar();
                    tmp.ID = Convert.ToInt64(res);
                }
                catch (Exception ex) {
                    succes = false;
                    m_Reports.Value.Error("Database.TempFileAdd", ex.Message);
                }
            }
            return succes;
        }

        /// <summary>
        /// Returns null both for an empty table and after a logged error, because
        /// createTempFileRecords returns null on zero rows.
        /// </summary>
        public List<TempFileRecord> TempFileGetAll() {
            lock (m_SyncObj) {
                try {
                    DataTable dt = getDataTable("SELECT * FROM TEMPFILES");
                    return createTempFileRecords(dt);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.TempFileGetAll", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Active jobs are those with IsFinished=0. Status is not checked, and an empty result
        /// gives null.
        /// </summary>
        public List<TempFileRecord> TempFileGetActives() {
            lock (m_SyncObj) {
                try {
                    DataTable dt = getDataTable("SELECT * FROM TEMPFILES WHERE IsFinished=0");
                    return createTempFileRecords(dt);
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.TempFileGetActives", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Despite the parameter name, this writes IsFinished, not Status. It returns true only if
        /// a row with this ID exists.
        /// </summary>
        public bool TempFileUpdateState(int id, int state) {
            lock (m_SyncObj) {
                try {
                    string s = "UPDATE TEMPFILES SET IsFinished=" + state.ToString() + " WHERE ID=" + id.ToString();
                    return this.executeNonQuery(s) > 0;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.TempFileUpdateState", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Only FileRecordID, TempFileName, IsFinished and Status are written. The other columns
        /// keep their stored values, and the method returns true only if the ID matched a row.
        /// </summary>
        public bool TempFileUpdate(TempFileRecord tmp) {
            lock (m_SyncObj) {
                try {
                    this.checkConnection();
                    SQLiteCommand cmd = new SQLiteCommand(this.m_Connection);
                    cmd.Parameters.Add("@pFileRecordID", DbType.Int64);
                    cmd.Parameters.Add("@pTempFileName", DbType.String);
                    cmd.Parameters.Add("@pIsFinished", DbType.Int32);
                    cmd.Parameters.Add("@pStatus", DbType.Int32);
                    cmd.Parameters["@pFileRecordID"].Value = tmp.FileRecordID;
                    cmd.Parameters["@pTempFileName"].Value = tmp.TempFileName;
                    cmd.Parameters["@pIsFinished"].Value = tmp.IsFinished;
                    cmd.Parameters["@pStatus"].Value = (int)tmp.Status;
                    cmd.CommandText = "UPDATE TEMPFILES SET FileRecordID=@pFileRecordID,TempFileName=@pTempFileName, IsFinished=@pIsFinished, Status=@pStatus WHERE ID=" + tmp.ID.ToString();
                    return cmd.ExecuteNonQuery() > 0;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.TempFileUpdate", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Zero rows give null, not an empty list, unlike createSubFileRecordList.
        /// </summary>
        private List<TempFileRecord> createTempFileRecords(DataTable dt) {
            if (dt.Rows.Count == 0)
                return null;
            List<TempFileRecord> tmps = new List<TempFileRecord>(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++) {
                tmps.Add(this.createTempFileRecord(dt.Rows[i]));
            }
            return tmps;
        }

        private TempFileRecord createTempFileRecord(DataRow row) {
            TempFileRecord tmp = new TempFileRecord();
            tmp.ID = Convert.ToInt64(row["ID"]);
            tmp.FileRecordID = Convert.ToInt64(row["FileRecordID"]);
            tmp.FileFormat = Convert.ToInt32(row["FileFormat"]);
            // The direct string casts throw on a NULL column. The calling method's catch then logs
            // the error and returns null for the whole read.
            tmp.EncoderName = (string)row["EncoderName"];
            tmp.RequestedFileName = (string)row["RequestedFileName"];
            tmp.TempFileName = (string)row["TempFileName"];
            tmp.IsFinished = Convert.ToInt32(row["IsFinished"]);
            tmp.CreateIndex = Convert.ToBoolean(row["CreateIndex"]);
            // A NULL StartTime becomes DateTime.MinValue instead of throwing.
            tmp.StartTime = this.IsNullOrDBNull(row["StartTime"])? DateTime.MinValue: Convert.ToDateTime(row["StartTime"]);
            tmp.Status = (ObmenoTempFileOpStatus)Convert.ToInt32(row["Status"]);
            return tmp;
        }

        /// <summary>
        /// Delete folderwatcher file records from database before the specified date
        /// </summary>
        /// <param name="date">The date to delete files before</param>
        /// <returns>True if operation is successfull, false otherwise</returns>
        public bool FW_DeleteFileRecordsOlderThan(DateTime date) {
            lock (m_SyncObj) {
                try {
                    // Only entries recorded strictly before the date are removed. Files they
                    // described count as unprocessed again.
                    executeNonQuery("DELETE FROM FOLDERWATCHERFILES WHERE RecordTime < '" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'");
                    return true;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.FW_DeleteFileRecordsOlderThan", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets file list of the files that have folder watcher file records
        /// </summary>
        /// <returns>List of file paths or null on error.</returns>
        public List<string> FW_GetProcessedFilePaths() {
            lock (m_SyncObj) {
                try {
                    var dt = getDataTable("SELECT FilePath FROM FOLDERWATCHERFILES");
                    var rowCount= dt.Rows.Count;
                    var rows = dt.Rows;
                    var ret = new List<string>(rowCount);
                    for (int i = 0; i < rowCount; i++) {
                        // A NULL FilePath makes this cast throw, and the catch then returns null
                        // for the whole list.
                        ret.Add((string)rows[i][0]);
                    }
                    dt.Dispose();
                    return ret;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.FW_GetProcessedFilePaths", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Resets (cleans) all folder watcher file records so system starts to encode files again.
        /// </summary>
        /// <returns>Number of records deleted. -1 if on error</returns>
        public int FW_CleanAllRecords() {
            lock (m_SyncObj) {
                try {
                    // Returns how many rows were deleted. After this, every watched file is
                    // treated as unprocessed again.
                    return this.executeNonQuery("DELETE FROM FOLDERWATCHERFILES");                    
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.FW_CleanAllRecords", ex.Message);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Deletes paths that starts with the specified path
        /// </summary>
        /// <param name="dirPath">The path to delete all records under it.</param>
        /// <returns>Number of records deleted. -1 if on error</returns>
        public int FW_CleanRecordsUnder(string dirPath) {
            lock (m_SyncObj) {
                try {
                    // Deletes every entry whose path starts with dirPath. A null or empty dirPath
                    // becomes '%', which deletes every entry with a non-null path.
                    return this.executeNonQuery("DELETE FROM FOLDERWATCHERFILES WHERE FilePath LIKE '"+(dirPath ?? string.Empty).Replace("'", "''")+"%'");
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.FW_CleanRecordsUnder", ex.Message);
                    return -1;
                }
            }
        }

        /// <summary>
        /// Checks if file exists
        /// </summary>
        /// <param name="filePath">Path of the file to check for existence.</param>
        /// <param name="fileSize">Size of the file.</param>
        /// <param name="lastResult">Output record last result code (0:success, 1:failed).</param>
        /// <returns>True if the file has been processed before and is recorded in database, false otherwise or on error</returns>
        public bool FW_IsFileExists(string filePath, long fileSize, out int lastResult) {
            // A file counts as processed when it matches a stored source path and size, or a
            // stored output path and size. lastResult stays 0 when nothing matches, which is also
            // the success code, so read it only when the method returns true.
            bool ret = false;
            lastResult = 0;
            lock (m_SyncObj) {
                try {
                    // The path must not be null. A null path throws here, and the catch logs it
                    // and returns false.
                    if (filePath.IndexOf('\'') > -1)
                        filePath = filePath.Replace("'", "''");
                    // include also the check for the output file
                    string sql = "SELECT Result FROM FOLDERWATCHERFILES WHERE (FilePath LIKE '" + filePath + "' AND FileSize=" + fileSize.ToString() + ")";
                    sql += " OR (OutputFile LIKE '" + filePath + "' AND OutputFileSize=" + fileSize.ToString() + ") LIMIT 1";
                    // executeScaler swallows query errors and returns null. A failed query is
                    // therefore reported as "not processed" without reaching this method's catch.
                    object res = this.executeScaler(sql);
                    if (res != null && res != DBNull.Value) {
                        ret = true;
                        lastResult = Convert.ToInt32(res);
                    }
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.FW_IsFileExists", ex.Message);
                    ret =  false;
                }
            } // end lock (m_SyncObj)
            return ret;
        }

        /// <summary>
        /// Looks up an entry only by source path and size, not by output file. Returns 0 both when
        /// nothing matches and after a logged error.
        /// </summary>
        private int FW_findRecordID(string filePath, long fileSize) {
            int id = 0;
            lock (m_SyncObj) {
                try {
                    if (filePath.IndexOf('\'') > -1)
                        filePath = filePath.Replace("'", "''");
                    object res = this.executeScaler("SELECT ID FROM FOLDERWATCHERFILES WHERE FilePath LIKE '" + filePath +"' AND FileSize=" + fileSize.ToString() + " LIMIT 1");
                    if (res != null && res != DBNull.Value) {
                        id =  Convert.ToInt32(res);
                    }
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.FW_findRecordID", ex.Message);
                }
            }
            return id;
        }

        /// <summary>
        /// Adds a record to folder watcher database.
        /// </summary>
        /// <param name="rec">Record to add.</param>
        /// <returns>True if operation is successfull, false otherwise</returns>
        public bool FW_AddRecord(FWFileRecord rec) {
            // The lookup and the write each take the lock separately; the lock is not held across
            // the two steps.
            int id = this.FW_findRecordID(rec.FilePath, rec.FileSize);
            if (id > 0) {
                // file exist just update the data
                rec.ID = id;
                // The existing row keeps its FilePath and FileSize, since those identify it. Only
                // result, message, time and output fields are rewritten.
                return this.FW_updateRecord(ref rec);
            }
            return this.FW_addRecord(ref rec);
        }

        /// <summary>
        /// Inserts a new folder-watcher entry and returns false, after logging, on failure. The
        /// command is disposed in every case.
        /// </summary>
        private bool FW_addRecord(ref FWFileRecord rec) {
            bool succ = true;
            lock (m_SyncObj) {
                SQLiteCommand cmd = null;
                try {
                    this.checkConnection();
                    cmd = new SQLiteCommand(this.m_Connection);
                    this.FW_setrecordParameters(cmd, ref rec, false);
                    cmd.CommandText = "INSERT INTO FOLDERWATCHERFILES (FilePath,Result,LastOperation,LastMessage,RecordTime,FileSize,OutputFile,OutputFileSize)VALUES(@pFilePath,@pResult,@pLastOperation,@pLastMessage,@pRecordTime,@pFileSize, @pOutputFile, @pOutputFileSize)";
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex) {
                    succ = false;
                    m_Reports.Value.Error("Database.FW_AddRecord", ex.Message);
                }
                finally {
                    if (cmd != null)
                        cmd.Dispose();
                } // end try catch
            } // end lock (m_SyncObj)
            return succ;
        }

        /// <summary>
        /// The row is chosen by rec.ID, which FW_AddRecord has just filled from the lookup.
        /// </summary>
        private bool FW_updateRecord(ref FWFileRecord rec) {
            bool succ = true;
            lock (m_SyncObj) {
                SQLiteCommand cmd = null;
                try {
                    this.checkConnection();
                    cmd = new SQLiteCommand(this.m_Connection);
                    this.FW_setrecordParameters(cmd, ref rec, true);
                    string query = "UPDATE FOLDERWATCHERFILES SET Result=@pResult, LastOperation=@pLastOperation,LastMessage=@pLastMessage,RecordTime=@pRecordTime";
                    query += ",OutputFile=@pOutputFile,OutputFileSize=@pOutputFileSize";
                    cmd.CommandText = query;
                    
                    cmd.CommandText += " WHERE ID=" + rec.ID.ToString();
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex) {
                    succ = false;
                    m_Reports.Value.Error("Database.FW_updateRecord", ex.Message);
                }
                finally {
                    if (cmd != null)
                        cmd.Dispose();
                } // end try catch
            } // end lock (m_SyncObj)
            return succ;
        }

        private void FW_setrecordParameters(SQLiteCommand cmd, ref FWFileRecord rec, bool forUpdate) {
            if (!forUpdate)
                cmd.Parameters.Add("@pFilePath", DbType.String);
            cmd.Parameters.Add("@pOutputFile", DbType.String);
            cmd.Parameters.Add("@pOutputFileSize", DbType.Int64);
            cmd.Parameters.Add("@pResult", DbType.Int64);
            cmd.Parameters.Add("@pLastOperation", DbType.String);
            cmd.Parameters.Add("@pLastMessage", DbType.String);
            cmd.Parameters.Add("@pRecordTime", DbType.DateTime);
            cmd.Parameters.Add("@pFileSize", DbType.Int64);
            if (!forUpdate)
                cmd.Parameters["@pFilePath"].Value = rec.FilePath;
            cmd.Parameters["@pOutputFile"].Value = !string.IsNullOrEmpty(rec.OutputFile) ? rec.OutputFile:"" ;
            cmd.Parameters["@pOutputFileSize"].Value = rec.OutputFileSize;
            cmd.Parameters["@pResult"].Value = rec.Result;
            cmd.Parameters["@pLastOperation"].Value = rec.LastOperation;
            cmd.Parameters["@pLastMessage"].Value = rec.LastMessage;
            cmd.Parameters["@pRecordTime"].Value = rec.RecordTime;
            cmd.Parameters["@pFileSize"].Value = rec.FileSize;
        }

        /// <summary>
        /// Inserts a sub-file row linked to a main record by RecordID. The new ID is taken as the
        /// highest ID in RecordFiles and written back into rec.
        /// </summary>
        public bool SubFileAdd(SubFileRecord rec) {
            bool succ = true;
            lock (m_SyncObj) {
                try {
                    this.checkConnection();
                    SQLiteCommand cmd = new SQLiteCommand(this.m_Connection);
                    cmd.Parameters.Add("@pRecordID", DbType.Int64);
                    cmd.Parameters.Add("@pCreationDate", DbType.DateTime);
                    cmd.Parameters.Add("@pFileType", DbType.Int32);
                    cmd.Parameters.Add("@pFilePath", DbType.String);
                    cmd.Parameters.Add("@pFileSize", DbType.Int64);
                    cmd.Parameters.Add("@pIsLost", DbType.Int32);
                    cmd.Parameters.Add("@pIsDeleted", DbType.Int32);
                    cmd.Parameters.Add("@pDeletionDate", DbType.DateTime);

                    cmd.Parameters["@pRecordID"].Value = rec.RecordID;
                    cmd.Parameters["@pCreationDate"].Value = rec.CreationDate;
                    cmd.Parameters["@pFileType"].Value = rec.FileType;
                    cmd.Parameters["@pFilePath"].Value = rec.FilePath;
                    cmd.Parameters["@pFileSize"].Value = rec.FileSize;
                    cmd.Parameters["@pIsLost"].Value = rec.IsLost ? 1 : 0;
                    cmd.Parameters["@pIsDeleted"].Value = rec.IsDeleted ? 1 : 0;
                    cmd.Parameters["@pDeletionDate"].Value = rec.DeletionDate;

                    cmd.CommandText = "INSERT INTO RecordFiles (RecordID,CreationDate,FileType,FilePath,FileSize,IsLost,IsDeleted,DeletionDate)";
                    cmd.CommandText += "VALUES(@pRecordID,@pCreationDate,@pFileType,@pFilePath,@pFileSize,@pIsLost,@pIsDeleted,@pDeletionDate)";
                    
                    
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();

                    cmd.CommandText = "SELECT MAX(ID) FROM RecordFiles";
                    object res = cmd.ExecuteScalar();
                    rec.ID = Convert.ToInt64(res);
                }
                catch (Exception ex) {
                    succ = false;
                    m_Reports.Value.Error("Database.SubFileAdd", ex.Message);
                }
            }
            return succ;
        }

        /// <summary>
        /// Returns an empty list when the owner has no sub-files, and null only after a logged
        /// error.
        /// </summary>
        public List<SubFileRecord> SubFileGetAll(long ownerId) {
            lock (m_SyncObj) {
                try {
                    DataTable dt = getDataTable("SELECT * FROM RecordFiles WHERE RecordID="+ownerId.ToString());
                    var recs = createSubFileRecordList(dt);
                    dt.Dispose();
                    return recs;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.SubFileGetAll", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Same as the single-argument overload, further narrowed to one FileType value.
        /// </summary>
        public List<SubFileRecord> SubFileGetAll(long ownerId, int fileType
            ) {
            lock (m_SyncObj) {
                try {
                    DataTable dt = getDataTable("SELECT * FROM RecordFiles WHERE RecordID=" + ownerId.ToString() +" AND FileType="+fileType.ToString());
                    var recs = createSubFileRecordList(dt);
                    dt.Dispose();
                    return recs;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.SubFileGetAll", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns true only when a row with this ID exists. The lost flag is stored as 1 or 0.
        /// </summary>
        public bool SubFileSetLostState(long id, bool isLost) {
            lock (m_SyncObj) {
                try {
                    string s = "UPDATE RecordFiles SET IsLost=" + (isLost? 1:0).ToString() + " WHERE ID=" + id.ToString();
                    return this.executeNonQuery(s) > 0;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.SubFileSetLostState", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Sets IsDeleted and its date in one statement, so the two fields are written together.
        /// </summary>
        public bool SubFileSetDeleted(long id, DateTime deletionDate) {
            lock (m_SyncObj) {
                try {
                    this.checkConnection();
                    SQLiteCommand cmd = new SQLiteCommand(this.m_Connection);
                    cmd.Parameters.Add("@pDeletionDate", DbType.DateTime);
                    cmd.Parameters["@pDeletionDate"].Value = deletionDate;                    
                    cmd.CommandText = "UPDATE RecordFiles SET IsDeleted=1, DeletionDate=@pDeletionDate WHERE ID=" + id.ToString();
                    return cmd.ExecuteNonQuery() > 0;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.SubFileSetDeleted", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// The path is passed as a parameter, so quotes in it need no doubling. Returns true only
        /// when a row with this ID exists.
        /// </summary>
        public bool SubFileUpdateFilePath(long id, string filePath) {
            lock (m_SyncObj) {
                try {
                    this.checkConnection();
                    SQLiteCommand cmd = new SQLiteCommand(this.m_Connection);
                    cmd.Parameters.Add("@pFilePath", DbType.String);
                    cmd.Parameters["@pFilePath"].Value = filePath;
                    cmd.CommandText = "UPDATE RecordFiles SET FilePath=@pFilePath WHERE ID=" + id.ToString();
                    return cmd.ExecuteNonQuery() > 0;
                }
                catch (Exception ex) {
                    m_Reports.Value.Error("Database.SubFileUpdateFilePath", ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Zero rows give an empty list, unlike createTempFileRecords.
        /// </summary>
        private List<SubFileRecord> createSubFileRecordList(DataTable dt) {
            List<SubFileRecord> recs = new List<SubFileRecord>(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++) {
                recs.Add(this.createSubFileRecord(dt.Rows[i]));
            }
            return recs;
        }

        private SubFileRecord createSubFileRecord(DataRow row) {
            SubFileRecord rec = new SubFileRecord();
            rec.ID = Convert.ToInt64(row["ID"]);
            rec.RecordID = Convert.ToInt64(row["RecordID"]);
            rec.FileType = Convert.ToInt64(row["FileType"]);
            rec.FilePath = (string)row["FilePath"];
            rec.FileSize = Convert.ToInt64(row["FileSize"]);
            // A flag is true only when the stored value is exactly 1. Any other number reads as
            // false.
            rec.IsLost = Convert.ToInt64(row["IsLost"]) == 1;
            rec.IsDeleted = Convert.ToInt64(row["IsDeleted"]) == 1;
            // A NULL DeletionDate becomes DateTime.MinValue, while a NULL FilePath above makes the
            // cast throw.
            rec.DeletionDate = this.IsNullOrDBNull(row["DeletionDate"]) ? DateTime.MinValue : Convert.ToDateTime(row["DeletionDate"]);
            return rec;
        }

        #endregion Implementation of IDatabase

        /// <summary>
        /// Checks the connection to database.
        /// </summary>
        private void checkConnection() {
            try {
                if (m_Connection == null) {
                    // different implementation is needed for other DBs
                    string dbPath = m_DatabaseFile;
                    if (!File.Exists(dbPath))
                        throw new FileNotFoundException(m_Language.Value.GetStatement("Messages", "DbFlNotFnd"));
                    else {
                        FileInfo fInfo = new FileInfo(dbPath);
                        // Clearing the read-only attribute lets writes through the new connection
                        // succeed.
                        if(fInfo.IsReadOnly)
                            File.SetAttributes(dbPath, FileAttributes.Normal);
                    }
                    string connStr = "Data Source=" + dbPath + ";Pooling=true;FailIfMissing=true";
                    m_Connection = new SQLiteConnection(connStr);
                    m_Connection.Open();
                    // This nested call re-enters checkConnection, which now finds m_Connection set
                    // and open and takes the reopen branch, so the recursion stops there.
                    this.executeNonQuery("PRAGMA case_sensitive_like=OFF;");
                    // m_Connection is already assigned when this runs. If an upgrade script
                    // throws, later calls take the reopen branch and do not run the upgrade again.
                    this.checkDbVersion();

                }
                else {
                    // check if connection is broken,
                    // this must be done for disk full, file access restriction and permission problems
                    ConnectionState state = m_Connection.State;
                    if (state == ConnectionState.Broken || state == ConnectionState.Closed)
                        m_Connection.Open();
                }
            }
            catch (Exception ex) {
                throw new Exception(String.Format(m_Language.Value.GetStatement("Messages", "DbConErr"),
                    ex.Message), ex);
            }
        }

        /// <summary>
        /// Every failure, including a failed connection, is logged and returns null. Callers cannot
        /// tell "no row" from "error".
        /// </summary>
        private object executeScaler(string sql) {
            SQLiteCommand cmd = null;
            object val = null;
            try {
                this.checkConnection();
                cmd = new SQLiteCommand(sql, this.m_Connection);
                val = cmd.ExecuteScalar();
            }
            catch (Exception ex) {
                m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "Db"), ex.Message);
            }
            finally {
                if (cmd != null)
                    cmd.Dispose();
            } // end try catch
            return val;
        }

        /// <summary>
        /// Returns -1 for NULL, for DBNull and for any error. A real count is never negative, so -1
        /// is free to mean failure.
        /// </summary>
        private int executeIntScaler(string sql) {
            try{
                object val = this.executeScaler(sql);
                if (val == null || val==DBNull.Value)
                    return -1;
                return Convert.ToInt32(val);
            }
            catch (Exception ex) {
                m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "Db"), ex.Message);
            }
            return -1;
        }

        /// <summary>
        /// Unlike executeScaler, this one lets exceptions reach the caller. It is called without a
        /// lock of its own, so callers take m_SyncObj themselves.
        /// </summary>
        private int executeNonQuery(string sql) {
            this.checkConnection();
            SQLiteCommand cmd = null;
            int retRecEff = 0;
            try {
                cmd = new SQLiteCommand(sql, this.m_Connection);
                retRecEff = cmd.ExecuteNonQuery();
            }
            finally {
                if (cmd != null)
                    cmd.Dispose();
            } // end try catch
            return retRecEff;
        }

        /// <summary>
        /// checkConnection runs outside the try block. Connection failures and SQL errors both
        /// propagate to the caller.
        /// </summary>
        private DataTable getDataTable(string sql) {
            this.checkConnection();
            DataTable dt = new DataTable();
            SQLiteDataAdapter adapt = null;
            try {
                adapt = new SQLiteDataAdapter(sql,this.m_Connection);
                adapt.Fill(dt);
                adapt.Dispose();
            }
            finally {
                dt.Dispose();
                if (adapt != null)
                    adapt.Dispose();
            }
            return dt;
        }

        #region Public Methods

        /// <summary>
        /// Checks if given object is null or DBNull.Value
        /// </summary>
        /// <param name="obj">Object to check for null</param>
        /// <returns>True if null, false otherwise</returns>
        public bool IsNullOrDBNull(object obj) {
            // Covers both a missing value (null) and a SQL NULL column value (DBNull.Value).
            return obj == null || obj == DBNull.Value;
        }

        /// <summary>
        /// Asserts that the given condition is true
        /// </summary>
        /// <param name="mustBeTrue">Condition to check whether it is true</param>
        /// <param name="error">The error message to return</param>
        private void AssertLogic(bool mustBeTrue, string error) {
            // A false condition is only logged through RaiseLogicError. Nothing is thrown, so the
            // caller goes on with the operation it was checking.
            if (!mustBeTrue)
                this.RaiseLogicError(error);
        }

        /// <summary>
        /// Calls error function with the specified error message
        /// </summary>
        /// <param name="error">Message to pass to error function</param>
        private void RaiseLogicError(string error) {
            // Every logic error is logged under the source "Database".
            m_Reports.Value.Error("Database", error);
        }
        #endregion methods

        #region report methods

        /// <summary>
        /// Inserts one row into Reports with IngesterID fixed at 1. Null Details are stored as an
        /// empty string.
        /// </summary>
        private void addReport(NewEventReport rpt) {
            try{
                this.checkConnection();
                SQLiteCommand cmd = new SQLiteCommand(this.m_Connection);
                cmd.Parameters.Add("@pType", DbType.Int32);
                cmd.Parameters.Add("@pSource", DbType.String);
                cmd.Parameters.Add("@pDate", DbType.DateTime);
                cmd.Parameters.Add("@pDetails", DbType.String);

                // The report type goes through a byte cast on its way to an int. getReports reads
                // it back through byte the same way.
                cmd.Parameters["@pType"].Value = (int)(byte)(rpt.ReportType);
                cmd.Parameters["@pSource"].Value = rpt.Source;
                cmd.Parameters["@pDate"].Value = rpt.ReportDate;
                cmd.Parameters["@pDetails"].Value = rpt.Details != null ? rpt.Details : "";
                cmd.CommandText = "INSERT INTO Reports (IngesterID,ReportType,Source,Details,ReportDate)VALUES(";
                cmd.CommandText += "1,@pType,@pSource,@pDetails,@pDate)";
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex) {
                // A report that cannot be stored goes to the trace: reporting it through m_Reports would
                // call addReport again and recurse until the stack overflows.
                System.Diagnostics.Trace.TraceError(m_Language.Value.GetStatement("LogSrcs", "RepMng") + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Wraps query results in a fresh list that holds the report repository provider. Callers
        /// store that list in a field so that new reports reach it.
        /// </summary>
        private ReportBindingList createBindingList(List<EventReport> items) {
            ReportBindingList bindList = new ReportBindingList(m_Reports);
            for (int i = 0; i < items.Count; i++) {
                bindList.Add(items[i]);
            }
            return bindList;
        }

        /// <summary>
        /// A null filter reads the whole table. Rows come back oldest first, the opposite of
        /// getFiles. A failed read is logged and returns what was gathered so far.
        /// </summary>
        private List<EventReport> getReports(string filter) {
            List<EventReport> reports = new List<EventReport>();
            try {
                string query = "SELECT * FROM Reports";
                if (filter != null)
                    query += " WHERE " + filter;
                query += " ORDER BY ReportDate ASC";
                DataTable dt = getDataTable(query);
                for (int i = 0; i < dt.Rows.Count; i++) {
                    DataRow row = dt.Rows[i];
                    EventReport report = new EventReport(new EventReportData(
                        Convert.ToInt64(row["ReportID"]),
                        Convert.ToInt64(row["IngesterID"]),
                        Convert.ToDateTime(row["ReportDate"]),
                        row["Details"].ToString(),
                        (EventType)(byte)Convert.ToInt32(row["ReportType"]),
                        row["Source"].ToString()));
                    reports.Add(report);
                }
                dt.Dispose();
            }
            catch (Exception ex) {
                m_Reports.Value.Error(m_Language.Value.GetStatement("LogSrcs", "RepMng"),
                    ex.Message);
            }
            return reports;
        }

        /// <summary>
        /// Offers a new report to each report list that has been built. m_AllReports and
        /// m_ReportsAfterStart are offered every report, while m_ReportsAfter skips information
        /// reports when m_HideInfoReports is set.
        /// </summary>
        private void addToReportBindingLists(EventReport eventReport)
        {
            if (this.m_AllReports != null)
                this.m_AllReports.AddIfInQuery(eventReport);
            if (this.m_ReportsAfterStart != null)
                this.m_ReportsAfterStart.AddIfInQuery(eventReport);
            if (this.m_ReportsAfter != null)
            {
                if (m_HideInfoReports)
                {
                    if (eventReport.ReportType != EventType.Information)
                        this.m_ReportsAfter.AddIfInQuery(eventReport);
                }
                else
                {
                    this.m_ReportsAfter.AddIfInQuery(eventReport);
                }
            }                
        }
        #endregion
    }
}
