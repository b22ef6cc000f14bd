/*
 * Carries lines of UTF-8 text both ways between the agent and one monitoring client. Open prepares
 * the endpoint and starts a background reader thread that runs Run. On the server side, Run
 * accepts a client, reads its lines until it leaves, then waits for the next client until Close
 * sets m_Closing. On the client side, Run serves only the stream Open connected. The reader thread
 * and WriteLine swap and use the current writer under a lock on this object, and all three events
 * are raised on the reader thread.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Ingest.Services.RemoteControl.Agent
{
    /// <summary>
    /// A named pipe carrying lines of text between the agent and one monitoring client. On Windows
    /// it is a Windows named pipe; elsewhere (Mono) a Unix domain socket in the temp folder, named
    /// after the pipe. The server side takes one client at a time and waits for the next when it
    /// leaves.
    /// </summary>
    public class ObmenoNamedPipe
    {
        public class DataEventArgs : EventArgs
        {
            public string Message { get; private set; }

            public DataEventArgs(string message)
            {
                Message = message;
            }
        }

        public delegate void DataHandler(ObmenoNamedPipe sender, DataEventArgs e);

        public event EventHandler ConnectionMade;
        public event EventHandler ConnectionClosed;
        public event DataHandler DataReceived;

        private readonly string m_Name;
        private readonly bool m_Server;
        /// <summary>
        /// The server's listening socket, used only on the Unix domain socket path; Windows pipes
        /// listen through the stream Accept creates.
        /// </summary>
        private Socket m_Listener;
        /// <summary>
        /// The current connection's stream, or on Windows the server stream still waiting for a
        /// client, so that Close can dispose it.
        /// </summary>
        private Stream m_Stream;
        /// <summary>
        /// Null whenever no client is connected, which is how WriteLine knows to drop its line.
        /// </summary>
        private StreamWriter m_Writer;
        /// <summary>
        /// Volatile because Close sets it on another thread and the reader loop tests it after each
        /// connection ends.
        /// </summary>
        private volatile bool m_Closing;

        public ObmenoNamedPipe(string name, bool server)
        {
            m_Name = name;
            m_Server = server;
        }

        private static bool IsWindows
        {
            // Any other platform value, including Unix and MacOSX, takes the domain-socket path.
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// The socket file of the pipe where it is a Unix domain socket.
        /// </summary>
        public string SocketPath
        {
            get { return Path.Combine(Path.GetTempPath(), m_Name); }
        }

        /// <summary>
        /// Server: starts listening. Client: connects to the server. False when that fails.
        /// </summary>
        public bool Open()
        {
            // Reset so that a pipe opened again after Close can loop over clients again.
            m_Closing = false;
            try
            {
                if (m_Server && !IsWindows)
                {
                    // A socket file left by an earlier run would make Bind fail, so it is removed
                    // first.
                    if (File.Exists(SocketPath))
                        File.Delete(SocketPath);
                    m_Listener = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
                    m_Listener.Bind(new UnixEndPoint(SocketPath));
                    // A backlog of one matches the single client served at a time.
                    m_Listener.Listen(1);
                }
                else if (!m_Server)
                {
                    // A client connects here rather than on the reader thread, so a failed
                    // connection makes Open return false and no thread starts.
                    m_Stream = Connect();
                }
            }
            catch (Exception)
            {
                return false;
            }

            Thread reader = new Thread(new ThreadStart(Run));
            reader.IsBackground = true;
            reader.Name = "Named pipe " + m_Name;
            reader.Start();
            return true;
        }

        private Stream Connect()
        {
            if (IsWindows)
            {
                var client = new NamedPipeClientStream(".", m_Name, PipeDirection.InOut);
                // Waits at most 5000 ms for the server, then throws, which Open turns into false.
                client.Connect(5000);
                return client;
            }
            Socket socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            socket.Connect(new UnixEndPoint(SocketPath));
            return new NetworkStream(socket, true);
        }

        private Stream Accept()
        {
            if (IsWindows)
            {
                // One instance at most, so a second client cannot attach while one is being
                // served.
                var server = new NamedPipeServerStream(m_Name, PipeDirection.InOut, 1);
                // Stored before waiting so that Close, which disposes m_Stream, can reach the
                // stream while no client has come yet.
                m_Stream = server;
                server.WaitForConnection();
                return server;
            }
            return new NetworkStream(m_Listener.Accept(), true);
        }

        private void Run()
        {
            do
            {
                Stream stream;
                try
                {
                    // A failing accept, for example after Close has closed the listener or
                    // disposed the waiting stream, ends the reader thread.
                    stream = m_Server ? Accept() : m_Stream;
                }
                catch (Exception)
                {
                    return;
                }

                // The encoding has no byte order mark, so the other side's first line does not
                // begin with one.
                var utf8 = new System.Text.UTF8Encoding(false);
                lock (this)
                {
                    m_Stream = stream;
                    m_Writer = new StreamWriter(stream, utf8);
                    // AutoFlush sends each WriteLine at once instead of leaving it in the writer's
                    // buffer.
                    m_Writer.AutoFlush = true;
                }
                ConnectionMade?.Invoke(this, EventArgs.Empty);
                try
                {
                    StreamReader reader = new StreamReader(stream, utf8);
                    string line;
                    // ReadLine gives null when the other side closes. An IO error lands in the
                    // empty catch below, so both end the connection the same way.
                    while ((line = reader.ReadLine()) != null)
                    {
                        DataReceived?.Invoke(this, new DataEventArgs(line));
                    }
                }
                catch (Exception)
                {
                }
                lock (this)
                {
                    // The writer is cleared under the lock so that a WriteLine running at the same
                    // time either finishes before the stream is disposed or finds null and drops
                    // its line.
                    m_Writer = null;
                    stream.Dispose();
                }
                ConnectionClosed?.Invoke(this, EventArgs.Empty);
            }
            while (m_Server && !m_Closing);
        }

        /// <summary>
        /// Sends a line to the other side; dropped when no one is connected.
        /// </summary>
        public void WriteLine(string text)
        {
            // This is the same lock Run takes to install or clear the writer.
            lock (this)
            {
                if (m_Writer == null)
                    return;
                try
                {
                    m_Writer.WriteLine(text);
                }
                catch (IOException)
                {
                }
            }
        }

        public void Close()
        {
            m_Closing = true;
            if (m_Listener != null)
            {
                // Closing the listener makes a pending Accept throw, which ends Run. The socket
                // file is removed so the next Open starts clean.
                m_Listener.Close();
                m_Listener = null;
                File.Delete(SocketPath);
            }
            lock (this)
            {
                // Disposing the stream makes a blocked ReadLine return or throw. With m_Closing
                // already set, Run then stops instead of waiting for another client.
                if (m_Stream != null)
                    m_Stream.Dispose();
            }
        }

        /// <summary>
        /// The address of a Unix domain socket: family, then the file path ending in a zero byte.
        /// </summary>
        private class UnixEndPoint : EndPoint
        {
            private readonly string m_Path;

            public UnixEndPoint(string path)
            {
                m_Path = path;
            }

            public override AddressFamily AddressFamily
            {
                get { return AddressFamily.Unix; }
            }

            public override SocketAddress Serialize()
            {
                byte[] path = System.Text.Encoding.UTF8.GetBytes(m_Path);
                // The layout is two bytes for the family, written by the SocketAddress
                // constructor, then the path, then one zero byte. For "/tmp/p" that gives 2 + 6 +
                // 1 = 9 bytes.
                SocketAddress address = new SocketAddress(AddressFamily.Unix, 2 + path.Length + 1);
                for (int i = 0; i < path.Length; i++)
                    address[2 + i] = path[i];
                return address;
            }

            public override EndPoint Create(SocketAddress address)
            {
                byte[] path = new byte[address.Size - 2];
                for (int i = 0; i < path.Length; i++)
                    path[i] = address[2 + i];
                // Trailing zero bytes, such as the terminator Serialize adds, are trimmed so the
                // path round-trips.
                return new UnixEndPoint(System.Text.Encoding.UTF8.GetString(path).TrimEnd('\0'));
            }
        }
    }
}
