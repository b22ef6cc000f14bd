/*
 * Checks that a folder-watching file provider reports files by name. Watch points a watcher at a
 * fresh temp folder, joins it and an optional filter to an ObmenoFileProvider, collects the
 * FileAdded names, starts the provider, runs the drop action and waits before disposing. The tests
 * cover a file written after start, one already present and an extension filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Ingest.Services.FolderWatcher;
using Xunit;

namespace SyvoRix.Tests
{
    public class FolderWatcherTests
    {
        /// <summary>
        /// Each test gets a new GUID-named folder, so no test sees another's files.
        /// </summary>
        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        static List<string> Watch(IMtsDirectoryWatcher watcher, string folder, Action drop, IMtsFileFilter filter = null)
        {
            var found = new List<string>();
            watcher.DirectoryPath = folder;
            watcher.ScanExistingFilesOnStart = true;
            var provider = new ObmenoFileProvider();
            provider.AddWatcher(watcher);
            if (filter != null)
                provider.AddFileFilter(filter);
            // Locked because the event may be raised off the test thread while the loop below
            // reads the count.
            provider.FileAdded += (sender, path) => { lock (found) found.Add(Path.GetFileName(path)); };
            Assert.True(provider.Start());
            drop();
            // Waits up to 50 × 100 ms = 5 s for the first name, then 300 ms more so a second or
            // unwanted file can still arrive before the asserts.
            for (int i = 0; i < 50 && found.Count == 0; i++)
                Thread.Sleep(100);
            Thread.Sleep(300);
            provider.Dispose();
            return found;
        }

        [Fact]
        public void FileDroppedInTheWatchedFolderIsReported()
        {
            string folder = NewFolder();
            var found = Watch(new ObmenoAutoDirectoryWatcher(), folder, () => File.WriteAllText(Path.Combine(folder, "clip.mxf"), "x"));
            Assert.Contains("clip.mxf", found);
        }

        [Fact]
        public void PollingWatcherReportsFilesAlreadyInTheFolder()
        {
            string folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "waiting.mxf"), "x");
            var found = Watch(new ObmenoManualDirectoryWatcher { ScanInterval = 1 }, folder, () => { });
            Assert.Contains("waiting.mxf", found);
        }

        [Fact]
        public void FileRejectedByAFilterIsNotReported()
        {
            string folder = NewFolder();
            // The filter lists "MXF" and the test expects "clip.mxf" to pass, so a case difference
            // in the extension must not reject a file.
            var found = Watch(new ObmenoAutoDirectoryWatcher(), folder, () =>
            {
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "x");
                File.WriteAllText(Path.Combine(folder, "clip.mxf"), "x");
            }, new ObmenoFileExtensionFilter { ValidExtensions = new List<string> { "MXF" } });   // as typed in the settings
            Assert.Contains("clip.mxf", found);
            Assert.DoesNotContain("notes.txt", found);
        }
    }
}
