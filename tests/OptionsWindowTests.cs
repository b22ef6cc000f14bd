/*
 * Drives the real Tools → Options window the way a user does, inside a throwaway program folder.
 * InANewProgramFolder clears the shared service locator and points the program folder at a new
 * temp folder holding the shipped hotkey file. It then registers the program's parts through
 * StartTheProgramsParts, runs the test, and puts the old services and folder back.
 * ShowEveryPageThenPress opens the window through CommandRouter and uses a timer on the message
 * loop to walk every page, make a change and press a button, returning faults as strings. The
 * tests then read Settings.xml or the hotkey file back from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
using Ingest.Services.Indexer;
using Ingest.Services.Maintanence;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;
using Ingest.Services.Transfer;
using Ingest.Services.UI;
using IngestCommands;
using MI2Database;
using SyvoRix.Forms;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>Tools → Options, the application settings window.</summary>
    [Collection("IngestUI")]
    public class OptionsWindowTests
    {
        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null, so the
        /// call throws and the test fails.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// The program's parts that the options window and its pages look up, made and registered
        /// as Program.Main makes them (its services are not run), and the pages its own plug-in
        /// module registers.
        /// </summary>
        static void StartTheProgramsParts()
        {
            // The settings are made in memory with the hotkey file from the program folder, so
            // InANewProgramFolder must copy that file there first.
            ApplicationSettings settings = new ApplicationSettings();
            settings.HotkeySettings = MI2HotkeySettings.LoadFromFile(ModuleSettings.HotkeySettingsFile);
            var language = new ObmenoMultiLanguage(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages"), "Languages.dat");
            // Loads the first language listed in the build's Languages folder.
            language.LoadLanguage(language.Languages[0].Code);
            ServiceLocator.RegisterService<IObmenoLanguageProvider>(language);
            var eventHub = new EventHub();
            ServiceLocator.RegisterService<IEventHub>(eventHub);
            // Parts made later are passed as Provider<T> of their interface, while parts already
            // made, such as the event hub, are passed directly.
            var db = new SQLiteDatabase(new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>(), new Provider<IFileRepository>(), eventHub);
            // The database file lives in the program folder, so each test folder gets a database
            // of its own.
            db.Open(Path.Combine(ModuleSettings.SyvoRixAppFolder, "Ingest.db"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database"));
            var reports = new ReportRepository(db);
            var files = new FileRepository(db);
            ServiceLocator.RegisterService<IDatabase>(db);
            ServiceLocator.RegisterService<IReportRepository>(reports);
            ServiceLocator.RegisterService<IFileRepository>(files);
            var profiles = new DefaultIngestProfileFactory(language, reports, files, new Provider<IIngestManager>(), new Provider<IIngestEncoderFactory>(), eventHub,
                new Provider<IMtsIndexManager>(), new Provider<IMtsSafeCopyManager>(), new Provider<ISequentialFillService>(), new Provider<IUserInterfaceService>(), new FileFormatHelperFactory());
            var encoderFactory = new DefaultIngestEncoderFactory(language, profiles,
                new DefaultCaptureSchedulerFactory(new Provider<IIngestManager>(), new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>()),
                new DefaultBatchCapturerFactory(new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>(), new Provider<IUserInterfaceService>()),
                new DefaultBatchRecorderFactory(new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>(), new Provider<IUserInterfaceService>()),
                eventHub, new Provider<IIngestManager>(), new Provider<IReportRepository>(), new Provider<IFileRepository>(), new Provider<IUserInterfaceService>());
            ServiceLocator.RegisterService<IIngestEncoderFactory>(encoderFactory);
            // Security, the alerters and the other services each take their own section of the
            // same settings object.
            ServiceLocator.RegisterService<ISecurityController>(new MISecurity(settings.SecuritySettings, new Provider<IUserInterfaceService>()));
            var ui = new IngestUserInterface(new WindowsFormsSynchronizationContext(), language, new Provider<IIngestManager>(), new Provider<IIngestEncoderFactory>(), new Provider<ISecurityController>());
            ServiceLocator.RegisterService<IUserInterfaceService>(ui);
            var manager = new EncoderManagement.EncoderManager(language, reports, files, ui, encoderFactory, eventHub) { ApplicationSettings = settings };
            ServiceLocator.RegisterService<IIngestManager>(manager);
            var plugins = new MI2PluginManager(new ObmenoServiceLocator());
            ServiceLocator.RegisterService<IPluginHost>(plugins);
            var fileSystems = new FileSystemFactory();
            fileSystems.RegisterType(new FileSystemProviders.WindowsFileSystemType());
            ServiceLocator.RegisterService<IFileSystemFactory>(fileSystems);
            ServiceLocator.RegisterService<IEmailAlerter>(new EmailAlerter(settings.EmailSettings, language, reports, eventHub));
            ServiceLocator.RegisterService<ISoundAlerter>(new SoundAlerter(settings.SoundAlertSettings));
            ServiceLocator.RegisterService<IDiskAwakerService>(new DiskAwakerService(settings.DiskWakeUp, language, reports));
            ServiceLocator.RegisterService<IMtsIndexManager>(new ObmenoIndexManager(settings.IndexSettings, language, reports, files, eventHub));
            ServiceLocator.RegisterService<IMtsSafeCopyManager>(new ObmenoSafeCopyManager(settings.SafeCopySettings, language, reports, files, manager, eventHub));
            ServiceLocator.RegisterService<ISequentialFillService>(new SequentialFillManager(settings.SequentialFillSettings, language, reports, manager));
            ServiceLocator.RegisterService<IMtsMaintanenceService>(new ObmenoMaintanenceService(settings.DatabaseOptions, language, reports, files, db));
            // The plug-in module is loaded after every service is registered, and it registers the
            // pages the options window lists.
            plugins.LoadModule(new SyvoRix.Plugin.PluginModule());
        }

        /// <summary>
        /// Opens Tools → Options through the router, as the menu does, shows each page of its list
        /// in turn, makes the change and presses the button. Returns what went wrong: a page that
        /// threw, a message shown, a window that stayed open.
        /// </summary>
        static List<string> ShowEveryPageThenPress(string button, Action<ListBox, Control> change, List<string> shown)
        {
            var faults = new List<string>();
            // Each timer tick handles one step. Steps below the page count select that page, the
            // step equal to the count makes the change and presses the button, and any later step
            // means the window stayed open. With three pages, ticks 0 to 2 show pages, tick 3
            // presses, and tick 4 only acts if the window did not close.
            int step = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var options = Application.OpenForms.OfType<FrmExtensibleSettings>().FirstOrDefault();
                // Any other modal form, such as a message box, counts as a fault and is closed so
                // the walk can go on.
                foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != options).ToList())
                {
                    faults.Add("shown: " + other.Text);
                    other.Close();
                }
                // Ticks that run before the window opens do nothing and do not advance the step.
                if (options == null)
                    return;
                var list = Field<ListBox>(options, "lbMenu");
                var panel = Field<Control>(options, "pnlControls");
                try
                {
                    if (step < list.Items.Count)
                    {
                        list.SelectedIndex = step;
                        // Records the type of the page that the selection put in the panel;
                        // callers count distinct names to check that every page showed.
                        shown.Add(panel.Controls[0].GetType().Name);
                    }
                    else
                    {
                        if (step > list.Items.Count)
                            faults.Add("still open");
                        change(list, panel);
                        // A window still open after the press is closed with Cancel.
                        string press = step > list.Items.Count ? "cmdCancel" : button;
                        // BeginInvoke runs the click after this tick returns, so the window does
                        // not close from inside the timer handler.
                        options.BeginInvoke(new Action(Field<Button>(options, press).PerformClick));
                    }
                }
                catch (Exception ex)
                {
                    // Math.Min keeps the index in range when the fault comes after the last page.
                    faults.Add(list.Items[Math.Min(step, list.Items.Count - 1)] + ": " + ex);
                }
                step++;
            };
            timer.Start();
            // The timer must keep ticking while the command runs, so it is disposed only after
            // ExecuteCommand returns.
            try { Assert.True(CommandRouter.ExecuteCommand("ToolsMenu.ApplicationOptions")); }
            finally { timer.Dispose(); }
            return faults;
        }

        /// <summary>
        /// Selects the first page and sets its RAM limit control, so it relies on the first page
        /// holding that control.
        /// </summary>
        static Action<ListBox, Control> SetRamLimit(int value) => (list, panel) =>
        {
            list.SelectedIndex = 0;
            Field<NumericUpDown>(panel.Controls[0], "numRamLmit").Value = value;
        };

        /// <summary>
        /// Runs the test in a new program folder holding the hotkey file the build ships, with the
        /// program's parts started. The locator and the program folder are shared by the other
        /// tests of this process: theirs are put back afterwards.
        /// </summary>
        static void InANewProgramFolder(Action test)
        {
            var locator = new SavedServices();
            // The program folder is static state shared by the whole process, so the old value is
            // kept for restoring.
            string savedFolder = ModuleSettings.SyvoRixAppFolder;
            // Cleared so that StartTheProgramsParts can register each service fresh.
            locator.Services.Clear();
            try
            {
                ModuleSettings.SyvoRixAppFolder = Path.Combine(Path.GetTempPath(), "options-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(ModuleSettings.AppDataFolder);
                // The shipped hotkey file is copied in before the parts start, because
                // StartTheProgramsParts loads it.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "APPDATA", "Hotkeys.xml"), ModuleSettings.HotkeySettingsFile);
                StartTheProgramsParts();
                test();
            }
            finally
            {
                locator.Dispose();
                // The folder is put back only when one was set before.
                if (savedFolder != null)
                    ModuleSettings.SyvoRixAppFolder = savedFolder;
            }
        }

        // Every page of the list opens; OK writes the changed value to Settings.xml in the
        // program's folder, where the next start reads it, and Cancel leaves the file as it was.
        [Fact]
        public void OptionsWindowOpensEveryPageAndOkWritesTheChangeToSettingsXml()
        {
            InANewProgramFolder(() =>
            {
                string file = ModuleSettings.ApplicationSettingsFile;
                // The first start writes the settings file (Manager.PrepareInitialProject).
                Assert.True(ServiceLocator.GetService<IIngestManager>().ApplicationSettings.Save(file));
                byte[] first = File.ReadAllBytes(file);
                // The number of pages registered with the window manager must match the number of
                // distinct page types shown.
                int pages = ServiceLocator.GetService<IApplicationSettingsWindowManager>().RegisteredPages.Count;

                var shown = new List<string>();
                // Cancel must report no faults and leave the file byte for byte as it was, even
                // though the RAM limit was changed to 61.
                Assert.Empty(ShowEveryPageThenPress("cmdCancel", SetRamLimit(61), shown));
                Assert.Equal(pages, shown.Distinct().Count());
                Assert.Equal(first, File.ReadAllBytes(file));

                Assert.Empty(ShowEveryPageThenPress("cmdOK", SetRamLimit(61), new List<string>()));
                // After OK, the value is read back through a fresh load of the file.
                Assert.Equal(61, ApplicationSettings.LoadFromFile(file).General.RamLimit);
            });
        }

        // The options window and the encoder settings window label OK and Cancel with the
        // language's General statements.
        [Fact]
        public void SettingsWindowsTakeOkAndCancelFromTheLanguage()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // A one-language folder whose General package gives its own words for OK and Cancel,
            // so the buttons can only show those words if they read them from the language.
            File.WriteAllText(Path.Combine(dir, "Languages.dat"), "<LanguageList><Language Code=\"de\" Name=\"Deutsch\" File=\"de.lng\"/></LanguageList>");
            File.WriteAllText(Path.Combine(dir, "de.lng"), "<Language Code=\"de\"><Packages><Package Key=\"General\" Name=\"\" Description=\"\">" +
                "<Item Key=\"OK\" Value=\"Annehmen\"/><Item Key=\"Cancel\" Value=\"Abbrechen\"/></Package></Packages></Language>");
            var language = new ObmenoMultiLanguage(dir, "Languages.dat");
            language.LoadLanguage("de");
            using (var options = new FrmExtensibleSettings(language, null, null))
            using (var encoder = new Engine.Forms.Settings.FrmMI2Settings(language, null, null))
            {
                // Reload is called on the options window only; the encoder window is checked as
                // constructed.
                options.Reload();
                foreach (Form window in new Form[] { options, encoder })
                {
                    Assert.Equal("Annehmen", Field<Button>(window, "cmdOK").Text);
                    Assert.Equal("Abbrechen", Field<Button>(window, "cmdCancel").Text);
                }
            }
        }

        // On the Hotkeys page, unticking the enable box and pressing OK closes the window and
        // writes the hotkey file the next start loads, with hotkeys disabled.
        [Fact]
        public void HotkeysPageOkWritesTheEnableBoxToTheHotkeyFile()
        {
            InANewProgramFolder(() =>
            {
                // The shipped hotkey file starts with hotkeys enabled, so a false value afterwards
                // shows that OK wrote the file.
                Assert.True(MI2HotkeySettings.LoadFromFile(ModuleSettings.HotkeySettingsFile).IsEnabled);
                var shown = new List<string>();
                Assert.Empty(ShowEveryPageThenPress("cmdOK", (list, panel) =>
                {
                    // shown already holds every page type when change runs, because the change
                    // step follows the page walk, so its index gives the hotkey page's position in
                    // the list.
                    list.SelectedIndex = shown.IndexOf(nameof(Engine.Forms.Settings.FrmHotkeySettings));
                    Field<CheckBox>(panel.Controls[0], "m_CBox_Enable").Checked = false;
                }, shown));
                Assert.False(MI2HotkeySettings.LoadFromFile(ModuleSettings.HotkeySettingsFile).IsEnabled);
            });
        }
    }
}
