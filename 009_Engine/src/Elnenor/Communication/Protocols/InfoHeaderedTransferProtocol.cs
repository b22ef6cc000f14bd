/*
 * Packs byte payloads into frames for sending and splits a stream of frames back into payloads,
 * handing each to a handler delegate. CreateDataPacket writes one length byte, then UTF-8 header
 * text holding a type and a payload length, each followed by the separator, then the payload.
 * ReadData fills a 16 KB buffer, parses the header, and either copies a complete payload out of
 * the buffer or gathers the missing bytes from later reads into a MemoryStream. Bytes left over
 * after a payload are moved to the buffer start and parsed as the next frame. The handler from the
 * latest ReadData call is kept in a field that OnDataReceived uses, and any exception ends reading
 * without reaching the caller.
 */
using System;
using System.IO;
using System.Text;

namespace Elnenor.Communication.Protocols
{
    /// <summary>
    /// FOP for transmition of the arbitrary length binary data. The frame format is defined below.
    /// 
    /// [1Byte: infoPartLen][Info with variable length][MessageData with variable Length]
    /// Info part:  UTF-8 text [DataType][InfoSeperator][DataLen][InfoSeperator]
    /// </summary>
    public class InfoHeaderedTransferProtocol : IDataTransferProtocol
    {
        /// <summary>
        /// Handler passed to the latest ReadData call; OnDataReceived invokes it for each decoded
        /// payload.
        /// </summary>
        private ProtocolPackageDataHandler m_DataHandler;
        /// <summary>
        /// Written after each header value and used to split the header text back apart, so neither
        /// value may contain it; decimal digits never do.
        /// </summary>
        private char m_InfoSeperator = (char)7;

        /// <summary>
        /// Gets or sets the info seperator. Default character is Bell (7). UTF-8 encoding is used for header info.
        /// </summary>
        public char InfoSeperator
        {
            get
            {
                return m_InfoSeperator;
            }

            set
            {
                m_InfoSeperator = value;
            }
        }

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

            int dataLen;
            int temLeninfoEnd;
            int dataType = 0;
            int expDataLen = 0;

            while (true)
            {
                dataLen = 0;
                try
                {
                    dataLen = netStrm.Read(buffer, 0, buffer.Length);

                    if (dataLen == 0)
                        break;

                    while (true)
                    {
                        // The leading byte of a frame is the header's byte length, 0 to 255, not
                        // counting itself.
                        temLeninfoEnd = buffer[0];     // length of the info part
                        // Appends further reads until the whole header is in the buffer; a
                        // zero-byte read means the stream ended mid-header, and the exception ends
                        // reading through the outer catch.
                        while (temLeninfoEnd + 1 > dataLen) // the info part is split across reads
                        {
                            int more = netStrm.Read(buffer, dataLen, buffer.Length - dataLen);
                            if (more == 0)
                                throw new InvalidDataException("Incomplete packet info part.");
                            dataLen += more;
                        }

                        string infoPart = Encoding.UTF8.GetString(buffer, 1, temLeninfoEnd);

                        // The trailing separator makes Split return a third, empty entry; only the
                        // first two are used, and a non-numeric value makes int.Parse throw, which
                        // also ends reading.
                        string[] info = infoPart.Split(m_InfoSeperator);
                        dataType = int.Parse(info[0]);
                        expDataLen = int.Parse(info[1]);

                        if (expDataLen < 0)
                            throw new InvalidDataException("Invalid packet data length.");

                        // Payload bytes already in the buffer. Example: 100 bytes read with a
                        // 5-byte header leaves 94; if the header says 60, the payload is copied
                        // whole and 34 bytes remain.
                        int messagePartLen = dataLen - temLeninfoEnd - 1;
                        if (messagePartLen >= expDataLen)
                        {
                            byte[] messageData = new byte[expDataLen];
                            Array.Copy(buffer, temLeninfoEnd + 1, messageData, 0, expDataLen);
                            OnDataReceived(dataType, messageData);

                            // The buffer ended exactly at the payload end, so the outer loop
                            // starts a fresh read.
                            if (messagePartLen <= expDataLen)
                                break;

                            // Moves the leftover bytes (34 in the example) to the buffer start
                            // through a temporary array and parses them as the next frame's
                            // header.
                            int oth = messagePartLen - expDataLen;
                            byte[] tmp = new byte[oth];
                            Array.Copy(buffer, dataLen - oth, tmp, 0, oth);
                            Array.Copy(tmp, 0, buffer, 0, oth);
                            dataLen = oth;

                            continue; // check for possible other data packets
                        }

                        // Partial payload: what is already buffered goes into the stream, and
                        // fullMessageLen counts the bytes still missing.
                        int recivedMessageDataLen = dataLen - (temLeninfoEnd + 1);
                        int fullMessageLen = expDataLen - recivedMessageDataLen;

                        MemoryStream messageStream = new MemoryStream();
                        messageStream.Write(buffer, temLeninfoEnd + 1, recivedMessageDataLen);

                        // Each read refills the buffer from index 0, and only the missing count is
                        // written when a read brings more than that.
                        while (dataLen > 0 && fullMessageLen > 0)
                        {
                            dataLen = netStrm.Read(buffer, 0, buffer.Length);

                            if (dataLen == 0)
                                throw new InvalidDataException("Incomplete packet data.");

                            if (dataLen > fullMessageLen)
                                messageStream.Write(buffer, 0, fullMessageLen);
                            else
                                messageStream.Write(buffer, 0, dataLen);

                            // Both counters move by the whole read size, so recivedMessageDataLen
                            // passes expDataLen when the last read also carried bytes beyond this
                            // payload.
                            recivedMessageDataLen += dataLen;
                            fullMessageLen -= dataLen;
                        }

                        byte[] messageBytes = messageStream.ToArray();

                        OnDataReceived(dataType, messageBytes);

                        if (recivedMessageDataLen <= expDataLen)
                            break;

                        // Those extra bytes sit at the end of the last read and are moved to the
                        // buffer start to be parsed as the next frame.
                        int overlap = recivedMessageDataLen - expDataLen;
                        byte[] tempArr = new byte[overlap];
                        Array.Copy(buffer, dataLen - overlap, tempArr, 0, overlap);
                        Array.Copy(tempArr, 0, buffer, 0, overlap);
                        dataLen = overlap;                        
                    }
                }
                catch(Exception)
                {
                    // Parse errors, truncated frames and stream failures all end reading quietly.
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
            // A single array is parsed as a stream, so reading stops when its end is reached.
            ReadData(new MemoryStream(data), handler);
        }

        /// <summary>
        /// Appends packet informatinos to the message bytes prior any transmition.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public byte[] CreateDataPacket(byte[] data)
        {
            // Every frame built here carries the data-message type.
            int dataType = (int)HandShakeMessageType.DataMessage;
            byte[] message = data;
            int msgLen = message.Length;

            //Encoding infos
            string infoPart = dataType.ToString() + m_InfoSeperator + msgLen.ToString() + m_InfoSeperator;
            byte[] infoBytes = Encoding.UTF8.GetBytes(infoPart);

            //Package
            byte[] sendbytes = new byte[1 + infoBytes.Length + msgLen];
            // Example: a type value of 3 and a 10-byte payload give the header text "3",
            // separator, "10", separator, which is 5 bytes, so this byte is 5 and the frame is 1 +
            // 5 + 10 = 16 bytes.
            sendbytes[0] = (byte)infoBytes.Length;
            Array.Copy(infoBytes, 0, sendbytes, 1, infoBytes.Length);
            Array.Copy(message, 0, sendbytes, infoBytes.Length + 1, msgLen);

            return sendbytes;
        }
        #endregion

        /// <summary>
        /// Raises data receive event.
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="data"></param>
        private void OnDataReceived(int dataType, byte[] data)
        {
            // A handler exception is swallowed so parsing continues with any later frames in the
            // same read.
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
