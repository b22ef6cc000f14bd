/*
 * Checks the main window's shell parts: a local folder and an FTP server as transfer targets, the
 * usage tracker's limits and the schedule editor's apply step. Each file-system test works in
 * fresh temp folders from NewFolder. The tracker is built without its constructor, and its counts
 * are set through reflection. The editor is built against services registered in the process-wide
 * locator, and its message box is swapped in afterwards so every message it shows is collected.
 * The FTP test runs in its own collection, so no other test runs beside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Engine.Utility.IO;
using Engine.Utility.Language;
using FileSystemProviders;
using FtpFileSystemRegistration;
using FubarDev.FtpServer;
using FubarDev.FtpServer.FileSystem.DotNet;
using Ingest.Scheduler;
using ScheduleEditor;
using Ingest.Services;
using Ingest.Services.UI;
using Microsoft.Extensions.DependencyInjection;
using SyvoRix.FileSystemTypes.FTP;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>The main window's shell parts: transfer file-system types and the schedule editor.</summary>
    public class ShellTests
    {
        /// <summary>
        /// Returns a new, empty folder under the temp path named by a GUID in "N" form (32 hex
        /// digits), so no two calls share one; FtpFileSystemTests uses it too, hence internal.
        /// </summary>
        internal static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "shell-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void WindowsFileSystemTypeCopiesAFileIntoItsFolder()
        {
            string src = NewFolder(), dst = NewFolder();
            string file = Path.Combine(src, "clip.mxf");
            // The source holds 3*1024*1024+5 = 3,145,733 zero bytes; the length check afterwards
            // compares the copy with it byte for byte count.
            File.WriteAllBytes(file, new byte[3 * 1024 * 1024 + 5]);
            var type = new WindowsFileSystemType();
            var progress = new List<int>();

            // For this type the connection string is the target folder, and the test expects
            // RootDirectory to be that folder, so the copy lands at dst\clip.mxf, which is read
            // back by its plain path.
            IFileSystem fs = type.CreateByConnectionString(dst);
            fs.CopyFile(file, fs.Combine(fs.RootDirectory, "clip.mxf"), progress.Add, null);

            Assert.Equal(new FileInfo(file).Length, fs.GetFileInfo(Path.Combine(dst, "clip.mxf")).Length);
            // Each progress report is a percentage added to the list; the last one must be 100,
            // once the copy is done.
            Assert.Equal(100, progress[progress.Count - 1]);
            // A UNC share counts as a valid path for this type, while the "ftp:" form that the FTP
            // type takes does not.
            Assert.True(type.IsValidPath(@"\\server\share"));
            Assert.False(type.IsValidPath("ftp:server/share"));
        }

        // The tracker's registry key is a hidden string, so its constructor cannot read the saved
        // counts here; its limits are read from the counts it holds.
        static UsageTracking.UsageTracker Tracker(int launches, long runMilliseconds)
        {
            // GetUninitializedObject makes the instance without running any constructor, so
            // nothing is read from the registry; every field stays at its default until it is set
            // below.
            var tracker = (UsageTracking.UsageTracker)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(UsageTracking.UsageTracker));
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // "attempts" takes the launch count and "totalTime" the run time in milliseconds, as
            // the helper's two parameters hand them on.
            typeof(UsageTracking.UsageTracker).GetField("attempts", flags).SetValue(tracker, launches);
            typeof(UsageTracking.UsageTracker).GetField("totalTime", flags).SetValue(tracker, runMilliseconds);
            return tracker;
        }

        [Fact]
        public void UsageTrackerAllows499LaunchesAnd30DaysOfRunTime()
        {
            // 30 days is 2,592,000,000 ms, which is beyond int range, hence the long.
            long days30 = (long)TimeSpan.FromDays(30).TotalMilliseconds;
            // Both limits are exclusive: 499 launches and one millisecond under 30 days pass,
            // while 500 launches or exactly 30 days of run time fail.
            Assert.True(Tracker(499, days30 - 1).WithinLaunchLimit());
            Assert.True(Tracker(499, days30 - 1).Duration);
            Assert.False(Tracker(500, 0).WithinLaunchLimit());
            Assert.False(Tracker(0, days30).Duration);
        }

        // The editor reads the language and user-interface services when it is built; its messages
        // are kept here.
        static ScheduleEditorControl NewEditor(List<string> messages)
        {
            // An earlier test of this process may already have registered these services; the
            // ArgumentException is caught so that the earlier registration stays in place.
            try { ServiceLocator.RegisterService<IObmenoLanguageProvider>(new EchoLanguage()); } catch (ArgumentException) { }
            // This service only has to exist while the editor is built; it answers null to every
            // call.
            try { ServiceLocator.RegisterService<IUserInterfaceService>(Answering.Create<IUserInterfaceService>((m, a) => null)); } catch (ArgumentException) { }
            var editor = new ScheduleEditorControl();
            // The box records the first argument of each call, the message text, so a test can
            // assert on what the editor reported.
            IMessageBox box = Answering.Create<IMessageBox>((m, a) => { messages.Add((string)a[0]); return null; });
            // The field is overwritten after construction, so the editor shows its messages
            // through this box rather than through the service it read from the locator.
            typeof(ScheduleEditorControl).GetField("userInterfaceService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(editor, Answering.Create<IUserInterfaceService>((m, a) => m == "get_MessageBox" ? box : null));
            return editor;
        }

        [Fact]
        public void ScheduleEditorWritesADailyTimeRangeEndingAfterItsCount()
        {
            var messages = new List<string>();
            // Tomorrow at 10:00 keeps the start in the future whatever time the test runs.
            DateTime start = DateTime.Today.AddDays(1).AddHours(10);
            // From 10:00 to 11:00, 30 minutes a recording, repeated every day, 3 times; the
            // assertions below read these values back as Duration, Count and the interval.
            var item = new ScheduleItem("news", start, start.AddHours(1), TimeSpan.FromMinutes(30), TimeSpan.FromDays(1), 3, new EncoderParameters());
            item.RecordEndOption = RecordEndOptionTypes.Count;
            item.RecordTimeOption = RecordTimeOptionTypes.Interval;

            using (ScheduleEditorControl editor = NewEditor(messages))
            {
                editor.LoadSettings(item);
                // The collected messages become the failure text, so a refusal shows why the
                // editor refused.
                Assert.True(editor.ApplyChanges(item), string.Join(",", messages));
            }

            Assert.Empty(messages);
            Assert.Equal(3, item.Count);
            Assert.Equal(TaskRepetitionType.Periodic, item.RepetitionType);
            Assert.Equal(TimeSpan.FromMinutes(30), item.Duration);
            // The stored stop is replaced: it must equal the end that CalculateEndTime works out
            // for 3 daily 30-minute recordings on all days, not the 11:00 given at creation.
            Assert.Equal(ScheduleItem.CalculateEndTime(start, TimeSpan.FromDays(1), TimeSpan.FromMinutes(30), 3, TaskDays.All, RecordTimeOptionTypes.Interval), item.Stop);
        }

        [Fact]
        public void ScheduleEditorRefusesARecordingLongerThanItsInterval()
        {
            var messages = new List<string>();
            DateTime start = DateTime.Today.AddDays(1).AddHours(10);
            // Each recording lasts 2 hours but repeats every hour, so one recording would still be
            // running when the next begins.
            var item = new ScheduleItem("news", start, start.AddHours(5), TimeSpan.FromHours(2), TimeSpan.FromHours(1), 3, new EncoderParameters());
            item.RecordEndOption = RecordEndOptionTypes.Count;

            using (ScheduleEditorControl editor = NewEditor(messages))
            {
                editor.LoadSettings(item);
                Assert.False(editor.ApplyChanges(item));
            }

            // Exactly one message reaches the box, and the item keeps its one-off repetition type,
            // so the refused apply leaves the item unchanged.
            Assert.Equal(new[] { "h7RRJTFk2" }, messages);
            Assert.Equal(TaskRepetitionType.Once, item.RepetitionType);
        }
    }

    /// <summary>
    /// With DisableParallelization, xUnit runs this collection's tests while no other collection is
    /// running.
    /// </summary>
    [CollectionDefinition("FTP server", DisableParallelization = true)]
    public class FtpServerCollection
    {
    }

    /// <summary>
    /// The FTP transfer file system against a served FTP server on 127.0.0.1; run apart from the
    /// other tests, whose load on the thread pool can hold up the server's connections.
    /// </summary>
    [Collection("FTP server")]
    public class FtpFileSystemTests
    {
        [Fact]
        public void FtpFileSystemTypeUploadsToAServer()
        {
            string root = ShellTests.NewFolder(), src = ShellTests.NewFolder();
            string file = Path.Combine(src, "clip.mxf");
            File.WriteAllBytes(file, new byte[200000]);
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // that the FTP server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var services = new ServiceCollection();
            // The server stores its files under root on the local disk, so an upload can be found
            // there afterwards.
            services.Configure<DotNetFileSystemOptions>(o => o.RootPath = root);
            services.Configure<FtpServerOptions>(o => { o.ServerAddress = "127.0.0.1"; o.Port = port; });
            // Anonymous authentication lets the "anonymous" user below log in with any password.
            services.AddFtpServer(b => b.UseDotNetFileSystem().EnableAnonymousAuthentication());
            // The server is stopped, not disposed: the package's disposal races with its own
            // connection clean-up and throws now and then.
            ServiceProvider provider = services.BuildServiceProvider();
            {
                IFtpServerHost host = provider.GetRequiredService<IFtpServerHost>();
                host.StartAsync(CancellationToken.None).Wait();
                try
                {
                    // The address takes the form "ftp:host:port/path", and the "/in" folder
                    // becomes the file system's root directory; Create takes the settings
                    // serialized to base64.
                    var settings = new FTPFileSystemSettings { Address = "ftp:127.0.0.1:" + port + "/in", UserName = "anonymous", Password = "ingest@example.com" };
                    var fs = (FTPFileSystem)new FtpFileSystemType().Create(settings.SerializeToBase64String());
                    using (fs)
                    {
                        fs.CopyFile(file, fs.Combine(fs.RootDirectory, "clip.mxf"), null, null);

                        Assert.True(fs.FileExists("ftp:127.0.0.1:" + port + "/in/clip.mxf"));
                        // Paths come back in the same "ftp:host:port/path" form as the address,
                        // and the listing holds only the uploaded file.
                        Assert.Equal(new[] { "ftp:127.0.0.1:" + port + "/in/clip.mxf" }, fs.GetFiles(fs.RootDirectory, "*.mxf"));
                    }
                    // The search covers every subfolder because the upload sits in the server's
                    // "in" folder beneath root; exactly one file of 200,000 bytes must be there.
                    string[] uploaded = Directory.GetFiles(root, "clip.mxf", SearchOption.AllDirectories);
                    Assert.Single(uploaded);
                    Assert.Equal(200000, new FileInfo(uploaded[0]).Length);
                }
                finally
                {
                    // Stopping in finally shuts the server down even when an assertion fails.
                    host.StopAsync(CancellationToken.None).Wait();
                }
            }
        }

    }
}
