using System;
using System.IO;

namespace Elnenor.Communication.Protocols
{
    /// <summary>
    /// Defines a FOP for messages distigished by a delimiter character at the message end.
    /// 
    /// The read buffer size is 16384 bytes; received bytes after the last delimiter of a read are discarded.
    /// </summary>
    public class DelimitedTransferProtocol : IDataTransferProtocol
    {
        /// <summary>
        /// The delimiter is matched as a single byte and never escaped, so a message body that
        /// contains it is split in two.
        /// </summary>
        private byte m_EndDelimiter = 13;

        /// <summary>
        /// Gets or sets the message delimiter.
        /// </summary>
        public byte MessageDelimiter
        {
            get
            {
                return m_EndDelimiter;
            }

            set
            {
                m_EndDelimiter = value;
            }
        }

        /// <summary>
        /// One handler and one pending buffer are kept per instance, so an instance serves one
        /// stream at a time.
        /// </summary>
        private ProtocolPackageDataHandler m_DataHandler;

        #region IDataTransferProtocol Members

        /// <summary>
        /// Reads the input stream.
        /// </summary>
        /// <param name="strm">The STRM.</param>
        /// <param name="handler">The handler for complete data packets.</param>
        public void ReadData(Stream strm, ProtocolPackageDataHandler handler)
        {
            m_DataHandler = handler;

            Stream netStrm = strm;

            byte[] buffer = new byte[16384];

            int dataLen;

            while (true)
            {
                dataLen = 0;
                try
                {
                    // A return of 0 means the stream has ended; any exception also ends the loop,
                    // without notice.
                    dataLen = netStrm.Read(buffer, 0, buffer.Length);

                    if (dataLen == 0)
                        break;

                    splitMessages(buffer, dataLen);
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
        /// <param name="handler">The handler.</param>
        public void ReadData(byte[] data, ProtocolPackageDataHandler handler)
        {
            m_DataHandler = handler;
            splitMessages(data, data.Length);
        }

        /// <summary>
        /// Appends packet informatinos to the message bytes prior any transmition.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public byte[] CreateDataPacket(byte[] data)
        {
            if (data == null || data.Length == 0) // nothing to create
                return data;

            // Data that already ends with the delimiter is returned unchanged so the delimiter is
            // never doubled; null or empty data gets none.
            if (data[data.Length - 1] == m_EndDelimiter)
                return data;

            // For example, 5 bytes become 6, the last one being the delimiter.
            byte[] sendData = new byte[data.Length + 1]; //one for end delimiter

            Array.Copy(data, sendData, data.Length);

            sendData[data.Length] = m_EndDelimiter;

            return sendData;
        }

        #endregion

        // bytes after the last delimiter, kept until the rest of their message arrives
        private MemoryStream m_Pending = new MemoryStream();

        /// <summary>
        /// Each delimiter closes a message made of the pending bytes plus the bytes since the
        /// previous delimiter; the delimiter itself is dropped. Two delimiters in a row give an
        /// empty message.
        /// </summary>
        private void splitMessages(byte[] buffer, int dataLen)
        {
            int curOffset = 0;
            for (int i = 0; i < dataLen; i++)
            {
                if (buffer[i] != m_EndDelimiter)
                    continue;

                m_Pending.Write(buffer, curOffset, i - curOffset);
                byte[] data = m_Pending.ToArray();
                // Cleared before the handler runs, so the next message starts empty.
                m_Pending.SetLength(0);
                OnDataReceived(data);

                curOffset = i + 1;
            }
            // Bytes after the last delimiter stay pending and become the start of the next
            // message. For example, pending "ab" and buffer "c|de" deliver "abc" and keep "de".
            m_Pending.Write(buffer, curOffset, dataLen - curOffset);
        }

        /// <summary>
        /// Handler exceptions are swallowed so that one bad message does not end the read loop.
        /// </summary>
        private void OnDataReceived(byte[] data)
        {
            try
            {
                m_DataHandler(data);
            }
            catch (Exception)
            {
            }
        }
    }
}
