using System.IO;

namespace Elnenor.Communication
{

    /// <summary>
    /// Receives one complete packet's payload.
    /// </summary>
    public delegate void ProtocolPackageDataHandler(byte[] data);

    /// <summary>
    /// The interface define the protocol that how the data transfer within the communication client and serveer
    /// </summary>
    public interface IDataTransferProtocol
    {
        /// <summary>
        /// Read a application data packet from provided stream, this method also determines is a bytes run-in the this protocol 
        /// </summary>
        /// <param name="strm">The stream give the readed bytes</param>
        /// <param name="handler">If stream do have the packet, this handler will be called</param>
        void ReadData(Stream strm, ProtocolPackageDataHandler handler);
        /// <summary>
        /// Read a application data packet from provided data block, this method also determines is a bytes run-in the this protocol
        /// </summary>
        /// <param name="data">Raw data transffered from network device</param>
        /// <param name="handler">If data do have the packet, this handler will be called</param>
        void ReadData(byte[] data, ProtocolPackageDataHandler handler);
        /// <summary>
        /// Create a packet (with the specified protocol) form specified application data.
        /// </summary>
        /// <param name="data">The data will be used to create packet.</param>
        /// <returns>A data packet (by specified protocol) can be transffered.</returns>
        byte[] CreateDataPacket(byte[] data);
    }
}
