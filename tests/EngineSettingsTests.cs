/*
 * Tests for the engine's plug-in manager, timecode arithmetic, filter and audio-mixer settings
 * strings, saved settings and project files, operation security and Sony 9-pin deck control. Each
 * test builds its objects directly. Interface objects come from Answering.Create, whose delegate
 * gets the member name and arguments and returns the answer. Results are checked by round trips:
 * write then read back, or send then inspect the recorded frames. NewFile serves the two file
 * tests and fills ModuleSettings.SyvoRixAppFolder with the temp folder when it is unset, before
 * anything is saved. The plug-in tests share CountingPlugin and TestPluginModule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine;
using Engine.Encoding;
using Engine.ExternalDevice;
using Engine.ExternalDevice.Sony9Pin;
using Engine.Security;
using Engine.Utility.Language;
using Ingest.Services.UI;
using MI2Database;
using Engine.Extensibility;
using Engine.Settings;
using Engine.Utility;
using Ingest.Services;
using IngestCoreLib;
using Xunit;

namespace SyvoRix.Tests
{
    // Test helper: a plug-in that only counts as an object.
    public sealed class CountingPlugin : IPlugin
    {
        /// <summary>
        /// Every descriptive property returns the same text. The identities the tests look up
        /// ("test.single", "test.multi") come from the module's PluginInfo entries, not from this
        /// property.
        /// </summary>
        public string Identity => "test";
        public string Category => "test";
        public string Name => "test";
        public string Description => "test";
        public void Dispose() { }
    }

    // Test helper: the plug-in module a plug-in DLL holds, internal as in the program's own
    // module class; it registers one plug-in of each instance type.
    internal sealed class TestPluginModule : IPluginModule
    {
        public string Name => "Test module";
        public string Description => "";
        public IList<PluginInfo> Plugins { get; } = new List<PluginInfo>();
        public IPluginHost PluginHost { get; private set; }

        /// <summary>
        /// Keeps the host, then fills Plugins with two entries for the same CountingPlugin type,
        /// differing in instance type. Each entry is registered with the host before true is
        /// returned. Only the single-instance entry lists IDisposable as a supported interface,
        /// which is what the supporting-plugins assertion relies on.
        /// </summary>
        public bool Initialize(IPluginHost host)
        {
            PluginHost = host;
            Plugins.Add(new PluginInfo { Identity = "test.single", PluginType = typeof(CountingPlugin), InstanceType = PluginInstanceType.Single, SupportedInterfaces = { typeof(IDisposable) } });
            Plugins.Add(new PluginInfo { Identity = "test.multi", PluginType = typeof(CountingPlugin), InstanceType = PluginInstanceType.Multi });
            foreach (PluginInfo info in Plugins)
                host.RegisterPlugin(info);
            return true;
        }
    }

    public class EngineSettingsTests
    {
        // Test helper: a service locator with nothing registered.
        sealed class EmptyLocator : IServiceLocator
        {
            /// <summary>
            /// Returns default(T) for every request, so any reference-typed service comes back
            /// null.
            /// </summary>
            public T GetService<T>() => default(T);
        }

        [Fact]
        public void PluginManager_GivesOneSharedSingleInstanceAndANewMultiInstanceEachTime()
        {
            var manager = new MI2PluginManager(new EmptyLocator());
            Assert.True(manager.LoadModule(new TestPluginModule()));

            Assert.NotNull(manager.GetPluginInstance("test.single"));
            // A single-instance plug-in must come back as the very same object on every request.
            Assert.Same(manager.GetPluginInstance("test.single"), manager.GetPluginInstance("test.single"));
            IPlugin first = manager.GetPluginInstance("test.multi");
            Assert.NotNull(first);
            // A multi-instance plug-in must give a different object on each request.
            Assert.NotSame(first, manager.GetPluginInstance("test.multi"));
            Assert.Null(manager.GetPluginInstance("test.unknown"));

            List<PluginInfo> supporting = manager.GetSupportingPlugins(typeof(IDisposable));
            // test.multi declares no supported interfaces, so only test.single is listed, even
            // though both wrap a type that implements IDisposable.
            Assert.Equal(new[] { "test.single" }, supporting.ConvertAll(p => p.Identity).ToArray());
        }

        [Fact]
        public void PluginManager_LoadsAModuleWhoseClassIsInternal()
        {
            var manager = new MI2PluginManager(new EmptyLocator());

            // Loads by file path rather than by instance: the test assembly itself, which holds
            // only the internal TestPluginModule as a module class.
            Assert.True(manager.LoadModule(typeof(TestPluginModule).Assembly.Location));

            Assert.Single(manager.Modules);
            Assert.NotNull(manager.GetPluginInfo("test.multi"));
        }

        [Fact]
        public void Timecode_SyncedActionDelayCarriesFramesIntoSecondsAndWrapsAtMidnight()
        {
            // 23:59:59:20 at 25 fps plus 400 ms is 00:00:00:05 (20 frames = 800 ms, +400 = 1.2 s).
            var tc = new _MITime { Hours = 23, Minutes = 59, Seconds = 59, Frames = 20 };

            Assert.Equal("00:00:00:05", tc.AddMiliseconds(400, 25).ToTCString());
            // 80 ms at 25 fps is two 40 ms frames, so 20 becomes 22 with no carry into the
            // seconds.
            Assert.Equal("23:59:59:22", tc.AddMiliseconds(80, 25).ToTCString());
        }

        [Fact]
        public void Timecode_FramesMillisecondsAndRates()
        {
            var tc = new _MITime { Hours = 1, Minutes = 0, Seconds = 0, Frames = 10 };
            // One hour at 25 fps is 3600 × 25 = 90000 frames, plus the 10 frames gives 90010.
            Assert.Equal(90010, tc.TotalFrames(25));
            // 3600000 ms for the hour plus 10 frames × 40 ms = 3600400.
            Assert.Equal(3600400, tc.TotalMiliseconds(25));
            // A frame rate below 1 counts as 25.
            Assert.Equal(90010, tc.TotalFrames(0));

            // 3723000 ms is 1 h 2 min 3 s exactly, so frames are 0. The rate 29.97 is kept as the
            // fraction 30000/1001.
            _MITime ntsc = new _MITime().Initialize(3723000, 29.97);
            Assert.Equal("01:02:03:00", ntsc.ToTCString());
            Assert.Equal(30000, ntsc.FrameRateNum);
            Assert.Equal(1001, ntsc.FrameRateDen);

            // 01:00:00:10 is earlier than 01:02:03:00, so the comparison is negative.
            Assert.True(TCExtensions.Compare(tc, ntsc) < 0);
            Assert.True(tc.IsEqualTo(new _MITime { Hours = 1, Frames = 10 }));
        }
            [Fact]
        public void ProfileFilters_ComeBackFromTheProjectXmlAsOverlayFilters()
        {
            // A profile's filters are saved in the project file as XML; the list holds the
            // abstract IFilterSetting, so the overlay filter must come back as itself with its type.
            var profile = new MI2EncoderProfileFilters { Filters = new FilterSettings() };
            profile.Filters.SettingsList.Add(new OverlayFilterSettings());

            // The helper is called with false in both directions; the typed deserialization must
            // rebuild the overlay entry from the abstract list.
            string xml = ObmenoSerializationHelper.SerializeToXML(profile, false);
            var loaded = (MI2EncoderProfileFilters)ObmenoSerializationHelper.DeserializeXML(xml, typeof(MI2EncoderProfileFilters), false);

            IFilterSetting filter = loaded.Filters.GetFilter(TrackerConstants.FILTER_TYPE_OVERLAY);
            Assert.IsType<OverlayFilterSettings>(filter);
            // An unknown filter name gives null rather than an error.
            Assert.Null(loaded.Filters.GetFilter("OtherFilter"));

            // The profile's copy (new FilterSettings(master)) holds its own filter objects.
            var copy = new FilterSettings(loaded.Filters);
            Assert.NotSame(filter, copy.GetFilter(TrackerConstants.FILTER_TYPE_OVERLAY));
        }

        [Fact]
        public void AudioMixers_ReadBackTheStringsTheyWrite()
        {
            // Two targets fed from sources 3 and 4 of four.
            var mixer = new MI2AudioMixerSettings { TargetChannelCount = 2, SourceChannelCount = 4, Channels = new List<MI2AudioMixerChannel>() };
            for (int target = 1; target <= 2; target++)
            {
                // Each target channel takes one source, two above it: target 1 from 3, target 2
                // from 4.
                var ch = new MI2AudioMixerChannel(target, MI2AudioMix.SourceChannel);
                ch.AddSourceChannel(target + 2);
                mixer.Channels.Add(ch);
            }
            string mixerString = mixer.ToSettingsString();
            // The string carries the target count 2 and the source count 4, then one target and
            // source pair per channel: 1 3, then 2 4.
            Assert.Equal("-adec mxr 2 4 1 3 2 4", mixerString);
            MI2AudioMixerSettings mixerBack = MI2AudioMixerSettings.FromString(mixerString);
            Assert.Equal(2, mixerBack.TargetChannelCount);
            Assert.Equal(4, mixerBack.SourceChannelCount);
            Assert.Equal(new[] { "1<3", "2<4" }, mixerBack.Channels.Select(c => c.TargetChannel + "<" + string.Join(",", c.GetSourceChannelList())).ToArray());

            // Three streams of two channels out of six sources.
            var streams = new MI2AudioStreamMixerSettings { TargetStreamCount = 3, TargetChannelCount = 2, SourceChannelCount = 6 };
            // Stream sn gets sources 6−2sn and 5−2sn: stream 1 gets 6,5, stream 2 gets 4,3 and
            // stream 3 gets 2,1.
            for (int sn = 0; sn < 3; sn++)
            {
                var stream = new MI2AudioStream { StreamNo = sn + 1 };
                stream.Channels.Add(new MI2AudioStreamChannel(6 - 2 * sn));
                stream.Channels.Add(new MI2AudioStreamChannel(5 - 2 * sn));
                streams.Streams.Add(stream);
            }
            string streamString = streams.ToSettingsString();
            // After the stream count 3 and channel count 2 come the six source numbers, stream by
            // stream, then a final 6 equal to the source count.
            Assert.Equal("-adec mix 3 2 6 5 4 3 2 1 6", streamString);
            MI2AudioStreamMixerSettings streamsBack = MI2AudioStreamMixerSettings.FromString(streamString);
            Assert.Equal(3, streamsBack.TargetStreamCount);
            Assert.Equal(2, streamsBack.TargetChannelCount);
            Assert.Equal(6, streamsBack.SourceChannelCount);
            Assert.Equal(new[] { "1:6,5", "2:4,3", "3:2,1" }, streamsBack.Streams.Select(st => st.StreamNo + ":" + string.Join(",", st.Channels.Select(c => c.SourceChannel))).ToArray());
        }

        static string NewFile(string name)
        {
            // The settings code reads this folder, so it is filled once for the test process and
            // left as it is when already set.
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = Path.GetTempPath();
            // Each call makes a new GUID-named folder so tests never share a file. Only the folder
            // is created, not the file.
            return Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, name);
        }

        [Fact]
        public void Settings_SavedEncryptedUnderTheirHeaderAndLoadedBack()
        {
            string file = NewFile("Settings.xml");
            var settings = new ApplicationSettings();
            settings.Output.Filename = "Studio [DATE]";
            settings.General.LoadScheduler = !settings.General.LoadScheduler;
            settings.EmailSettings.ToAddress = "desk@example.org";
            settings.SecuritySettings = "locked";

            Assert.True(settings.Save(file));
            byte[] bytes = File.ReadAllBytes(file);
            // The first six bytes are a fixed header.
            Assert.Equal(new byte[] { (byte)'M', (byte)'S', (byte)'/', 2, 0, 0 }, bytes.Take(6).ToArray());
            // The saved bytes must not show the address set above in readable ASCII.
            Assert.DoesNotContain("desk@example.org", System.Text.Encoding.ASCII.GetString(bytes));

            ApplicationSettings loaded = ApplicationSettings.LoadFromFile(file);
            Assert.Equal("Studio [DATE]", loaded.Output.Filename);
            Assert.Equal(settings.General.LoadScheduler, loaded.General.LoadScheduler);
            Assert.Equal("desk@example.org", loaded.EmailSettings.ToAddress);
            Assert.Equal("locked", loaded.SecuritySettings);

            // Any other header is no settings file.
            bytes[2] = (byte)'?';
            File.WriteAllBytes(file, bytes);
            Assert.Null(ApplicationSettings.LoadFromFile(file));
        }

        [Fact]
        public void Project_SavedEncryptedUnderItsHeaderAndOpenedBack()
        {
            string file = NewFile("Show.mip");
            // The version the start sets; project files keep it in their header.
            ElnenorIngestSettings.Version = "6.0.2.0";
            var project = new ProjectSettings();
            project.Encoders.Add(new MI2EncoderSettings { Name = "Studio 1", ID = Guid.NewGuid().ToString() });

            project.Save(file);
            // Project files start with their own three-byte header, different from the settings
            // header.
            Assert.Equal("MP/", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 3));

            ProjectSettings loaded = ProjectSettings.LoadProject(file);
            Assert.Equal(project.GUID, loaded.GUID);
            Assert.Equal(new[] { "Studio 1" }, loaded.Encoders.Select(enc => enc.Name).ToArray());
        }

        [Fact]
        public void Security_ALockedOperationAsksAndOnlyTheRightPasswordPasses()
        {
            // The settings travel in ApplicationSettings.SecuritySettings in MISecurity's own form.
            var asked = new List<string>();
            // Answers only the authentication window, always with WrongPassword, and records which
            // operation asked. Every other UI call gets null.
            IUserInterfaceService ui = Answering.Create<IUserInterfaceService>((m, a) =>
            {
                if (m != "ShowAuthenticationWindow") return null;
                asked.Add((string)a[0]);
                return MISecurityResult.WrongPassword;
            });
            // A first instance, built with no settings text, is only used to fill settings. Its
            // GetSettings output then builds the instance under test, so the test also covers
            // reading that form back.
            var setup = new MISecurity(null, new Ingest.Services.Provider<IUserInterfaceService>(ui));
            setup.Settings.SecurityActive = true;
            setup.Settings.GlobalPassword = "secret";
            setup.Settings.Operations.Add(new MI2SecureOperation("StopEncoder", true, false));
            setup.Settings.Operations.Add(new MI2SecureOperation("StartEncoder", false, false));
            var security = new MISecurity(setup.GetSettings(), new Ingest.Services.Provider<IUserInterfaceService>(ui));

            // StartEncoder was added with false as its second argument and passes without showing
            // the window; StopEncoder, added with true, asks.
            Assert.Equal(MISecurityResult.OK, security.CheckOperation(this, "StartEncoder", null, true));
            Assert.Empty(asked);
            Assert.Equal(MISecurityResult.WrongPassword, security.CheckOperation(this, "StopEncoder", null, true));
            Assert.Equal(new[] { "StopEncoder" }, asked.ToArray());
            // This overload takes the password directly and shows no window.
            Assert.Equal(MISecurityResult.OK, security.CheckOperation("StopEncoder", "secret"));
            Assert.Equal(MISecurityResult.WrongPassword, security.CheckOperation("StopEncoder", "guess"));

            // Unlocked with the right password, the operation no longer asks.
            security.UnlockOperation("StopEncoder", "secret", false);
            Assert.Equal(MISecurityResult.OK, security.CheckOperation(this, "StopEncoder", null, true));
            // The count is still the one earlier request, so the unlocked check did not ask.
            Assert.Single(asked);
        }

        // Test helper: the card's RS-422 port with a deck on it, keeping the frames sent to it.
        sealed class ListeningPort : IMIRS422SerialControl
        {
            public readonly MIRS422DeckStandIn Deck = new MIRS422DeckStandIn();
            public readonly List<byte[]> Sent = new List<byte[]>();
            /// <summary>
            /// Every call is passed through to the deck, which produces the replies; only Send is
            /// also recorded.
            /// </summary>
            public void Initialize(_MIRS422BoudRate BoudRate, _MIRS422Parity Parity) => Deck.Initialize(BoudRate, Parity);
            public void WaitForReceiveInterruptMax50ms() => Deck.WaitForReceiveInterruptMax50ms();
            /// <summary>
            /// Each frame is cloned so that a caller reusing its buffer cannot alter what was
            /// recorded. The lock pairs with the one used when the test reads Sent.
            /// </summary>
            public void Send(object SendBuffer) { lock (Sent) Sent.Add((byte[])((byte[])SendBuffer).Clone()); Deck.Send(SendBuffer); }
            public int Receive(ref object ReceiveBuffer, int MaxSize) => Deck.Receive(ref ReceiveBuffer, MaxSize);
        }

        [Fact]
        public void Deck_Sony9PinBlocksCarryTheirChecksumAndRepliesAreRead()
        {
            var port = new ListeningPort();
            // Every IMIEncoder call answers null; the port is passed together with its interface
            // type for the VTR to talk through.
            IMIEncoder plugin = Answering.Create<IMIEncoder>((m, a) => null, typeof(IMIRS422SerialControl), port);
            var settings = new BatchCaptureSettings { Port = "Blackmagic", Framerate = 25, TCType = TimeRequestDataType.LTC_TIME };
            // Each language statement becomes "{0}", so formatted messages are just their first
            // argument.
            IObmenoLanguageProvider language = Answering.Create<IObmenoLanguageProvider>((m, a) => m == "GetStatement" ? "{0}" : null);
            using (var vtr = new VTR(plugin, settings, language, Answering.Create<IReportRepository>((m, a) => null)))
            {
                vtr.Open();
                // Device type reply 0x12 0x11 0x20 0x29: the model is 0x229.
                Assert.Equal(DeviceModel.BVW65PM, vtr.Model);

                // A return of 0 means the cue command was accepted. DoRegularWork then reads the
                // status that the asserts below check.
                Assert.Equal(0, vtr.CueUp(new TimeCode(0, 0, 10, 5)));
                Assert.True(vtr.DoRegularWork().Succeeded);
                Assert.True(vtr[StatusSense.STILL]);
                Assert.True(vtr[StatusSense.SERVOLOCK]);
                Assert.False(vtr[StatusSense.PLAY]);
                // Ten seconds and five frames of the cue point, with the frames after a dot.
                Assert.Equal("00:00:10.05", vtr.LTCTime.ToString());

                Assert.Equal(0, vtr.Play());
                Assert.True(vtr.DoRegularWork().Succeeded);
                // The standby mode toggles the deck's standby: it is off, so it goes on.
                Assert.False(vtr[StatusSense.STANDBY]);
                Assert.True(vtr.SetMode(DeviceMode.StandBy).Succeeded);
            }

            byte[][] sent;
            // Copied under the port's lock before checking, since Send takes the same lock.
            lock (port.Sent) sent = port.Sent.ToArray();
            // Every block ends with the byte sum of the bytes before it.
            Assert.All(sent, block => Assert.Equal((byte)block.Take(block.Length - 1).Sum(b => b), block[block.Length - 1]));
            // 0x20 + 0x01 = 0x21, the checksum byte.
            Assert.Contains(sent, block => block.SequenceEqual(new byte[] { 0x20, 0x01, 0x21 }));
            // 0x24 + 0x31 + 0x05 + 0x10 = 0x6A. The four bytes after the command hold the cue
            // point 00:00:10:05, frames first.
            Assert.Contains(sent, block => block.SequenceEqual(new byte[] { 0x24, 0x31, 0x05, 0x10, 0x00, 0x00, 0x6A }));
            Assert.Contains(sent, block => block.SequenceEqual(new byte[] { 0x20, 0x05, 0x25 }));
        }
    }

    // Test helper: the part of a profile's settings that holds its filters.
    public class MI2EncoderProfileFilters
    {
        /// <summary>
        /// The only member, a public field that the filters test sends through the XML round trip.
        /// </summary>
        public FilterSettings Filters;
    }
}
