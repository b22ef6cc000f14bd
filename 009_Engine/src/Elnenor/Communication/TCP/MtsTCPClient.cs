/*
 * Wraps one TCP connection, used either for outgoing connections (public constructor plus Connect)
 * or for connections a server has accepted (internal constructor). Connect opens the socket and
 * arms a response timer. When authentication is required it sends the credentials as a serialized
 * first packet, then starts a background reader thread. The reader hands the stream to the
 * transfer protocol, which calls OnDataReceived for each packet. On the outgoing side, packets are
 * read as the server's handshake result until it is accepted, and after that they raise
 * DataReceived. The m_SyncOps lock serializes Connect, Disconnect, sends and the timeout handler,
 * and when the reader's protocol loop ends the socket is closed and Disconnected is raised.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;

using Timer = System.Timers.Timer;

using Engine.Utility;
using Elnenor.Communication.Protocols;

namespace Elnenor.Communication.TCP
{
    // Yönlendirilmiş ileti algılama arayüzü
    public class MtsTCPClient : ICommunicationClient, ICommunicationAgent
    {
        #region Variables

        // Server tarafından doğrulanmayan hallerde Connect aşamasında Server'ın
        // arayacağı, geçiş anahtarı
        string m_UserName;

        /// <summary>
        /// Sent together with m_UserName in the handshake packet, and only when
        /// AuthenticationRequired is true.
        /// </summary>
        string m_Password;

        /// <summary>
        /// For outgoing connections a non-empty IP is used before MachineFullName, and
        /// ConnectionPoint is the remote port; for accepted connections the constructor fills it
        /// from the socket instead.
        /// </summary>
        ConnectionPointInfo m_EndPointInfo;

        /// <summary>
        /// Shared by Connect, Disconnect, sendData and the timeout handler; Connect(endPointInfo)
        /// takes it again inside Connect, which a monitor lock allows on the same thread.
        /// </summary>
        object m_SyncOps;

        TcpClient m_TcpClient;

        /// <summary>
        /// Set only by the internal constructor; OnDataReceived uses null here to choose the
        /// client-side handshake path.
        /// </summary>
        MtsTCPServer m_OwnerServer;

        /// <summary>
        /// While false on the client side, incoming packets are parsed as a ServerHandshakeResult
        /// instead of being delivered through DataReceived.
        /// </summary>
        bool m_HandShakeCompleted;

        /// <summary>
        /// Recreated on every Connect; when it fires before the handshake completes, the connection
        /// is closed.
        /// </summary>
        Timer m_WaitTimeoutTimer;

        /// <summary>
        /// True from a successful socket connect until the handshake resolves, the connection is
        /// refused, or Disconnect runs.
        /// </summary>
        bool m_IsConnecting;

        IDataTransferProtocol m_Protocol;

        bool m_AuthenticationRequired;

        /// <summary>
        /// Interval of the response timer in milliseconds; the constructor sets 15000, so a server
        /// that does not answer within 15 seconds causes a disconnect.
        /// </summary>
        int m_WaitResponseTimeout;

        // Socket disconnect olayında "bekletilirken otomatik ack'lanma
        // işlemi" için eklendi
        LingerOption m_LingerState;


        #endregion

        #region Events

        // Public

        public event CommunicationDataHandler DataReceived;

        public event CommunicationClientEventHandler Connected;

        public event CommunicationClientEventHandler Disconnected;


        #endregion

        #region Properties

        // Server tarafından onaylanana kadar çalışma safhasında olmayan
        // client bağlantıları o esnada hedef makineye erişip onu bloklayabiliyordu
        public bool IsConnecting
        {
            get { return m_IsConnecting; }
            internal set { m_IsConnecting = value; }
        }


        /// <summary>
        /// Checks for null because Disconnect and Dispose clear m_TcpClient; the socket's Connected
        /// value reflects the last I/O operation, not the live link state.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (m_TcpClient == null || m_TcpClient.Client == null)
                    return false;

                return m_TcpClient.Connected;
            }
        }


        public ConnectionPointInfo EndPointInfo
        {
            get { return m_EndPointInfo; }
        }


        public int WaitResponseTimeout
        {
            get { return m_WaitResponseTimeout; }
            set { m_WaitResponseTimeout = value; }
        }


        public bool AuthenticationRequired
        {
            get { return m_AuthenticationRequired; }
            set { m_AuthenticationRequired = value; }
        }
       

        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }


        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }


        public bool HandShakeCompleted
        {
            get { return m_HandShakeCompleted; }
            internal set { m_HandShakeCompleted = value; }
        }


        public IDataTransferProtocol TransferProtocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; }
        }


        public LingerOption LingerState
        {
            get { return m_LingerState; }
            set { m_LingerState = value; }
        }

        #endregion



        #region Methods ( Public )

        public MtsTCPClient()
        {
            m_SyncOps = new object();
            WaitResponseTimeout = 15000;

            // Both sendData and readerThread go through m_Protocol, so a replacement must be
            // assigned through TransferProtocol before Connect to apply to both directions.
            m_Protocol = new InfoHeaderedTransferProtocol();
        }


        // Kabul edilen bağlantıyı ekle
        // Server tarafından açılan bağlantılarda kullanılır
        internal MtsTCPClient( MtsTCPServer server, TcpClient client, bool needHandshake )
            : this()
        {
            m_OwnerServer = server;
            m_TcpClient = client;

            // Server-side packets are delivered in OnDataReceived without checking this flag, so
            // here it only reports state.
            m_HandShakeCompleted = !needHandshake;

            IPEndPoint localEP = client.Client.LocalEndPoint as IPEndPoint;
            IPEndPoint remoteEP = client.Client.RemoteEndPoint as IPEndPoint;

            m_EndPointInfo = new ConnectionPointInfo();

            if (localEP != null)
            {
                // On accepted connections ConnectionPoint holds the local (listening side) port,
                // whereas outgoing connections use it as the remote port.
                m_EndPointInfo.ConnectionPoint = localEP.Port;
            }

            if (remoteEP != null)
            {
                m_EndPointInfo.IP           = remoteEP.Address.ToString();
                try
                {
                    // A reverse DNS lookup; when it fails with SocketException the IP string is
                    // used, so MachineFullName is still filled for a known remote endpoint.
                    m_EndPointInfo.MachineFullName = Dns.GetHostEntry( remoteEP.Address ).HostName;
                }
                catch (SocketException)
                {
                    m_EndPointInfo.MachineFullName = m_EndPointInfo.IP;
                }
            }

            // Option failures are ignored so the accepted connection is still built with default
            // buffer settings.
            try
            {
                m_TcpClient.NoDelay = true;
                m_TcpClient.SendBufferSize = 16384;
                m_TcpClient.ReceiveBufferSize = 16384;
            }
            catch { }
        }

        #endregion

        
        
        #region ICommunicationClient Members public:

        /// <summary>
        /// Disconnects first, then clears every subscriber, so events raised after this point, such
        /// as the reader thread's final Disconnected, reach no handlers.
        /// </summary>
        public void Dispose()
        {
            this.Disconnect();

            try
            {
                Connected = null;
                Disconnected = null;
                DataReceived = null;
            }
            catch { }

            m_TcpClient = null;
        }


        /// <summary>
        /// Returns silently when already connected or connecting, and throws only when no endpoint
        /// is set; other failures are caught below, so callers must watch IsConnected or the
        /// Connected event.
        /// </summary>
        public void Connect()
        {
            lock(m_SyncOps)
            {
                if (IsConnected || m_IsConnecting)
                    return;

                if (m_EndPointInfo == null)
                    throw new Exception( "End point info not set." );

                // Without authentication the handshake counts as done at once, which also makes
                // OnDataReceived deliver packets directly.
                m_HandShakeCompleted = !AuthenticationRequired;


                try
                {
                    if (m_EndPointInfo.LocalPoint == null)
                    {
                        m_TcpClient = new TcpClient();
                    }
                    else
                    {
                        string loc_ip = m_EndPointInfo.LocalPoint.ToString();

                        // Port 0 binds the given local address while letting the operating system
                        // choose the source port.
                        m_TcpClient = new TcpClient( new IPEndPoint(IPAddress.Parse( loc_ip ), 0) );
                    }


                    m_TcpClient.NoDelay = true;
                    m_TcpClient.SendBufferSize = 16384;
                    m_TcpClient.ReceiveBufferSize = 16384;

                    if (LingerState != null)
                        m_TcpClient.LingerState = LingerState;


                    // With a non-empty IP the address is parsed directly; otherwise the host name
                    // is resolved, and in both cases ConnectionPoint, for example 8080, is the
                    // target port.
                    if (!String.IsNullOrEmpty( m_EndPointInfo.IP ))
                    {
                        IPEndPoint remEP = new IPEndPoint(
                                IPAddress.Parse( m_EndPointInfo.IP ),
                                (int)m_EndPointInfo.ConnectionPoint );
                        
                        m_TcpClient.Connect( remEP );
                    }
                    else
                    {
                        m_TcpClient.Connect( 
                                m_EndPointInfo.MachineFullName, 
                                (int)m_EndPointInfo.ConnectionPoint );
                    }


                    // Set only after the socket connects, so a failed connect leaves the client
                    // neither connected nor connecting.
                    m_IsConnecting = true;


                    // Bekleme alarmını ayarla
                    if (m_WaitTimeoutTimer != null)
                    {
                        // Kapat Sil
                        m_WaitTimeoutTimer.Stop();
                        m_WaitTimeoutTimer.Dispose();
                    }

                    // The timer is armed even without authentication; in that case its handler
                    // finds the handshake completed and returns without disconnecting.
                    m_WaitTimeoutTimer = new Timer( WaitResponseTimeout );
                    m_WaitTimeoutTimer.AutoReset = true;
                    m_WaitTimeoutTimer.Elapsed += new ElapsedEventHandler( m_WaitTimeoutTimer_Elapsed );
                    m_WaitTimeoutTimer.Start();


                    // Yetkilendirme gerekliyse
                    if (this.AuthenticationRequired)
                    {
                        // The credentials go out as XML bytes, the first packet on the connection,
                        // before the reader thread starts, and the server's reply is then handled
                        // by OnDataReceived.
                        ClientHandShakeParams handShakePars = new ClientHandShakeParams(
                            AuthenticationRequired ? UserName : null,
                            AuthenticationRequired ? Password : null );

                        // Yetkilendirme işlemini başlat
                        sendData( 
                            1, 
                            ObmenoSerializationHelper.SerializeToXML_Bytes( handShakePars ) );
                    }


                    // Reads run on their own thread, so Connect returns while the handshake answer
                    // is still pending.
                    StartReaderThread();

                    // No handshake to wait for: the client is connected now.
                    if (!this.AuthenticationRequired)
                    {
                        m_IsConnecting = false;
                        Connected?.Invoke( this, this );
                    }
                }
                catch (Exception)
                {
                    // The socket is closed in every failure case; Disconnected is raised only if
                    // the socket was connected and the handshake was already complete, so a
                    // failure while authenticating raises no event.
                    if (m_TcpClient != null &&
                        m_TcpClient.Connected)
                    {
                        m_TcpClient.Close();


                        {
                            // Yetki başarısız
                            // işlemleri burada yapılmaz, burada sadece aşağıdaki event gelir

                            if (m_HandShakeCompleted)
                                Disconnected?.Invoke( this, this );
                        }
                    }
                    else if (m_TcpClient != null)
                        m_TcpClient.Close();
                }
            }
        }


        /// <summary>
        /// Setting the endpoint and connecting under one lock keeps other threads from changing the
        /// endpoint between the two steps.
        /// </summary>
        public void Connect( ConnectionPointInfo endPointInfo )
        {
            lock(m_SyncOps)
            {
                m_EndPointInfo = endPointInfo;

                Connect();
            }
        }


        /// <summary>
        /// Does not raise Disconnected itself; that event comes from the reader thread once closing
        /// the socket ends its read.
        /// </summary>
        public void Disconnect()
        {
            lock(m_SyncOps)
            {
                if (!IsConnected && !m_IsConnecting)
                    return;


                m_TcpClient.Close();


                // Socket'e sadece .Close() yapıp kapatmak yerine aşağıdaki
                // satırları içeren try bloğu eklendi

                try
                {
                    // After the TcpClient close the inner socket may be gone or already closed, so
                    // this extra close (with a 2-second timeout) is guarded and its errors are
                    // ignored.
                    if (m_TcpClient.Client != null &&
                        m_TcpClient.Client.Connected)
                    {
                        m_TcpClient.Client.Close( 2 );
                    }
                }
                catch { }


                m_IsConnecting = false;
                // Clearing the field makes IsConnected report false and makes the next Connect
                // create a fresh TcpClient.
                m_TcpClient = null;


                try
                {
                    if (m_WaitTimeoutTimer != null)
                    {
                        // Kapat Sil
                        m_WaitTimeoutTimer.Stop();
                        m_WaitTimeoutTimer.Dispose();
                        m_WaitTimeoutTimer = null;
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// Data is dropped silently when not connected, and send errors are swallowed; a broken
        /// link shows up through the reader thread's Disconnected event.
        /// </summary>
        public void SendData( byte[] data )
        {
            try
            {
                if (!IsConnected)
                    return;

                // Data gönder
                sendData( 0, data );
            }
            catch{}
        }

        #endregion



        #region ICommunicationClient Members internal:

        /// <summary>
        /// A background thread does not keep the process alive; it receives the current TcpClient,
        /// so it keeps its own reference after Disconnect clears the field.
        /// </summary>
        internal void StartReaderThread()
        {
            Thread thrdReader = new Thread(
                new ParameterizedThreadStart( readerThread ) );


            thrdReader.Priority = ThreadPriority.Normal;
            thrdReader.IsBackground = true;

            thrdReader.Start( m_TcpClient );
        }



        #endregion

        #region ICommunicationClient Private:

        
        /// <summary>
        /// The payload is framed by the protocol and sent under the lock, so packets from
        /// concurrent callers are not interleaved on the socket.
        /// </summary>
        private void sendData( int packType, byte[] data )
        {
            lock (m_SyncOps)
            {
                byte[] dataPack = m_Protocol.CreateDataPacket( data );

                m_TcpClient.Client.Send( dataPack );
            }
        }


        // Datanın gelmesini bekleyen thread
        private void readerThread( object client )
        {
            // ReadData blocks, calling OnDataReceived for each packet until the stream ends or
            // throws; whichever happens, the cleanup below runs.
            TcpClient tcpClient = (TcpClient)client;
            NetworkStream ns = null;


            try
            {
                ns = tcpClient.GetStream();

                m_Protocol.ReadData( ns, OnDataReceived );
            }
            catch { }


            // Okuma bittiğine göre artık bu bağlantı bozuk demektir,
            // Ensure tüm kaynakları temizle
            try
            {
                // Each cleanup step has its own try, so a failure closing the client does not skip
                // closing the stream.
                tcpClient.Close();
                tcpClient.Client.Disconnect( false );
            }
            catch { }
            try
            {
                if (ns != null)
                    ns.Close();
            }
            catch { }


            // Raised once per reader thread, whether the remote side closed, Disconnect closed the
            // socket, or a read failed.
            Disconnected?.Invoke( this, this );
        }


        // Protokolden gelen her paket için çağrılır
        private void OnDataReceived( byte[] data )
        {
            if (m_OwnerServer == null)
            {
                // Client tarafındayız demektir

                if (m_HandShakeCompleted)
                {
                    CommunicationDataEventArgs result = new CommunicationDataEventArgs( data );

                    DataReceived?.Invoke( this, result );
                }
                else
                {
                    // A null result is ignored and the client keeps waiting, with the timer still
                    // able to end the attempt.
                    ServerHandshakeResult svrHandshakePars = 
                           (ServerHandshakeResult)ObmenoSerializationHelper.DeserializeXML( 
                                data, 
                                typeof( ServerHandshakeResult ) );

                    if (svrHandshakePars == null)
                        return;

                    if (svrHandshakePars.ClientAccepted)
                    {
                        // Connected event'i gönder
                        m_HandShakeCompleted = true;
                        m_IsConnecting = false;

                        // Stopping the timer keeps the timeout handler from firing later; the
                        // timer object itself is released by the next Connect or Disconnect.
                        m_WaitTimeoutTimer.Stop();

                        if (Connected != null)
                            Connected( this, this );
                    }
                    else
                    {
                        // Reddedildi
                        // event göndermeye gerek yok, Server'a zaten gitti

                        m_IsConnecting = false;

                        // m_IsConnecting was cleared just before, so Disconnect acts only if the
                        // socket still reports connected; its close then ends the read loop, which
                        // raises Disconnected.
                        Disconnect();
                    }
                }
            }
            else
            {
                // Server tarafındayız

                CommunicationDataEventArgs result = new CommunicationDataEventArgs( data, this );

                DataReceived?.Invoke( this, result );
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread; stopping the timer first keeps AutoReset from firing
        /// again, and the handshake check inside the lock covers an accept that arrived meanwhile.
        /// </summary>
        private void m_WaitTimeoutTimer_Elapsed( object sender, ElapsedEventArgs e )
        {
            // Alarmı kapat
            ((Timer)sender).Stop();


            lock(m_SyncOps)
            {
                if (m_HandShakeCompleted)
                    return;

                // Bir cevap gelmemiş olmalı
                // Bağlantıyı kapat
                Disconnect();
            }
        }

        #endregion


    }
}
