using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine.Extensibility;
using System.Windows.Forms;
using Engine.Utility.IO;
using Engine.Utility.UI;
using Engine.Utility.Language;
using Engine.Security;
using Ingest.Services;
using Ingest.Services.Transfer;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    // Test helper: the program's plug-in manager loading the program's PLUGINS folder, with a
    // file-system factory the plug-in modules register their types with.
    static class ProgramPlugins
    {
        sealed class Locator : IServiceLocator
        {
            readonly Dictionary<Type, object> m_Services = new Dictionary<Type, object>();
            public Locator Add<T>(object service) { m_Services[typeof(T)] = service; return this; }
            public T GetService<T>() => (T)m_Services[typeof(T)];
        }

        public static readonly ListReports Reports = new ListReports();

        public static IFileSystemType Type(string typeName) => Factory.RegisteredTypes.Single(t => t.TypeName == typeName);

        // The type's settings UI holding the given settings; its panel reads the program's language
        // through the service locator.
        public static IGenericSettingsUIProvider SettingsUI(string typeName, string settingsClass, object values)
        {
            try { ServiceLocator.RegisterService<IObmenoLanguageProvider>(new EchoLanguage()); } catch (ArgumentException) { }
            IGenericSettingsUIProvider ui = Type(typeName).CreateSettingsUIProvider();
            ui.SerializedSettings = Settings(typeName, settingsClass, values);
            return ui;
        }
        public static readonly IFileSystemFactory Factory = load();

        static IFileSystemFactory load()
        {
            var factory = new FileSystemFactory();
            var locator = new Locator().Add<IFileSystemFactory>(factory).Add<IReportRepository>(Reports)
                .Add<IObmenoLanguageProvider>(new EchoLanguage()).Add<ISecurityController>(null);
            // The plug-ins build into the program's folder: 002_Engine/bin/<configuration>/net48/PLUGINS.
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string configuration = Path.GetFileName(Path.GetDirectoryName(bin));
            string plugins = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "002_Engine", "bin", configuration, "net48", "PLUGINS"));
            new MI2PluginManager(locator).LoadAllModules(plugins);
            return factory;
        }

        // The settings as the type's settings panel stores them (base64 XML of the plug-in's own
        // settings class).
        public static string Settings(string typeName, string settingsClass, object values)
        {
            object settings = Activator.CreateInstance(Type(typeName).GetType().Assembly.GetType(settingsClass));
            foreach (var p in values.GetType().GetProperties())
                settings.GetType().GetProperty(p.Name).SetValue(settings, p.GetValue(values));
            return (string)settings.GetType().GetMethod("SerializeToBase64String").Invoke(settings, null);
        }
    }

    // The plug-in tests run alone, after the others: the manager loads every assembly of PLUGINS
    // (Mono's loader has been seen to hang when that runs beside other tests), and the FC tests
    // need the machine's java first on PATH, where FCClientTests put a "java" script.
    [CollectionDefinition("plug-ins from PLUGINS", DisableParallelization = true)]
    public class PluginsFromPlugins { }

    /// <summary>
    /// The FC plug-in (PLUGINS/Elnenor.Ingest.SolriNoSupport.dll) as the program loads it; its
    /// transfers run the SolriNoCL.jar stand-in (stubs/SolriNoCL) with the machine's java, which
    /// copies into the remote directory on this machine.
    /// </summary>
    [Collection("plug-ins from PLUGINS")]
    public class FCPluginTests : IDisposable
    {
        readonly string m_Path = Environment.GetEnvironmentVariable("PATH");

        public FCPluginTests()
        {
            string javaHome = Environment.GetEnvironmentVariable("JAVA_HOME");
            string java = string.IsNullOrEmpty(javaHome) ? "/usr/bin" : Path.Combine(javaHome, "bin");
            Environment.SetEnvironmentVariable("PATH", java + Path.PathSeparator + m_Path);
        }

        public void Dispose() => Environment.SetEnvironmentVariable("PATH", m_Path);

        static IFileSystem Create(string root)
        {
            string settings = ProgramPlugins.Settings("SolriNo", "Elnenor.Ingest.SolriNoSupport.FCFileSystemSettings",
                new { Host = "127.0.0.1", UserName = "user", Password = "secret", RootDirectory = root });
            return ProgramPlugins.Factory.Create("SolriNo", settings);
        }

        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        [Fact]
        public void TransferCopiesTheFileThroughTheFCClientToTheTarget()
        {
            string src = Path.Combine(NewFolder(), "clip one.mxf");
            byte[] data = new byte[300000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(src, data);
            IFileSystem fs = Create(NewFolder());

            // As the transfer service does: the target folder under the root, then the copy.
            string dstDir = fs.Combine(fs.RootDirectory, "clips");
            if (!fs.DirectoryExists(dstDir))
                fs.CreateDirectory(dstDir);
            string dst = fs.Combine(dstDir, Path.GetFileName(src));
            var percents = new List<int>();
            fs.CopyFile(src, dst, percents.Add, () => false);

            Assert.Equal(data, File.ReadAllBytes(dst.Replace('\\', '/')));
            Assert.Equal(100, percents.Last());
        }

        [Fact]
        public void SettingsPanelAndAdvancedDialogStoreTheSettings()
        {
            IGenericSettingsUIProvider ui = ProgramPlugins.SettingsUI("SolriNo", "Elnenor.Ingest.SolriNoSupport.FCFileSystemSettings",
                new { Host = "127.0.0.1", UserName = "user", Password = "secret", RootDirectory = "media" });
            using (var panel = (Control)ui.GetSettingsPanel())
            using (var host = new Form())
            {
                // A button clicks only when it can be selected: the panel stands in a shown window,
                // as in the transfer settings page.
                host.Controls.Add(panel);
                host.Show();
                panel.Controls.Find("m_txtDirectory", true)[0].Text = "media/in";
                // The advanced dialog, opened modally by the panel's button: FTP mode, then OK.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmAdvancedSettings");
                    if (dialog == null || !dialog.Visible) return;
                    timer.Stop();
                    var mode = (ComboBox)dialog.Controls.Find("m_cmbTransferMode", true)[0];
                    mode.SelectedItem = mode.Items.Cast<object>().Single(m => m.ToString() == "FTP");
                    ((Button)dialog.Controls.Find("m_btnOK", true)[0]).PerformClick();
                };
                timer.Start();
                ((Button)panel.Controls.Find("m_btnSettings", true)[0]).PerformClick();
                timer.Dispose();

                string settings = ui.SerializedSettings;
                Assert.Equal("fc://user:secret@127.0.0.1:media\\in", ProgramPlugins.Type("SolriNo").GetConnectionString(settings));
                Assert.Contains("<TransferMode>1</TransferMode>", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(settings)));
            }
        }

        [Fact]
        public void ErrorLineFromTheClientIsAFailedTransfer()
        {
            IFileSystem fs = Create(NewFolder());
            string missing = Path.Combine(NewFolder(), "missing.mxf"); // the client prints ERROR for it

            var ex = Assert.Throws<IOException>(() => fs.CopyFile(missing, fs.Combine(fs.RootDirectory, "missing.mxf"), null, () => false));
            Assert.Contains("ERROR", ex.Message);
        }
    }
}
