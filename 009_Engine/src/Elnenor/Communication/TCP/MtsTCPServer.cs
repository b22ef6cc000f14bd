/*
 * Runs a TCP server that accepts connections on a background thread, wraps each in an
 * MtsTCPClient, and keeps it either in m_Clients once admitted or in m_WaitingClients with a timer
 * while a handshake is pending. With authentication on, the first data from a waiting client is
 * read as ClientHandShakeParams and passed to AuthenticateClient; acceptance moves the client into
 * m_Clients and raises ConnectionMade, while denial or the timer running out disconnects it. With
 * authentication off, clients are admitted at once. After admission, client data is forwarded as
 * the server's DataReceived, and SendData broadcasts to every admitted client. Client_Disconnected
 * removes a client from whichever collection held it and disposes it, and Stop disposes both sets.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Timers;


using Timer = System.Timers.Timer;
using ConnTimer = System.Collections.Generic.Dictionary<Elnenor.Communication.ICommunicationClient, System.Timers.Timer>;

using Engine.Utility;
using Elnenor.Communication.Protocols;


namespace Elnenor.Communication.TCP
{
    // Yönlendirilmiş ileti yollama arayüzü
    public class MtsTCPServer : ICommunicationServer
    {
        #region Vars

        /// <summary>
        /// Admitted clients only; guarded by locking the list itself, separately from m_SyncOps.
        /// </summary>
        List<ICommunicationClient> m_Clients;
        /// <summary>
        /// A read-only view over m_Clients rather than a copy, so Clients reflects later adds and
        /// removals.
        /// </summary>
        ReadOnlyCollection<ICommunicationClient> m_roClients;


        // Accept'ten sonra kabul edilmedi flag'i olanlar
        ConnTimer m_WaitingClients;


        /// <summary>
        /// Must be set by Start(locPointInfo) before the first Start(); its ConnectionPoint is read
        /// as the port number.
        /// </summary>
        ConnectionPointInfo m_LocalPoint;


        // Current model is ANY NUMBER CLIENTS
        int m_MaxClients;

        ConnectionPointInfo m_LocalPointInfo;

        TcpListener m_Listener;

        bool m_IsRunning;

        /// <summary>
        /// Serialises Start and Stop; the two client collections use their own locks.
        /// </summary>
        object m_SyncOps;

        bool m_EnableFilter;

        bool m_EnableAuthentication;

        int m_WaitResponseTimeout;

        // Kabul edilen client'lara atanan TransferProtocol
        IDataTransferProtocol m_DefaultClientProtocol;



        #endregion

        #region Events


        public event CommunicationDataHandler DataReceived;

        public event CommunicationClientEventHandler ConnectionMade;

        public event CommunicationClientEventHandler ConnectionClosed;

        public event FilterClientEventHandler FilterClient;

        public event AuthenticateClientHandler AuthenticateClient;


        #endregion



        #region Properties
        // Running mi?
        public bool IsRunning
        {
            get { return m_IsRunning; }
            private set { m_IsRunning = value; }
        }


        public bool EnableFilter
        {
            get { return m_EnableFilter; }
            set { m_EnableFilter = value; }
        }


        public bool EnableAuthentication
        {
            get { return m_EnableAuthentication; }
            set { m_EnableAuthentication = value; }
        }



        // Bağlı client varmı
        public bool HasConnectedClients
        {
            // Counts admitted clients only; ones still waiting on a handshake are not included.
            get { return m_Clients.Count > 0; }
        }


        // server'ın kendi socket'inin local endpoint'i
        public ConnectionPointInfo LocalPointInfo
        {
            get { return m_LocalPoint; }
        }

        
        public int WaitResponseTimeout
        {
            get { return m_WaitResponseTimeout; }
            set { m_WaitResponseTimeout = value; }
        }


        #endregion


        #region ICommunicationHost Properties


        public IList<ICommunicationClient> Clients
        {
            get { return m_roClients; }
        }


        public int MaxClients
        {
            get { return m_MaxClients; }
            // The limit can't be changed, so m_MaxClients keeps its default 0, which
            // listenerThread treats as no limit.
            set { throw new NotSupportedException(); }
        }


        public IDataTransferProtocol DefaultClientProtocol
        {
            // The same protocol object is assigned to every client accepted after it is set.
            get { return m_DefaultClientProtocol; }

            set { m_DefaultClientProtocol = value; }
        }


        #endregion


        #region Zombie

        /// <summary>
        /// When false, no Accepted or Rejected XML reply is sent on either the trusted or the
        /// authenticated path.
        /// </summary>
        public bool SendHandShakeMessages
        {
            get { return m_SendHandShakeMessages; }
            set { m_SendHandShakeMessages = value; }
        }
        bool m_SendHandShakeMessages = true;
        
        #endregion



        #region Methods ( Public )
        public MtsTCPServer()
        {
            m_SyncOps = new object();

            m_Clients = new List<ICommunicationClient>();
            // Maps each waiting client to its handshake timer; the dictionary is also the lock
            // that guards it.
            m_WaitingClients = new ConnTimer( 1 );
            m_roClients = m_Clients.AsReadOnly();

            // Timer intervals are milliseconds, so a waiting client has 15 seconds to complete the
            // handshake.
            WaitResponseTimeout = 15000;

            m_DefaultClientProtocol = new InfoHeaderedTransferProtocol();
        }
        #endregion


        #region ICommunicationServer Members:

        public void Dispose()
        {
            // Dispose only calls Stop, and Stop leaves the object ready for another Start.
            Stop();
        }


        // Thread servisini başlat
        public void Start()
        {
            lock(m_SyncOps)
            {
                // A second Start while running does nothing, including through
                // Start(locPointInfo), whose new endpoint is stored but not used until after Stop.
                if (IsRunning)
                    return;

                // Listener'ı başlat
                m_Listener = new TcpListener( (int)m_LocalPoint.ConnectionPoint );

                // The listener is started before the accept thread so AcceptTcpClient has a bound
                // socket to wait on.
                m_Listener.Start();

                // Bağlantıları bekleme thread'ini başlat
                Thread thrdListener = new Thread( new ThreadStart( listenerThread ) );
                // Background thread, so a still-blocked accept does not keep the process alive.
                thrdListener.IsBackground = true;
                thrdListener.Start();


                IsRunning = true;
            }
        }


        public void Start( ConnectionPointInfo locPointInfo )
        {
            // Set outside the lock, before Start takes it.
            m_LocalPoint = locPointInfo;
            Start();
        }


        // Thread servisini durdur
        public void Stop()
        {
            lock(m_SyncOps)
            {
                if (!IsRunning)
                    return;


                // Sunucu socket'ini hemen kapat
                m_Listener.Stop();

                // listenerThread checks this flag, so clearing it lets the accept loop end once
                // the interrupted accept lands in its catch.
                IsRunning = false;


                // Bağlı client'lara disconnect işlemi yapılacak, ancak yetkilendirme
                // yapmayanlara da gönderiyoruz (çünkü dinamik bekleme alarmındalar
                // zaten normal dondurma işlemine dahil değiller)

                ICommunicationClient[] conns = null;
                // Keys are copied first because Client_Disconnected, if reached while disposing,
                // removes entries from this dictionary and a live enumeration would fail.
                lock(m_WaitingClients)
                {
                    conns = new ICommunicationClient[m_WaitingClients.Keys.Count];
                    m_WaitingClients.Keys.CopyTo( conns, 0 );
                }


                for (int i=0 ; i<conns.Length ; i++)
                {
                    try
                    {
                        // Errors from one client are ignored so every other connection still gets
                        // disposed.
                        conns[i].Dispose();
                    }
                    catch { }
                }


                // Doğrulanmış bağlantıları da düşür
                lock(m_Clients)
                {
                    // Admitted clients are handled second, from their own snapshot.
                    conns = m_Clients.ToArray();
                }

                for (int i=0 ; i<conns.Length ; i++)
                {
                    try
                    {
                        conns[i].Dispose();
                    }
                    catch { }
                }


                // Dropping the listener lets the next Start build a new one.
                m_Listener = null;
            }
        }


        public void SendData( byte[] data )
        {
            // Sends go to admitted clients only, under the list lock so none is added or removed
            // mid-loop; a failure on one client does not stop the rest.
            lock(m_Clients)
            {
                for (int i=0 ; i<m_Clients.Count ; i++)
                {
                    try
                    {
                        m_Clients[i].SendData( data );
                    }
                    catch { }
                }
            }
        }


        public void SendData( byte[] data, object endPointInfo )
        {
            // Sending to a single endpoint is not available on this server.
            throw new NotSupportedException();
        }

        #endregion

        #region Methods ( Private )


        // Accept eden thread
        private void listenerThread()
        {
            while (true)
            {
                try
                {
                    // Blocks until a connection arrives; once Stop stops the listener this call
                    // throws and the catch below decides whether to leave the loop.
                    TcpClient tcpClient = m_Listener.AcceptTcpClient();

                    if (tcpClient == null)
                        break;

                    // A connection that arrives as the server stops is closed rather than
                    // admitted.
                    if (!IsRunning)
                    {
                        tcpClient.Close();
                        break;
                    }


                    // Eğer max connection sayısı aşıldıysa, bağlantı isteğini iptal et,
                    // döngüye devam
                    if (m_MaxClients > 0 &&
                        m_Clients.Count >= m_MaxClients)
                    {
                        // Over the limit, the socket is closed and accepting continues; with
                        // m_MaxClients at 0 this branch is skipped.
                        tcpClient.Close();
                        continue;
                    }


                    // The authentication mode is fixed per client at accept time, so changing
                    // EnableAuthentication later affects only new connections.
                    MtsTCPClient newClient = new MtsTCPClient( this, tcpClient, this.EnableAuthentication );
                    newClient.TransferProtocol = m_DefaultClientProtocol;


                    // Filtering happens only when enabled and a FilterClient handler exists; with
                    // no handler every connection passes.
                    if (EnableFilter)
                    {
                        // FilterClient event'ini tetikle
                        if (FilterClient != null)
                        {
                            FilterClientEventArgs args = new FilterClientEventArgs( newClient );

                            FilterClient( this, args );

                            if (args.Reject)
                            {
                                // İlgili connection'ı geri yolla emrine göre

                                tcpClient.Close();
                                // A rejected connection has its socket closed before any event is
                                // hooked or any reader started.
                                continue;
                            }
                        }
                    }


                    // Encapsulated eventlere sar
                    newClient.DataReceived  += new CommunicationDataHandler( Client_DataReceived );
                    // Handlers are attached before StartReaderThread, so the first bytes read
                    // already reach Client_DataReceived and Client_Disconnected.
                    newClient.Disconnected   += new CommunicationClientEventHandler( Client_Disconnected );



                    // Bağlantı yetkilendirmesi
                    if (EnableAuthentication)
                    {
                        // Handshake bekleme alarmını kur, sonra okuma thread'ini başlat

                        Timer waitAlarm = new Timer( WaitResponseTimeout );
                        // AutoReset would refire, but WaitHandshakeTimer_Elapsed stops the timer
                        // as its first step.
                        waitAlarm.AutoReset = true;
                        waitAlarm.Elapsed += new ElapsedEventHandler( WaitHandshakeTimer_Elapsed );
                        // The timer is registered before it starts and before the reader thread
                        // runs, because Client_DataReceived admits a client only if it still finds
                        // this entry.
                        lock(m_WaitingClients)
                        {
                            m_WaitingClients.Add( newClient, waitAlarm );
                        }
                        waitAlarm.Start();


                        // From here the client's first message is treated as its handshake in
                        // Client_DataReceived.
                        newClient.StartReaderThread();
                    }
                    else
                    {
                        // Trusted Client

                        newClient.HandShakeCompleted = true;


                        // Trusted clients are marked as handshaken before reading starts, so all
                        // their data goes straight to DataReceived.
                        if (this.m_SendHandShakeMessages)
                        {
                            // Accept yolla
                            ServerHandshakeResult pars = new ServerHandshakeResult( true, 0, "Accepted" );
                            // The Accepted reply is sent before the reader thread starts and
                            // before ConnectionMade is raised.
                            newClient.SendData( ObmenoSerializationHelper.SerializeToXML_Bytes( pars ) );
                        }


                        lock(m_Clients)
                        {
                            // Added before reading starts so a disconnect seen by the reader finds
                            // the client in m_Clients to remove.
                            m_Clients.Add( newClient );
                        }


                        newClient.StartReaderThread();


                        OnConnectionMade( newClient );
                    }
                }
                catch
                {
                    // A failure during one accept is swallowed; the loop exits only when the
                    // server has been stopped, otherwise it goes on accepting.
                    if (!IsRunning)
                        break;
                }
            }
        }


        private void OnConnectionMade( MtsTCPClient con )
        {
            // Cleared before the event so ConnectionMade handlers never observe IsConnecting still
            // set.
            con.IsConnecting = false;


            if (ConnectionMade != null)
                ConnectionMade( this, con );
        }


        private void WaitHandshakeTimer_Elapsed( object sender, ElapsedEventArgs e )
        {
            // The sender is the client's own timer; stopping it at once keeps AutoReset from
            // firing again.
            Timer alarm = (Timer)sender;
            alarm.Stop();

            ICommunicationClient conn = null;
            lock(m_WaitingClients)
            {
                // If the client was already admitted, rejected or disconnected, its timer is gone
                // from the dictionary and nothing is done.
                if (false == m_WaitingClients.ContainsValue( alarm ))
                    return;

                // Connection'ı bul
                foreach (KeyValuePair<ICommunicationClient, Timer> pair in m_WaitingClients)
                {
                    // The dictionary is keyed by client, so the owner is found by scanning for the
                    // timer, a linear search over all waiting clients.
                    if (pair.Value == alarm)
                    {
                        conn = pair.Key;
                        break;
                    }
                }


                if (conn != null)
                    m_WaitingClients.Remove( conn );
            }


            // Bağlantıyı kapat
            // (kapanma eventi tetiklenecek)
            try
            {
                // The entry was removed above, so if Client_Disconnected runs for this client it
                // finds no timer left to stop.
                conn.Disconnect();
            }
            catch { }
        }


        #endregion

        #region Client Events Handlers
        
        void Client_DataReceived( object sender, CommunicationDataEventArgs arg )
        {
            // The sender is cast to MtsTCPClient, so only clients this server created may raise
            // this event.
            MtsTCPClient client = (MtsTCPClient)sender;

            // After the handshake the client's data is passed on unchanged, with the server as
            // sender.
            if (client.HandShakeCompleted)
            {
                // Handshake tamamlanmış, normal function'daymış gibi davran
                if (DataReceived != null)
                    DataReceived( this, arg );
            }
            else
            {
                // Bu Handshake aşamasındadır

                ClientHandShakeParams pars = 
                           (ClientHandShakeParams)ObmenoSerializationHelper.DeserializeXML(
                                arg.DataBytes,
                                typeof( ClientHandShakeParams ) );

                // When deserialization yields null the message is ignored and the client stays
                // waiting until it sends valid parameters or its timer expires.
                if (pars == null)
                    return;


                // AuthenticateClient event'ini tetikle
                AuthenticateClientEventArgs authArgs = new AuthenticateClientEventArgs(
                    client,
                    false,
                    pars.UserName,
                    pars.Password );


                // With no AuthenticateClient handler every client is denied, so authentication
                // mode needs a subscriber to admit anyone.
                if (AuthenticateClient != null)
                    AuthenticateClient( this, authArgs );
                else
                    authArgs.Deny = true;


                if (authArgs.Deny)
                {
                    // Kabul edilmedi, client'a rejectlendiği haberini yolla
                    if (this.m_SendHandShakeMessages)
                    {
                        // The rejection reply is sent before the connection is closed, so it goes
                        // out while the socket is still open.
                        ServerHandshakeResult pars2 = new ServerHandshakeResult( false, 0, "Rejected" );
                        client.SendData( ObmenoSerializationHelper.SerializeToXML_Bytes( pars2 ) );
                    }


                    // Only-wait listesinden çıkar
                    lock (m_WaitingClients)
                    {
                        if (m_WaitingClients.ContainsKey( client ))
                        {
                            // The timer is stopped, unhooked and disposed before removal so it
                            // cannot later fire WaitHandshakeTimer_Elapsed for this client.
                            Timer alarm = m_WaitingClients[ client ];
                            alarm.Stop();
                            alarm.Elapsed -= new ElapsedEventHandler( WaitHandshakeTimer_Elapsed );
                            alarm.Dispose();

                            m_WaitingClients.Remove( client );
                        }
                    }


                    // Bağlantıyı kapat
                    try
                    {
                        // If Disconnected follows, Client_Disconnected takes the waiting branch
                        // because HandShakeCompleted is still false, and finds the entry already
                        // gone.
                        client.Disconnect();
                    }
                    catch { }
                }
                else
                {
                    // Bağlantı kabul edildi
                    client.HandShakeCompleted = true;


                    // The flag was set just above so any further data from this client goes
                    // straight to DataReceived; the Accepted reply follows.
                    if (this.m_SendHandShakeMessages)
                    {
                        // Accept yolla
                        ServerHandshakeResult pars3 = new ServerHandshakeResult( true, 0, "Accepted" );
                        client.SendData( ObmenoSerializationHelper.SerializeToXML_Bytes( pars3 ) );
                    }


                    // Only-wait listesinden çıkar, Clients collection'ına ekle
                    lock(m_WaitingClients)
                    {
                        // A missing entry means the timer already fired and claimed the client for
                        // disconnection, so the method returns without admitting it.
                        if (m_WaitingClients.ContainsKey( client ))
                        {
                            Timer alarm = m_WaitingClients[ client ];
                            alarm.Stop();
                            alarm.Elapsed -= new ElapsedEventHandler( WaitHandshakeTimer_Elapsed );
                            alarm.Dispose();

                            m_WaitingClients.Remove( client );
                        }
                        else
                            return;
                    }

                    // The client joins m_Clients only after leaving m_WaitingClients, so it is
                    // never in both at once.
                    lock(m_Clients)
                    {
                        m_Clients.Add( client );
                    }


                    // ConnectionMade fires only after the client is visible through Clients.
                    OnConnectionMade( client );
                }
            }
        }
        

        void Client_Disconnected( object sender, ICommunicationClient arg )
        {
            MtsTCPClient client = (MtsTCPClient)sender;

            // HandShakeCompleted decides which collection held the client; ConnectionClosed is
            // raised only for admitted clients.
            if (client.HandShakeCompleted)
            {
                // Clients collection'ından çıkar
                lock (m_Clients)
                {
                    m_Clients.Remove( client );
                }


                if (ConnectionClosed != null)
                    ConnectionClosed( this, client );
            }
            else
            {
                // Only-wait listesinden çıkar
                lock (m_WaitingClients)
                {
                    // A client still waiting loses its timer here so the timeout does not try to
                    // disconnect it again.
                    if (m_WaitingClients.ContainsKey( client ))
                    {
                        Timer alarm = m_WaitingClients[ client ];
                        alarm.Stop();
                        alarm.Elapsed -= new ElapsedEventHandler( WaitHandshakeTimer_Elapsed );
                        alarm.Dispose();

                        m_WaitingClients.Remove( client );
                    }
                }
            }


            // Regardless of who requested disconnect..
            try
            {
                // Every client that disconnects, admitted or not, is disposed here.
                client.Dispose();
            }
            catch { }
        }



        #endregion
    }
}
