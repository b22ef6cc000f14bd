/*
 * Drives real Windows Forms dialogs and panels of the ingest program. Answer starts a timer on the
 * test thread and calls show; while the modal dialog runs its message loop, the tick finds the
 * dialog, fills it and clicks its OK button, which it finds by private field name. Two tests
 * round-trip plug-in operation data, whose fields are separated by '\a', through Edit and Run. The
 * folder-watcher test builds the database, repositories, factories and an unlicensed manager,
 * lends missing services to the shared locator, starts a watcher from its panel and waits for a
 * dropped file to be copied and recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elnenor.Ingest.Db;
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Settings;
using Engine.Extensibility;
using Engine.Extensibility.Plugins;
using Engine.Utility.Language;
using Ingest.Batch.BatchCapture;
using Ingest.Batch.BatchRecord;
using Ingest.Encoding.Formats;
using Ingest.Scheduler;
using Ingest.Services;
using Ingest.Services.FolderWatcher;
using Ingest.Services.FolderWatcher.UI;
using Ingest.Services.Indexer;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;
using Ingest.Services.UI;
using IngestCoreLib;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    // The dialogs are answered by looking among the open windows, which other tests close too:
    // these run alone.
    [CollectionDefinition("IngestUI", DisableParallelization = true)]
    public class IngestUICollection { }

    /// <summary>
    /// Joining the collection above keeps these tests from running beside any other.
    /// </summary>
    [Collection("IngestUI")]
    public class IngestUITests
    {
        /// <summary>
        /// Reads a private instance field by name, such as a dialog's button or text box. Only
        /// fields declared on the object's own type are found.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>Runs show while answering the first dialog of type T it opens with fill, then its OK button.</summary>
        static R Answer<T, R>(Func<R> show, string okButton, Action<T> fill) where T : Form
        {
            // A Windows Forms timer ticks on this thread's message loop, which the modal dialog
            // keeps running while show is blocked, so the tick can reach the open dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only a modal form of type T counts; until one is open the tick returns and tries
                // again 50 ms later.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // The timer stops first so that a later tick cannot answer a second dialog.
                timer.Stop();
                fill(dialog);
                Field<Button>(dialog, okButton).PerformClick();
            };
            timer.Start();
            // The timer is disposed whether show returns or throws, so it cannot answer a later
            // test's dialog.
            try { return show(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void SetOverlayValueOperationCarriesTheNameAndValueFromItsDialogToTheEncoder()
        {
            ControlsTests.EnsureLanguage();
            var updates = new List<string>();
            // The engine logs each UpdateOverlayText call as "name=value" and answers every other
            // call with null.
            IMIEncoder engine = Answering.Create<IMIEncoder>((m, a) => { if (m == "UpdateOverlayText") updates.Add(a[0] + "=" + a[1]); return null; });
            IIngestEncoder encoder = Answering.Create<IIngestEncoder>((m, a) => m == "get_EncoderPlugin" ? engine : null);

            var plugin = new SetOverlayValuePlugin { Encoder = encoder };
            // CreateNew shows the dialog, and the answer sets the item "Title" to "Live: news".
            // The returned operation carries the plug-in's fixed name.
            MI2PluginOperation op = Answer<FrmSetOverlayOperation, MI2PluginOperation>(plugin.CreateNew, "okButton", d => { d.OverlayItemName = "Title"; d.OverlayItemValue = "Live: news"; });
            Assert.Equal("Set Overlay value", op.Name);

            string shownName = null, shownValue = null;
            // Edit must show the stored name and value, then take the new value "Replay"; it
            // returns true here.
            Assert.True(Answer<FrmSetOverlayOperation, bool>(() => plugin.Edit(op), "okButton", d => { shownName = d.OverlayItemName; shownValue = d.OverlayItemValue; d.OverlayItemValue = "Replay"; }));
            Assert.Equal("Title", shownName);
            Assert.Equal("Live: news", shownValue);

            Assert.Equal(PluginOperationResult.Succeeded, plugin.Run(op.Data));
            // Exactly one update, with the kept name and the edited value, shows that Run read
            // both from the stored data.
            Assert.Equal(new[] { "Title=Replay" }, updates.ToArray());
        }

        [Fact]
        public void SetOverlayValueOperationWithoutAnOverlayNameIsAParameterError()
        {
            var plugin = new SetOverlayValuePlugin();
            Assert.Equal(PluginOperationResult.ParameterError, plugin.Run(null));
            // Null data is refused, and so is data whose name before the '\a' separator is empty;
            // neither case needs an encoder, and this plug-in has none.
            Assert.Equal(PluginOperationResult.ParameterError, plugin.Run(System.Text.Encoding.UTF8.GetBytes("\avalue")));
        }
    
        [Fact]
        public void ExternalApplicationOperationStoredWithOnlyItsPathOpensForEditingAndRuns()
        {
            ControlsTests.EnsureLanguage();
            var plugin = new ExternalAppLauncher.ExternalAppLauncherPlugin();
            // This data holds only a path, with no '\a' separators for the other fields.
            var op = new MI2PluginOperation { Data = System.Text.Encoding.UTF8.GetBytes("/bin/true") };

            string shownPath = null, shownArguments = null;
            Assert.True(Answer<FrmExternalAppOperation, bool>(() => plugin.Edit(op), "buttonOK", d =>
            {
                shownPath = Field<TextBox>(d, "textPath").Text;
                shownArguments = Field<TextBox>(d, "textArguments").Text;
            }));
            Assert.Equal("/bin/true", shownPath);
            Assert.Equal("", shownArguments);
            // Accepting the dialog rewrites the data with every field, empty ones included: the
            // path, '\a', the empty arguments, '\a', and an empty last field.
            Assert.Equal("/bin/true\a\a", System.Text.Encoding.UTF8.GetString(op.Data));
            Assert.Equal(PluginOperationResult.Succeeded, plugin.Run(op.Data));
        }

        [Fact]
        public void FolderWatcherStartedFromItsSettingsPanelCopiesADroppedFileByItsRuleAndRecordsIt()
        {
            ControlsTests.EnsureLanguage();
            // Texts that show the details they are given (the folder watcher reports through them).
            IObmenoLanguageProvider language = Answering.Create<IObmenoLanguageProvider>((m, a) => m == "GetStatement" ? "{0}" : null);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string input = Directory.CreateDirectory(Path.Combine(folder, "in")).FullName;
            string output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            // The program folder is process-wide, so it is set only when no other test has set it
            // yet.
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = Path.GetTempPath();
            Directory.CreateDirectory(ModuleSettings.AppDataFolder);

            // The start's objects, as it joins them, and the services the folder watcher looks up.
            var hub = new EventHub();
            var messages = new List<string>();
            // Every message the program would show is recorded and answered OK. The test later
            // requires none, so any reported error fails it.
            IMessageBox box = Answering.Create<IMessageBox>((m, a) => { messages.Add(string.Join(" ", a)); return DialogResult.OK; });
            IUserInterfaceService ui = Answering.Create<IUserInterfaceService>((m, a) => m == "get_MessageBox" ? box : null);
            // The database and the repositories need each other, so these providers start empty
            // and are filled once both exist.
            var reportsProvider = new Provider<IReportRepository>();
            var filesProvider = new Provider<IFileRepository>();
            var db = new SQLiteDatabase(new Provider<IObmenoLanguageProvider>(language), reportsProvider, filesProvider, hub);
            // The database file goes in the test folder; the second path is the Database folder
            // beside the test binaries.
            Assert.True(db.Open(Path.Combine(folder, "ingest.db"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database")));
            var reports = new ReportRepository(db);
            var files = new FileRepository(db);
            Providers.Fill<IReportRepository>(reportsProvider, reports);
            Providers.Fill<IFileRepository>(filesProvider, files);
            // The manager and encoder-factory providers are filled below in the same way, after
            // the objects that take them are built.
            var managerProvider = new Provider<IIngestManager>();
            var encodersProvider = new Provider<IIngestEncoderFactory>();
            var uiProvider = new Provider<IUserInterfaceService>(ui);
            var lang = new Provider<IObmenoLanguageProvider>(language);
            var rep = new Provider<IReportRepository>(reports);
            var profiles = new DefaultIngestProfileFactory(language, reports, files, managerProvider, encodersProvider, hub,
                new Provider<IMtsIndexManager>(), new Provider<IMtsSafeCopyManager>(), new Provider<ISequentialFillService>(), uiProvider, new FileFormatHelperFactory());
            var encoders = new DefaultIngestEncoderFactory(language, profiles, new DefaultCaptureSchedulerFactory(managerProvider, lang, rep),
                new DefaultBatchCapturerFactory(lang, rep, uiProvider), new DefaultBatchRecorderFactory(lang, rep, uiProvider), hub, managerProvider, rep, filesProvider, uiProvider);
            Providers.Fill<IIngestEncoderFactory>(encodersProvider, encoders);
            var manager = new UnlicensedManager(language, reports, files, ui, encoders, hub);
            Providers.Fill<IIngestManager>(managerProvider, manager);
            manager.ApplicationSettings = new ApplicationSettings();
            manager.ProjectSettings = new ProjectSettings();
            // The services the watcher looks up, taken out again afterwards: the locator is shared
            // by the other tests of this process, whose own registrations stay as they were.
            var services = (Dictionary<Type, object>)typeof(ServiceLocator).GetField("m_Services", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Only types that are not yet registered are added, so removing exactly these in
            // finally leaves other tests' registrations untouched.
            var added = new Dictionary<Type, object> { { typeof(IUserInterfaceService), ui }, { typeof(IFileRepository), files }, { typeof(IIngestManager), manager }, { typeof(IIngestEncoderFactory), encoders } }
                .Where(s => !services.ContainsKey(s.Key)).ToList();
            added.ForEach(s => services.Add(s.Key, s.Value));

            // A watcher of the project: the input folder, .avi files, a DV profile, and the rule
            // that copies .mxf and .avi files straight to the output folder.
            var watcher = new MtsFolderWatcherSettings();
            watcher.General.Name = "Inbox";
            watcher.General.Directories = new[] { input };
            watcher.SourceFiles.FilterByExtension = true;
            watcher.SourceFiles.AcceptedExtensions = new[] { "avi" };
            var profile = new MI2EncoderProfileSettings
            {
                Compression = new MI2EncoderCompressionSettings { Name = "DV", CategoryName = "DV", Format = (int)_MIFormat.Format_DV, DV = new MI2DVSettings() },
                Output = new MI2OutputSettings { Filename = "Clip", LimitFile = true, Duration = 1, LimitRecordNumber = true, MaxRecords = 1 },
                Filters = new FilterSettings(),
            };
            profile.Output.Folder.Folder = output;
            watcher.Transcode.Profiles = new[] { profile };
            watcher.DirectCopy.EnableDirectCopy = true;
            watcher.DirectCopy.CheckExtension = true;
            watcher.DirectCopy.FileExtensions = new[] { "mxf", "avi" };
            watcher.DirectCopy.TargetDirectories = new[] { output };
            manager.ProjectSettings.Watchers = new[] { watcher };

            // The main window is the manager's invoker in the program; here a control of this thread.
            var invoker = new Control();
            invoker.CreateControl();
            manager.Invoker = invoker;
            // The manager window opens only for the licensed ingest profile.
            Assert.Throws<Exception>(() => new FrmFolderWatcherManager(manager, language, reports, files, ui, encoders));
            // Behind it, the watchers and the settings panel it hosts for each, as it builds them.
            var watchers = new MtsFolderWatcherManager(manager, language, reports, ui);
            // One folder watcher is built per settings entry, so index 0 is "Inbox".
            watchers.CreateWatchers(manager.ProjectSettings.Watchers);
            var panel = new Engine.Forms.FrmMI2FolderWatcher2(watchers.FolderWatchers[0], language, manager, encoders, ui);
            try
            {
                panel.StartWatcher();
                Assert.Equal(MI2FolderWatcherState.Running, watchers.FolderWatchers[0].State);
                // Starting applies the panel's settings: the rule's extensions come back as they were.
                Assert.Equal(new[] { "mxf", "avi" }, watchers.FolderWatchers[0].Settings.DirectCopy.FileExtensions);
                // The file is written only after the watcher is running, so it arrives as a new
                // file in the input folder.
                File.WriteAllText(Path.Combine(input, "news.avi"), "clip");

                string clip = Path.Combine(input, "news.avi");
                int result = 0;
                // Waits up to 300 × 100 ms = 30 s, pumping messages for the invoker, until the
                // file repository knows the clip by path and size. result keeps the last out
                // value.
                for (int i = 0; i < 300 && !files.FW_IsFileExists(clip, new FileInfo(clip).Length, out result); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                Assert.Empty(messages);
                Assert.Equal(1, result);
                // news.avi matches the rule's extensions, so it is copied unchanged, under its own
                // name, to the output folder.
                Assert.Equal("clip", File.ReadAllText(Path.Combine(output, "news.avi")));
            }
            finally
            {
                // This cleanup runs even when an assert fails: the lent services leave the shared
                // locator and the invoker control is freed.
                watchers.Dispose();
                panel.Dispose();
                manager.Suicide();
                added.ForEach(s => services.Remove(s.Key));
                invoker.Dispose();
            }
        }
    }
}
