using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine.Extensibility;
using Engine.Utility.IO;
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
            IFileSystemType type = Factory.RegisteredTypes.Single(t => t.TypeName == typeName);
            object settings = Activator.CreateInstance(type.GetType().Assembly.GetType(settingsClass));
            foreach (var p in values.GetType().GetProperties())
                settings.GetType().GetProperty(p.Name).SetValue(settings, p.GetValue(values));
            return (string)settings.GetType().GetMethod("SerializeToBase64String").Invoke(settings, null);
        }
    }

    [CollectionDefinition("machine's java", DisableParallelization = true)]
    public class MachinesJava { }

    /// <summary>
    /// The FC plug-in (PLUGINS/Elnenor.Ingest.SolriNoSupport.dll) as the program loads it; its
    /// transfers run the SolriNoCL.jar stand-in (stubs/SolriNoCL) with the machine's java, which
    /// copies into the remote directory on this machine. They run alone, after the others:
    /// FCClientTests put a "java" script first on this process's PATH.
    /// </summary>
    [Collection("machine's java")]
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
        public void ErrorLineFromTheClientIsAFailedTransfer()
        {
            IFileSystem fs = Create(NewFolder());
            string missing = Path.Combine(NewFolder(), "missing.mxf"); // the client prints ERROR for it

            var ex = Assert.Throws<IOException>(() => fs.CopyFile(missing, fs.Combine(fs.RootDirectory, "missing.mxf"), null, () => false));
            Assert.Contains("ERROR", ex.Message);
        }
    }
}
