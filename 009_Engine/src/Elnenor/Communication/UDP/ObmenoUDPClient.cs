/*
 * Runs a UDP connection that sends payloads framed by an IDataTransferProtocol and raises events
 * for received data, connection and disconnection. Connect creates a UdpClient, sets its remote
 * endpoint, starts a timeout timer, sends an XML credentials request when authentication is
 * required, and starts a background reader thread. The reader passes each datagram to the
 * protocol, which calls OnDataReceived once per frame. For a standalone client, frames received
 * before the handshake completes are read as the server's accept or reject; later frames raise
 * DataReceived. Instances built by a server through the internal constructor send every frame to
 * DataReceived. Connect, Disconnect, sendData and the timeout handler share the m_SyncOps lock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Elnenor.Communication.UDP
{
    /// <summary>
    /// Implements UDP client type connection functionalities.
    /// </summary>
    public class ObmenoUDPClient : ICommunicationClient
    {
        private string m_UserName;

        private string m_Password;

        private ConnectionPointInfo m_EndPointInfo;

        /// <summary>
        /// Lock shared by connect, disconnect, send and timeout handling; Monitor is re-entrant, so
        /// nested calls on the same thread do not block.
        /// </summary>
        private object m_SyncOps;

        private UdpClient m_UdpClient;

        /// <summary>
        /// Non-null only for server-side instances, which makes OnDataReceived skip handshake
        /// handling.
        /// </summary>
        private ICommunicationServer m_OwnerServer;

        /// <summary>
        /// False while a standalone client waits for the server's accept; OnDataReceived uses it to
        /// decide whether a frame is a handshake result or data.
        /// </summary>
        private bool m_HandShakeCompleted;

        /// <summary>
        /// Fires WaitResponseTimeout milliseconds after Connect and disconnects if the handshake
        /// has not completed by then.
        /// </summary>
        private Timer m_WaitTimeoutTimer;

        private IDataTransferProtocol m_Protocol;

        private bool m_AuthenticationRequired;

        private int m_WaitResponseTimeout;

        /// <summary>
        /// True from the socket connect until accept, reject or Disconnect; together with
        /// IsConnected it blocks a second Connect.
        /// </summary>
        private bool m_IsConnecting;

        #region Events
        /// <summary>
        /// Is raised when [data received] [the specified agent].
        /// </summary>
        public event CommunicationDataHandler DataReceived;

        /// <summary>
        /// Communication client event handling.
        /// </summary>
        public event CommunicationClientEventHandler Connected;

        /// <summary>
        /// Communication client event handling.
        /// </summary>
        public event CommunicationClientEventHandler Disconnected;
        #endregion
        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is connecting.
        /// </summary>
        public bool IsConnecting
        {
            get
            {
                return m_IsConnecting;
            }

            internal set
            {
                m_IsConnecting = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // For UDP, Socket.Connected only shows that a default remote endpoint was set; no
                // packets need to have been exchanged.
                if (m_UdpClient == null || m_UdpClient.Client == null)
                    return false;

                return m_UdpClient.Client.Connected;
            }
        }

        /// <summary>
        /// Gets the end point info.
        /// </summary>
        public ConnectionPointInfo EndPointInfo
        {
            get
            {
                return m_EndPointInfo;
            }
        }

        /// <summary>
        /// Connection wait response timeout in milliseconds. Changes affect the next connection atempt.
        /// </summary>
        public int WaitResponseTimeout
        {
            get
            {
                return m_WaitResponseTimeout;
            }

            set
            {
                m_WaitResponseTimeout = value;
            }
        }

        /// <summary>
        /// Determines whether to use authentication mechanism.
        /// Changes affect next connection atempt.
        /// </summary>
        public bool AuthenticationRequired
        {
            get
            {
                return m_AuthenticationRequired;
            }

            set
            {
                m_AuthenticationRequired = value;
            }
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        public string UserName
        {
            get
            {
                return m_UserName;
            }

            set
            {
                m_UserName = value;
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            get
            {
                return m_Password;
            }

            set
            {
                m_Password = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is ready for data transfer.
        /// </summary>
        public bool HandShakeCompleted
        {
            get
            {
                return m_HandShakeCompleted;
            }

            internal set
            {
                m_HandShakeCompleted = value;
            }
        }

        /// <summary>
        /// Gets or sets <see cref="Elnenor.Communication.IDataTransferProtocol"/>. Default value <see cref="Elnenor.Communication.Protocols.InfoHeaderedTransferProtocol"/>
        /// </summary>
        public IDataTransferProtocol TransferProtocol
        {
            get
            {
                return m_Protocol;
            }

            set
            {
                m_Protocol = value;
            }
        }
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public ObmenoUDPClient()
        {
            m_SyncOps = new object();
            // Default handshake wait of 15000 ms, that is 15 seconds.
            WaitResponseTimeout = 15000;

            m_Protocol = new Elnenor.Communication.Protocols.InfoHeaderedTransferProtocol();
        }

        // only for use in server instance
        internal ObmenoUDPClient(ICommunicationServer server, UdpClient client, bool needHandshake)
            : this()
        {
            m_OwnerServer = server;
            m_UdpClient = client;
            // Without a handshake the instance is ready for data at once.
            m_HandShakeCompleted = !needHandshake;

            //////////////////////////////////////////////////////////////////////////
            // assign endpoint info
            IPEndPoint localEndPoint = m_UdpClient.Client.LocalEndPoint as IPEndPoint;
            IPEndPoint remoteEndPoint = m_UdpClient.Client.RemoteEndPoint as IPEndPoint;
            m_EndPointInfo = new ConnectionPointInfo();
            if (localEndPoint != null)
                m_EndPointInfo.ConnectionPoint = localEndPoint.Port;
            if (remoteEndPoint != null)
            {
                m_EndPointInfo.IP = remoteEndPoint.Address.ToString();
                try
                {
                    // Reverse DNS lookup of the peer; when it fails with a SocketException the IP
                    // string is used as the name.
                    m_EndPointInfo.MachineFullName = Dns.GetHostEntry(remoteEndPoint.Address).HostName;
                }
                catch (SocketException)
                {
                    m_EndPointInfo.MachineFullName = m_EndPointInfo.IP;
                }
            }
        }
        #region IDisposable Members
        /// <summary>
        /// Finalize the object.
        /// </summary>
        public void Dispose()
        {
            // Disconnect comes first, then subscribers are removed.
            Disconnect();

            try
            {
                Connected = null;
                Disconnected = null;
                DataReceived = null;
            }
            catch
            {
            }

            m_UdpClient = null;
        }
        #endregion
        /// <summary>
        /// Connects this instance.
        /// </summary>
        public void Connect()
        {
            lock (m_SyncOps)
            {
                // A second call while connected or connecting does nothing.
                if (IsConnected || m_IsConnecting)
                    return;

                if (m_EndPointInfo == null)
                    throw new Exception("End point info not set.");

                // Without authentication no server answer is awaited, so the handshake counts as
                // done.
                m_HandShakeCompleted = !AuthenticationRequired;
                try
                {
                    if (m_EndPointInfo.LocalPoint == null)
                    {
                        m_UdpClient = new UdpClient();

                    }
                    else
                    {
                        String lp = m_EndPointInfo.LocalPoint.ToString();
                        // The LocalPoint value is parsed as an IP address; port 0 lets the system
                        // pick a free local port.
                        m_UdpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(lp), 0));
                    }

                    // The IP address is used when present; otherwise UdpClient.Connect resolves
                    // the machine name.
                    if (!string.IsNullOrEmpty(m_EndPointInfo.IP))
                    {
                        IPEndPoint ep = new IPEndPoint(IPAddress.Parse(m_EndPointInfo.IP),
                                                                (int)m_EndPointInfo.ConnectionPoint);
                        m_UdpClient.Connect(ep);
                    }
                    else
                    {
                        m_UdpClient.Connect(m_EndPointInfo.MachineFullName, (int)m_EndPointInfo.ConnectionPoint);
                    }

                    m_IsConnecting = true;

                    if (m_WaitTimeoutTimer != null)
                    {
                        m_WaitTimeoutTimer.Stop();
                        m_WaitTimeoutTimer.Dispose();
                    }

                    m_WaitTimeoutTimer = new Timer(WaitResponseTimeout);
                    // AutoReset is true, but the Elapsed handler stops the timer on its first run.
                    m_WaitTimeoutTimer.AutoReset = true;
                    m_WaitTimeoutTimer.Elapsed += m_WaitTimeoutTimer_Elapsed;

                    m_WaitTimeoutTimer.Start();

                    // Only a peer that asks for authentication gets the handshake; a device
                    // gets nothing but its own data.
                    if (AuthenticationRequired)
                    {
                        // Username and password are serialized to XML and sent as the request
                        // payload.
                        ClientHandShakeParams prms = new ClientHandShakeParams(UserName, Password);

                        sendData((int)HandShakeMessageType.ClientRequest, Engine.Utility.ObmenoSerializationHelper.SerializeToXML_Bytes(prms));
                    }

                    // The reader thread gets the current UdpClient, so it keeps working on this
                    // socket even after the field is cleared.
                    StartReaderThread();

                    if (!AuthenticationRequired)
                    {
                        // Without authentication, Connected is raised as soon as the socket is set
                        // up and the reader is running.
                        m_IsConnecting = false;
                        Connected?.Invoke(this, this);
                    }
                }
                catch (Exception)
                {
                    // Any failure closes the socket; Disconnected is raised only when the
                    // handshake already counted as done, and the exception does not reach the
                    // caller.
                    if (m_UdpClient != null && m_UdpClient.Client != null && m_UdpClient.Client.Connected)
                    {
                        m_UdpClient.Close();
                        if (m_HandShakeCompleted)
                        {
                            CommunicationClientEventHandler h = Disconnected;
                            if (h != null)
                                h(this, this);
                        }
                    }
                    else if (m_UdpClient != null)
                        m_UdpClient.Close();
                }
            }
        }

        /// <summary>
        /// Connects this instance.
        /// </summary>
        public void Connect(ConnectionPointInfo endPointInfo)
        {
            lock (m_SyncOps)
            {
                // The endpoint is replaced under the lock before Connect takes the same lock
                // again.
                m_EndPointInfo = endPointInfo;
                Connect();
            }
        }

        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        public void Disconnect()
        {
            lock (m_SyncOps)
            {
                // Nothing to do when neither connected nor connecting.
                if (!IsConnected && !m_IsConnecting)
                    return;

                // Closing the socket makes the blocked Receive in the reader thread throw, which
                // ends that thread and raises Disconnected from there.
                m_UdpClient.Close();

                try
                {
                    // Any exception from this extra disconnect step is ignored.
                    if (m_UdpClient.Client.Connected)
                        m_UdpClient.Client.Disconnect(false);
                }
                catch (Exception)
                {
                }

                // State is cleared and the timer disposed, so a late timeout cannot disconnect a
                // later connection.
                m_IsConnecting = false;
                m_UdpClient = null;
                try
                {
                    if (m_WaitTimeoutTimer != null)
                    {
                        m_WaitTimeoutTimer.Stop();
                        m_WaitTimeoutTimer.Dispose();
                        m_WaitTimeoutTimer = null;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sends the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void SendData(byte[] data)
        {
            try
            {
                // Data is dropped without error when not connected, and send failures are
                // swallowed.
                if (!IsConnected)
                    return;

                sendData((int)HandShakeMessageType.DataMessage, data);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Wraps the data into a packet of the transfer protocol and sends it.
        /// </summary>
        /// <param name="packType">Type of the pack.</param>
        /// <param name="data">The data.</param>
        private void sendData(int packType, byte[] data)
        {
            lock (m_SyncOps)
            {
                // The protocol builds the frame, and each frame goes out as one datagram to the
                // connected remote endpoint.
                byte[] sendPacket = m_Protocol.CreateDataPacket(data);

                m_UdpClient.Send(sendPacket,sendPacket.Length);
            }
        }

        #region Helper Methods

        /// <summary>
        /// Reader thread,which invokes message receive methods
        /// </summary>
        internal void StartReaderThread()
        {
            Thread thread = new Thread(readerThread);
            thread.Priority = ThreadPriority.Normal;
            // A background thread does not keep the process alive.
            thread.IsBackground = true;
            thread.Start(m_UdpClient);
        }

        private void readerThread(object client)
        {
            UdpClient tcp = (UdpClient)client;

            // each datagram goes to the protocol as it comes, until the socket closes
            try
            {
                IPEndPoint remote = null;
                // Each datagram is parsed as its own stream, so a frame must fit in one datagram;
                // an incomplete frame ends that ReadData call and is dropped.
                while (true)
                    m_Protocol.ReadData(tcp.Receive(ref remote), OnDataReceived);
            }
            catch(Exception)
            {
            }

            try
            {
                // Cleanup errors are ignored, since the socket may already be closed by
                // Disconnect.
                tcp.Close();
                tcp.Client.Disconnect(false);
            }
            catch
            {
            }

            // Raised whenever the read loop ends, including after Disconnect, a rejected handshake
            // or a timeout.
            CommunicationClientEventHandler h = Disconnected;

            if (h != null)
                h(this, this);
        }

        private void OnDataReceived(byte[] data)
        {
            // A null owner server marks a standalone client.
            if (m_OwnerServer == null)
            {
                // this is client instance
                if (m_HandShakeCompleted)
                {
                    //invoke DataReceived
                    CommunicationDataEventArgs e = new CommunicationDataEventArgs(data);
                    CommunicationDataHandler h = DataReceived;

                    if (h != null)
                        h(this, e);
                }
                else
                {
                    //read handshake results
                    ServerHandshakeResult res = (ServerHandshakeResult)Engine.Utility.ObmenoSerializationHelper.DeserializeXML(data,typeof(ServerHandshakeResult));

                    // A result that cannot be read is ignored, and the client keeps waiting until
                    // the timer fires.
                    if (res == null)
                        return;

                    if (res.ClientAccepted)
                    {
                        m_HandShakeCompleted = true;
                        m_IsConnecting = false;
                        // Stopping the timer prevents the timeout handler from disconnecting an
                        // accepted client.
                        m_WaitTimeoutTimer.Stop();

                        if (Connected != null)
                            Connected(this, this);
                    }
                    else
                    {
                        m_IsConnecting = false;
                        // Rejection closes the socket, and the reader thread then raises
                        // Disconnected.
                        Disconnect();
                    }
                }
            }
            else
            {
                // Server-side events also carry this client, so the server can tell which peer
                // sent the data.
                CommunicationDataEventArgs e = new CommunicationDataEventArgs(data, this);
                CommunicationDataHandler h = DataReceived;

                if (h != null)
                    h(this, e);
            }
        }

        /// <summary>
        /// Wait handshake response timeout.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        private void m_WaitTimeoutTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Timer timer = (Timer)sender;
            // The timer is stopped before taking the lock, so the handler runs once per connection
            // attempt.
            timer.Stop();

            lock (m_SyncOps)
            {
                // A completed handshake, including the case where no authentication is needed,
                // keeps the connection open.
                if (m_HandShakeCompleted)
                    return;

                Disconnect();
            }
        }
        #endregion
    }
}
