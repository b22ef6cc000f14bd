/*
 * Tests the batch capture list, the batch record list and a batch recorder run end to end. Capture
 * items round-trip through one text line each, and record items through one CSV line. The recorder
 * test builds its encoder from a lambda that switches on the member name: added file sources are
 * collected in order, and each Run reports a stopped state from a pool thread shortly afterwards.
 * A separate STA thread owns a control and runs a message loop, and the recorder is given that
 * control as its Invoker. The test then checks the item states, the source order and the deck
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Engine;
using Engine.Encoding;
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using IngestCoreLib;
using MI2Database;
using Ingest.Batch.BatchCapture;
using Ingest.Batch.BatchRecord;
using Xunit;

namespace SyvoRix.Tests
{
    public class BatchTests
    {
        /// <summary>
        /// Each clip gets the same folder and a file name built from its name, so the round-trip
        /// test can check both fields.
        /// </summary>
        static CaptureItem Clip(string name, TimeCode tcIn, TimeCode tcOut)
        {
            return new CaptureItem { Name = name, In = tcIn, Out = tcOut, Filename = name + ".mxf", Folder = @"D:\capture" };
        }

        // The capture list is saved one item per line (CaptureItem.ToString) and read back with
        // CaptureItem.FromString, as the batch capturer's export and import do.
        static CaptureItem ReadLine(string line)
        {
            // FromString is non-public and static, so it is reached by reflection; if it is
            // renamed GetMethod returns null and the Invoke call throws.
            MethodInfo fromString = typeof(CaptureItem).GetMethod("FromString", BindingFlags.NonPublic | BindingFlags.Static);
            return (CaptureItem)fromString.Invoke(null, new object[] { line });
        }

        [Fact]
        public void CaptureListRoundTripKeepsEveryField()
        {
            CaptureItem done = Clip("Interview", new TimeCode(0, 1, 0, 0), new TimeCode(0, 1, 30, 12));
            // done has Split turned off and a status set; open keeps its defaults, which are
            // expected to read back as Split true and no status.
            done.Split = false;
            done.Status = "Success";
            CaptureItem open = Clip("B-roll", new TimeCode(1, 0, 0, 0), new TimeCode(1, 0, 10, 0));

            // Each item is written with ToString and read back from that single line.
            CaptureItem[] back = new[] { done, open }.Select(i => ReadLine(i.ToString())).ToArray();

            Assert.Equal("Interview", back[0].Name);
            Assert.Equal(new TimeCode(0, 1, 0, 0), back[0].In);
            Assert.Equal(new TimeCode(0, 1, 30, 12), back[0].Out);
            Assert.False(back[0].Split);
            Assert.Equal("Interview.mxf", back[0].Filename);
            Assert.Equal(@"D:\capture", back[0].Folder);
            Assert.Equal("Success", back[0].Status);
            Assert.True(back[1].Split);
            Assert.Null(back[1].Status);
            // Duration is expected to be Out minus In: 1:00:10:00 minus 1:00:00:00 gives ten
            // seconds.
            Assert.True(back[1].Duration == new TimeCode(0, 0, 10, 0));
        }

        [Fact]
        public void NextCaptureItemSkipsExcludedFinishedAndEmptyClips()
        {
            CaptureList list = new CaptureList();
            CaptureItem excluded = Clip("a", new TimeCode(0, 0, 1, 0), new TimeCode(0, 0, 2, 0));
            excluded.Include = false;
            CaptureItem failed = Clip("b", new TimeCode(0, 0, 1, 0), new TimeCode(0, 0, 2, 0));
            failed.Status = "Failed";
            CaptureItem empty = Clip("c", new TimeCode(0, 0, 3, 0), new TimeCode(0, 0, 3, 0));
            CaptureItem due = Clip("d", new TimeCode(0, 0, 4, 0), new TimeCode(0, 0, 5, 0));
            // Of the four clips only d can be captured: a is excluded, b already has a status, and
            // c has In equal to Out, so it has no length.
            foreach (CaptureItem i in new[] { excluded, failed, empty, due })
                list.Add(i);

            Assert.Same(due, list.GetNextCaptureItem());
            // Giving d a status such as Skipped also takes it out, so no clip is left.
            due.Status = "Skipped";
            Assert.Null(list.GetNextCaptureItem());
        }

        [Fact]
        public void ClipsThatMergeKeepTheirOrder()
        {
            CaptureList list = new CaptureList();
            list.Add(Clip("z", new TimeCode(0, 0, 1, 0), new TimeCode(0, 0, 2, 0)));
            list.Add(Clip("a", new TimeCode(0, 0, 3, 0), new TimeCode(0, 0, 4, 0)));
            list[1].Split = false;

            // While any clip is not split, TrySort returns false and leaves the order as added, z
            // first.
            Assert.False(list.TrySort());
            Assert.Equal("z", list[0].Name);

            list[1].Split = true;
            Assert.True(list.TrySort());
            // After sorting, a comes before z even though z has the earlier In point, so the sort
            // does not go by In.
            Assert.Equal(new[] { "a", "z" }, list.Select(i => i.Name).ToArray());
        }

        [Fact]
        public void TimecodesOfARecordedClipAreLocked()
        {
            CaptureItem item = Clip("a", new TimeCode(0, 0, 1, 0), new TimeCode(0, 0, 2, 0));
            item.Status = "Success";
            // After a status is set, writing Out is expected to leave the old value of 2 s in
            // place.
            item.Out = new TimeCode(0, 0, 9, 0);
            Assert.Equal(new TimeCode(0, 0, 2, 0), item.Out);
        }

        [Fact]
        public void RecordListRoundTripThroughCsvLines()
        {
            BatchRecordList list = new BatchRecordList();
            list.Add(new BatchRecordItem(@"D:\media\clip1.mxf", new TimeCode(0, 0, 0, 0), new TimeCode(0, 0, 20, 5)));
            list.Add(new BatchRecordItem(@"D:\media\clip2.mov", new TimeCode(0, 0, 5, 0), new TimeCode(0, 1, 0, 0)));

            // Each item is written to one CSV line and parsed back.
            BatchRecordItem[] back = list.Select(i => BatchRecordItem.FromCSV(i.GetCSV())).ToArray();

            Assert.Equal(@"D:\media\clip1.mxf", back[0].SourceFilePath);
            Assert.Equal(new TimeCode(0, 0, 20, 5), back[0].FileOut);
            Assert.Equal(new TimeCode(0, 0, 5, 0), back[1].FileIn);
            Assert.Equal(new TimeCode(0, 1, 0, 0), back[1].FileOut);
            // An empty line gives no item rather than an empty one.
            Assert.Null(BatchRecordItem.FromCSV(""));
        }

        [Fact]
        public void RecordListMovesItemsWithinItsBounds()
        {
            BatchRecordList list = new BatchRecordList();
            BatchRecordItem first = new BatchRecordItem("1", TimeCode.Empty, TimeCode.Empty);
            BatchRecordItem second = new BatchRecordItem("2", TimeCode.Empty, TimeCode.Empty);
            list.Add(first);
            list.Add(second);

            // Moving the first item up or the last item down is refused with false, and the order
            // stays first, second.
            Assert.False(list.MoveUp(0));
            Assert.False(list.MoveDown(1));
            Assert.True(list.MoveDown(0));
            Assert.Same(second, list[0]);
            Assert.Same(first, list[1]);
        }

        [Fact]
        public void RecorderRecordsEveryItemToTapeFromTheCuePoint()
        {
            // The encoder's card carries a deck on its RS-422 port; each run of the encoder ends
            // by itself shortly after it starts, as a file source does.
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = System.IO.Path.GetTempPath();
            MIRS422DeckStandIn deck = new MIRS422DeckStandIn();
            // The plugin is built with deck for the IMIRS422SerialControl interface, and its other
            // calls answer null.
            IMIEncoder plugin = Answering.Create<IMIEncoder>((m, a) => null, typeof(IMIRS422SerialControl), deck);
            List<string> sources = new List<string>();
            EncoderStateHandler state = null;
            // encoder is declared before it is assigned so that the Run branch can pass it to the
            // state handler.
            IIngestEncoder encoder = null;
            encoder = Answering.Create<IIngestEncoder>((m, a) =>
            {
                switch (m)
                {
                    case "get_Name": return "Encoder 1";
                    case "get_EncoderPlugin": return plugin;
                    // The handlers the recorder subscribes are combined in state, which the Run
                    // branch calls later.
                    case "add_EncoderStateChanged": state += (EncoderStateHandler)a[0]; return null;
                    // Each added file path is recorded under a lock, in the order added, because
                    // the test reads the list after the run.
                    case "AddFileSource": lock (sources) sources.Add((string)a[0]); return true;
                    // Run returns 0 at once and raises ES_Stopped from a pool thread 300 ms later,
                    // so each item ends without recording anything.
                    case "Run": ThreadPool.QueueUserWorkItem(o => { Thread.Sleep(300); state(encoder, _MIEncoderState.ES_Stopped); }); return 0;
                    // The other source and in/out calls only report success.
                    case "AddAudioFileSource": case "RemoveSource": case "SetVideoFileInOut": case "SetAudioFileInOut": case "SetFileIn": case "SetFileOut": return true;
                }
                return null;
            });
            List<string> reports = new List<string>();
            IReportRepository report = Answering.Create<IReportRepository>((m, a) => { lock (reports) reports.Add(m + " " + string.Join(" ", a)); return null; });
            // Every statement is the format string {0}, so any text formatted from it is just its
            // first argument.
            IObmenoLanguageProvider language = Answering.Create<IObmenoLanguageProvider>((m, a) => m == "GetStatement" ? "{0}" : null);
            IBatchRecorder recorder = new DefaultBatchRecorderFactory(new Provider<IObmenoLanguageProvider>(language), new Provider<IReportRepository>(report),
                new Provider<IUserInterfaceService>(Answering.Create<IUserInterfaceService>((m, a) => null))).Create(encoder);

            Control invoker = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            // ready is set only once the control has its handle, so the recorder never gets a
            // control without one; the thread then stays in its message loop.
            Thread ui = new Thread(() => { invoker = new Control(); invoker.CreateControl(); IntPtr h = invoker.Handle; ready.Set(); Application.Run(); });
            // The loop runs until the test run ends: under Mono, ExitThread on a loop without a main form
            // posts its quit to another thread, whose next modal dialog then ends at once.
            ui.IsBackground = true;
            // WinForms controls and their message loop need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            ManualResetEvent done = new ManualResetEvent(false);
            try
            {
                recorder.Invoker = invoker;
                // Leader and trailer durations are zero, yet the leader file is still added around
                // the items, as the expected source list shows.
                recorder.Settings = new BatchRecorderSettings { Port = "Blackmagic", LeaderVideoFile = "/media/leader.mxf", LeaderRecordDuration = 0, TrailerRecordDuration = 0 };
                recorder.RecordTCMode = MI2TapeRecordTCMode.Insert;
                recorder.Add(new BatchRecordItem("/media/one.mxf", new TimeCode(0, 0, 1, 0), new TimeCode(0, 0, 2, 0)));
                recorder.Add(new BatchRecordItem("/media/two.mxf", TimeCode.Empty, TimeCode.Empty));
                // done is set when the recorder reports that it is no longer running.
                recorder.IsRunningChanged += (r, running) => { if (!running) done.Set(); };

                Assert.True(recorder.Start());
                // Waits up to 30 s; on a timeout the collected report calls become the failure
                // message.
                Assert.True(done.WaitOne(30000), string.Join("; ", reports));
            }
            finally
            {
                // The recorder is disposed whether or not the wait succeeded.
                recorder.Dispose();
            }

            Assert.Equal(new[] { RecorderItemState.Completed, RecorderItemState.Completed }, recorder.Items.Select(i => i.Status).ToArray());
            // The leader comes before each item and once more after the last one, so two items
            // give five sources.
            Assert.Equal(new[] { "/media/leader.mxf", "/media/one.mxf", "/media/leader.mxf", "/media/two.mxf", "/media/leader.mxf" }, sources.ToArray());
            // Distinct keeps each deck command once, in the order of its first use; the last
            // command must be Stop, and Record must occur once for each item.
            string[] log = deck.Log.Distinct().ToArray();
            Assert.Equal(new[] { "Still", "CueUp 00:00:01.00", "Preset 00:01:00.00", "Record", "Stop" }, log);
            Assert.Equal("Stop", deck.Log.Last());
            Assert.Equal(2, deck.Log.Count(c => c == "Record"));
        }
    }
}
