/*
 * Tests the storage services against real files, a loopback SMTP listener and a SQLite database
 * created on a new temporary file. EchoLanguage answers every lookup with its key and ListReports
 * keeps log lines in memory, so the services run without the program's language files or report
 * store. OpenDb builds the database with its report and file repositories, and those repositories
 * are handed to the maintenance, safe copy and garbage collection services under test. Work done
 * on other threads is waited for by polling with a bounded count of sleeps or by waiting on a task
 * with a timeout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Elnenor.Ingest.Db;
using Engine;
using Engine.Events;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.Alerters;
using Ingest.Services;
using Ingest.Services.DiskAwaker;
using Ingest.Services.GarbageCollection;
using Ingest.Services.Maintanence;
using Ingest.Services.SafeCopy;
using Ingest.Services.Transfer;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    // Test helper: a language that answers with the key asked for.
    sealed class EchoLanguage : IObmenoLanguageProvider
    {
        /// <summary>
        /// The event's accessors do nothing, so subscribers are dropped and never called.
        /// </summary>
        public event EventHandler LanguageChanged { add { } remove { } }
        /// <summary>
        /// An empty list: no languages can be chosen.
        /// </summary>
        public ObmenoLanguage[] Languages => new ObmenoLanguage[0];
        public string LanguageCode => "en";
        public string LanguageName => "English";
        public void LoadLanguage(string code) { }
        /// <summary>
        /// Every lookup form returns the key it was given.
        /// </summary>
        public string GetStatement(string grp, string key) => key;
        public string TryGetStatement(string pack, string key, bool returnKey) => key;
        public string GetStatement(string key) => key;
        public string GetStatement(string key, bool isFullKey) => key;
    }

    // Test helper: a report log that keeps the lines written to it.
    sealed class ListReports : IReportRepository
    {
        /// <summary>
        /// Public so a test can read what was logged; add locks the list because writers may run on
        /// more than one thread.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        void add(string level, string source, string details) { lock (Lines) Lines.Add(level + " " + source + ": " + details); }
        public void DebugError(string source, string details) => add("DebugError", source, details);
        public void DebugInformation(string source, string details) => add("DebugInformation", source, details);
        public void DebugWarning(string source, string details) => add("DebugWarning", source, details);
        public void Error(string source, string details) => add("Error", source, details);
        public void Information(string source, string details) => add("Information", source, details);
        public void Warning(string source, string details) => add("Warning", source, details);
        /// <summary>
        /// Records are not stored: AddNewRecord returns null and every query returns an empty
        /// collection.
        /// </summary>
        public EventReport AddNewRecord(NewEventReport report) => null;
        public List<EventReport> GetReportsBetween(DateTime firstDate, DateTime lastDate, bool info, bool warning, bool error, string filter) => new List<EventReport>();
        public BindingList<EventReport> ReportsAfter(DateTime dateTime) => new BindingList<EventReport>();
        public BindingList<EventReport> ReportsAfterNoInfo(DateTime dateTime) => new BindingList<EventReport>();
        public List<EventReport> GetReportsAfterWithFilter(DateTime dateTime, bool noInfo, string filter) => new List<EventReport>();
        public bool HideInfoReports { get; set; }
        public DateTime StartupTime { get; set; }
        public bool DeleteReportsOlderThan(DateTime date) => true;
    }

    public class StorageServicesTests
    {
        /// <summary>
        /// Each call creates a new folder under the temp path, named by a new GUID, and returns its
        /// full path.
        /// </summary>
        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        // Test helper: a one-message SMTP server on 127.0.0.1 that keeps the envelope and data.
        sealed class SmtpListener
        {
            /// <summary>
            /// Port 0 lets the operating system choose the listening port, which Port reads back
            /// after Start.
            /// </summary>
            readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Completes with the session's transcript once the client quits or closes the
            /// connection.
            /// </summary>
            public readonly Task<string> Received;
            public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

            public SmtpListener()
            {
                // The listener starts before serve runs, so Port is valid at once and a connection
                // made before AcceptTcpClient is queued rather than refused.
                m_Listener.Start();
                Received = Task.Run(() => serve());
            }

            /// <summary>
            /// Serves one session: greets with 220, answers 250 to every command except DATA and
            /// QUIT, reads DATA lines until a lone dot, and keeps commands and message lines, but
            /// not that dot, in the transcript.
            /// </summary>
            string serve()
            {
                using (TcpClient client = m_Listener.AcceptTcpClient())
                using (NetworkStream ns = client.GetStream())
                {
                    var reader = new StreamReader(ns, Encoding.ASCII);
                    var writer = new StreamWriter(ns, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    var all = new StringBuilder();
                    writer.WriteLine("220 localhost ready");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        all.AppendLine(line);
                        // Commands are upper-cased so they match in any case.
                        string cmd = line.ToUpperInvariant();
                        if (cmd.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                all.AppendLine(line);
                            writer.WriteLine("250 queued");
                        }
                        else if (cmd.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 ok");
                    }
                    // The listener stops after one session, so a second message would find nothing
                    // listening.
                    m_Listener.Stop();
                    return all.ToString();
                }
            }
        }

        [Fact]
        public void TransferFailureIsMailedToTheConfiguredServer()
        {
            var smtp = new SmtpListener();
            var hub = new EventHub();
            // The settings point at the listener's port with SSL off, since the listener speaks
            // plain text.
            var sett = new MIEmailSettings
            {
                Enabled = true, MailServer = "127.0.0.1", PortNo = smtp.Port, UseSSL = false,
                FromAddress = "ingest@example.org", ToAddress = "operator@example.org", SendWhenTransferFails = true
            };
            var alerter = new EmailAlerter(sett, new EchoLanguage(), new ListReports(), hub);

            // Publishing on the hub the alerter was given is what triggers the mail; the file name
            // must appear in the message body.
            hub.Publish(new FileTransferFailedEvent { SourceFilePath = "clip0001.mxf", DestinationPath = "target", Message = "no room" });

            // Waits up to 20 seconds for the session to end.
            Assert.True(smtp.Received.Wait(20000));
            string mail = smtp.Received.Result;
            Assert.Contains("RCPT TO:<operator@example.org>", mail);
            Assert.Contains("Subject: Failed transfers", mail);
            Assert.Contains("clip0001.mxf", mail);
            alerter.Dispose();
        }

        [Fact]
        public void DisabledAlerterSendsNothing()
        {
            // Port 1 has no server, so the test passes only if a disabled alerter returns without
            // throwing.
            var alerter = new EmailAlerter(new MIEmailSettings { Enabled = false, MailServer = "127.0.0.1", PortNo = 1 }, new EchoLanguage(), new ListReports(), new EventHub());
            alerter.SendMessage("s", "m", "a@example.org", null);
        }

        [Fact]
        public void DiskWakeUpStartsAwakerWithTheDisksOfItsSettings()
        {
            string app = NewFolder();
            string utils = Directory.CreateDirectory(Path.Combine(app, "utils")).FullName;
            // The assembly holding DiskAwaker.ToolConfiguration is copied as awaker.exe into a
            // utils folder of a new application folder.
            File.Copy(typeof(DiskAwaker.ToolConfiguration).Assembly.Location, Path.Combine(utils, "awaker.exe"));
            string disk = Directory.CreateDirectory(Path.Combine(app, "disk")).FullName;
            var sett = new DiskWakeUpSettings { Enabled = true, WakeUpAllDrives = false, WakeUpDisklist = new List<DiskItem> { new DiskItem { Name = disk } } };
            var created = new List<string>();
            string old = Environment.CurrentDirectory;
            // Success is judged by a file appearing in the disk folder, which the watcher records.
            using (var w = new FileSystemWatcher(disk) { EnableRaisingEvents = true })
            {
                w.Created += (s, e) => { lock (created) created.Add(e.FullPath); };
                // The current directory is process-wide, so it is set to the application folder
                // only around Run and restored in finally.
                Environment.CurrentDirectory = app;
                try { Assert.True(new DiskAwakerService(sett, new EchoLanguage(), new ListReports()).Run()); }
                finally { Environment.CurrentDirectory = old; }
                // Polls up to 200 times at 100 ms, about 20 seconds, for the first created file.
                for (int i = 0; i < 200 && created.Count == 0; i++)
                    Thread.Sleep(100);
            }
            Assert.NotEmpty(created);
        }

        [Fact]
        public void DiskWakeUpWithoutPeriodOrWhenDisabledStartsNoTimer()
        {
            var service = new DiskAwakerService(new DiskWakeUpSettings(), new EchoLanguage(), new ListReports());
            // An enabled period of 0 minutes, then a disabled setting with a 5-minute period:
            // neither may leave a running timer.
            service.UpdateSettings(new DiskWakeUpSettings { Enabled = true, WakeUpPeriodically = true, WakeUpPeriodInMinutes = 0 });
            service.UpdateSettings(new DiskWakeUpSettings { Enabled = false, WakeUpPeriodically = true, WakeUpPeriodInMinutes = 5 });
            // The timer is private, so it is read by reflection; absent or stopped both pass.
            var timer = (System.Timers.Timer)typeof(DiskAwakerService).GetField("m_Timer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(service);
            Assert.True(timer == null || !timer.Enabled);
        }

        // A safe copy worker on the given repositories, with default application settings.
        static ObmenoSafeCopyWorker NewSafeCopyWorker(ReportRepository reports, FileRepository files)
        {
            // The folder is static and shared with other tests, so it is set only when nothing has
            // set it yet.
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = Path.GetTempPath();
            var settings = new ApplicationSettings();
            // The manager answers its ApplicationSettings getter with these settings and every
            // other member with null.
            var manager = Answering.Create<IIngestManager>((m, a) => m == "get_ApplicationSettings" ? settings : null);
            return new ObmenoSafeCopyWorker(new EchoLanguage(), reports, files, manager, new Provider<Ingest.Services.Indexer.IMtsIndexManager>());
        }

        // Hands the worker its job and waits up to ten seconds for it to be idle again.
        static void RunToIdle(ObmenoSafeCopyWorker worker, ObmenoSafeCopyJob job)
        {
            // The job is set before Start so the worker has it when it starts.
            worker.SetJob(job);
            worker.Start();
            // On a timeout the loop simply ends, and the caller's check of the job's result
            // reports the failure.
            for (int i = 0; i < 100 && worker.State != MtsSafeCopyWorkerState.Idle; i++)
                Thread.Sleep(100);
        }

        // The program's database on a new file, with its own report and file repositories.
        static SQLiteDatabase OpenDb(out ReportRepository reports, out FileRepository files)
        {
            var db = new SQLiteDatabase(new Provider<IObmenoLanguageProvider>(new EchoLanguage()), new Provider<IReportRepository>(new ListReports()),
                new Provider<IFileRepository>(), new EventHub());
            // Opens a new database file in a new folder, with the Database folder beside the test
            // binaries passed as the second argument.
            Assert.True(db.Open(Path.Combine(NewFolder(), "Ingest.db"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database")));
            // Both repositories share the one open database.
            reports = new ReportRepository(db);
            files = new FileRepository(db);
            return db;
        }

        [Fact]
        public void MaintenanceDeletesReportsOlderThanTheirMaximumAge()
        {
            var db = OpenDb(out var reports, out var files);
            // One report is 40 days old and one 2 days old; with a maximum age of 30 only the
            // first is deleted.
            reports.AddNewRecord(new NewEventReport(EventType.Warning, "Src", "old", DateTime.Today.AddDays(-40)));
            reports.AddNewRecord(new NewEventReport(EventType.Warning, "Src", "recent", DateTime.Today.AddDays(-2)));
            var service = new ObmenoMaintanenceService(new MtsDatabaseOptions(), new EchoLanguage(), reports, files, db);

            Assert.True(service.DeleteRecords(new MtsDatabaseOptions.MtsAutoDeleteOptions { MaxLogAge = 30, DeleteReports = true }));

            // Reading back from 100 days ago with info included and no filter returns every report
            // left; exactly one must remain.
            var left = reports.GetReportsAfterWithFilter(DateTime.Today.AddDays(-100), false, null);
            Assert.Equal("recent", Assert.Single(left).Details);
            db.Close();
        }

        [Fact]
        public void SafeCopyWorkerCopiesTheWholeSourceOfItsSecondJob()
        {
            var db = OpenDb(out var reports, out var files);
            string folder = NewFolder();
            var worker = NewSafeCopyWorker(reports, files);
            try
            {
                // The second source is longer than the first, so a length kept from the first job
                // shows.
                foreach (int length in new[] { 3000, 5000 })
                {
                    // Each length gets its own source and target names in the same folder.
                    string source = Path.Combine(folder, length + ".tmp"), target = Path.Combine(folder, length + ".mxf");
                    File.WriteAllBytes(source, new byte[length]);
                    var job = new ObmenoSafeCopyJob { TempFileItem = new TempFileRecord("E", target, source, DateTime.Now) };
                    job.PreserveSafeCopyTempFile = true;
                    RunToIdle(worker, job);

                    Assert.Equal(MtsSafeCopyResult.Succeeded, job.Result);
                    // The target must be as long as the source, 3000 bytes and then 5000.
                    Assert.Equal(length, new FileInfo(target).Length);
                }
            }
            finally
            {
                worker.Dispose();
                db.Close();
            }
        }

        [Fact]
        public void SafeCopyRecordsTheMovedMetadataFileAtItsNewPath()
        {
            var db = OpenDb(out var reports, out var files);
            string folder = NewFolder(), side = NewFolder();
            var worker = NewSafeCopyWorker(reports, files);
            try
            {
                // The metadata file lies in a separate folder from the source and target.
                string source = Path.Combine(folder, "clip.tmp"), target = Path.Combine(folder, "clip.mxf"), metadata = Path.Combine(side, "clip.xml");
                File.WriteAllBytes(source, new byte[3000]);
                File.WriteAllText(metadata, "<metadata/>");
                var record = files.AddNewRecord(new FileRecordData(1, "E", 0, source, 3000, "tmp", (short)(folder.Length + 1), 0, 1, 1, false, false, ""));
                record.MetadataFile = metadata;
                var job = new ObmenoSafeCopyJob { TempFileItem = new TempFileRecord("E", target, source, DateTime.Now), RelatedFileRecord = record };
                // The temp item carries the record's ID, linking the copy to the file record that
                // owns the metadata.
                job.TempFileItem.FileRecordID = record.RecordID;
                job.PreserveSafeCopyTempFile = true;
                RunToIdle(worker, job);

                Assert.Equal(MtsSafeCopyResult.Succeeded, job.Result);
                // The metadata moves next to the target and takes the target's name plus ".xml",
                // here clip.mxf.xml.
                Assert.True(File.Exists(target + ".xml"));
                // Exactly one sub-file must be recorded for the file record, at the metadata's new
                // path.
                Assert.Equal(target + ".xml", Assert.Single(files.SubFileGetAll(record.RecordID)).FilePath);
            }
            finally
            {
                worker.Dispose();
                db.Close();
            }
        }

        [Fact]
        public void GarbageCollectionDeletesTheOldestFilesThatAreNoLongerProtected()
        {
            var db = OpenDb(out var reports, out var files);
            string folder = NewFolder();
            string[] names = { "oldest.mxf", "older.mxf", "recent.mxf" };
            int[] ageDays = { 30, 20, 1 };
            for (int i = 0; i < names.Length; i++)
            {
                string path = Path.Combine(folder, names[i]);
                File.WriteAllText(path, new string('x', 1000));
                // The file's write time and the record's date are set back by the same number of
                // days.
                File.SetLastWriteTime(path, DateTime.Now.AddDays(-ageDays[i]));
                var rec = new FileRecordData(2, "Encoder1", 1, path, 1000, "Video", (short)(folder.Length + 1), 5000, 0, 1, false, false, "");
                rec.RecordDate = DateTime.Now.AddDays(-ageDays[i]);
                rec.IsProtected = false;
                files.AddNewRecord(rec);
            }
            var sett = new GCSettings { Enabled = true };
            // With a lifetime of 10 days and ProtectByAge, the 30- and 20-day-old files may be
            // deleted and the 1-day-old one must stay.
            sett.GCFolders.Add(new GCFolderItemSettings { Folder = folder, Value = 0, ProtectByAge = true, LifeTimeInDays = 10 });
            var transfer = new FileTransferService(new TransferSettings(), new EchoLanguage(), reports, files, new EventHub());
            var gc = new GarbageCollectionService(sett, new EchoLanguage(), reports, files, transfer);

            Assert.True(gc.Run());
            // Polls up to 300 times at 100 ms, about 30 seconds, until older.mxf is gone.
            for (int i = 0; i < 300 && File.Exists(Path.Combine(folder, "older.mxf")); i++)
                Thread.Sleep(100);
            // The service is disposed before the files are checked.
            gc.Dispose();

            Assert.False(File.Exists(Path.Combine(folder, "oldest.mxf")));
            Assert.False(File.Exists(Path.Combine(folder, "older.mxf")));
            Assert.True(File.Exists(Path.Combine(folder, "recent.mxf")));
            db.Close();
        }
    }
}
