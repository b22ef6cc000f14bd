using System;

namespace Elnenor.Communication
{
    /// <summary>
    /// The argument is the client that connected or disconnected.
    /// </summary>
    public delegate void CommunicationClientEventHandler(object sender, ICommunicationClient arg);

    /// <summary>
    /// The interface defined the common operations of communication object.
    /// </summary>
    public interface ICommunicationClient : ICommunicationAgent, IDisposable
    {
        /// <summary>
        /// This event will be fired while client connected to remote server successfully.
        /// </summary>
        event CommunicationClientEventHandler Connected;
        /// <summary>
        /// This event will be fired while client disconnected from server.
        /// </summary>
        event CommunicationClientEventHandler Disconnected;
        /// <summary>
        /// True while a connection attempt is still in progress, before IsConnected becomes true.
        /// </summary>
        bool IsConnecting { get; }
        /// <summary>
        /// Test if client is connected.
        /// </summary>
        bool IsConnected { get; }
        ConnectionPointInfo EndPointInfo { get; }
        /// <summary>
        /// Time limit for waiting on a reply from the server.
        /// </summary>
        int WaitResponseTimeout { get; set; }
        /// <summary>
        /// When true, UserName and Password are sent for authentication.
        /// </summary>
        bool AuthenticationRequired { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        /// <summary>
        /// Frames outgoing data and extracts packets from incoming bytes.
        /// </summary>
        IDataTransferProtocol TransferProtocol { get; set; }
        /// <summary>
        /// Connect to server.
        /// </summary>
        void Connect();
        /// <summary>
        /// Connect to server which in provided peer information
        /// </summary>
        /// <param name="endPointInfo">The peer information.</param>
        void Connect(ConnectionPointInfo endPointInfo);
        /// <summary>
        /// Disconnect with server, if not connected, this method has no effort.
        /// </summary>
        void Disconnect();
    }
}
