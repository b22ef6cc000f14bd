using System;
using System.Collections.Generic;

namespace Elnenor.Communication
{
    /// <summary>
    /// Handlers set IsAccepted to refuse a client before ConnectionMade fires.
    /// </summary>
    public delegate void FilterClientEventHandler(object sender, FilterClientEventArgs arg);
    /// <summary>
    /// Raised only when EnableAuthentication is true.
    /// </summary>
    public delegate void AuthenticateClientHandler(object sender, AuthenticateClientEventArgs arg);

    /// <summary>
    /// The interface defined the common operations of communication object.
    /// </summary>
    public interface ICommunicationServer : ICommunicationAgent, IDisposable
    {
        /// <summary>
        /// This event will be fired while server accepted client connection.
        /// </summary>
        event CommunicationClientEventHandler ConnectionMade;
        /// <summary>
        /// This event will be fired while one of client disconnected from sever or client onject released.
        /// </summary>
        event CommunicationClientEventHandler ConnectionClosed;
        /// <summary>
        /// This event will be fired while each client connection be ready to accept.
        /// 
        /// In this event handler, caller can determinateds to accept or refuse a certain client link connected.
        /// Also the IsAccepted property in EventArgs.
        /// 
        /// The default behavior is accept all connected clients.
        /// 
        /// If a client refused (IsAccepted is false), then the ConnectionMade event will not be invoked.
        /// </summary>
        event FilterClientEventHandler FilterClient;
        /// <summary>
        /// This event will be fired while each accepted client need server to authenticate.
        /// 
        /// EnableAuthentication must be true before this event raise.
        /// </summary>
        event AuthenticateClientHandler AuthenticateClient;
        bool IsRunning { get; }
        /// <summary>
        /// FilterClient runs only when this is enabled. Otherwise all clients are accepted.
        /// </summary>
        bool EnableFilter { get; set; }
        bool EnableAuthentication { get; set; }
        /// <summary>
        /// Gets a boolean value of if server has connected clients.
        /// </summary>
        bool HasConnectedClients { get; }
        ConnectionPointInfo LocalPointInfo { get; }
        int WaitResponseTimeout { get; set; } 
        /// <summary>
        /// Limit on simultaneous connected clients.
        /// </summary>
        int MaxClients { get; set; }
        /// <summary>
        /// Connected clients, one per accepted connection.
        /// </summary>
        IList<ICommunicationClient> Clients { get; }
        /// <summary>
        /// Start server.
        /// </summary>
        void Start();
        /// <summary>
        /// Start server with specified point information.
        /// </summary>
        /// <param name="locPointInfo">The information to determines network peer (port info, baud rate, etc.)</param>
        void Start(ConnectionPointInfo locPointInfo);
        /// <summary>
        /// Stop server.
        /// </summary>
        void Stop();
        /// <summary>
        /// Send data to client.
        /// </summary>
        /// <param name="data">The data will be send.</param>
        /// <param name="endPointInfo">The client identity.</param>
        void SendData(byte[] data, object endPointInfo);
    }
}
