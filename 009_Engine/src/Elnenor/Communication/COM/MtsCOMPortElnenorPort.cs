/*
 * Wraps a serial port as an ICommunicationClient, alongside a small name record used to list the
 * machine's ports. Connect(ConnectionPointInfo) stores the endpoint and reads its ConnectionPoint
 * as MtsCOMSettings, and the parameterless Connect builds an MtsSerialPort from those settings,
 * opens it and hooks its data event. Outgoing bytes are framed by the transfer protocol before
 * being written. Incoming bytes are read in whole chunks and handed to the protocol, which reports
 * packages back through m_packageHandler to onPackageData and on to DataReceived. Connect,
 * Disconnect and sending all lock the one m_SyncOps object.
 */
using System;

using Elnenor.Communication.Protocols;
using Elnenor.IO;


namespace Elnenor.Communication.COM
{
    /// <summary>
    /// Pairs a port name with an optional display label; instances made by GetAvailablePorts carry
    /// an empty label.
    /// </summary>
    public class COMPortInfo
    {
        public string Name { get; private set; }

        public string FriendlyName { get; set; }

        public string FullName
        {
            get
            {
                // A null, empty or blank label falls back to the bare name, so "COM3" with ""
                // gives "COM3" while "COM3" with "USB" gives "COM3-USB".
                if (string.IsNullOrWhiteSpace(this.FriendlyName))
                    return this.Name;

                return string.Format("{0}-{1}", this.Name, this.FriendlyName);
            }
        }

        public COMPortInfo(string name, string friendlyName)
        {
            this.Name = name;
            this.FriendlyName = friendlyName;
        }

        public override string ToString()
        {
            return FullName;
        }
    }

    // Elnenor framework fork seri port objesi wrapper'i
    public class MtsCOMPortElnenorPort : ICommunicationClient
    {
        #region Variables

        string m_UserName;

        string m_Password;

        bool m_IsConnecting;

        ConnectionPointInfo m_EndPointInfo;

        MtsCOMSettings m_Settings;

        /// <summary>
        /// Connect(endPointInfo) takes this lock and then calls Connect(), which takes it again on
        /// the same thread, which C# lock allows.
        /// </summary>
        object m_SyncOps;

        bool m_AuthenticationRequired;

        int m_WaitResponseTimeout;

        IDataTransferProtocol m_Protocol;

        /// <summary>
        /// Null until the first Connect and again after Disconnect or Dispose; IsConnected reads
        /// its open state.
        /// </summary>
        MtsSerialPort m_Port;

        /// <summary>
        /// Built once in the constructor and passed on every receive, so the protocol always
        /// reports packages to onPackageData.
        /// </summary>
        ProtocolPackageDataHandler m_packageHandler;

        #endregion

        #region Events

        // Public

        public event CommunicationClientEventHandler Connected;

        public event CommunicationClientEventHandler Disconnected;

        public event CommunicationDataHandler DataReceived;

        #endregion

        #region Properties
        // Bekleyen connect var mı
        public bool IsConnecting
        {
            get { return m_IsConnecting; }
            internal set { m_IsConnecting = value; }
        }


        public bool IsConnected
        {
            get
            {
                if (m_Port == null)
                    return false;

                return m_Port.IsOpen;
            }
        }
        

        // Endpoint bilgisi
        public ConnectionPointInfo EndPointInfo
        {
            get { return m_EndPointInfo; }
        }


        // Reply bekleme timeout'u
        public int WaitResponseTimeout
        {
            get { return m_WaitResponseTimeout; }
            set { m_WaitResponseTimeout = value; }
        }


        // Transport sessions password ile korunuyormu
        public bool AuthenticationRequired
        {
            get { return m_AuthenticationRequired; }
            set { m_AuthenticationRequired = value; }
        }


        // Server'ın bizi onaylaması için gereken username
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }


        // ... password
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }


        public IDataTransferProtocol TransferProtocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; }
        }

        #endregion



        #region Methods ( Public )

        public MtsCOMPortElnenorPort()
        {
            m_SyncOps = new object();
            // Sending and receiving go through DummyTransferProtocol until TransferProtocol is
            // assigned another protocol.
            m_Protocol = new DummyTransferProtocol();
            m_packageHandler = new ProtocolPackageDataHandler( onPackageData );
        }

        /// <summary>
        /// The serial ports of this machine, by name.
        /// </summary>
        public static System.Collections.Generic.List<COMPortInfo> GetAvailablePorts()
        {
            // Array.Sort compares the names as text, so "COM10" lands between "COM1" and "COM2".
            string[] names = System.IO.Ports.SerialPort.GetPortNames();
            Array.Sort(names);
            return new System.Collections.Generic.List<string>(names).ConvertAll(n => new COMPortInfo(n, ""));
        }

        #endregion





        #region ICommunicationClient Members public:

        public void Dispose()
        {
            // Disconnect closes the port and detaches m_Port_DataReceived before the event
            // subscribers are dropped.
            this.Disconnect();

            try
            {
                // Setting the events to null drops every subscriber, so a later Connect on this
                // object raises Connected to no one until handlers are added again.
                Connected = null;
                Disconnected = null;
                DataReceived = null;
            }
            catch { }

            m_Port = null;
        }


        public void Connect()
        {
            lock(m_SyncOps)
            {
                // A second Connect while the port is open is a no-op and does not apply newer
                // settings; they take effect only after Disconnect and Connect again.
                if (IsConnected || m_IsConnecting)
                    return;

                // Both are set only by Connect(endPointInfo), so calling this overload first
                // throws.
                if (m_EndPointInfo == null ||
                    m_Settings == null)
                    throw new Exception( "End point info not set." );

                try
                {
                    // Each attempt creates a fresh port object and copies every field of
                    // m_Settings onto it before opening.
                    m_Port = new MtsSerialPort();
                    m_Port.PortName = m_Settings.PortName;
                    m_Port.BaudRate = m_Settings.BaudRate;
                    m_Port.DataBits = m_Settings.DataBits;
                    m_Port.Parity = m_Settings.Parity;
                    m_Port.StopBits = m_Settings.StopBits;
                    m_Port.DtrEnable = m_Settings.DtrEnable;
                    m_Port.RtsEnable = m_Settings.RtsEnable;
                    m_Port.Open();
                    // The handler is attached after Open succeeds, so a failed Open leaves no
                    // subscription behind.
                    m_Port.DataReceived += new DataReceivedHandler( m_Port_DataReceived );


                    if (Connected != null)
                        Connected( this, this );
                }
                catch (Exception)
                {
                    // Errors are not passed to the caller; cleanup and the Disconnected event
                    // happen only when the port had opened, for example when attaching the handler
                    // or a Connected subscriber throws.
                    if (m_Port != null &&
                        m_Port.IsOpen)
                    {
                        m_Port.Dispose();
                        m_Port = null;


                        if (Disconnected != null)
                            Disconnected( this, this );
                    }
                }
            }
        }


        public void Connect( ConnectionPointInfo endPointInfo )
        {
            lock (m_SyncOps)
            {
                m_EndPointInfo = endPointInfo;
                // The cast throws InvalidCastException when ConnectionPoint holds anything other
                // than MtsCOMSettings, and a null endPointInfo throws before it.
                m_Settings = (MtsCOMSettings)m_EndPointInfo.ConnectionPoint;

                Connect();
            }
        }


        public void Disconnect()
        {
            lock(m_SyncOps)
            {
                // Calling Disconnect twice, or before any Connect, returns here with nothing to
                // do.
                if (!IsConnected && !m_IsConnecting)
                    return;


                if (m_Port != null)
                {
                    if (m_Port.IsOpen)
                        m_Port.Close();

                    // A new delegate for the same method and target compares equal to the attached
                    // one, so this removal detaches it.
                    m_Port.DataReceived -= new DataReceivedHandler( m_Port_DataReceived );

                    m_Port.Dispose();
                    m_Port = null;
                }

                // Cleared on every real disconnect so a later Connect is not blocked by the
                // IsConnecting check.
                m_IsConnecting = false;
            }
        }


        public void SendData( byte[] data )
        {
            try
            {
                // Data sent while no port is open is dropped without an error.
                if (!IsConnected)
                    return;

                // Data gönder
                sendData( 0, data );
            }
            catch { throw; }
        }

        #endregion



        private void sendData( int packType, byte[] data )
        {
            lock(m_SyncOps)
            {
                // The protocol wraps the payload into the bytes that go on the wire; holding the
                // lock keeps two packets from interleaving on the port.
                byte[] dataPack = m_Protocol.CreateDataPacket( data );

                m_Port.Write( dataPack );
            }
        }


        private void onPackageData( byte[] data )
        {
            // Each package the protocol reports becomes one DataReceived call with its bytes
            // wrapped in CommunicationDataEventArgs.
            CommunicationDataEventArgs result = new CommunicationDataEventArgs( data );
            
            if (DataReceived != null)
                DataReceived( this, result );
        }


        private void m_Port_DataReceived( object sender )
        {
            // Receive all that was sent
            int dataSize = m_Port.ReadDataWaiting();

            // The buffer is sized to exactly what the port reports waiting, so a count of zero
            // gives a zero-length array that is still passed on.
            byte[] data = new byte[ dataSize ];
            m_Port.Read( data, 0, dataSize );

            // Framing is left to the protocol; any packages it extracts come back through
            // m_packageHandler to onPackageData.
            m_Protocol.ReadData( data, m_packageHandler );
        }
    }
}
