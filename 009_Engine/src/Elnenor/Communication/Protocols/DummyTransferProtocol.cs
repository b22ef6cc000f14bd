using System;
using System.IO;

namespace Elnenor.Communication.Protocols
{
    /// <summary>
    /// As name say, do nothing.
    /// </summary>
    public class DummyTransferProtocol : IDataTransferProtocol
    {
        private ProtocolPackageDataHandler m_DataHandler;

        #region IDataTransferProtocol Members

        /// <summary>
        /// Reads the input stream.
        /// </summary>
        /// <param name="strm">The STRM.</param>
        /// <param name="handler">The handler.</param>
        public void ReadData(Stream strm, ProtocolPackageDataHandler handler)
        {
            m_DataHandler = handler;

            Stream netStrm = strm;

            byte[] buffer = new byte[16384];

            while (true)
            {
                try
                {
                    // Each read is passed on as one message with no framing, so message boundaries
                    // follow however the stream delivers bytes.
                    int dataLen = netStrm.Read(buffer, 0, buffer.Length);

                    if (dataLen <= 0)
                        break;

                    // Copied out because the next read reuses the buffer.
                    byte[] data = new byte[dataLen];
                    Array.Copy(buffer, 0, data, 0, dataLen);

                    // A handler exception is swallowed here so it does not end the loop; only read
                    // failures do.
                    try
                    {
                        m_DataHandler(data);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the input data array.
        /// </summary>
        /// <param name="data">The data.</param>
        public void ReadData(byte[] data, ProtocolPackageDataHandler handler)
        {
            // The array is passed on unchanged, and handler exceptions reach the caller, unlike in
            // the stream overload.
            handler(data);
        }

        /// <summary>
        /// Appends packet informatinos to the message bytes prior any transmition.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public byte[] CreateDataPacket(byte[] data)
        {
            return data;
        }

        #endregion
    }
}
