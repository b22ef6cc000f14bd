using System;
using System.IO;
using Xunit;

// The tests share one process with WinForms, services and the service locator: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyvoRix.Tests
{
    public class DiskAwakerTests
    {
        // Runs awaker.exe as its start command does, in the folder that holds its configuration.
        static void RunAwaker(string workDir)
        {
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + typeof(DiskAwaker.ToolConfiguration).Assembly.Location + "\"")
            { WorkingDirectory = workDir, UseShellExecute = false };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WakesEachListedDiskWithATemporaryFileAndRemovesItOnlyWhenEnabled(bool enabled)
        {
            string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string[] disks = { Directory.CreateDirectory(Path.Combine(work, "d1")).FullName, Directory.CreateDirectory(Path.Combine(work, "d2")).FullName };
            File.WriteAllText(Path.Combine(work, "DiskWakeUpConfig.xml"),
                "<Configuration><Enabled>" + (enabled ? "true" : "false") + "</Enabled><WakeUpAllDrives>false</WakeUpAllDrives><WakeUpDisklist><Disk Name=\"" + disks[0] + "\"/><Disk Name=\"" + disks[1] + "\"/></WakeUpDisklist></Configuration>");
            // Writing and removing a file in a folder moves the folder's write time.
            DateTime old = new DateTime(2000, 1, 1);
            foreach (string d in disks)
                Directory.SetLastWriteTimeUtc(d, old);
            RunAwaker(work);
            // Disabled, the disks are left untouched.
            Assert.Equal(enabled, Directory.GetLastWriteTimeUtc(disks[0]) > old);
            Assert.Equal(enabled, Directory.GetLastWriteTimeUtc(disks[1]) > old);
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
