/*
 * xUnit tests for the indexing job and its manager. The tests check three outcomes of
 * ObmenoRemoteIndexer.Start: true on success, false when the source file is missing, and null when
 * the job is cancelled. Start raises ReleaseFileCommand, and the index file is written at the
 * target path plus ".tii1". The manager test checks that toggling EnableVideoIndexCreation adds
 * and removes its PostProfileFileEndedEvent subscription.
 */
using System;
using System.IO;
using Engine.Events;
using Engine.Settings;
using Ingest.Services.Indexer;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>The index job (ObmenoRemoteIndexer over 008's VideoIndexer, on the graph stand-in).</summary>
    public class VideoIndexTests
    {
        /// <summary>
        /// Each call creates a new, uniquely named temp directory, so the source and target never
        /// share a folder and parallel tests do not collide.
        /// </summary>
        static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void StartReleasesTheHeldSourceAndWritesTheIndexBesideTheTarget()
        {
            string src = Path.Combine(NewDir(), "rec.mxf");
            // 3 << 20 is 3 × 1,048,576 bytes, which is 3 MiB of zeros.
            File.WriteAllBytes(src, new byte[3 << 20]);
            // The target has the same file name as the source but sits in another directory, so
            // the assertions show the index is placed beside the target.
            string dst = Path.Combine(NewDir(), "rec.mxf");
            // The index manager holds a queued recording like this, and lets go when asked.
            FileStream held = new FileStream(src, FileMode.Open, FileAccess.Write, FileShare.Read);
            ObmenoRemoteIndexer indexer = new ObmenoRemoteIndexer();
            bool released = false;
            // The handler records that Start raised the event and closes the held stream.
            indexer.ReleaseFileCommand += (s, e) => { released = true; held.Dispose(); };

            object res = indexer.Start(src, dst);

            // Start returns object, so success is compared as a boxed true.
            Assert.Equal(true, res);
            Assert.True(released);
            Assert.Equal(dst, indexer.IndexFilePath);
            Assert.True(File.Exists(dst + ".tii1"));
        }

        [Fact]
        public void IndexingDisabledAndEnabledAgainTakesFinishedRecordingsOnce()
        {
            var hub = new EventHub();
            var manager = new ObmenoIndexManager(new MIIndexSettings { EnableVideoIndexCreation = true }, new EchoLanguage(), new ListReports(), null, hub);
            manager.Initialize();
            manager.UpdateSettings(new MIIndexSettings { EnableVideoIndexCreation = false });
            // Disabling indexing must remove the subscription, and re-enabling must add back
            // exactly one, so a finished recording is handled only once.
            Assert.Equal(0, hub.GetSubscriberCount(typeof(PostProfileFileEndedEvent)));
            manager.UpdateSettings(new MIIndexSettings { EnableVideoIndexCreation = true });
            Assert.Equal(1, hub.GetSubscriberCount(typeof(PostProfileFileEndedEvent)));
            manager.Dispose();
        }

        [Fact]
        public void StartOnAMissingSourceFails()
        {
            string dst = Path.Combine(NewDir(), "rec.mxf");

            object res = new ObmenoRemoteIndexer().Start(Path.Combine(NewDir(), "missing.mxf"), dst);

            Assert.Equal(false, res);
            // A failed start also leaves no index file behind.
            Assert.False(File.Exists(dst + ".tii1"));
        }

        [Fact]
        public void CancelledJobGivesNoResultAndNoIndex()
        {
            string src = Path.Combine(NewDir(), "rec.mxf");
            File.WriteAllBytes(src, new byte[1024]);
            string dst = Path.Combine(NewDir(), "rec.mxf");
            ObmenoRemoteIndexer indexer = new ObmenoRemoteIndexer();
            // Calling Cancel from inside the release handler stops the job, and Start then returns
            // null instead of false.
            indexer.ReleaseFileCommand += (s, e) => ((ObmenoRemoteIndexer)s).Cancel();

            object res = indexer.Start(src, dst);

            Assert.Null(res);
            Assert.False(File.Exists(dst + ".tii1"));
        }
    }
}
