using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Elnenor.SSH;
using Elnenor.Utility;
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Settings;
using Engine.Utility;
using Ingest.Services;
using Ingest.Services.RemoteControl;
using Ingest.Services.RemoteControl.Agent;
using Ingest.Services.RemoteControl.SSH;
using Ingest.Services.RemoteControl.Telnet;
using Ingest.Services.UI;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    // Test helper: the program's manager over the engine stand-in, with empty settings and
    // project. The product type comes from the licence; without one it is none (0), which keeps
    // Telnet and SSH control off.
    sealed class RemoteTestManager : Manager
    {
        public RemoteTestManager()
            : base(Language(), new ListReports(), null, null,
                  new DefaultIngestEncoderFactory(new EchoLanguage(), null, null, null, null, new EventHub(), new Provider<IIngestManager>(),
                      new Provider<IReportRepository>(new ListReports()), new Provider<IFileRepository>(), new Provider<IUserInterfaceService>()),
                  new EventHub())
        {
            ApplicationSettings = new ApplicationSettings();
            ProjectSettings = new ProjectSettings();
        }

        // The program folder and version are set first, as the start does.
        static EchoLanguage Language()
        {
            if (ModuleSettings.SyvoRixAppFolder == null)
            {
                ModuleSettings.SyvoRixAppFolder = Path.Combine(Path.GetTempPath(), "remote-control-tests");
                Directory.CreateDirectory(ModuleSettings.AppDataFolder);
            }
            if (ElnenorIngestSettings.Version == null)
                ElnenorIngestSettings.Version = "1.0.0";
            return new EchoLanguage();
        }
    }

    // Not beside EngineTests: the agent forwards the process-wide encoder events to its clients.
    [Collection("Encoder events")]
    public class RemoteControlTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Test helper: reads what the server sends until the text holds `until` (or the time is up).
        static string ReadUntil(NetworkStream stream, string until)
        {
            var text = new StringBuilder();
            var buffer = new byte[4096];
            stream.ReadTimeout = 5000;
            while (!text.ToString().Contains(until))
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n == 0)
                    break;
                text.Append(Encoding.ASCII.GetString(buffer, 0, n));
            }
            return text.ToString();
        }

        static string Send(NetworkStream stream, string line, string until)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
            return ReadUntil(stream, until);
        }

        // A Telnet client on 127.0.0.1 (admitted by setting) is held to logging in: a wrong
        // password is refused, the right one admits it; then it gets help, saves the project to a
        // new file through a command, and leaves with exit.
        [Fact]
        public void Telnet_ClientLogsInGetsHelpAndRunsACommand()
        {
            var manager = new RemoteTestManager();
            MI2RemoteSettings settings = manager.ApplicationSettings.RemoteSettings;
            settings.PortNumber = FreePort();
            settings.PasswordIsEnabled = true;
            settings.Password = "secret";
            settings.ClientIPRange = "127.0.0.1-127.0.0.1";
            string project = Path.Combine(Path.GetTempPath(), "telnet-" + Guid.NewGuid().ToString("N") + ".mip");

            var shell = new RemoteCommandShell<MI2Commands>(new EchoLanguage(), new ListReports(), manager);
            shell.Initialize(new MI2Commands(manager), settings);
            shell.Start();
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, settings.PortNumber);
                    NetworkStream stream = client.GetStream();
                    Assert.Contains("Type help", ReadUntil(stream, "help"));

                    Assert.Contains("ONLY LOGIN", Send(stream, "help", "###\n"));
                    Assert.Contains("AUTHENTICATION FAILED", Send(stream, "logIn wrong", "###\n"));
                    Assert.Contains("AUTHENTICATION SUCCEEDED", Send(stream, "logIn secret", "###\n"));

                    string help = Send(stream, "help", "SysInfo");
                    Assert.Contains("Rename[encoder name; new name]", help);
                    // Commands taking on/off read it through the shell's own converter.
                    Assert.Contains("Preview[on/off]", help);

                    Assert.Contains("Project file saved", Send(stream, "Save " + project, "\n"));
                    Assert.True(File.Exists(project));

                    Assert.Contains("BYE", Send(stream, "exit", "BYE"));
                }
            }
            finally
            {
                shell.Stop();
                File.Delete(project);
            }
        }

        // A command line the shell cannot run is answered and dropped: an unterminated quote as the
        // only argument gets an error reply, and the next command gets its own reply (the bad line
        // is not run again in front of it).
        [Fact]
        public void Telnet_ABadCommandLineIsAnsweredAndNotRunAgain()
        {
            var manager = new RemoteTestManager();
            MI2RemoteSettings settings = manager.ApplicationSettings.RemoteSettings;
            settings.PortNumber = FreePort();
            settings.PasswordIsEnabled = false;
            settings.ClientIPRange = "127.0.0.1-127.0.0.1";
            string project = Path.Combine(Path.GetTempPath(), "telnet-" + Guid.NewGuid().ToString("N") + ".mip");

            var shell = new RemoteCommandShell<MI2Commands>(new EchoLanguage(), new ListReports(), manager);
            shell.Initialize(new MI2Commands(manager), settings);
            shell.Start();
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, settings.PortNumber);
                    NetworkStream stream = client.GetStream();
                    ReadUntil(stream, "help");

                    Assert.Contains("ERR\r\nInvalid Path", Send(stream, "Save \"", "\n"));
                    Assert.Contains("Project file saved", Send(stream, "Save " + project, "saved"));
                    Assert.True(File.Exists(project));
                }
            }
            finally
            {
                shell.Stop();
                File.Delete(project);
            }
        }

        // Without a licence the manager reports no product type, and the Telnet service stays off.
        [Fact]
        public void Telnet_ServiceStaysOffWithoutALicence()
        {
            var manager = new RemoteTestManager();
            manager.ApplicationSettings.RemoteSettings.ClientIPRange = "127.0.0.1-127.0.0.1";
            var service = new TelnetControlService(manager.ApplicationSettings.RemoteSettings, new EchoLanguage(), new ListReports(), manager);
            Assert.False(service.Run());
        }

        // The Telnet shell's carrier admits only clients within the range it is opened with: the
        // default range of the settings (192.168.x.x) turns a 127.0.0.1 client away, a range set to
        // 127.0.0.1 admits it.
        [Theory]
        [InlineData(null, false)]
        [InlineData("127.0.0.1-127.0.0.1", true)]
        public void Carrier_AdmitsOnlyClientsInTheSetRange(string range, bool admitted)
        {
            var settings = new MI2RemoteSettings();
            if (range != null)
                settings.ClientIPRange = range;
            var accepted = new ManualResetEvent(false);
            string acceptedIP = null;
            var carrier = new CASCarrier(CASModes.Server__Regular);
            carrier.CommunicationEvent += (s, type, info) =>
            {
                if (type == CASCarrier.CommunicationEvents.ClientAccepted)
                {
                    acceptedIP = info.IP;
                    accepted.Set();
                }
            };
            try
            {
                carrier.Open(FreePort(), true, new List<string> { settings.ClientIPRange });
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, carrier.Port);
                    Assert.Equal(admitted, accepted.WaitOne(3000));
                    if (admitted)
                    {
                        Assert.Equal("127.0.0.1", acceptedIP);
                    }
                    else
                    {
                        // Turned away: the server side closed the connection.
                        client.ReceiveTimeout = 3000;
                        Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
                    }
                }
            }
            finally
            {
                carrier.Dispose();
            }
        }

        // A Connect to a host name that is no IP address fails, and the carrier still connects
        // afterwards: the next Connect to a listening carrier returns in time with a slot.
        [Fact]
        public void Carrier_ConnectsAfterAFailedConnect()
        {
            var accepted = new ManualResetEvent(false);
            var server = new CASCarrier(CASModes.Server__Regular);
            var carrier = new CASCarrier(CASModes.Server__Regular);
            server.CommunicationEvent += (s, type, info) =>
            {
                if (type == CASCarrier.CommunicationEvents.ClientAccepted)
                    accepted.Set();
            };
            try
            {
                server.Open(FreePort(), true, new List<string> { "127.0.0.1-127.0.0.1" });
                int index = 0;
                Assert.Throws<FormatException>(() => carrier.Connect("nonsense", server.Port, "server", ref index));

                int slot = -1;
                Task connect = Task.Run(() => slot = carrier.Connect("127.0.0.1", server.Port, "server", ref index));
                Assert.True(connect.Wait(5000), "Connect did not return");
                Assert.True(slot >= 0);
                Assert.True(accepted.WaitOne(3000));
            }
            finally
            {
                carrier.Dispose();
                server.Dispose();
            }
        }

        // Without a licence the manager reports no product type: the SSH service starts no server,
        // even when its settings enable it.
        [Fact]
        public void Ssh_ServiceStaysOffWithoutALicence()
        {
            var manager = new RemoteTestManager();
            SSHControlSettings settings = manager.ApplicationSettings.SSHSettings;
            settings.Enabled = true;
            settings.Port = FreePort();
            var service = new SSHControlService(settings, new EchoLanguage(), new ListReports(), manager);
            Assert.True(service.Iniialize());
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", settings.Port));
            service.Dispose();
        }

        // Test helper: a message as a monitoring client writes it, on one line.
        internal static string OneLine(MI2WatcherMessageItem msg)
        {
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new XmlSerializer(typeof(MI2WatcherMessageItem)).Serialize(writer, msg);
            return text.ToString();
        }

        // Two commands sent together decode back to the same commands, with their parameters.
        [Fact]
        public void Agent_MessagesDecodeToWhatWasEncoded()
        {
            var prms = new CommandParameterList();
            prms.ParameterList.Add(new CommandParameter(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE, "40"));
            var first = new MI2WatcherMessageItem { ID = "7", MessageType = MI2WatcherMessageType.Command, CommandType = MI2WatcherMessageItem.COMMAND_ENCODER_START_AT,
                EncoderID = "3", ContentType = MI2WatcherMessageItem.COMMANDPARAMETERS, Content = prms };
            var second = new MI2WatcherMessageItem { ID = "8", MessageType = MI2WatcherMessageType.Command, CommandType = MI2WatcherMessageItem.COMMAND_ENCODERLIST,
                ContentType = MI2WatcherMessageItem.NODATA };

            MI2WatcherMessageItem[] decoded = MI2WatcherMessageItem.DecodeMessage(OneLine(first) + OneLine(second));

            Assert.Equal(2, decoded.Length);
            Assert.Equal("7", decoded[0].ID);
            Assert.Equal("EncoderStartAt", decoded[0].CommandType);
            Assert.Equal("3", decoded[0].EncoderID);
            Assert.Equal(40, ((CommandParameterList)decoded[0].Content).GetLong(MI2WatcherMessageItem.KEY_TIMESOURCE_VALUE));
            Assert.Equal("8", decoded[1].ID);
            Assert.Equal("SendAllEncoders", decoded[1].CommandType);
        }

        // A monitoring client on the agent's pipe asks for the encoder list and gets the answer,
        // related to its command, framed as one message.
        [Fact]
        public void Agent_AnswersACommandThroughThePipe()
        {
            var manager = new RemoteTestManager();
            var agent = new IngestWatcherService(new EchoLanguage(), new ListReports(), null, manager, new EventHub(),
                new DefaultIngestEncoderFactory(new EchoLanguage(), null, null, null, null, new EventHub(), new Provider<IIngestManager>(manager),
                    new Provider<IReportRepository>(new ListReports()), new Provider<IFileRepository>(), new Provider<IUserInterfaceService>()));
            Assert.True(agent.Run());
            var client = new ObmenoNamedPipe("ZalviriaIngestWatcherDataPipe", false);
            var answer = new StringBuilder();
            var complete = new ManualResetEvent(false);
            client.DataReceived += (s, e) =>
            {
                answer.AppendLine(e.Message);
                if (e.Message.EndsWith(MI2WatcherMessageItem.CMD_END))
                    complete.Set();
            };
            try
            {
                Assert.True(client.Open());
                Thread.Sleep(1000); // the agent takes the connection on its pipe thread
                client.WriteLine(OneLine(new MI2WatcherMessageItem { ID = "42", MessageType = MI2WatcherMessageType.Command,
                    CommandType = MI2WatcherMessageItem.COMMAND_ENCODERLIST, ContentType = MI2WatcherMessageItem.NODATA }));
                Assert.True(complete.WaitOne(5000));

                string xml = answer.ToString().Trim();
                Assert.StartsWith(MI2WatcherMessageItem.CMD_BEGIN, xml);
                xml = xml.Substring(MI2WatcherMessageItem.CMD_BEGIN.Length, xml.Length - MI2WatcherMessageItem.CMD_BEGIN.Length - MI2WatcherMessageItem.CMD_END.Length);
                var reply = (MI2WatcherMessageItem)ObmenoSerializationHelper.DeserializeXML(xml.TrimStart('\uFEFF'), typeof(MI2WatcherMessageItem), false);
                Assert.Equal(MI2WatcherMessageType.CommandResult, reply.MessageType);
                Assert.Equal("42", reply.RelatedID);
                Assert.Equal(MI2WatcherMessageItem.ENCODERLIST, reply.ContentType);
                Assert.Empty((EncoderListInfo)reply.Content);
            }
            finally
            {
                client.Close();
                agent.Stop();
            }
        }
    }
}
