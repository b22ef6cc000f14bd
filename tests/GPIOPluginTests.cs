/*
 * Runs the GPIO plug-in end to end against the PCI7230 class's Opened device, whose Input and
 * Output are bit masks with bit n − 1 for line n (0x0002 is input 2, 0x0004 is output 3). The
 * class fixture writes the settings file, registers answering services and loads the module once
 * for all tests. Each test's constructor then gives the manager a fresh invoker and empties
 * s_Calls. Tests set input bits and pump messages until the logged calls arrive, publish encoder
 * states and read the output mask, or drive the settings form by reflection and read back the
 * saved file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Extensibility;
using Engine.Extensibility.GPIO;
using Engine.Utility;
using Engine.Utility.Language;
using GPIO;
using GPIO.Adlink;
using Ingest.Services;
using Ingest.Services.UI;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>
    /// The GPIO plug-in (005), loaded by the program's plug-in manager with its settings file
    /// beside it, on the PCI-7230 card stand-in: input lines run their actions on the ingest
    /// manager, encoder states drive the output lines, the settings window saves the file.
    /// </summary>
    public class GPIOPluginTests : IClassFixture<GPIOPluginTests.LoadedModule>
    {
        /// <summary>
        /// These are the plug-in instance IDs for GetPluginInstance: the card device, and the
        /// controller whose settings form is opened.
        /// </summary>
        const string AdlinkID = "A1C7EE5D-6000-401A-9525-4B8E34B8D574";
        const string ControllerID = "DACC3E66-43D6-40CC-BD85-4D3AF94FD8F1";

        /// <summary>
        /// The fixture writes this file beside the plug-in assembly and its Dispose deletes it; the
        /// settings-window test reads it back.
        /// </summary>
        static readonly string SettingsFile = Path.Combine(Path.GetDirectoryName(typeof(PluginModule).Assembly.Location), "GPIOControlSettings.dat");

        /// <summary>What the ingest manager and its encoder were asked to do.</summary>
        static readonly List<string> s_Calls = new List<string>();
        /// <summary>The manager's invoker: a control of the running test's thread.</summary>
        static Control s_Invoker;

        /// <summary>
        /// The services the plug-in looks up, as the program registers them, and the module loaded
        /// with settings: input 1 starts/stops "Encoder 1", input 2 starts/stops all encoders,
        /// output 3 shows "Encoder 1" recording.
        /// </summary>
        public sealed class LoadedModule : IDisposable
        {
            public readonly IPluginHost Host;

            public LoadedModule()
            {
                // The settings are serialized before LoadModule below, so the file is in place
                // when the module loads.
                ObmenoSerializationHelper.SerializeToXML_File(SettingsFile, new ObmenoGPIOEncoderControlSettings2
                {
                    IsActive = true,
                    DeviceID = AdlinkID,
                    InputSettings = new[]
                    {
                        new ObmenoGPIOEncoderControlSettings2.InputConfiguration { No = 1, EncoderName = "Encoder 1", ON_Action = InputStateActionType.Start, OFF_Action = InputStateActionType.Stop },
                        new ObmenoGPIOEncoderControlSettings2.InputConfiguration { No = 2, ON_Action = InputStateActionType.StartAll, OFF_Action = InputStateActionType.StopAll },
                    },
                    OutputSettings = new[] { new ObmenoGPIOEncoderControlSettings2.OutputConfiguration { No = 3, EncoderName = "Encoder 1" } },
                }, false);

                // The encoder logs each call as "Encoder 1.<member>" and reports a name padded
                // with spaces. Input 1 maps to "Encoder 1" and the test expects "Encoder 1.Run",
                // so the plug-in's name match must tolerate the padding.
                IIngestEncoder encoder = Answering.Create<IIngestEncoder>((m, a) =>
                {
                    lock (s_Calls) s_Calls.Add("Encoder 1." + m);
                    return m == "get_Name" ? " Encoder 1 " : m == "get_EncoderState" ? (object)IngestCoreLib._MIEncoderState.ES_Stopped : null;
                });
                Register<IIngestManager>(Answering.Create<IIngestManager>((m, a) =>
                {
                    // Invoker and Encoders reads are answered without logging, so s_Calls holds
                    // only actions such as StartAll.
                    if (m == "get_Invoker") return s_Invoker;
                    if (m == "get_Encoders") return new[] { encoder };
                    lock (s_Calls) s_Calls.Add(m);
                    return null;
                }));
                Register<IEventHub>(new EventHub());
                Register<IObmenoLanguageProvider>(new EchoLanguage());
                Register<IUserInterfaceService>(Answering.Create<IUserInterfaceService>((m, a) => null));
                Host = RegisteredPluginHost.Get();

                Host.LoadModule(new PluginModule());
            }

            static void Register<T>(object service)
            {
                // An ArgumentException from registering is ignored, so a T that another test of
                // the process already registered stays as it was.
                try { ServiceLocator.RegisterService<T>(service); } catch (ArgumentException) { }
            }

            public void Dispose()
            {
                Host.Dispose();
                File.Delete(SettingsFile);
            }
        }

        readonly LoadedModule m_Module;

        public GPIOPluginTests(LoadedModule module)
        {
            m_Module = module;
            // xUnit builds the class once per test, so each test gets its own invoker, whose
            // handle CreateControl makes on the current thread.
            s_Invoker = new Control();
            s_Invoker.CreateControl();
            lock (s_Calls) s_Calls.Clear();
        }

        /// <summary>Pumps the invoker's messages until the calls (names and states read aside) are as many as expected.</summary>
        static void AssertCalls(params string[] expected)
        {
            // Name and EncoderState reads are left out, since the plug-in may make any number of
            // them.
            Func<List<string>> calls = () => { lock (s_Calls) return s_Calls.FindAll(c => !c.EndsWith("get_Name") && !c.EndsWith("get_EncoderState")); };
            // This waits only for the count. Equal then also fails on a different call, e.g.
            // "Encoder 1.Run" where "StartAll" was expected.
            Until(() => calls().Count >= expected.Length);
            Assert.Equal(expected, calls());
            lock (s_Calls) s_Calls.Clear();
        }

        static void Until(Func<bool> done)
        {
            // Waits up to 500 × 20 ms = 10 s, pumping messages each round so work invoked on this
            // thread can run.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void AnInputEdgeOnTheCardRunsItsActionOnTheManager()
        {
            // 0x0002 sets input 2 alone, whose ON action is StartAll, and clearing it to 0x0000 is
            // the OFF edge, StopAll. 0x0001 does the same for input 1, with Encoder 1's Run and
            // Stop.
            PCI7230.Opened.Input = 0x0002;
            AssertCalls("StartAll");
            PCI7230.Opened.Input = 0x0000;
            AssertCalls("StopAll");
            PCI7230.Opened.Input = 0x0001;
            AssertCalls("Encoder 1.Run");
            PCI7230.Opened.Input = 0x0000;
            AssertCalls("Encoder 1.Stop");
        }

        [Fact]
        public void ADeviceOpenedBesideTheControllersStillHearsTheCard()
        {
            var device = (IGPIODevice)m_Module.Host.GetPluginInstance(AdlinkID);
            var heard = new List<int>();
            // Each event is logged as +line when on and −line when off, so input 2 rising and then
            // falling gives {2, −2}.
            device.InputStateChanged += (d, no, on) => heard.Add(on ? no : -no);
            try
            {
                PCI7230.Opened.Input = 0x0002;
                AssertCalls("StartAll");
                PCI7230.Opened.Input = 0x0000;
                AssertCalls("StopAll");
                Assert.Equal(new[] { 2, -2 }, heard);
            }
            finally
            {
                // The extra handle is disposed in finally so it does not outlive the test when an
                // assert fails.
                device.Dispose();
            }
        }

        [Fact]
        public void EncoderStateEventsSetTheMappedOutputLine()
        {
            var hub = ServiceLocator.GetService<IEventHub>();
            // No output is mapped to Encoder 2. Publishing its state first shows that an unrelated
            // encoder leaves the mask at 0, so the first nonzero value must come from Encoder 1.
            IIngestEncoder other = Answering.Create<IIngestEncoder>((m, a) => m == "get_Name" ? "Encoder 2" : null);
            IIngestEncoder encoder = Answering.Create<IIngestEncoder>((m, a) => m == "get_Name" ? "Encoder 1" : null);

            hub.Publish(new EncoderStateEvent { RecorderEncoder = other, State = MtsEncoderState.Running });
            hub.Publish(new EncoderStateEvent { RecorderEncoder = encoder, State = MtsEncoderState.Running });
            Until(() => PCI7230.Opened.Output != 0);
            Assert.Equal(0x0004, PCI7230.Opened.Output);

            // A Paused state clears output 3 back to 0x0000.
            hub.Publish(new EncoderStateEvent { RecorderEncoder = encoder, State = MtsEncoderState.Paused });
            Until(() => PCI7230.Opened.Output == 0);
            Assert.Equal(0x0000, PCI7230.Opened.Output);
        }

        [Fact]
        public void TheSettingsWindowSavesTheFileAndTheControllerRunsTheNewLine()
        {
            object controller = m_Module.Host.GetPluginInstance(ControllerID);
            Type formType = typeof(PluginModule).Assembly.GetType("GPIO.Forms.FrmGPIOEncoderControl");
            // The form is built through its type, found by name, with the controller as its one
            // argument, whether its constructor is public or not.
            using (var form = (Form)Activator.CreateInstance(formType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { controller }, null))
            {
                var inputs = (DataGridView)formType.GetField("m_dgInputs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // There is one row per input line, with row index = line − 1: row 1 is input 2,
                // whose ON action StartAll shows in column 3.
                Assert.Equal(16, inputs.Rows.Count);
                Assert.Equal(InputStateActionType.StartAll, inputs.Rows[1].Cells[3].Value);
                // Row 3 is input 4. Column 0 enables it, column 2 names the encoder with padding
                // and column 3 sets its ON action.
                inputs.Rows[3].Cells[0].Value = true;
                inputs.Rows[3].Cells[2].Value = " Encoder 1 ";
                inputs.Rows[3].Cells[3].Value = InputStateActionType.Stop;

                formType.GetMethod("m_btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            }

            var saved = (ObmenoGPIOEncoderControlSettings2)ObmenoSerializationHelper.DeserializeXML_File(SettingsFile, typeof(ObmenoGPIOEncoderControlSettings2), false);
            // Only enabled lines are saved, in line order: 1 and 2 from the fixture, then the new
            // 4. The encoder name comes back trimmed and output 3 is kept.
            Assert.Equal(new[] { 1, 2, 4 }, Array.ConvertAll(saved.InputSettings, c => c.No));
            Assert.Equal("Encoder 1", saved.InputSettings[2].EncoderName);
            Assert.Equal(InputStateActionType.Stop, saved.InputSettings[2].ON_Action);
            Assert.Equal(3, saved.OutputSettings[0].No);

            // 0x0008 is input 4, whose ON action now stops Encoder 1. The line is cleared
            // afterwards so the next test starts with no input set.
            PCI7230.Opened.Input = 0x0008;
            AssertCalls("Encoder 1.Stop");
            PCI7230.Opened.Input = 0x0000;
        }
    }
}
