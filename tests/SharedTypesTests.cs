/*
 * Exercises the shared communication, event, threading, settings, language and string helpers
 * through xUnit tests that each build their own objects. The TCP tests share FreePort, Protocol
 * and StartServer: FreePort picks a loopback port, StartServer listens on it with a chosen framing
 * protocol, and messages are passed as UTF-8 text into BlockingCollections so the test thread can
 * wait for them with a timeout. The UDP test plays the far device with a plain UdpClient. Other
 * tests round-trip encrypted XML settings, look up language texts from temporary files, and time
 * the event hub and periodic thread with short sleeps and bounded waits.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elnenor.Communication;
using Elnenor.Communication.Protocols;
using Elnenor.Communication.TCP;
using Elnenor.Communication.UDP;
using Engine.Events;
using Engine.Extensibility.Switchers;
using Engine.Utility;
using Engine.Utility.Language;
using Xunit;

namespace SyvoRix.Tests
{
    public class SharedTypesTests
    {
        /// <summary>
        /// Binding to port 0 makes the operating system choose an unused loopback port; the number
        /// is read back and the socket is closed on dispose, so the test can bind that same port
        /// next.
        /// </summary>
        static int FreePort(SocketType type)
        {
            // Stream sockets are paired with TCP and every other type with UDP, because the Socket
            // constructor rejects a socket type that does not match its protocol.
            using (var s = new Socket(AddressFamily.InterNetwork, type, type == SocketType.Stream ? ProtocolType.Tcp : ProtocolType.Udp))
            {
                s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)s.LocalEndPoint).Port;
            }
        }

        /// <summary>
        /// Maps a test's protocol name to a new protocol object, so the client and the server never
        /// share one instance; any unmatched name, such as "Dummy", gives DummyTransferProtocol.
        /// </summary>
        static IDataTransferProtocol Protocol(string name)
        {
            switch (name)
            {
                case "InfoHeadered": return new InfoHeaderedTransferProtocol();
                case "Delimited": return new DelimitedTransferProtocol();
                default: return new DummyTransferProtocol();
            }
        }

        /// <summary>
        /// Encoding and decoding both use UTF-8, so text sent and text compared round trip byte for
        /// byte.
        /// </summary>
        static string Text(byte[] data) => System.Text.Encoding.UTF8.GetString(data);
        static byte[] Bytes(string text) => System.Text.Encoding.UTF8.GetBytes(text);

        /// <summary>
        /// The handshake flag turns on handshake messages and authentication together; each message
        /// received is added to the collection as text for the test thread to take.
        /// </summary>
        static MtsTCPServer StartServer(string protocol, int port, BlockingCollection<string> received, bool handshake = false)
        {
            var server = new MtsTCPServer { DefaultClientProtocol = Protocol(protocol), SendHandShakeMessages = handshake, EnableAuthentication = handshake };
            // Deny is set for any password other than "secret", which the handshake theory relies
            // on: "secret" connects and "guess" is refused.
            server.AuthenticateClient += (s, e) => e.Deny = e.Password != "secret";
            server.DataReceived += (s, e) => received.Add(Text(e.DataBytes));
            // No host or address is given, only the port, on which the server listens.
            server.Start(new ConnectionPointInfo(null, null, port));
            return server;
        }

        /// <summary>
        /// The same connect, client-to-server and server-to-client exchange runs once for each of
        /// the three framing protocols.
        /// </summary>
        [Theory]
        [InlineData("InfoHeadered")]
        [InlineData("Delimited")]
        [InlineData("Dummy")]
        public void TcpClientAndServerExchangeMessagesOnLoopback(string protocol)
        {
            int port = FreePort(SocketType.Stream);
            var atServer = new BlockingCollection<string>();
            var atClient = new BlockingCollection<string>();
            // The Connected event sets this, and the wait has a timeout, so a missing event fails
            // the test after five seconds instead of hanging it.
            var connected = new ManualResetEventSlim();
            using (var server = StartServer(protocol, port, atServer))
            using (var client = new MtsTCPClient { TransferProtocol = Protocol(protocol), AuthenticationRequired = false })
            {
                client.Connected += (s, c) => connected.Set();
                client.DataReceived += (s, e) => atClient.Add(Text(e.DataBytes));
                client.Connect(new ConnectionPointInfo("localhost", "127.0.0.1", port));

                Assert.True(connected.Wait(5000), "Connected was not raised");
                client.SendData(Bytes("take 3 7"));
                // TryTake blocks up to 5000 ms for the server's handler to add the message; the
                // same variable is reused for the reply.
                Assert.True(atServer.TryTake(out string got, 5000));
                Assert.Equal("take 3 7", got);

                // The server sends without naming a client; the single connected client is
                // expected to receive it.
                server.SendData(Bytes("OK"));
                Assert.True(atClient.TryTake(out got, 5000));
                Assert.Equal("OK", got);
            }
        }

        [Theory]
        [InlineData("secret", true)]
        [InlineData("guess", false)]
        public void TcpClientConnectsOnlyWhenTheServerAcceptsItsHandshake(string password, bool accepted)
        {
            int port = FreePort(SocketType.Stream);
            var atServer = new BlockingCollection<string>();
            var connected = new ManualResetEventSlim();
            var disconnected = new ManualResetEventSlim();
            using (StartServer("InfoHeadered", port, atServer, true))
            using (var client = new MtsTCPClient { AuthenticationRequired = true, UserName = "op", Password = password })
            {
                client.Connected += (s, c) => connected.Set();
                client.Disconnected += (s, c) => disconnected.Set();
                client.Connect(new ConnectionPointInfo("localhost", "127.0.0.1", port));

                // WaitAny returns 0 when Connected fires first, 1 when Disconnected fires first,
                // and WaitTimeout if neither fires; comparing with accepted makes "secret" require
                // 0, while "guess" passes on 1 or a timeout.
                Assert.Equal(accepted, WaitHandle.WaitAny(new[] { connected.WaitHandle, disconnected.WaitHandle }, 5000) == 0);
                // A refused client has no data path left to check.
                if (!accepted)
                    return;
                client.SendData(Bytes("status"));
                Assert.True(atServer.TryTake(out string got, 5000));
                Assert.Equal("status", got);
            }
        }

        [Theory]
        [InlineData("InfoHeadered", 1)]   // the cut falls inside the header
        [InlineData("InfoHeadered", 8)]   // the cut falls inside the message
        [InlineData("Delimited", 5)]
        public void TcpServerJoinsAMessageSplitAcrossReads(string protocol, int cut)
        {
            int port = FreePort(SocketType.Stream);
            var atServer = new BlockingCollection<string>();
            using (StartServer(protocol, port, atServer))
            using (var raw = new TcpClient { NoDelay = true })
            {
                raw.Connect(IPAddress.Loopback, port);
                // CreateDataPacket adds the protocol's framing to the payload, giving the exact
                // bytes a client would put on the wire.
                byte[] packet = Protocol(protocol).CreateDataPacket(Bytes("first message"));
                NetworkStream ns = raw.GetStream();
                ns.Write(packet, 0, cut);
                ns.Flush();
                // The pause lets the partial bytes reach the server, so the next check shows the
                // server holds them back rather than delivering them early.
                Thread.Sleep(300);
                Assert.False(atServer.TryTake(out _, 0), "a part of a message was delivered");
                // The rest of the first packet and the whole second packet may arrive in one read;
                // the server must split them into two messages, in order.
                ns.Write(packet, cut, packet.Length - cut);
                byte[] second = Protocol(protocol).CreateDataPacket(Bytes("second"));
                ns.Write(second, 0, second.Length);

                Assert.True(atServer.TryTake(out string got, 5000));
                Assert.Equal("first message", got);
                Assert.True(atServer.TryTake(out got, 5000));
                Assert.Equal("second", got);

                ns.Write(packet, 0, cut);   // the stream ends before the message does
                // Shutting down the send side ends the stream while half a packet is still
                // pending; nothing may be delivered within one second.
                raw.Client.Shutdown(SocketShutdown.Send);
                Assert.False(atServer.TryTake(out got, 1000), "a cut-off message was delivered");
            }
        }

        [Fact]
        public void UdpClientTalksToADeviceWithoutHandshakeAndReceivesItsAnswer()
        {
            // The device is a plain UdpClient bound to a free loopback port, so the test sees
            // exactly the datagrams the client sends.
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (var client = new ObmenoUDPClient { TransferProtocol = new DelimitedTransferProtocol(), AuthenticationRequired = false })
            {
                int port = ((IPEndPoint)device.Client.LocalEndPoint).Port;
                var connected = new ManualResetEventSlim();
                var atClient = new BlockingCollection<string>();
                client.Connected += (s, c) => connected.Set();
                client.DataReceived += (s, e) => atClient.Add(Text(e.DataBytes));
                client.Connect(new ConnectionPointInfo("localhost", "127.0.0.1", port));
                // Connected must be raised before the device has sent anything back.
                Assert.True(connected.Wait(5000), "Connected was not raised");

                client.SendData(Bytes("PING"));
                // With a receive timeout, Receive throws after five seconds instead of blocking
                // forever if no datagram arrives.
                device.Client.ReceiveTimeout = 5000;
                IPEndPoint from = null;
                // The delimited protocol appends a carriage return to the payload, giving
                // "PING\r".
                Assert.Equal("PING\r", Text(device.Receive(ref from)));   // the first datagram is the data: no handshake

                byte[] answer = Bytes("PONG\r");
                // The answer goes to the endpoint Receive filled in, which is the client's own;
                // the client strips the trailing carriage return and delivers "PONG".
                device.Send(answer, answer.Length, from);
                Assert.True(atClient.TryTake(out string got, 5000));
                Assert.Equal("PONG", got);
            }
        }

        /// <summary>
        /// Reads a private field by name through reflection and returns the Socket of the TcpClient
        /// or UdpClient it holds; the test expects that socket to be null after a failed connect.
        /// </summary>
        static Socket SocketOf(object client, string field)
        {
            object c = client.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(client);
            return c is TcpClient t ? t.Client : ((UdpClient)c).Client;
        }

        [Fact]
        public void AFailedConnectLeavesNoSocketOpen()
        {
            using (var tcp = new MtsTCPClient { AuthenticationRequired = false })
            using (var udp = new ObmenoUDPClient { AuthenticationRequired = false })
            {
                // FreePort has already closed its socket, so the connection to that port is
                // refused.
                tcp.Connect(new ConnectionPointInfo("localhost", "127.0.0.1", FreePort(SocketType.Stream)));   // nothing listens there
                Assert.False(tcp.IsConnected);
                Assert.Null(SocketOf(tcp, "m_TcpClient"));

                udp.Connect(new ConnectionPointInfo(null, "switcher.invalid", 5000));   // a name where an address belongs
                Assert.False(udp.IsConnected);
                Assert.Null(SocketOf(udp, "m_UdpClient"));
            }
        }

        /// <summary>
        /// A writer thread enqueues 100000 numbers while this thread walks the queue over and over;
        /// the test passes only if no walk throws and no item is lost.
        /// </summary>
        [Fact]
        public void TSQueueCanBeWalkedWhileAnotherThreadEnqueues()
        {
            var queue = new Engine.Collections.ObmenoTSQueue<int>();
            var writer = new Thread(() => { for (int i = 0; i < 100000; i++) queue.Enqueue(i); });
            writer.Start();
            while (writer.IsAlive)
            {
                // The first loop uses the queue's own public GetEnumerator if it has one; the cast
                // in the second forces the IEnumerable<int> interface, so both paths are walked
                // during writes.
                foreach (int n in queue) { }
                foreach (int n in (IEnumerable<int>)queue) { }
            }
            // After the writer has finished, ToArray must hold every one of the 100000 items.
            Assert.Equal(100000, queue.ToArray().Length);
        }

        [Fact]
        public void SettingsSurviveSerializationWithEncryption()
        {
            var preset = new DevicePreset { Name = "Studio A" };
            preset.MatrixSettings.SourceRangeOption = MatrixRangeOption.SelectedPoints;
            preset.MatrixSettings.SourcePoints = new List<MatrixIOPoint> { new MatrixIOPoint(3, "Cam 3"), new MatrixIOPoint(9, "VTR") };
            preset.ConnectionSettings.COMSettings.PortName = "COM4";

            var file = new MemoryStream();
            // EncryptData writes the encrypted XML into the stream and reports success with its
            // return value.
            Assert.True(ObmenoEncryption.EncryptData(ObmenoSerializationHelper.SerializeToXML_Bytes(preset), file));
            // The preset's name must not appear among the stored bytes, so the XML is not stored
            // as readable UTF-8 text.
            Assert.DoesNotContain("Studio A", System.Text.Encoding.UTF8.GetString(file.ToArray()));

            // A new stream over the bytes starts reading at position 0; the written stream's
            // position is at its end.
            string xml = ObmenoEncryption.DecryptDataToString(new MemoryStream(file.ToArray()));
            var back = (DevicePreset)ObmenoSerializationHelper.DeserializeXML(xml, typeof(DevicePreset), false);
            Assert.Equal("Studio A", back.Name);
            // The ID is never set by the test, yet must survive the round trip unchanged.
            Assert.Equal(preset.ID, back.ID);
            Assert.Equal("COM4", back.ConnectionSettings.COMSettings.PortName);
            // With SelectedPoints, a point's position is its index in the list: point 9 is second,
            // so its position is 1.
            Assert.Equal(1, back.MatrixSettings.GetSourcePosition(9));
            // A point prints as its number in parentheses followed by its name.
            Assert.Equal("(3) Cam 3", back.MatrixSettings.SourcePoints[0].ToString());
        }

        [Fact]
        public void MatrixPositionsFollowTheRangeOption()
        {
            // FixedNumber 16 covers sources 1 to 16 at positions 0 to 15; Range 5 to 8 puts
            // destination 8 at position 3 (8 - 5), and numbers outside either range give -1.
            var m = new MatrixSettings { SourceRangeOption = MatrixRangeOption.FixedNumber, SourceCount = 16, DestinationRangeOption = MatrixRangeOption.Range, DestStart = 5, DestEnd = 8 };
            Assert.Equal(0, m.GetSourcePosition(1));
            Assert.Equal(-1, m.GetSourcePosition(17));
            Assert.Equal(3, m.GetDestinationPosition(8));
            Assert.Equal(-1, m.GetDestinationPosition(4));
        }

        /// <summary>
        /// Walks up from the test binaries' folder to the first ancestor holding the named folder;
        /// reaching the root without one throws DirectoryNotFoundException.
        /// </summary>
        static string RepoFolder(string name)
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, name)))
                    return Path.Combine(d.FullName, name);
            throw new DirectoryNotFoundException(name);
        }

        [Fact]
        public void LanguageLookupGivesTheTextOrFallsBackToTheKey()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The list file maps a language code to its text file, which LoadLanguage reads from
            // the same folder.
            File.WriteAllText(Path.Combine(dir, "Languages.dat"), "<LanguageList><Language Code=\"tr\" Name=\"Türkçe\" File=\"tr.lng\"/></LanguageList>");
            File.WriteAllText(Path.Combine(dir, "tr.lng"), "<Language Code=\"tr\"><Packages><Package Key=\"GarbageCollector\" Name=\"\" Description=\"\"><Item Key=\"Title\" Value=\"Çöp toplayıcı\"/></Package></Packages></Language>");
            IObmenoLanguageProvider lang = new ObmenoMultiLanguage(dir, "Languages.dat");
            string changed = null;
            // The handler records the code when the event fires, so the assertion shows
            // LanguageChanged is raised after the new code is in place.
            lang.LanguageChanged += (s, e) => changed = lang.LanguageCode;
            lang.LoadLanguage("tr");

            Assert.Equal("tr", changed);
            Assert.Equal("Çöp toplayıcı", lang.GetStatement("GarbageCollector", "Title"));
            // The one-argument form takes the package and item as one key joined by a dot; true
            // marks it as such a full key.
            Assert.Equal("Çöp toplayıcı", lang.GetStatement("GarbageCollector.Title", true));
            // An item missing from a known package gives back its key, and an unknown package does
            // the same.
            Assert.Equal("Message", lang.GetStatement("GarbageCollector", "Message"));
            Assert.Equal("Title", lang.GetStatement("NoSuchPack", "Title"));
        }

        [Fact]
        public void TheShippedLanguageListStartsInEnglish()
        {
            var lang = new ObmenoMultiLanguage(RepoFolder("009_Engine/Languages"), "Languages.dat");
            lang.LoadLanguage("engb");
            Assert.Equal("English", lang.LanguageName);
            Assert.Equal("{2945BC8C-6DB3-4248-B72A-F0D950A3FEF7}", lang.GetStatement("SyvoRix.Forms.FrmMain", "{2945BC8C-6DB3-4248-B72A-F0D950A3FEF7}"));
        }

        /// <summary>
        /// N carries a value through the hub; the derived type checks delivery to subscribers of
        /// the base type.
        /// </summary>
        class Recorded : EventBase { public int N; }
        class RecordedLater : Recorded { }

        [Fact]
        public void EventHubDeliversToSubscribersUntilTheyUnsubscribe()
        {
            IEventHub hub = new EventHub();
            var got = new BlockingCollection<int>();
            Action<Recorded> handler = e => got.Add(e.N);
            // With the ThreadPool option the handler runs off the publishing thread, so results
            // are collected in a BlockingCollection and taken with a timeout.
            hub.Subscribe(handler, InvokeOption.ThreadPool);

            hub.Publish(new Recorded { N = 1 });
            Assert.True(got.TryTake(out int n, 5000));
            Assert.Equal(1, n);
            hub.Publish(new RecordedLater { N = 2 });   // a derived event reaches the base type's subscriber
            Assert.True(got.TryTake(out n, 5000));
            Assert.Equal(2, n);

            hub.Unsubscribe(handler);
            // Unsubscribing removes the only subscriber, and a later publish must deliver nothing
            // within 500 ms.
            Assert.Equal(0, hub.GetSubscriberCount(typeof(Recorded)));
            hub.Publish(new Recorded { N = 3 });
            Assert.False(got.TryTake(out n, 500));
        }

        [Fact]
        public void BlockingPublishRunsHandlersByPriorityBeforeReturning()
        {
            var hub = new EventHub();
            var order = new List<string>();
            hub.Subscribe<Recorded>(e => order.Add("low"), InvokeOption.ThreadPool, InvokePriority.Low);
            hub.Subscribe<Recorded>(e => order.Add("high"), InvokeOption.ThreadPool, InvokePriority.High);

            // Although the handlers were subscribed for the thread pool, a blocking publish runs
            // them before returning, High before Low even though Low subscribed first; this is why
            // the plain List can be checked straight away.
            hub.Publish(new Recorded(), InvokeOption.Blocking);
            Assert.Equal(new[] { "high", "low" }, order);
        }

        [Fact]
        public void ThreadRunsPeriodicallyUntilStoppedAndCanRunAgain()
        {
            int calls = 0;
            // The function returns Continue each time so the loop keeps calling it until stopped.
            var thread = new Engine.Threading.Thread(_ => { Interlocked.Increment(ref calls); return Engine.Threading.State.Continue; }, "test", 20);
            thread.Start();
            Thread.Sleep(300);
            thread.Stop(1000);
            int atStop = calls;
            // A range of 3 to 20 calls in 300 ms allows for timer jitter.
            Assert.InRange(atStop, 3, 20);
            Thread.Sleep(200);
            // An unchanged count 200 ms after Stop shows the loop really halted.
            Assert.Equal(atStop, calls);

            // Start works again after Stop; Exit then ends the thread for good.
            thread.Start();
            Thread.Sleep(200);
            thread.Exit();
            Assert.True(calls > atStop);
        }

        [Fact]
        public void ThreadEndsWhenItsFunctionSaysExitAndTellsItWhenAStopIsAsked()
        {
            int calls = 0;
            // Returning Exit ends the loop after the first call, so the count stays 1.
            var exitLoop = new Engine.Threading.Thread(_ => { Interlocked.Increment(ref calls); return Engine.Threading.State.Exit; }, "once", 10);
            exitLoop.Start();
            Thread.Sleep(200);
            Assert.Equal(1, calls);

            var seen = new ManualResetEventSlim();
            var inside = new ManualResetEventSlim();
            // The function receives a check that turns true once a stop is asked, and loops on it
            // until then.
            var longWork = new Engine.Threading.Thread(isExiting =>
            {
                inside.Set();
                while (!isExiting()) Thread.Sleep(5);
                seen.Set();
                return Engine.Threading.State.Continue;
            }, "long", 10);
            longWork.Start();
            Assert.True(inside.Wait(5000));
            longWork.Stop(5000);
            // seen is set only after the check turned true, so this shows Stop made it true and
            // waited for the function to notice.
            Assert.True(seen.IsSet);
        }

        [Fact]
        public void DiskSpaceIsReadForTheDiskAFolderLiesOn()
        {
            var space = Engine.Unmanaged.Storage.MI2StorageAPI.GetDiskFreeSpaceValues(Path.GetTempPath());
            Assert.True(space.Value > 0);
            // Value must be positive and Key may not exceed it.
            Assert.InRange(space.Key, 0UL, space.Value);
        }

        [Fact]
        public void ShortPathKeepsTheFileNameWithinTheLimit()
        {
            string path = "/media/projects/2026/december/studio-a/recordings/evening-news.mig";
            // The path is 66 characters, over the limit of 40, so it is shortened to 39 characters
            // that keep the whole 17-character final name; a path already within the limit comes
            // back unchanged.
            string shortPath = ObmenoStringHelper.GetShortPath(path, 40);
            Assert.Equal(39, shortPath.Length);
            Assert.EndsWith("/evening-news.mig", shortPath);
            Assert.Contains("...", shortPath);
            Assert.Equal("/a/b.mig", ObmenoStringHelper.GetShortPath("/a/b.mig", 40));
        }
    }
}
