/*
 * Starts the ingest application: sets up WinForms, loads the settings, the language and the
 * database, then builds each service and registers it in the static ServiceLocator before the main
 * window runs. A part that needs a service not yet created receives a new Provider<T> for that
 * interface, while parts that already exist are passed in directly, so the order of construction
 * matters. Each service gets its slice of the loaded settings and is started only after the others
 * are built. Plug-ins load after all registrations and just before the main window.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Extensibility;
using Engine.Security;
using Engine.Utility;
using Engine.Utility.IO;
using Engine.Utility.Language;
using Ingest.Batch.BatchCapture;
using Ingest.Batch.BatchRecord;
using Ingest.Encoding.Formats;
using Ingest.Scheduler;
using Ingest.Services;
using Ingest.Services.Alerters;
using Ingest.Services.DiskAwaker;
using Ingest.Services.EDIUSEditSupport;
using Ingest.Services.GarbageCollection;
using Ingest.Services.Indexer;
using Ingest.Services.Maintanence;
using Ingest.Services.RemoteControl.Agent;
using Ingest.Services.RemoteControl.SSH;
using Ingest.Services.RemoteControl.Telnet;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;
using Ingest.Services.Transfer;
using Ingest.Services.UI;
using MI2Database;
using SyvoRix.Forms;

namespace SyvoRix
{
    static class Program
    {
        /// <summary>
        /// Creates the program's parts in the order their constructors need them, registers the
        /// services the jobs look up, starts the services as their settings say, loads the plug-ins
        /// and runs the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Must run before any window is created; SetCompatibleTextRenderingDefault throws
            // InvalidOperationException once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string app = Application.StartupPath;
            ModuleSettings.SyvoRixAppFolder = app;
            ElnenorIngestSettings.ApplicationName = Application.ProductName;
            ElnenorIngestSettings.Version = Application.ProductVersion;
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(ModuleSettings.AppDataFolder);
            // When loading returns null, default settings are used instead.
            ApplicationSettings settings = ApplicationSettings.LoadFromFile(ModuleSettings.ApplicationSettingsFile) ?? new ApplicationSettings();
            settings.HotkeySettings = MI2HotkeySettings.LoadFromFile(ModuleSettings.HotkeySettingsFile);

            var language = new ObmenoMultiLanguage(Path.Combine(app, "Languages"), "Languages.dat");
            // Loads the first listed language, so an empty language list throws here.
            language.LoadLanguage(language.Languages[0].Code);
            ServiceLocator.RegisterService<IObmenoLanguageProvider>(language);
            // Events published from worker threads reach the window on the UI thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var eventHub = new EventHub();
            ServiceLocator.RegisterService<IEventHub>(eventHub);

            string dbFolder = Path.Combine(app, "Database");
            // The database receives providers for the language and the two repositories, so it can
            // be built before the repositories that wrap it.
            var db = new SQLiteDatabase(new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>(), new Provider<IFileRepository>(), eventHub);
            db.Open(Path.Combine(dbFolder, "Ingest.db"), dbFolder);
            // StartupTime is stamped before any service starts.
            var reports = new ReportRepository(db) { StartupTime = DateTime.Now };
            var files = new FileRepository(db);
            ServiceLocator.RegisterService<IDatabase>(db);
            ServiceLocator.RegisterService<IReportRepository>(reports);
            ServiceLocator.RegisterService<IFileRepository>(files);

            // The profile factory is built before the manager, the encoder factory and the
            // services it uses, so it receives providers for each of them.
            var profiles = new DefaultIngestProfileFactory(language, reports, files, new Provider<IIngestManager>(), new Provider<IIngestEncoderFactory>(), eventHub,
                new Provider<IMtsIndexManager>(), new Provider<IMtsSafeCopyManager>(), new Provider<ISequentialFillService>(), new Provider<IUserInterfaceService>(), new FileFormatHelperFactory());
            var encoderFactory = new DefaultIngestEncoderFactory(language, profiles,
                new DefaultCaptureSchedulerFactory(new Provider<IIngestManager>(), new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>()),
                new DefaultBatchCapturerFactory(new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>(), new Provider<IUserInterfaceService>()),
                new DefaultBatchRecorderFactory(new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>(), new Provider<IUserInterfaceService>()),
                eventHub, new Provider<IIngestManager>(), new Provider<IReportRepository>(), new Provider<IFileRepository>(), new Provider<IUserInterfaceService>());
            ServiceLocator.RegisterService<IIngestEncoderFactory>(encoderFactory);

            // Security and the user interface reach each other and the manager through providers,
            // because the manager does not exist yet.
            var security = new MISecurity(settings.SecuritySettings, new Provider<IUserInterfaceService>());
            ServiceLocator.RegisterService<ISecurityController>(security);
            // Current is the WinForms context installed above, which lets the user interface post
            // work to the main thread.
            var ui = new IngestUserInterface(SynchronizationContext.Current, language, new Provider<IIngestManager>(), new Provider<IIngestEncoderFactory>(), new Provider<ISecurityController>());
            ServiceLocator.RegisterService<IUserInterfaceService>(ui);
            // The manager takes the UI and the encoder factory directly, so both must be created
            // before it.
            var manager = new EncoderManagement.EncoderManager(language, reports, files, ui, encoderFactory, eventHub);
            manager.ApplicationSettings = settings;
            ServiceLocator.RegisterService<IIngestManager>(manager);
            var plugins = new MI2PluginManager(new ObmenoServiceLocator());
            ServiceLocator.RegisterService<IPluginHost>(plugins);
            var fileSystems = new FileSystemFactory();
            fileSystems.RegisterType(new FileSystemProviders.WindowsFileSystemType());
            fileSystems.RegisterType(new FtpFileSystemRegistration.FtpFileSystemType());
            ServiceLocator.RegisterService<IFileSystemFactory>(fileSystems);

            var email = new EmailAlerter(settings.EmailSettings, language, reports, eventHub);
            ServiceLocator.RegisterService<IEmailAlerter>(email);
            var sound = new SoundAlerter(settings.SoundAlertSettings);
            sound.Initialize(eventHub);
            ServiceLocator.RegisterService<ISoundAlerter>(sound);
            var diskAwaker = new DiskAwakerService(settings.DiskWakeUp, language, reports);
            ServiceLocator.RegisterService<IDiskAwakerService>(diskAwaker);
            var transfer = new FileTransferService(settings.Transfer, language, reports, files, eventHub);
            // The collector takes the transfer service directly; the transfer service itself is
            // not registered in the ServiceLocator.
            var collector = new GarbageCollectionService(settings.GC, language, reports, files, transfer);
            var index = new ObmenoIndexManager(settings.IndexSettings, language, reports, files, eventHub);
            // Initialized before it is registered, unlike the services that are started with Run
            // below.
            index.Initialize();
            ServiceLocator.RegisterService<IMtsIndexManager>(index);
            var safeCopy = new ObmenoSafeCopyManager(settings.SafeCopySettings, language, reports, files, manager, eventHub);
            ServiceLocator.RegisterService<IMtsSafeCopyManager>(safeCopy);
            var sequentialFill = new SequentialFillManager(settings.SequentialFillSettings, language, reports, manager);
            ServiceLocator.RegisterService<ISequentialFillService>(sequentialFill);
            var maintenance = new ObmenoMaintanenceService(settings.DatabaseOptions, language, reports, files, db);
            ServiceLocator.RegisterService<IMtsMaintanenceService>(maintenance);
            // Services start only after every service is built and registered, so they can reach
            // each other as soon as they run.
            transfer.Run();
            collector.Run();
            diskAwaker.Run();
            safeCopy.Run();
            sequentialFill.Run();
            maintenance.Run();
            // These four services are built and started in place, and no reference to them is
            // kept.
            new EDIUSEditSupportImp(eventHub, new Provider<IMtsSafeCopyManager>()).Run();
            new TelnetControlService(settings.RemoteSettings, language, reports, manager).Run();
            new IngestWatcherService(language, reports, files, manager, eventHub, encoderFactory).Run();
            new SSHControlService(settings.SSHSettings, language, reports, manager).Iniialize();

            // The built-in plug-in module loads before the modules found in the plug-ins folder.
            plugins.LoadModule(new SyvoRix.Plugin.PluginModule());
            plugins.LoadAllModules(ModuleSettings.PluginsFolder);
            // Application.Run blocks until the main window closes; the command-line arguments are
            // passed on to it.
            Application.Run(new FrmMain(args, language, reports, files, manager, encoderFactory, ui, security, new Hotkeys.HotkeyManager(settings.HotkeySettings)));
        }
    }
}
