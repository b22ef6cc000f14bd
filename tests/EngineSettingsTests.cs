using System;
using System.Collections.Generic;
using Engine.Encoding;
using Engine.Extensibility;
using Ingest.Services;
using IngestCoreLib;
using Xunit;

namespace SyvoRix.Tests
{
    // Test helper: a plug-in that only counts as an object.
    public sealed class CountingPlugin : IPlugin
    {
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
            public T GetService<T>() => default(T);
        }

        [Fact]
        public void PluginManager_GivesOneSharedSingleInstanceAndANewMultiInstanceEachTime()
        {
            var manager = new MI2PluginManager(new EmptyLocator());
            Assert.True(manager.LoadModule(new TestPluginModule()));

            Assert.NotNull(manager.GetPluginInstance("test.single"));
            Assert.Same(manager.GetPluginInstance("test.single"), manager.GetPluginInstance("test.single"));
            IPlugin first = manager.GetPluginInstance("test.multi");
            Assert.NotNull(first);
            Assert.NotSame(first, manager.GetPluginInstance("test.multi"));
            Assert.Null(manager.GetPluginInstance("test.unknown"));

            List<PluginInfo> supporting = manager.GetSupportingPlugins(typeof(IDisposable));
            Assert.Equal(new[] { "test.single" }, supporting.ConvertAll(p => p.Identity).ToArray());
        }

        [Fact]
        public void PluginManager_LoadsAModuleWhoseClassIsInternal()
        {
            var manager = new MI2PluginManager(new EmptyLocator());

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
            Assert.Equal("23:59:59:22", tc.AddMiliseconds(80, 25).ToTCString());
        }

        [Fact]
        public void Timecode_FramesMillisecondsAndRates()
        {
            var tc = new _MITime { Hours = 1, Minutes = 0, Seconds = 0, Frames = 10 };
            Assert.Equal(90010, tc.TotalFrames(25));
            Assert.Equal(3600400, tc.TotalMiliseconds(25));
            // A frame rate below 1 counts as 25.
            Assert.Equal(90010, tc.TotalFrames(0));

            _MITime ntsc = new _MITime().Initialize(3723000, 29.97);
            Assert.Equal("01:02:03:00", ntsc.ToTCString());
            Assert.Equal(30000, ntsc.FrameRateNum);
            Assert.Equal(1001, ntsc.FrameRateDen);

            Assert.True(TCExtensions.Compare(tc, ntsc) < 0);
            Assert.True(tc.IsEqualTo(new _MITime { Hours = 1, Frames = 10 }));
        }
    }
}
