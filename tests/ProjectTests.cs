using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Security;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.RemoteControl.Agent;
using Ingest.Services.UI;
using IngestCommands;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>Projects: the start-up project, the Agent pipe's save and open, and the File menu's commands.</summary>
    public class ProjectTests
    {
        static DefaultIngestEncoderFactory Encoders(IObmenoLanguageProvider language, IUserInterfaceService ui) =>
            new DefaultIngestEncoderFactory(language, null, null, null, null, new EventHub(), new Provider<IIngestManager>(),
                new Provider<IReportRepository>(new ListReports()), new Provider<IFileRepository>(), new Provider<IUserInterfaceService>(ui));

        // A start as Program.Main makes it: the licensed manager with the settings file's settings
        // (or the defaults).
        static Manager Start(IObmenoLanguageProvider language, IUserInterfaceService ui)
        {
            var manager = new EncoderManagement.EncoderManager(language, new ListReports(), null, ui, Encoders(language, ui), new EventHub());
            manager.ApplicationSettings = ApplicationSettings.LoadFromFile(ModuleSettings.ApplicationSettingsFile) ?? new ApplicationSettings();
            return manager;
        }

        // A later start with the default option has an empty project. A monitoring client on the
        // Agent pipe has it saved by name and opened; File → Save writes it again; Close and New
        // leave an empty project, and Open reaches its dialog (which refuses the hidden filter).
        // The next start lists the project as recent and opens it from the command line, and
        // with the last-project option by itself.
        [Fact]
        public void AProjectSavedThroughTheAgentIsSavedOpenedAndListedByTheProgram()
        {
            // The locator, program folder and version are shared by the other tests of this
            // process: theirs are put back afterwards.
            var locator = new SavedServices();
            var services = locator.Services;
            string oldFolder = ModuleSettings.SyvoRixAppFolder, oldVersion = ElnenorIngestSettings.Version;
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "projects-" + Guid.NewGuid().ToString("N"))).FullName;
            string project = Path.Combine(folder, "Project1.mip");
            ModuleSettings.SyvoRixAppFolder = folder;
            Directory.CreateDirectory(ModuleSettings.AppDataFolder);
            // The program's version and language, as the start takes them.
            ElnenorIngestSettings.Version = FileVersionInfo.GetVersionInfo(typeof(Manager).Assembly.Location).ProductVersion;
            var language = new ObmenoMultiLanguage(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages"), "Languages.dat");
            language.LoadLanguage(language.Languages[0].Code);
            var shown = new List<string>();
            IMessageBox box = Answering.Create<IMessageBox>((m, a) => { shown.Add((string)a[0]); return DialogResult.Yes; });
            IUserInterfaceService ui = Answering.Create<IUserInterfaceService>((m, a) => m == "get_MessageBox" ? box : null);
            services[typeof(IObmenoLanguageProvider)] = language;
            services[typeof(IReportRepository)] = new ListReports();
            services[typeof(ISecurityController)] = new MISecurity(null, new Provider<IUserInterfaceService>(ui));
            IngestWatcherService agent = null;
            var client = new ObmenoNamedPipe("ZalviriaIngestWatcherDataPipe", false);
            try
            {
                Manager first = Start(language, ui);
                first.ApplicationSettings.General.DefaultProjectFolder = folder;
                Assert.False(first.PrepareInitialProject());
                Manager manager = Start(language, ui);
                Assert.True(manager.PrepareInitialProject());
                Assert.Null(manager.ProjectSettings.Filename);
                services[typeof(IIngestManager)] = manager;

                agent = new IngestWatcherService(language, new ListReports(), null, manager, new EventHub(), Encoders(language, ui));
                Assert.True(agent.Run());
                var block = new StringBuilder();
                string reply = null;
                client.DataReceived += (s, e) =>
                {
                    block.AppendLine(e.Message);
                    if (!e.Message.EndsWith(MI2WatcherMessageItem.CMD_END))
                        return;
                    if (block.ToString().Contains("RID=\"1\""))
                        reply = block.ToString().Trim();
                    block.Clear();
                };
                Assert.True(client.Open());
                Thread.Sleep(1000); // the agent takes the connection on its pipe thread
                var prms = new CommandParameterList();
                prms.ParameterList.Add(new CommandParameter("SaveProject", "True"));
                prms.ParameterList.Add(new CommandParameter("ProjectName", project));
                client.WriteLine(RemoteControlTests.OneLine(new MI2WatcherMessageItem { ID = "1", MessageType = MI2WatcherMessageType.Command,
                    CommandType = MI2WatcherMessageItem.COMMAND_PROJECT_LOAD, ContentType = MI2WatcherMessageItem.COMMANDPARAMETERS, Content = prms }));
                // The agent opens the project on the thread that started it.
                for (int i = 0; i < 100 && reply == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                Assert.NotNull(reply);
                string xml = reply.Substring(MI2WatcherMessageItem.CMD_BEGIN.Length, reply.Length - MI2WatcherMessageItem.CMD_BEGIN.Length - MI2WatcherMessageItem.CMD_END.Length);
                var answer = (MI2WatcherMessageItem)ObmenoSerializationHelper.DeserializeXML(xml.TrimStart('\uFEFF'), typeof(MI2WatcherMessageItem), false);
                Assert.Equal(1, ((CommandExecutionResult)answer.Content).Result);
                Assert.Equal(project, manager.ProjectSettings.Filename);

                File.Delete(project);
                Assert.True(CommandRouter.ExecuteCommand("File.Save"));
                Assert.True(File.Exists(project));
                Assert.True(CommandRouter.ExecuteCommand("File.CloseProject"));
                Assert.Null(manager.ProjectSettings.Filename);
                Assert.True(CommandRouter.ExecuteCommand("File.New"));
                Assert.Null(manager.ProjectSettings.Filename);
                Assert.Equal(2, shown.Count); // each asked first
                Assert.Throws<ArgumentException>(() => CommandRouter.ExecuteCommand("File.Open"));

                Manager next = Start(language, ui);
                Assert.Equal(new[] { project }, next.RecentProjects.ToList());
                next.LoadProjectOrCreateDefault(project);
                Assert.Equal(project, next.ProjectSettings.Filename);
                next.ApplicationSettings.General.InitialProjectOp = MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.LastProject;
                Assert.True(next.ApplicationSettings.Save(ModuleSettings.ApplicationSettingsFile));
                Manager last = Start(language, ui);
                Assert.True(last.PrepareInitialProject());
                Assert.Equal(project, last.ProjectSettings.Filename);
            }
            finally
            {
                client.Close();
                agent?.Stop();
                locator.Dispose();
                if (oldFolder != null)
                    ModuleSettings.SyvoRixAppFolder = oldFolder;
                ElnenorIngestSettings.Version = oldVersion;
            }
        }
    }
}
