/*
 * Drives the ingest engine in-process. Start wires a SQLite database, report and file
 * repositories, profile and encoder factories and an UnlicensedManager around one EventHub, and
 * each test builds its own engine in a fresh temporary folder. Tests subscribe to the hub before
 * acting and drive encoders through Run, Pause, Split and Stop. Because files end on other
 * threads, they then poll with WaitFor until the expected count of PostProfileFileEndedEvent
 * arrives. Private members are reached by reflection to check timecode conversion and time-source
 * choice, and every test that starts an engine calls the manager's Suicide in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Elnenor.Ingest.Db;
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Settings;
using Engine.Storage;
using Engine.Utility.Language;
using Ingest.Batch.BatchCapture;
using Ingest.Batch.BatchRecord;
using Ingest.Encoding.Formats;
using Ingest.Scheduler;
using Ingest.Services;
using Ingest.Services.Indexer;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;
using Ingest.Services.UI;
using IngestCoreLib;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    // Its encoder raises the process-wide encoder events, which the remote agent's tests listen to.
    [Collection("Encoder events")]
    public class EngineTests
    {
        /// <summary>
        /// Holds what one test needs from a started engine: the manager, the hub every component
        /// publishes on, the file repository and the test's own folder. Inside EngineTests the
        /// simple name Engine finds this nested class before the Engine namespace imported above.
        /// </summary>
        sealed class Engine
        {
            public UnlicensedManager Manager;
            /// <summary>
            /// The one hub is passed to the database, both factories and the manager, so a test's
            /// subscriptions see events from all of them.
            /// </summary>
            public EventHub Hub = new EventHub();
            public FileRepository Files;
            public string Folder;
        }

        // Builds the manager and its factories in the order the start does.
        static Engine Start()
        {
            var e = new Engine();
            // A fresh GUID-named folder per engine keeps each test's database and recorded files
            // apart.
            e.Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The app folder is set only while it is still null, so a value already set in this
            // process is kept.
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = Path.GetTempPath();
            // The app-data folder is made to exist before the database and services below are
            // built.
            Directory.CreateDirectory(ModuleSettings.AppDataFolder);

            // The lambda answers each call by member name. GetStatement gives "{0}", so a
            // formatted statement comes out as just its first value, and every other member gives
            // null.
            IObmenoLanguageProvider language = Answering.Create<IObmenoLanguageProvider>((m, a) => m == "GetStatement" ? "{0}" : null);
            IUserInterfaceService ui = Answering.Create<IUserInterfaceService>((m, a) => null);
            // These providers start empty because the database needs the report and file
            // repositories while those repositories need the database; they are filled once the
            // repositories exist.
            var reportsProvider = new Provider<IReportRepository>();
            var filesProvider = new Provider<IFileRepository>();
            var db = new SQLiteDatabase(new Provider<IObmenoLanguageProvider>(language), reportsProvider, filesProvider, e.Hub);
            // Open takes the database file in the test folder and the Database folder beside the
            // test binaries; a false result fails the test at once.
            Assert.True(db.Open(Path.Combine(e.Folder, "engine.db"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database")));
            var reports = new ReportRepository(db);
            e.Files = new FileRepository(db);
            Providers.Fill<IReportRepository>(reportsProvider, reports);
            Providers.Fill<IFileRepository>(filesProvider, e.Files);

            // The manager and encoder-factory providers break the same kind of cycle: the profile
            // factory takes both before either exists, and they are filled only after the encoder
            // factory and the manager are built below.
            var manager = new Provider<IIngestManager>();
            var encoderFactory = new Provider<IIngestEncoderFactory>();
            var profiles = new DefaultIngestProfileFactory(language, reports, e.Files, manager, encoderFactory, e.Hub,
                new Provider<IMtsIndexManager>(), new Provider<IMtsSafeCopyManager>(), new Provider<ISequentialFillService>(),
                new Provider<IUserInterfaceService>(ui), new FileFormatHelperFactory());
            var lang = new Provider<IObmenoLanguageProvider>(language);
            var rep = new Provider<IReportRepository>(reports);
            var uiProvider = new Provider<IUserInterfaceService>(ui);
            var encoders = new DefaultIngestEncoderFactory(language, profiles,
                new DefaultCaptureSchedulerFactory(manager, lang, rep),
                new DefaultBatchCapturerFactory(lang, rep, uiProvider),
                new DefaultBatchRecorderFactory(lang, rep, uiProvider),
                e.Hub, manager, rep, filesProvider, uiProvider);
            Providers.Fill<IIngestEncoderFactory>(encoderFactory, encoders);

            // The manager is built last because it takes the finished encoder factory. It gets
            // default application and project settings, which tests then change in place, as the
            // rename test does.
            e.Manager = new UnlicensedManager(language, reports, e.Files, ui, encoders, e.Hub);
            Providers.Fill<IIngestManager>(manager, e.Manager);
            e.Manager.ApplicationSettings = new ApplicationSettings();
            e.Manager.ProjectSettings = new ProjectSettings();
            return e;
        }

        /// <summary>
        /// Scans the manager's video sources by index, filling a _MISource for each through
        /// GetVideoSource, and returns the SourceID of the first one whose DisplayName matches. A
        /// name that is not found throws InvalidOperationException carrying that name.
        /// </summary>
        static ushort SourceNamed(IIngestManager manager, string name)
        {
            for (ushort i = 0; i < manager.Sources.VideoSourceCount; i++)
            {
                _MISource source = new _MISource();
                manager.Sources.GetVideoSource(i, ref source);
                if (source.DisplayName == name)
                    return source.SourceID;
            }
            throw new InvalidOperationException(name);
        }

        // Adds the encoder on the stand-in's first SDI input with one DV profile writing into the
        // engine's folder, and returns that profile.
        static IIngestProfile AddDvProfile(Engine e, IIngestEncoder encoder, MI2OutputSettings output)
        {
            // The steps run in the order the first test uses: add, source, prepare, then profile,
            // and each is asserted to succeed.
            e.Manager.AddEncoder(encoder);
            Assert.True(encoder.AddSource(SourceNamed(e.Manager, "SDI Input 1"), null));
            Assert.Equal(0, encoder.Prepare());
            // The folder is overwritten here, so a caller's output settings need carry only the
            // name and limits.
            output.Folder.Folder = e.Folder;
            Assert.True(encoder.AddProfile(new MI2EncoderProfileSettings
            {
                Compression = new MI2EncoderCompressionSettings { Name = "DV", CategoryName = "DV", Format = (int)_MIFormat.Format_DV, DV = new MI2DVSettings() },
                Output = output,
                Filters = new FilterSettings(),
            }));
            // Index 0 is the profile just added to this new encoder.
            IIngestProfile profile = encoder.Profiles[0];
            // This is the same extension tag the first test sets, for the same reason.
            profile.Tags["FileExt"] = ".dv";
            return profile;
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about 10 s, then checks once more, so a condition that
        /// turns true during the last sleep still passes; the caller asserts the result.
        /// </summary>
        static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void EncoderRecordsPausesSplitsAndStopsIntoTheFilesItsOutputNames()
        {
            Engine e = Start();
            // The lists are locked both in the handlers and in the waits, because events may
            // arrive off the test thread.
            var ended = new List<PostProfileFileEndedEvent>();
            var hubStates = new List<MtsEncoderState>();
            var encoderStates = new List<_MIEncoderState>();
            e.Hub.Subscribe<PostProfileFileEndedEvent>(ev => { lock (ended) ended.Add(ev); }, InvokeOption.Blocking);
            e.Hub.Subscribe<EncoderStateEvent>(ev => { lock (hubStates) hubStates.Add(ev.State); }, InvokeOption.Blocking);
            IIngestEncoder encoder = e.Manager.CreateEncoder();
            // The encoder-events instance is process-wide, so the handler keeps only this
            // encoder's states. It is removed in finally so that later tests cannot add to this
            // list.
            EncoderStateHandler onState = (enc, state) => { if (enc == encoder) lock (encoderStates) encoderStates.Add(state); };
            IngestEncoderEvents.Instance.OnEncoderState += onState;
            try
            {
                encoder.Name = "Encoder 1";
                // AddEncoder hands back the instance it added, here the very same object.
                Assert.Same(encoder, e.Manager.AddEncoder(encoder));
                Assert.True(encoder.AddSource(SourceNamed(e.Manager, "SDI Input 1"), null));
                Assert.Equal(0, encoder.Prepare());
                // The property grid's text is the language's format filled with the source's values;
                // a detection event's time-only stamp becomes timecode at the source's 25 fps.
                Assert.Equal("1920", encoder.VideoInformationText);
                // converTC is private, so it is reached by reflection. 308 ms at 25 fps is 7.7
                // frames, which is expected as frame 07 with a trailing semicolon.
                Assert.Equal("13:13:27:07;", typeof(IngestEncoder).GetMethod("converTC", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(encoder, new object[] { "13:13:27:308" }));

                var output = new MI2OutputSettings();
                output.Folder.Folder = e.Folder;
                output.Filename = "Take";
                var profile = new MI2EncoderProfileSettings
                {
                    Compression = new MI2EncoderCompressionSettings { Name = "DV", CategoryName = "DV", Format = (int)_MIFormat.Format_DV, DV = new MI2DVSettings() },
                    Output = output,
                    Filters = new FilterSettings(),
                };
                Assert.True(encoder.AddProfile(profile));
                // The DV plug-in adds its files' extension itself; the engine stand-in writes the
                // name it is given, so the extension comes in as the tag other formats' helpers set.
                encoder.Profiles[0].Tags["FileExt"] = ".dv";

                // The test runs, pauses, runs again, splits and stops, and each command returns 0;
                // the sleeps give the engine time to write between commands. The split ends the
                // first file and the stop ends the second, so two file-ended events are expected.
                Assert.Equal(0, encoder.Run());
                Thread.Sleep(300);
                Assert.Equal(0, encoder.Pause());
                Assert.Equal(0, encoder.Run());
                Thread.Sleep(300);
                Assert.Equal(0, encoder.Split());
                Thread.Sleep(300);
                Assert.Equal(0, encoder.Stop());

                // File ends are published asynchronously, so the test waits for both events before
                // it reads the list.
                Assert.True(WaitFor(() => { lock (ended) return ended.Count == 2; }));
                string[] files = ended.Select(ev => ev.RecordItem.FileName).ToArray();
                // The split file, then the stopped one, named from the output folder and name.
                Assert.Equal(new[] { Path.Combine(e.Folder, "Take.dv"), Path.Combine(e.Folder, "Take_0001.dv") }, files.Select(f => f.Replace('\\', '/')).ToArray());
                Assert.All(files, f => Assert.True(File.Exists(f), f));
                // Each ended file must also be found in the file repository by its path.
                Assert.All(files, f => Assert.NotNull(e.Files.GetRecordByFilePath(f)));
                Assert.True(new FileInfo(files[0]).Length > 0);

                // ES_Prepared is filtered out because Prepare also reports it and its count is not
                // part of the check. The plug-in states then read Runned, Paused, Runned, Stopped,
                // with the split adding no state.
                Assert.Equal(new[] { _MIEncoderState.ES_Runned, _MIEncoderState.ES_Paused, _MIEncoderState.ES_Runned, _MIEncoderState.ES_Stopped },
                    encoderStates.Where(s => s != _MIEncoderState.ES_Prepared).ToArray());
                // The hub sees the same four steps as MtsEncoderState values, with no prepared
                // entry.
                Assert.Equal(new[] { MtsEncoderState.Running, MtsEncoderState.Paused, MtsEncoderState.Running, MtsEncoderState.Stopped }, hubStates.ToArray());
            }
            finally
            {
                IngestEncoderEvents.Instance.OnEncoderState -= onState;
                // The manager's Suicide is called in finally, so it runs even when an assertion
                // throws.
                e.Manager.Suicide();
            }
        }

        // A pause then a stop counts the recorded time once; a manual run after a run limited to a
        // number of files records that number again.
        [Fact]
        public void AStopAfterPauseKeepsTheRecordedTimeAndARunAfterALimitedRunCountsItsFilesAfresh()
        {
            Engine e = Start();
            var ended = new List<PostProfileFileEndedEvent>();
            e.Hub.Subscribe<PostProfileFileEndedEvent>(ev => { lock (ended) ended.Add(ev); }, InvokeOption.Blocking);
            IIngestEncoder encoder = e.Manager.CreateEncoder();
            try
            {
                // Both limits are on, with Duration 1 and MaxRecords 2, and the first run is cut
                // short by the pause and stop below.
                IIngestProfile profile = AddDvProfile(e, encoder, new MI2OutputSettings { Filename = "Take", LimitFile = true, Duration = 1, LimitRecordNumber = true, MaxRecords = 2 });

                Assert.Equal(0, encoder.Run());
                Thread.Sleep(300);
                Assert.Equal(0, encoder.Pause());
                Assert.Equal(0, encoder.Stop());
                // The 300 ms recorded before the pause must show; the 200 ms bound leaves slack
                // for start-up, and the 10 s bound leaves slack for a slow machine.
                Assert.InRange(encoder.TotalRecordDuration, TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(10));
                Assert.True(WaitFor(() => { lock (ended) return ended.Count == 1; }));

                // The limited run of this one file is done; the next run records two files of a second.
                Assert.Equal(0, profile.Run());
                // One event from the stopped run plus two from the profile's own run gives 3.
                Assert.True(WaitFor(() => { lock (ended) return ended.Count == 3; }));
                // The plug-in compression reaching ES_Stopped without a stop call shows the run
                // ended itself once its file limit was reached.
                Assert.True(WaitFor(() => profile.EncoderPluginCompression.CompressionState == _MIEncoderState.ES_Stopped));
            }
            finally
            {
                e.Manager.Suicide();
            }
        }

        // With rename-current-file on, a file whose name format changed while it recorded is moved
        // to the new name at its end, and its record and tags describe the moved file.
        [Fact]
        public void AFileRenamedAtItsEndIsRecordedAndTaggedUnderItsNewName()
        {
            Engine e = Start();
            var ended = new List<PostProfileFileEndedEvent>();
            e.Hub.Subscribe<PostProfileFileEndedEvent>(ev => { lock (ended) ended.Add(ev); }, InvokeOption.Blocking);
            IIngestEncoder encoder = e.Manager.CreateEncoder();
            try
            {
                // The option is turned on in the manager's application settings before recording
                // starts.
                e.Manager.ApplicationSettings.General.RenameCurrentFile = true;
                IIngestProfile profile = AddDvProfile(e, encoder, new MI2OutputSettings { Filename = "Take" });

                Assert.Equal(0, encoder.Run());
                Thread.Sleep(300);
                // The name is changed on the profile's live output settings while the file
                // records, so at the stop the file moves from Take.dv to Scene.dv.
                profile.Output.Settings.Filename = "Scene";
                Assert.Equal(0, encoder.Stop());
                Assert.True(WaitFor(() => { lock (ended) return ended.Count == 1; }));
                Assert.Equal(Path.Combine(e.Folder, "Scene.dv"), ended[0].RecordItem.FileName.Replace('\\', '/'));
                // FolderLength counts the folder plus its separator. For a 20-character folder the
                // separator sits at index 20 and the name starts at 21, which is the value
                // expected here.
                Assert.Equal(e.Folder.Length + 1, ended[0].RecordItem.FolderLength);
                // The tag keeps the bare file name, without the folder.
                Assert.Equal("Scene.dv", profile.Tags["Output.FileName"]);
            }
            finally
            {
                e.Manager.Suicide();
            }
        }

        // Encoders that report no time source leave the synchronised action to the system clock.
        [Fact]
        public void EncodersWithNoTimeSourceAreSynchronisedOnTheSystemClock()
        {
            Engine e = Start();
            try
            {
                // The plug-in answers null to every member and also implements
                // IMIEncoderTimedOperations, so it reports no time source.
                IMIEncoder plugin = Answering.Create<IMIEncoder>((m, a) => null, typeof(IMIEncoderTimedOperations));
                // The ingest encoder answers only its EncoderPlugin getter, returning that
                // plug-in.
                IIngestEncoder encoder = Answering.Create<IIngestEncoder>((m, a) => m == "get_EncoderPlugin" ? plugin : null);
                // getBestTCSourceForAllEncoders is private on Manager. It is invoked on the
                // started manager with the same encoder listed twice.
                MethodInfo best = typeof(Manager).GetMethod("getBestTCSourceForAllEncoders", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(_MIEncoderTimeSourcesFlags.TC_SystemClock, best.Invoke(e.Manager, new object[] { new List<IIngestEncoder> { encoder, encoder } }));
            }
            finally
            {
                e.Manager.Suicide();
            }
        }

        // The TIME tag counts the hours of the day, so a name made at 1 PM differs from one made at 1 AM.
        [Fact]
        public void TheTimeTagTakesTheHourOfTheDay()
        {
            var tags = new Tags(null) { Name = "[TIME]" };
            // 13:05:07 gives 130507, with hours, minutes and seconds in two digits each on a
            // 24-hour clock, so 1 PM reads 13 and not 01.
            Assert.Equal("130507", tags.GetDecodedText(new DateTime(2020, 1, 1, 13, 5, 7)));
        }

        // A name already taken gets the next free number: the third encoder of a name is its (03).
        [Fact]
        public void EncodersAddedUnderOneNameAreNumbered()
        {
            Engine e = Start();
            try
            {
                var names = new List<string>();
                for (int i = 0; i < 3; i++)
                {
                    IIngestEncoder encoder = e.Manager.CreateEncoder();
                    encoder.Name = "Camera";
                    // AddEncoder runs on a task with a 10 s wait, so a call that hangs fails the
                    // test instead of blocking the run.
                    var add = System.Threading.Tasks.Task.Run(() => e.Manager.AddEncoder(encoder));
                    Assert.True(add.Wait(10000));
                    // The name is read after AddEncoder, which renames the encoder in place when
                    // its name is already taken.
                    names.Add(encoder.Name);
                }
                Assert.Equal(new[] { "Camera", "Camera (02)", "Camera (03)" }, names);
            }
            finally
            {
                e.Manager.Suicide();
            }
        }
    }
}
