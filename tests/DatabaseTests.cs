/*
 * Runs the SQLite report and file repositories against real database files, each in a new
 * temporary folder. OpenStore wires a database to a language that echoes keys, a hub that records
 * published events and two repository providers. The providers are handed to the database empty
 * and filled once the repositories, which are built on the database, exist. Scalar reads single
 * values through its own unpooled connection that refuses to create a missing file. The tests
 * cover creation and upgrade from scripts, report filters, the protection and deletion life cycle
 * of file records, temporary and folder-watcher records, cleanup, and a deleted database file.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Elnenor.Ingest.Db;
using Engine.Events;
using Engine.Utility.Language;
using Ingest.Services;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    public class DatabaseTests
    {
        // Test helper: a language that answers with the key asked for.
        sealed class KeyLanguage : IObmenoLanguageProvider
        {
            /// <summary>
            /// Subscriptions are accepted and dropped.
            /// </summary>
            public event EventHandler LanguageChanged { add { } remove { } }
            public ObmenoLanguage[] Languages => new ObmenoLanguage[0];
            public string LanguageCode => "en";
            public string LanguageName => "English";
            public void LoadLanguage(string code) { }
            /// <summary>
            /// Statements come back as group.key, so no language files are needed.
            /// </summary>
            public string GetStatement(string grp, string key) => grp + "." + key;
            public string TryGetStatement(string pack, string key, bool returnKey) => pack + "." + key;
            public string GetStatement(string key) => key;
            public string GetStatement(string key, bool isFullKey) => key;
        }

        // Test helper: an event hub that keeps what is published.
        sealed class RecordingHub : IEventHub
        {
            /// <summary>
            /// Every event published with data is kept in publication order; Publish without data
            /// keeps nothing.
            /// </summary>
            public readonly List<object> Published = new List<object>();
            public SynchronizationContext SynchronizationContext { get; set; }
            public int GetSubscriberCount(Type type) => 0;
            public void Publish<T>() { }
            public void Publish<T>(T eventData) { Published.Add(eventData); }
            public void Publish<T>(T eventData, InvokeOption invokeOption) { Published.Add(eventData); }
            public void Reset() { }
            public void Subscribe<T>(Action<T> handler) { }
            public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption) { }
            public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, InvokePriority priority) { }
            public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, InvokePriority priority, int delay) { }
            public void Subscribe<T>(Action<T> handler, InvokeOption invokeOption, int delay) { }
            public void Unsubscribe<T>(Action<T> handler) { }
        }

        /// <summary>
        /// One opened database with its two repositories and the hub it publishes to; Opened holds
        /// the result of Open.
        /// </summary>
        sealed class Store
        {
            public SQLiteDatabase Db;
            public ReportRepository Reports;
            public FileRepository Files;
            public RecordingHub Hub = new RecordingHub();
            public bool Opened;
        }

        /// <summary>
        /// The Database folder next to the test assembly holds the shipped scripts, Create.sql
        /// among them.
        /// </summary>
        static readonly string ShippedScripts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");

        /// <summary>
        /// Each call makes a new empty folder named by a GUID, so tests never share a database
        /// file.
        /// </summary>
        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        static Store OpenStore(string dbFile, string scriptsFolder = null)
        {
            var s = new Store();
            // The providers are empty when the database receives them and are filled only after
            // the repositories exist, because each repository is built on the database.
            var reports = new Provider<IReportRepository>();
            var files = new Provider<IFileRepository>();
            s.Db = new SQLiteDatabase(new Provider<IObmenoLanguageProvider>(new KeyLanguage()), reports, files, s.Hub);
            // Without a scripts folder the shipped scripts are used.
            s.Opened = s.Db.Open(dbFile, scriptsFolder ?? ShippedScripts);
            s.Reports = new ReportRepository(s.Db);
            s.Files = new FileRepository(s.Db);
            Providers.Fill<IReportRepository>(reports, s.Reports);
            Providers.Fill<IFileRepository>(files, s.Files);
            return s;
        }

        static object Scalar(string dbFile, string sql)
        {
            // Pooling=false lets Dispose close the file, and FailIfMissing keeps a check from
            // creating a file that is not there.
            using (var c = new SQLiteConnection("Data Source=" + dbFile + ";Pooling=false;FailIfMissing=true"))
            {
                c.Open();
                using (var cmd = new SQLiteCommand(sql, c))
                    return cmd.ExecuteScalar();
            }
        }

        static FileRecordData Recording(string fileName, string encoder, DateTime date)
        {
            // Only the file name, encoder name and record date vary between recordings; every
            // other field is fixed.
            var data = new FileRecordData(2, encoder, 1, fileName, 1000, "Video", 10, 5000, 0, 1, false, false, "MXF");
            data.RecordDate = date;
            return data;
        }

        [Fact]
        public void StartCreatesTheDatabaseAtVersion8FromTheShippedScriptAndReopensIt()
        {
            string dbFile = Path.Combine(NewFolder(), "Ingest.db");
            var s = OpenStore(dbFile);
            Assert.True(s.Opened);
            // The shipped Create.sql is expected to set DbVersion to 8.
            Assert.Equal(8L, Convert.ToInt64(Scalar(dbFile, "SELECT DbVersion FROM DBINFO")));
            s.Reports.Warning("Src", "first run");
            s.Db.Close();

            // After closing and reopening, the report written earlier is still listed and the
            // version is still 8.
            var again = OpenStore(dbFile);
            Assert.True(again.Opened);
            var listed = again.Reports.GetReportsAfterWithFilter(DateTime.Now.AddHours(-1), false, null);
            Assert.Equal("first run", Assert.Single(listed).Details);
            Assert.Equal(8L, Convert.ToInt64(Scalar(dbFile, "SELECT DbVersion FROM DBINFO")));
        }

        [Fact]
        public void ReportsAreAddedListedAndFilteredByTypeAndDate()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            DateTime now = DateTime.Now;
            s.Reports.Information("Encoder 1", "recording started");
            s.Reports.Warning("Encoder 1", "disk almost full");
            s.Reports.Error("Transfer", "target unreachable");
            // Dated three days back, so it falls outside the two-minute window used below.
            s.Reports.AddNewRecord(new NewEventReport(EventType.Error, "Transfer", "old failure", now.AddDays(-3)));

            DateTime from = now.AddMinutes(-1), to = now.AddMinutes(1);
            // The three flags select information, warning and error reports in that order, as the
            // cases below show.
            var info = s.Reports.GetReportsBetween(from, to, true, false, false, null);
            Assert.Equal(EventType.Information, Assert.Single(info).ReportType);
            Assert.Equal("recording started", info[0].Details);
            Assert.Equal(new[] { "disk almost full", "target unreachable" },
                s.Reports.GetReportsBetween(from, to, false, true, true, null).Select(r => r.Details));
            // Results come oldest first: the three-day-old error is listed before the new one.
            Assert.Equal(new[] { "old failure", "target unreachable" },
                s.Reports.GetReportsBetween(now.AddDays(-4), to, false, false, true, null).Select(r => r.Details));
            // The text Encoder matches the source Encoder 1 of both of its reports, and the filter
            // is applied to all three types.
            Assert.Equal(new[] { "recording started", "disk almost full" },
                s.Reports.GetReportsBetween(from, to, true, true, true, "Encoder").Select(r => r.Details));

            // With false, all three recent reports are returned; the old one lies before from.
            Assert.Equal(3, s.Reports.GetReportsAfterWithFilter(from, false, null).Count);
            // With true, only warnings and errors remain.
            Assert.Equal(new[] { "disk almost full", "target unreachable" }, s.Reports.GetReportsAfterWithFilter(from, true, null).Select(r => r.Details));
            // reach matches the details target unreachable, not the source.
            Assert.Equal(new[] { "target unreachable" }, s.Reports.GetReportsAfterWithFilter(from, true, "reach").Select(r => r.Details));
        }

        [Fact]
        public void ReportTypeFiltersTakeNothingWhenNoTypeIsChosenAndQuotesInTheText()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            s.Reports.Error("Deck", "tape 'A' jammed");
            DateTime now = DateTime.Now;
            // With no type chosen, the result is empty rather than every type.
            Assert.Empty(s.Reports.GetReportsBetween(now.AddMinutes(-1), now.AddMinutes(1), false, false, false, null));
            // A filter containing single quotes, as in 'A', still matches the text it quotes.
            Assert.Single(s.Reports.GetReportsBetween(now.AddMinutes(-1), now.AddMinutes(1), false, false, true, "'A'"));
            Assert.Single(s.Reports.GetReportsAfterWithFilter(now.AddMinutes(-1), false, "'A'"));
        }

        [Fact]
        public void RecordingWithItsFilesIsFoundByDateAndTextProtectedAndMarkedDeleted()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            DateTime now = DateTime.Now;
            FileRecord rec = s.Files.AddNewRecord(Recording("/rec/news_0900.mxf", "Studio A", now));
            s.Files.AddNewRecord(Recording("/rec/sport_0800.mxf", "Studio B", now.AddDays(-2)));
            Assert.NotNull(rec);
            // Adding a record publishes MainFileRecordAdded, as the first event, carrying the same
            // record object.
            Assert.Same(rec, Assert.IsType<MainFileRecordAdded>(s.Hub.Published.First()).RecordItem);
            // New recordings start protected.
            Assert.True(rec.IsProtected);
            Assert.True(s.Files.SubFileAdd(new SubFileRecord { RecordID = rec.RecordID, FileType = (long)OutputFileType.Audio, FilePath = "/rec/news_0900_1.wav", FileSize = 10 }));
            Assert.True(s.Files.SubFileAdd(new SubFileRecord { RecordID = rec.RecordID, FileType = (long)OutputFileType.Metadata, FilePath = "/rec/news_0900.xml", FileSize = 2 }));

            // Only the news recording falls in the two-minute window; the sport recording is two
            // days old and is matched below by its encoder name.
            var found = s.Files.GetFilesBetween(now.AddMinutes(-1), now.AddMinutes(1), null);
            Assert.Equal("/rec/news_0900.mxf", Assert.Single(found).FileName);
            Assert.Equal("Studio A", found[0].EncoderName);
            Assert.Equal(2, s.Files.GetFilesBetween(now.AddDays(-3), now.AddMinutes(1), null).Count);
            Assert.Equal("/rec/sport_0800.mxf", Assert.Single(s.Files.GetFilesBetween(now.AddDays(-3), now.AddMinutes(1), "Studio B")).FileName);
            Assert.Single(s.Files.GetExistingRecordsWithFilter("news"));
            // Sub files come back in the order added, and the type filter keeps only the metadata
            // file.
            Assert.Equal(new[] { "/rec/news_0900_1.wav", "/rec/news_0900.xml" }, s.Files.SubFileGetAll(rec.RecordID).Select(f => f.FilePath));
            Assert.Equal("/rec/news_0900.xml", Assert.Single(s.Files.SubFileGetAll(rec.RecordID, (int)OutputFileType.Metadata)).FilePath);

            // Protected recordings are kept from deletion; once unprotected they are marked,
            // handed out for deletion, and get their deletion date.
            s.Files.MarkForDeletion(rec.RecordID);
            // A protected record counts as marked, but FilesMarkedToBeDeleted leaves it out.
            Assert.Equal(1, s.Files.CountOfFilesMarkedToBeDeleted());
            Assert.Empty(s.Files.FilesMarkedToBeDeleted());
            s.Files.RemoveProtection(rec.RecordID);
            // Each returned entry has the record ID as its Key.
            Assert.Equal(rec.RecordID, Assert.Single(s.Files.FilesMarkedToBeDeleted()).Key);
            s.Files.SetDeletionDateTime(rec.RecordID, now);
            // With a deletion date set, the record leaves the marked count and the
            // existing-records search.
            Assert.Equal(0, s.Files.CountOfFilesMarkedToBeDeleted());
            Assert.NotNull(s.Files.FileByID(rec.RecordID).DeletionDate);
            Assert.Empty(s.Files.GetExistingRecordsWithFilter("news"));
            // SubFileSetDeleted flags the sub file instead of removing it: it is still listed,
            // with IsDeleted set.
            Assert.True(s.Files.SubFileSetDeleted(s.Files.SubFileGetAll(rec.RecordID)[0].ID, now));
            Assert.True(s.Files.SubFileGetAll(rec.RecordID)[0].IsDeleted);
        }

        [Fact]
        public void LostAndProtectedRecordingsDropOutOfTheOldestFileSearch()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            DateTime now = DateTime.Now;
            long oldest = s.Files.AddNewRecord(Recording("/vault/a.mxf", "E", now.AddHours(-3))).RecordID;
            long middle = s.Files.AddNewRecord(Recording("/vault/b.mxf", "E", now.AddHours(-2))).RecordID;
            long newest = s.Files.AddNewRecord(Recording("/vault/c.mxf", "E", now.AddHours(-1))).RecordID;
            // All three start protected, so none qualifies yet.
            Assert.Null(s.Files.OldestFileUnder("/vault/"));
            s.Files.RemoveProtection(oldest);
            s.Files.RemoveProtection(middle);
            s.Files.RemoveProtection(newest);
            // Once they are unprotected, the oldest by record date is returned, with its ID as
            // Key.
            Assert.Equal(oldest, s.Files.OldestFileUnder("/vault/").Value.Key);
            s.Files.MarkAsLost(oldest);
            s.Files.ProtectFile(middle);
            // The lost oldest and the re-protected middle both drop out, leaving c, returned with
            // its path as Value.
            Assert.Equal("/vault/c.mxf", s.Files.OldestFileUnder("/vault/").Value.Value);
            // A lost record is not found by its path either, while a protected one still is.
            Assert.Null(s.Files.GetRecordByFilePath("/vault/a.mxf"));
            Assert.Equal(middle, s.Files.GetRecordByFilePath("/vault/b.mxf").RecordID);
        }

        [Fact]
        public void UpdatedRecordKeepsOrTakesItsDeletionMarkAndLostFlag()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            DateTime now = DateTime.Now;
            long marked = s.Files.AddNewRecord(Recording("/rec/a.mxf", "E", now)).RecordID;
            long lost = s.Files.AddNewRecord(Recording("/rec/b.mxf", "E", now)).RecordID;
            long plain = s.Files.AddNewRecord(Recording("/rec/c.mxf", "E", now)).RecordID;
            s.Files.MarkForDeletion(marked);
            s.Files.MarkAsLost(lost);

            // Writing back a record's own data keeps its deletion mark and its lost state: the
            // count stays 1 and b is still not found.
            Assert.True(s.Files.UpdateRecord(s.Files.FileByID(marked).GetRecordData()));
            Assert.True(s.Files.UpdateRecord(s.Files.FileByID(lost).GetRecordData()));
            Assert.Equal(1, s.Files.CountOfFilesMarkedToBeDeleted());
            Assert.Null(s.Files.GetRecordByFilePath("/rec/b.mxf"));

            FileRecordData data = s.Files.FileByID(plain).GetRecordData();
            // IsGarbage set in the data marks the record for deletion through UpdateRecord, which
            // raises the count to 2.
            data.IsGarbage = true;
            Assert.True(s.Files.UpdateRecord(data));
            Assert.Equal(2, s.Files.CountOfFilesMarkedToBeDeleted());
        }

        [Fact]
        public void ReportListsWithoutAnInvokerHoldTheirReportsNewOnesAndTheFilteredReload()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            DateTime from = DateTime.Now.AddMinutes(-1);
            s.Reports.Information("Encoder 1", "recording started");
            s.Reports.Error("Transfer", "target unreachable");

            // Newest on top.
            var list = s.Reports.ReportsAfter(from);
            Assert.Equal(new[] { "target unreachable", "recording started" }, list.Select(r => r.Details));
            // With no invoker set, a report added later appears at the top of the existing list.
            s.Reports.Warning("Encoder 1", "disk almost full");
            Assert.Equal(new[] { "disk almost full", "target unreachable", "recording started" }, list.Select(r => r.Details));
            ((System.ComponentModel.IBindingListView)list).Filter = "reach";
            Assert.Equal("target unreachable", Assert.Single(list).Details);
        }

        [Fact]
        public void TempFileRecordGoesFromPendingToFinished()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            var tmp = new TempFileRecord("Studio A", "/rec/final.mxf", "/tmp/work.mxf", DateTime.Now) { FileRecordID = 7, FileFormat = 3, CreateIndex = true };
            // Adding gives the record an ID from the database, and CreateIndex is later checked on
            // the record read back.
            Assert.True(s.Files.TempFileAdd(tmp));
            Assert.True(tmp.ID > 0);
            // Pending jobs are counted by temporary file path.
            Assert.Equal(1, s.Files.TempFileGetPendingJobCountFor("/tmp/work.mxf"));
            var active = Assert.Single(s.Files.TempFileGetActives());
            Assert.Equal("/rec/final.mxf", active.RequestedFileName);
            Assert.True(active.CreateIndex);

            tmp.Status = ObmenoTempFileOpStatus.Succeded;
            Assert.True(s.Files.TempFileUpdate(tmp));
            // A Succeded status ends the pending count for that file.
            Assert.Equal(0, s.Files.TempFileGetPendingJobCountFor("/tmp/work.mxf"));
            Assert.True(s.Files.TempFileUpdateState((int)tmp.ID, 1));
            // State 1 takes the record off the active list; with none left, TempFileGetActives
            // returns null rather than an empty list.
            Assert.Null(s.Files.TempFileGetActives());
            Assert.Equal(ObmenoTempFileOpStatus.Succeded, Assert.Single(s.Files.TempFileGetAll()).Status);
            Assert.True(s.Files.TempFileDeleteRecordsOlderThan(DateTime.Now.AddMinutes(1)));
            // Likewise, TempFileGetAll returns null once every record has been deleted.
            Assert.Null(s.Files.TempFileGetAll());
        }

        [Fact]
        public void FolderWatcherRecordsRememberProcessedFilesBySizeAndOutput()
        {
            var s = OpenStore(Path.Combine(NewFolder(), "Ingest.db"));
            DateTime now = DateTime.Now;
            Assert.True(s.Files.FW_AddRecord(new FWFileRecord("/watch/in/clip.mov", 2, "Transcode", "failed", now, 500, null, 0)));
            // The status stored with the record comes back as the last status.
            Assert.True(s.Files.FW_IsFileExists("/watch/in/clip.mov", 500, out int last));
            Assert.Equal(2, last);
            // The same path with another size counts as a different file.
            Assert.False(s.Files.FW_IsFileExists("/watch/in/clip.mov", 501, out last));

            // The same file and size again updates its record instead of adding one.
            Assert.True(s.Files.FW_AddRecord(new FWFileRecord("/watch/in/clip.mov", 1, "Transcode", "done", now, 500, "/watch/out/clip.mxf", 900)));
            Assert.Equal(new[] { "/watch/in/clip.mov" }, s.Files.FW_GetProcessedFilePaths());
            // The output path and size are found as well, with the new status 1.
            Assert.True(s.Files.FW_IsFileExists("/watch/out/clip.mxf", 900, out last));
            Assert.Equal(1, last);

            Assert.True(s.Files.FW_AddRecord(new FWFileRecord("/watch/other/x.mov", 1, "Copy", "", now, 5, null, 0)));
            // Cleaning under a folder removes the records whose paths start with it and returns
            // how many were removed.
            Assert.Equal(1, s.Files.FW_CleanRecordsUnder("/watch/in/"));
            Assert.Equal(new[] { "/watch/other/x.mov" }, s.Files.FW_GetProcessedFilePaths());
            // Clearing everything returns the count removed, here the one record left.
            Assert.Equal(1, s.Files.FW_CleanAllRecords());
            Assert.Empty(s.Files.FW_GetProcessedFilePaths());
        }

        [Fact]
        public void MaintenanceDeletesRecordsOlderThanTheLimitAndShrinks()
        {
            string dbFile = Path.Combine(NewFolder(), "Ingest.db");
            var s = OpenStore(dbFile);
            DateTime now = DateTime.Now;
            s.Reports.AddNewRecord(new NewEventReport(EventType.Warning, "Old", "old", now.AddDays(-40)));
            s.Reports.Warning("New", "new");
            s.Files.AddNewRecord(Recording("/rec/old.mxf", "E", now.AddDays(-40)));
            s.Files.AddNewRecord(Recording("/rec/new.mxf", "E", now));
            s.Files.FW_AddRecord(new FWFileRecord("/watch/old.mov", 1, "", "", now.AddDays(-40), 1, null, 0));

            // Each cleanup takes a cutoff thirty days back and removes only the forty-day-old
            // rows; the database is shrunk afterwards.
            Assert.True(s.Reports.DeleteReportsOlderThan(now.AddDays(-30)));
            Assert.True(s.Files.DeleteFileRecordsOlderThan(now.AddDays(-30)));
            Assert.True(s.Files.FW_DeleteFileRecordsOlderThan(now.AddDays(-30)));
            Assert.True(s.Db.ShrinkDatabase());

            Assert.Equal(new[] { "new" }, s.Reports.GetReportsBetween(now.AddDays(-50), now.AddMinutes(1), true, true, true, null).Select(r => r.Details));
            Assert.Equal(new[] { "/rec/new.mxf" }, s.Files.GetFilesBetween(now.AddDays(-50), now.AddMinutes(1), null).Select(r => r.FileName));
            // The only folder-watcher record was the old one.
            Assert.Empty(s.Files.FW_GetProcessedFilePaths());
        }

        [Fact]
        public void OlderDatabaseIsUpgradedByTheScriptsAboveItsVersionWhenOpened()
        {
            string folder = NewFolder();
            string scripts = Directory.CreateDirectory(Path.Combine(folder, "scripts")).FullName;
            string dbFile = Path.Combine(folder, "Ingest.db");
            // A version 6 database: the shipped schema without FOLDERWATCHERFILES.
            string create = File.ReadAllText(Path.Combine(ShippedScripts, "Create.sql"));
            // Create.sql is split on the <SCRIPT> marker, and the one statement that creates
            // FOLDERWATCHERFILES is picked out.
            string fw = create.Split(new[] { "<SCRIPT>" }, StringSplitOptions.None).Single(p => p.Contains("FOLDERWATCHERFILES"));
            // The copied Create.sql lacks that table and records version 6.
            File.WriteAllText(Path.Combine(scripts, "Create.sql"), create.Replace(fw + "<SCRIPT>", "").Replace("VALUES (8)", "VALUES (6)"));
            // Upgrade scripts are named by version: 6.sql would drop Reports if it ran, 7.sql
            // creates the removed table, and 8.sql sets the version.
            File.WriteAllText(Path.Combine(scripts, "6.sql"), "DROP TABLE Reports");
            File.WriteAllText(Path.Combine(scripts, "7.sql"), fw);
            File.WriteAllText(Path.Combine(scripts, "8.sql"), "UPDATE DBINFO SET DbVersion=8");

            var s = OpenStore(dbFile, scripts);
            Assert.True(s.Opened);
            // Right after Open the version still reads 6.
            Assert.Equal(6L, Convert.ToInt64(Scalar(dbFile, "SELECT DbVersion FROM DBINFO")));
            Assert.True(s.Files.FW_AddRecord(new FWFileRecord("/watch/a.mov", 1, "", "", DateTime.Now, 1, null, 0)));
            Assert.Equal(new[] { "/watch/a.mov" }, s.Files.FW_GetProcessedFilePaths());
            // After the first folder-watcher call the version reads 8.
            Assert.Equal(8L, Convert.ToInt64(Scalar(dbFile, "SELECT DbVersion FROM DBINFO")));
            // Reports still exists, so 6.sql, at the database's own version, did not run.
            Assert.Equal(1L, Convert.ToInt64(Scalar(dbFile, "SELECT Count(*) FROM sqlite_master WHERE name='Reports'")));
        }

        [Fact]
        public void MissingDatabaseFileIsNotCreatedBehindTheProgramsBack()
        {
            string dbFile = Path.Combine(NewFolder(), "Ingest.db");
            // The store is opened, closed and its file deleted, leaving repositories that point at
            // a missing file.
            var s = OpenStore(dbFile);
            s.Db.Close();
            File.Delete(dbFile);
            DateTime now = DateTime.Now;
            // The calls then fail or come back empty instead of creating the file again.
            Assert.False(s.Reports.DeleteReportsOlderThan(now));
            Assert.Empty(s.Files.GetFilesBetween(now.AddDays(-1), now, null));
            Assert.False(File.Exists(dbFile));
            Assert.Throws<SQLiteException>(() => new SQLiteConnection("Data Source=" + dbFile + ";FailIfMissing=true").Open());
        }
    }
}
