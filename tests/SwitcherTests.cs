/*
 * Tests the routing-switcher plug-in module: the plug-in manager loads it from a folder, and each
 * switcher class then runs one command against a loopback Peer. The Peer plays back scripted
 * replies and records the bytes it is sent. Run creates a plug-in by class name, collects its
 * OutputMessage events and waits a bounded time for the number of messages a test expects.
 * ManagerServices gives the manager its services, and RegisteredPluginHost keeps a single host in
 * the process-wide ServiceLocator. The remote-take test reaches that host through s_Host, which
 * loads the module into it once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Elnenor.Communication;
using Elnenor.Communication.TCP;
using Engine.Collections;
using Engine.Extensibility;
using Engine.Extensibility.Switchers;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.RemoteControl;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>Test helper: the services the plug-in manager takes at its creation.</summary>
    sealed class ManagerServices : IServiceLocator
    {
        /// <summary>
        /// Only these three types can be served; any other type makes the dictionary indexer throw
        /// KeyNotFoundException. The security controller is deliberately null, so asking for it
        /// returns null.
        /// </summary>
        readonly Dictionary<Type, object> m_Services = new Dictionary<Type, object>
        {
            { typeof(IObmenoLanguageProvider), new EchoLanguage() },
            { typeof(IReportRepository), new ListReports() },
            { typeof(Engine.Security.ISecurityController), null },
        };

        /// <summary>
        /// The cast of a null entry to an interface type yields null rather than throwing.
        /// </summary>
        public T GetService<T>() => (T)m_Services[typeof(T)];
    }

    /// <summary>
    /// Test helper: the plug-in host as the program registers it in the service locator (which
    /// holds one per process), shared by the plug-in tests.
    /// </summary>
    static class RegisteredPluginHost
    {
        /// <summary>
        /// The lock makes the check and the registration one step, so two tests that ask at the
        /// same time do not both register a host.
        /// </summary>
        static readonly object s_Lock = new object();

        public static IPluginHost Get()
        {
            lock (s_Lock)
            {
                // A host already in the locator is returned as it is, whoever registered it.
                if (ServiceLocator.GetService<IPluginHost>() != null) return ServiceLocator.GetService<IPluginHost>();
                ServiceLocator.RegisterService<IPluginHost>(new MI2PluginManager(new ManagerServices()));
                return ServiceLocator.GetService<IPluginHost>();
            }
        }
    }

    /// <summary>
    /// The routing-switcher plug-in (006): one take per protocol against a switcher on
    /// 127.0.0.1, the port set in the operation's connection, with the device's reply parsed.
    /// </summary>
    public class SwitcherTests
    {
        /// <summary>
        /// The plug-in assembly is found through its module type; the load test copies it by its
        /// Location, and the saved switcher settings are kept beside it.
        /// </summary>
        static readonly Assembly s_Plugin = typeof(MatrixSwitchControl.PluginModule).Assembly;

        /// <summary>The registered plug-in host with the switcher module loaded, as the remote commands find it.</summary>
        static readonly Lazy<IPluginHost> s_Host = new Lazy<IPluginHost>(() =>
        {
            // Lazy's default thread-safe mode runs this factory once, so the module is loaded into
            // the shared host a single time per test run.
            IPluginHost host = RegisteredPluginHost.Get();
            host.LoadModule(new MatrixSwitchControl.PluginModule());
            return host;
        });

        /// <summary>
        /// A switcher on 127.0.0.1: reads the first request, then writes each reply on its own
        /// (the plug-ins read one reply per receive) and keeps everything it is sent.
        /// </summary>
        sealed class Peer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port at Start; Port reads the chosen one
            /// afterwards.
            /// </summary>
            readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
            readonly List<byte> m_Received = new List<byte>();
            /// <summary>
            /// Set on the background task when the plug-in connects; Dispose closes it.
            /// </summary>
            TcpClient m_Client;

            public Peer(params byte[][] replies)
            {
                m_Listener.Start();
                // The task serves just one connection, the plug-in's first.
                Task.Run(() =>
                {
                    m_Client = m_Listener.AcceptTcpClient();
                    var stream = m_Client.GetStream();
                    var buf = new byte[4096];
                    // A single Read takes the first request; any bytes that came in after it are
                    // picked up by the loop after the replies.
                    int n = stream.Read(buf, 0, buf.Length);
                    lock (m_Received) m_Received.AddRange(buf.Take(n));
                    foreach (var reply in replies)
                    {
                        stream.Write(reply, 0, reply.Length);
                        // The pause between replies lets each one arrive in its own receive, which
                        // is how the plug-ins read replies.
                        Thread.Sleep(150);
                    }
                    // After the replies it keeps recording until the stream ends, so what the
                    // plug-in sends back, such as the frame test's DLE ACK, is also kept.
                    while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                        lock (m_Received) m_Received.AddRange(buf.Take(n));
                });
            }

            public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

            /// <summary>
            /// A copy is taken under the lock because the background task appends to the list at
            /// the same time.
            /// </summary>
            public byte[] Received { get { lock (m_Received) return m_Received.ToArray(); } }

            /// <summary>What it was sent, once at least count bytes have come.</summary>
            public byte[] ReceivedAtLeast(int count)
            {
                // Waits at most 100 × 50 ms = 5 s, then returns whatever arrived, even fewer than
                // count bytes, so the caller's comparison fails with the actual bytes shown.
                for (int i = 0; i < 100 && Received.Length < count; i++)
                    Thread.Sleep(50);
                return Received;
            }

            public void Dispose()
            {
                // m_Client is still null if the plug-in never connected.
                m_Client?.Close();
                m_Listener.Stop();
            }
        }

        static byte[] Ascii(string s) => Encoding.ASCII.GetBytes(s);

        /// <summary>
        /// GetField with no binding flags finds public instance fields only; names such as
        /// "Destionation" are spelled here as the data types declare them.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name).GetValue(o);

        static DeviceConnectionSettings Lan(Peer peer) =>
            new DeviceConnectionSettings { ConnectionType = ObmenoConnectionType.LAN, LANSettings = new ObmenoLANSettings { IP = "127.0.0.1", PortNo = peer.Port } };

        /// <summary>
        /// The class is looked up in the MatrixSwitchControl namespace; a wrong name makes GetType
        /// return null, and CreateInstance then throws.
        /// </summary>
        static IOperationPlugin Create(string switcher) => (IOperationPlugin)Activator.CreateInstance(s_Plugin.GetType("MatrixSwitchControl." + switcher));

        /// <summary>
        /// Runs one command as the remote take does (ISwitcherPlugin.RunOperation) and returns the
        /// messages the plug-in raised once the expected number arrived.
        /// </summary>
        static List<PluginMessageInfo> Run(string switcher, DeviceConnectionSettings connection, SwitcherCommand cmd, int expected)
        {
            var plugin = Create(switcher);
            var messages = new List<PluginMessageInfo>();
            // Messages can be raised from the plug-in's receiving thread, hence the lock around
            // the list.
            plugin.OutputMessage += (p, m) => { lock (messages) messages.Add(m); };
            try
            {
                var op = new SwitcherOperation { ConnectionSettings = connection };
                op.Commands.Add(cmd);
                // RunOperation must report success; the device's replies arrive afterwards as
                // messages.
                Assert.Equal(PluginOperationResult.Succeeded, ((ISwitcherPlugin)plugin).RunOperation(op));
                // Waits at most 100 × 50 ms = 5 s for the expected count; if fewer arrive, the
                // test's indexing fails.
                for (int i = 0; i < 100; i++)
                {
                    lock (messages) if (messages.Count >= expected) break;
                    Thread.Sleep(50);
                }
                // A copy is returned so that later events cannot change what the test inspects; it
                // may hold more than expected.
                lock (messages) return new List<PluginMessageInfo>(messages);
            }
            finally
            {
                // Disposing in finally releases the plug-in and its connection even when the run
                // fails.
                plugin.Dispose();
            }
        }

        /// <summary>A ProBel frame: DLE STX, the body, its byte count and checksum, DLE ETX.</summary>
        static byte[] ProBelFrame(params byte[] body)
        {
            // Appends the body's byte count, then a checksum making body, count and checksum sum
            // to 0 modulo 256. For the body 02 01 00 04 02: sum 9, count 5, total 14, checksum -14
            // & 0xff = 0xF2.
            var data = new List<byte>(body) { (byte)body.Length };
            data.Add((byte)(-data.Sum(b => b) & 0xff));
            // With DLE STX in front and DLE ETX behind, a 5-byte body makes an 11-byte frame: 10
            // 02 02 01 00 04 02 05 F2 10 03.
            return new byte[] { 0x10, 0x02 }.Concat(data).Concat(new byte[] { 0x10, 0x03 }).ToArray();
        }

        [Fact]
        public void PluginManagerLoadsTheModuleFromItsFolderAndGivesAnInstanceOfEachSwitcher()
        {
            // The temp folder is named PLUGINS, and the plug-in assembly is copied into it for the
            // manager to find.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "PLUGINS")).FullName;
            File.Copy(s_Plugin.Location, Path.Combine(folder, Path.GetFileName(s_Plugin.Location)));
            using (var manager = new MI2PluginManager(new ManagerServices()))
            {
                manager.LoadAllModules(folder);

                Assert.Equal("Routing Switcher Control", manager.Modules.Single().Name);
                var switchers = manager.GetSupportingPlugins(typeof(ISwitcherPlugin));
                // The first word of each plug-in name, in the order the manager returns them.
                Assert.Equal(new[] { "Jupiter", "Kramer", "Quartz", "Pro-Bel", "Blackmagic" }, switchers.Select(p => p.Name.Split(' ')[0]));
                // Every listed plug-in must give an instance that implements ISwitcherPlugin.
                Assert.All(switchers, p => Assert.IsAssignableFrom<ISwitcherPlugin>(manager.GetPluginInstance(p)));
            }
        }

        [Fact]
        public void JupiterTakeSendsZsAndReadsTheAcceptAndCrosspointReplies()
        {
            // Scripted replies: a command acceptance, then a crosspoint status.
            using (var peer = new Peer(Ascii("ZY\r"), Ascii("ZR012 007\r")))
            {
                var messages = Run("JupiterSwitchContol", Lan(peer), new SwitcherCommand { Source = 7, Destination = 12 }, 2);

                // Destination 12 and source 7 are sent as three digits each, destination first:
                // "ZS" + "012" + "007" + CR.
                Assert.Equal("ZS012007\r", Encoding.ASCII.GetString(peer.Received));
                Assert.Equal("ZY\r - Command accepted.", messages[0].TextMessage);
                Assert.Equal("CrossPointInfo", messages[1].DataTypeName);
                Assert.Equal(7, Field(messages[1].Data, "Source"));
                Assert.Equal(12, Field(messages[1].Data, "Destionation"));
            }
        }

        [Fact]
        public void RemoteTakeRunsOnTheSavedPresetsConnectionAndKramerReadsTheCrosspoint()
        {
            using (var peer = new Peer(new byte[] { 0x41, 0x83, 0x85, 0x81 }))
            {
                // The plug-in is fetched from the shared host by its identifier string, as the
                // remote command finds it.
                var kramer = (MI2PluginBase)s_Host.Value.GetPluginInstance("2A8C51DE-DF37-4210-A039-26F147B6B751");
                var settings = new MatrixSwitchControl.MatrixSwitcherSettings();
                settings.Presets.Add(new DevicePreset { Name = "Studio", ConnectionSettings = Lan(peer) });
                // SaveSettings is public and called through reflection; it writes the "Studio"
                // preset pointing at the peer into the settings file deleted below.
                kramer.GetType().GetMethod("SaveSettings").Invoke(kramer, new object[] { settings });
                string reply;
                try
                {
                    // The preset is asked for as "studio" while it was saved as "Studio", and the
                    // take still succeeds.
                    reply = new MI2Commands(null).SwitcherTake("kramer", "studio", 3, 5);
                }
                finally
                {
                    // Deleting the settings file in finally keeps the preset from reaching other
                    // tests or later runs.
                    File.Delete(Path.Combine(Path.GetDirectoryName(s_Plugin.Location), "KramerSwitcher.dat"));
                }

                Assert.Equal("OK\r\nTake was successful\r\n", reply);
                Assert.Equal(new byte[] { 0x01, 0x83, 0x85, 0x81 }, peer.ReceivedAtLeast(4));
                // Once the settings file is gone, the same take finds no preset and answers in the
                // ERR form.
                Assert.Equal("ERR\r\nSwitcher preset 'studio' could not be found\r\n", new MI2Commands(null).SwitcherTake("kramer", "studio", 3, 5));
            }
        }

        [Fact]
        public void KramerReadsTheCrosspointAndErrorReplies()
        {
            // Two scripted replies: a crosspoint status, then an error reply.
            using (var peer = new Peer(new byte[] { 0x41, 0x83, 0x85, 0x81 }, new byte[] { 0x50, 0x83 }))
            {
                var messages = Run("KramerSwitchControl", Lan(peer), new SwitcherCommand { Source = 3, Destination = 5 }, 2);

                Assert.Equal("Video source 3 is connected to destination 5", messages[0].TextMessage);
                Assert.Equal(3, Field(messages[0].Data, "Source"));
                Assert.Equal("DeviceErrorInfo", messages[1].DataTypeName);
                Assert.Equal("Error/Busy. Machine busy.", messages[1].TextMessage);
                Assert.Equal(3, Field(messages[1].Data, "ErrorCode"));
            }
        }

        [Fact]
        public void ProBelTakeSendsAFramePerLevelAndAcknowledgesTheCrosspointReply()
        {
            // The reply reuses the request's body with 0x04 in place of the 0x02 of the sent take,
            // framed by the same helper.
            byte[] connected = ProBelFrame(0x04, 0x01, 0x00, 4, 2);
            using (var peer = new Peer(new byte[] { 0x10, 0x06 }, connected))
            {
                var cmd = new SwitcherCommand { Source = 3, Destination = 5, Parameters = new ObmenoCustomParameterList() };
                // MachineNo and Levels pick the matrix and level the take is sent on, matrix 0 and
                // level 1 in the expected message.
                cmd.Parameters.Add("MachineNo", "int", "0");
                cmd.Parameters.Add("Levels", "string", "1");

                var messages = Run("ProBelSwitchControl", Lan(peer), cmd, 2);

                // Crosspoint connect (02) on matrix 0 level 1, destination 5 and source 3 sent
                // 0-based; then the plug-in's DLE ACK for the reply.
                Assert.Equal(ProBelFrame(0x02, 0x01, 0x00, 4, 2).Concat(new byte[] { 0x10, 0x06 }), peer.ReceivedAtLeast(13));
                // The DLE ACK the peer sends first becomes the first message.
                Assert.Equal("ACK", messages[0].TextMessage);
                Assert.Equal("Source 3 is connected to destination 5 on matrix 0, level 1", messages[1].TextMessage);
                Assert.Equal("CrossPointInfo", messages[1].DataTypeName);
            }
        }

        [Fact]
        public void ProBelReadsDestinationNamesAsOutputLabels()
        {
            // The body is a 6-byte header followed by two 4-character names, 14 bytes in all.
            byte[] names = ProBelFrame(new byte[] { 0x6b, 0x00, 0x00, 0, 0, 2 }.Concat(Ascii("MON1MON2")).ToArray());
            using (var peer = new Peer(names))
            {
                var messages = Run("ProBelSwitchControl", Lan(peer), new SwitcherCommand { CmdType = SwitcherCommandType.GetAllOutputNames, Destination = 1 }, 2);

                // Only the first 11 bytes are compared: one request frame with a 5-byte body.
                Assert.Equal(ProBelFrame(0x67, 0x00, 0x02, 0, 0), peer.Received.Take(11));
                // One message per name, numbered 1 and 2.
                Assert.Equal(new[] { "Destination:1, Name:MON1", "Destination:2, Name:MON2" }, messages.Select(m => m.TextMessage));
                Assert.Equal("InputOutputInfo", messages[1].DataTypeName);
                Assert.Equal(true, Field(messages[1].Data, "IsOutput"));
                Assert.Equal(2, Field(messages[1].Data, "Number"));
            }
        }

        [Fact]
        public void QuartzTakeSendsSvAndReadsTheUpdateAndErrorReplies()
        {
            // Scripted replies: a routing update, then an error reply.
            using (var peer = new Peer(Ascii(".UABC12,7\r"), Ascii(".Eu\r")))
            {
                var messages = Run("QuartzMatrixSwitcherControl", Lan(peer), new SwitcherCommand { Source = 7, Destination = 12 }, 2);

                // Destination 12 comes before the comma and source 7 after it.
                Assert.Equal(".SVABC12,7\r", Encoding.ASCII.GetString(peer.Received));
                Assert.Equal(".UABC12,7 - Source 7 is connected to destination 12", messages[0].TextMessage);
                Assert.Equal(12, Field(messages[0].Data, "Destionation"));
                Assert.Equal("DeviceErrorInfo", messages[1].DataTypeName);
            }
        }

        [Fact]
        public void VideohubTakeSendsARoutingBlockAndReadsTheAckAndRouting()
        {
            // Each reply block ends with an empty line.
            using (var peer = new Peer(Ascii("ACK\n\n"), Ascii("VIDEO OUTPUT ROUTING:\n0 2\n\n")))
            {
                var messages = Run("VideohubSwitchControl", Lan(peer), new SwitcherCommand { Source = 3, Destination = 1 }, 2);

                // Destination 1 and source 3 are sent 0-based, as "0 2".
                Assert.Equal("VIDEO OUTPUT ROUTING:\n0 2\n\n", Encoding.ASCII.GetString(peer.Received));
                Assert.Equal("Command OK.", messages[0].TextMessage);
                Assert.Equal(" - Source 3 is connected to destination 1", messages[1].TextMessage);
            }
        }

        [Fact]
        public void VideohubReadsOutputLabelsAsOutputs()
        {
            using (var peer = new Peer(Ascii("OUTPUT LABELS:\n0 Monitor\n1 Record\n\n")))
            {
                var messages = Run("VideohubSwitchControl", Lan(peer), new SwitcherCommand { CmdType = SwitcherCommandType.GetAllOutputNames }, 2);

                // The label request is the block header followed by an empty line, with no body.
                Assert.Equal("OUTPUT LABELS:\n\n", Encoding.ASCII.GetString(peer.Received));
                Assert.All(messages, m => Assert.Equal("InputOutputInfo", m.DataTypeName));
                Assert.Equal(true, Field(messages[0].Data, "IsOutput"));
                // Label index 0 comes back as output Number 1, so outputs are counted from 1.
                Assert.Equal(1, Field(messages[0].Data, "Number"));
                Assert.Equal("Monitor", Field(messages[0].Data, "Name"));
            }
        }
    }
}
