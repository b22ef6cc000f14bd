using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace SyvoRix.Tests
{
    public class DiskAwakerTests
    {
        static void RunAwaker(string workDir)
        {
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = workDir;
            try { typeof(DiskAwaker.ToolConfiguration).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }); }
            finally { Environment.CurrentDirectory = old; }
        }

        [Fact]
        public void WakesEachListedDiskWithATemporaryFileAndRemovesIt()
        {
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string[] disks = { Directory.CreateDirectory(Path.Combine(work, "d1")).FullName, Directory.CreateDirectory(Path.Combine(work, "d2")).FullName };
            File.WriteAllText(Path.Combine(work, "DiskWakeUpConfig.xml"),
                "<Configuration><WakeUpAllDrives>false</WakeUpAllDrives><WakeUpDisklist><Disk Name=\"" + disks[0] + "\"/><Disk Name=\"" + disks[1] + "\"/></WakeUpDisklist></Configuration>");
            var created = new List<string>();
            var watchers = new List<FileSystemWatcher>();
            foreach (string d in disks)
            {
                var w = new FileSystemWatcher(d) { EnableRaisingEvents = true };
                w.Created += (s, e) => { lock (created) created.Add(Path.GetDirectoryName(e.FullPath)); };
                watchers.Add(w);
            }
            RunAwaker(work);
            System.Threading.Thread.Sleep(1000);
            watchers.ForEach(w => w.Dispose());
            Assert.Contains(disks[0], created);
            Assert.Contains(disks[1], created);
            Assert.Empty(Directory.GetFiles(disks[0]));
            Assert.Empty(Directory.GetFiles(disks[1]));
        }

        [Fact]
        public void DoesNothingWithoutConfiguration()
        {
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            RunAwaker(work);
            Assert.Empty(Directory.GetFileSystemEntries(work));
        }
    }
}
