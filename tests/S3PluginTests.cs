/*
 * Each test starts its own S3-compatible server under Node on a free loopback port, with a fresh
 * data folder and one bucket, and kills it when the test ends. xUnit builds a new instance for
 * every test, so the constructor and Dispose bracket each one. The tests load the Amazon S3
 * plug-in through ProgramPlugins with settings aimed at that server. They then drive the
 * IFileSystem it returns, as the transfer service would, and check the result through the plug-in
 * and through the server's files on disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Engine.Utility.IO;
using Engine.Utility.UI;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>
    /// The S3 plug-in (PLUGINS/AmazonS3Transfer.dll) as the program loads it, against an S3 server
    /// (npm's @20minutes/s3rver, installed by `npm ci --prefix tests/s3rver`) run on 127.0.0.1 for
    /// each test; the settings' Server points there and the Region is left empty.
    /// </summary>
    [Collection("plug-ins from PLUGINS")]
    public class S3PluginTests : IDisposable
    {
        const string Bucket = "media";
        /// <summary>
        /// The server's storage root for this test; the upload test reads the stored object
        /// straight from it.
        /// </summary>
        readonly string m_Data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        readonly Process m_Server;
        readonly int m_Port;

        public S3PluginTests()
        {
            // The script is found three folders above the test output directory, in the tests
            // folder's s3rver folder.
            string serve = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "s3rver", "serve.js"));
            Assert.True(Directory.Exists(Path.Combine(Path.GetDirectoryName(serve), "node_modules")), "the S3 server is not installed: run `npm ci --prefix tests/s3rver`");
            // Port 0 makes the system pick a free port; the listener is stopped at once so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Quoting the script and data paths keeps them whole if they contain spaces.
            m_Server = Process.Start(new ProcessStartInfo("node", $"\"{serve}\" \"{m_Data}\" {m_Port} {Bucket}")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // The script prints "listening" as its first line once it is ready; a timeout of 20
            // seconds or any other first line counts as a failed start.
            var started = m_Server.StandardOutput.ReadLineAsync();
            if (!started.Wait(20000) || started.Result != "listening")
            {
                // A failing constructor gives xUnit no instance to dispose, so the server process
                // is killed here before the assertion throws.
                Dispose();
                Assert.True(false, "the S3 server did not start: " + m_Server.StandardError.ReadToEnd());
            }
        }

        public void Dispose()
        {
            // WaitForExit makes sure the process has ended before the next test starts another
            // server.
            if (!m_Server.HasExited)
                m_Server.Kill();
            m_Server.WaitForExit();
        }

        /// <summary>
        /// Only the access key varies, so a test can pass a wrong one and keep the rest of the
        /// connection valid.
        /// </summary>
        IFileSystem Create(string accessKey)
        {
            // The server takes the access key S3RVER.
            string settings = ProgramPlugins.Settings("Amazon S3", "AmazonS3Transfer.AmazonS3Settings",
                new { Server = "http://127.0.0.1:" + m_Port, Region = "", BucketName = Bucket, AccessKey = accessKey, SecretKey = "S3RVER" });
            return ProgramPlugins.Factory.Create("Amazon S3", settings);
        }

        /// <summary>
        /// The size also seeds the random bytes, so a given size always gives the same content;
        /// each clip gets its own folder so its name stays clip.mxf.
        /// </summary>
        static string NewClip(int size)
        {
            string src = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, "clip.mxf");
            byte[] data = new byte[size];
            new Random(size).NextBytes(data);
            File.WriteAllBytes(src, data);
            return src;
        }

        [Fact]
        public void TransferUploadsTheFileIntoTheBucket()
        {
            string src = NewClip(200000);
            IFileSystem fs = Create("S3RVER");

            // As the transfer service does: the target folder under the root, then the copy.
            string dstDir = fs.Combine(fs.RootDirectory, "clips");
            if (!fs.DirectoryExists(dstDir))
                fs.CreateDirectory(dstDir);
            string dst = fs.Combine(dstDir, Path.GetFileName(src));
            Assert.False(fs.FileExists(dst));
            fs.CopyFile(src, dst, null, () => false);

            Assert.True(fs.DirectoryExists(dstDir));
            Assert.Equal(new[] { "clip.mxf" }, fs.GetFiles(dstDir));
            IFileInfo info = fs.GetFileInfo(dst);
            Assert.True(info.Exists);
            Assert.Equal(200000, info.Length);
            // The server keeps each object as a file named after its key plus "._S3rver_object"
            // under the bucket's folder, so the upload is checked byte for byte without the
            // plug-in.
            Assert.Equal(File.ReadAllBytes(src), File.ReadAllBytes(Path.Combine(m_Data, Bucket, "clips", "clip.mxf._S3rver_object")));
        }

        [Fact]
        public void SettingsPanelStoresTheConnectionValues()
        {
            // The settings start on port 1, where nothing listens, so the test passes only if the
            // panel writes the edited server box back into SerializedSettings.
            IGenericSettingsUIProvider ui = ProgramPlugins.SettingsUI("Amazon S3", "AmazonS3Transfer.AmazonS3Settings",
                new { Server = "http://127.0.0.1:1", Region = "", BucketName = Bucket, AccessKey = "S3RVER", SecretKey = "S3RVER" });
            using (var panel = (Control)ui.GetSettingsPanel())
            {
                panel.Controls.Find("m_txtServer", true)[0].Text = "http://127.0.0.1:" + m_Port;
                IFileSystem fs = ProgramPlugins.Factory.Create("Amazon S3", ui.SerializedSettings);

                Assert.True(fs.DirectoryExists(fs.RootDirectory)); // the bucket, on the server the panel names
            }
        }

        [Fact]
        public void WrongAccessKeyIsAFailedTransfer()
        {
            string src = NewClip(1000);
            IFileSystem fs = Create("NOT-A-KEY");

            // The plug-in's exception type is not pinned down, so any exception counts as the
            // failure.
            Assert.ThrowsAny<Exception>(() => fs.CopyFile(src, fs.Combine(fs.RootDirectory, "clip.mxf"), null, () => false));
            // A second file system with the valid key confirms that the refused upload left
            // nothing in the bucket.
            Assert.False(Create("S3RVER").FileExists(fs.Combine(fs.RootDirectory, "clip.mxf")));
        }
    }
}
