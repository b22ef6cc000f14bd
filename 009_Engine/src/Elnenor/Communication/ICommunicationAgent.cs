using System;

namespace Elnenor.Communication
{
    /// <summary>
    /// Handlers get the sender and the received data in the event args.
    /// </summary>
    public delegate void CommunicationDataHandler(object sender, CommunicationDataEventArgs arg);

    /// <summary>
    /// The interface defined the common operations of communication object.
    /// </summary>
    public interface ICommunicationAgent : IDisposable
    {
        /// <summary>
        /// This event will be fired while agent received data.
        /// </summary>
        event CommunicationDataHandler DataReceived;
        /// <summary>
        /// Send data.
        /// </summary>
        /// <param name="data">The data will be send.</param>
        void SendData(byte[] data);
    }
}
