using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Engine;
using Engine.Security;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using IngestCommands;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>The program's start and the command router of its main window.</summary>
    public class StartTests
    {
        // The start as README gives it: SyvoRix.exe as its own process, in a copy of the program's
        // folder. Before the main window it points the database at Database/Ingest.db and, the file
        // being missing, creates it from the schema beside it. (The main window itself is not
        // reached here: its usage tracker reads a registry key that is a hidden string.)
        [Fact]
        public void TheStartCreatesTheDatabaseFromItsSchemaInTheProgramsFolder()
        {
            string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "002_Engine", "bin",
                new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48"));
            string folder = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            foreach (string dir in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(folder + dir.Substring(source.Length));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                File.Copy(file, folder + file.Substring(source.Length));
            string db = Path.Combine(folder, "Database", "Ingest.db");
            File.Delete(db);

            var start = new ProcessStartInfo("mono", "SyvoRix.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
            {
                if (!program.WaitForExit(60000))
                    program.Kill();
                program.WaitForExit();
            }

            string schema = File.ReadAllText(Path.Combine(folder, "Database", "Create.sql"));
            var tables = Regex.Matches(schema, @"CREATE TABLE (\w+)", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value.ToUpperInvariant()).ToList();
            var created = new List<string>();
            using (var connection = new SQLiteConnection("Data Source=" + db))
            {
                connection.Open();
                using (var reader = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection).ExecuteReader())
                    while (reader.Read())
                        created.Add(reader.GetString(0).ToUpperInvariant());
            }
            Assert.NotEmpty(tables);
            Assert.All(tables, t => Assert.Contains(t, created));
        }

        // A menu, toolbar or hotkey command "Group.Action" reaches the manager through the router,
        // behind the security controller; an unknown or one-part command reaches nothing.
        [Fact]
        public void ACommandStringReachesItsHandlerThroughTheRouter()
        {
            var calls = new List<string>();
            IIngestManager manager = Answering.Create<IIngestManager>((m, a) => { calls.Add(m); return m == "StartAll" ? (object)true : null; });
            // The locator is shared by the other tests of this process: theirs are put back afterwards.
            var services = (Dictionary<Type, object>)typeof(ServiceLocator).GetField("m_Services", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var saved = new Dictionary<Type, object>(services);
            services[typeof(IIngestManager)] = manager;
            services[typeof(ISecurityController)] = new MISecurity(null, new Provider<IUserInterfaceService>());
            if (!services.ContainsKey(typeof(IObmenoLanguageProvider)))
                services[typeof(IObmenoLanguageProvider)] = new EchoLanguage();
            try
            {
                Assert.True(CommandRouter.ExecuteCommand("Control.StartAll"));
                Assert.True(CommandRouter.ExecuteCommand("Control.StopAll"));
                Assert.Equal(new[] { "StartAll", "StopAll" }, calls);

                Assert.False(CommandRouter.ExecuteCommand("Control.Nothing"));
                Assert.False(CommandRouter.ExecuteCommand("Control"));
                Assert.Equal(2, calls.Count);
            }
            finally
            {
                services.Clear();
                foreach (var s in saved)
                    services.Add(s.Key, s.Value);
            }
        }
    }
}
