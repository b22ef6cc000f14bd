using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Engine;
using Engine.Security;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using IngestCommands;
using Microsoft.Win32;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>The program's start and the command router of its main window.</summary>
    public class StartTests
    {
        // The start as README gives it: SyvoRix.exe as its own process in the built program's folder,
        // under the test run's display with a window manager. The start creates the missing database
        // from the schema beside it, the usage tracker counts the launch in the per-user registry and
        // the main window writes its layout file as it shows. Closing it through the window manager
        // asks whether to save the project; No ends the program with code 0.
        [Fact]
        public void TheProgramStartsShowsItsMainWindowAndEndsOnNoToSavingTheProject()
        {
            string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "002_Engine", "bin",
                new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48"));
            string db = Path.Combine(folder, "Database", "Ingest.db"), layout = Path.Combine(folder, "Viewsettings.xml");
            File.Delete(db);
            File.Delete(layout);
            int before = Launches();

            var start = new ProcessStartInfo("mono", "SyvoRix.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process wm = Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false }))
            using (Process program = Process.Start(start))
            {
                try
                {
                    // The main window writes its layout file as its bottom panel takes its size.
                    Poll("the layout file", () => File.Exists(layout) ? layout : "");
                    string window = Poll("the main window", ActiveWindow);
                    XDoTool("key alt+F4");
                    // The question takes the focus with Yes chosen; Tab moves to No.
                    Poll("the question", () => { string active = ActiveWindow(); return active != window ? active : ""; });
                    XDoTool("key Tab space");
                    Assert.True(program.WaitForExit(30000));
                    Assert.Equal(0, program.ExitCode);
                }
                finally
                {
                    if (!program.HasExited)
                        program.Kill();
                    wm.Kill();
                }
            }
            Assert.Equal(before + 1, Launches());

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

        // The usage tracker's launch count in the per-user registry. Mono keeps a key's values from
        // its first opening while it stays open, as Registry.GetValue leaves it: read through a key
        // closed afterwards.
        static int Launches()
        {
            string key = Resources2.CryptoHelper.DecryptPayloadText(41700);
            using (RegistryKey tracker = Registry.CurrentUser.OpenSubKey(key.Substring(Registry.CurrentUser.Name.Length + 1)))
                return Convert.ToInt32(tracker?.GetValue(Resources2.CryptoHelper.DecryptPayloadText(41816)));
        }

        // The window the window manager made active, once it has a title (the first may be an
        // untitled one of Mono's that goes at once).
        static string ActiveWindow()
        {
            string window = XDoTool("getactivewindow");
            return window != "" && XDoTool("getwindowname " + window) != "" ? window : "";
        }

        static string XDoTool(string arguments)
        {
            using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output.Split('\n')[0].Trim();
            }
        }

        // The first non-empty answer within a minute.
        static string Poll(string what, Func<string> answer)
        {
            for (var watch = Stopwatch.StartNew(); watch.Elapsed < TimeSpan.FromMinutes(1); Thread.Sleep(500))
            {
                string value = answer();
                if (value != "")
                    return value;
            }
            throw new TimeoutException("No " + what + " within a minute.");
        }

        // A menu, toolbar or hotkey command "Group.Action" reaches the manager through the router,
        // behind the security controller; an unknown or one-part command reaches nothing.
        [Fact]
        public void ACommandStringReachesItsHandlerThroughTheRouter()
        {
            var calls = new List<string>();
            IIngestManager manager = Answering.Create<IIngestManager>((m, a) => { calls.Add(m); return m == "StartAll" ? (object)true : null; });
            // The locator is shared by the other tests of this process: theirs are put back afterwards.
            var locator = new SavedServices();
            var services = locator.Services;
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
                locator.Dispose();
            }
        }
    }
}
