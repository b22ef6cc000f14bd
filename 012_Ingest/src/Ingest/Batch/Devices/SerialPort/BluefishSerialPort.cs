/*
 * Adapts a card's RS-422 control interface to the IObmenoSerialPort contract. Baud rate and parity
 * are held as card enum values and reach the card only when Open calls Initialize. Read polls the
 * card directly, while readerThreadMethod polls in a loop, appends what arrives to m_InputBuffer
 * and raises DataReceived; BytesToRead and DiscardInBuffer act on that buffer, never on what Read
 * returns. Open and Close take m_WriteSync then m_ReadSync, so neither runs while a Read, Write or
 * reader iteration is using the card. Close drops the card reference, after which IsOpen is false
 * and I/O calls return without doing anything.
 */
using System;

using System.IO.Ports;
using IngestCoreLib;
using Engine.Utility.Collections;
using System.Threading;

namespace Ingest.Batch.Devices.SerialPort
{
    class BluefishSerialPort : IObmenoSerialPort
    {
        IMIRS422SerialControl m_BluefishPort;
        /// <summary>
        /// Defaults are 38400 baud and no parity; they are only sent to the card by Open.
        /// </summary>
        _MIRS422BoudRate m_BaudRate = _MIRS422BoudRate.MI_BAUD_RATE_38400;
        _MIRS422Parity m_Parity = _MIRS422Parity.MI_PARITY_NONE;
        /// <summary>
        /// Filled only by readerThreadMethod; Read bypasses it, so bytes fetched by Read never show
        /// up in BytesToRead.
        /// </summary>
        SlidingStream m_InputBuffer;

        object m_ReadSync = new object();
        object m_WriteSync = new object();

        public BluefishSerialPort(IMIRS422SerialControl cardPort)
        {
            m_BluefishPort = cardPort;
            m_InputBuffer = new SlidingStream();
        }

        public string PortName { get { return "Bluefish443"; } set { } }

        public int BaudRate
        {
            get 
            { 
                // Any card value other than the three known rates reads back as 38400.
                if(m_BaudRate == _MIRS422BoudRate.MI_BAUD_RATE_38400)
                    return 38400;
                else if(m_BaudRate == _MIRS422BoudRate.MI_BAUD_RATE_9600)
                    return 9600;
                else if(m_BaudRate == _MIRS422BoudRate.MI_BAUD_RATE_19200)
                    return 19200;
                else
                    return 38400;
            }
            set 
            { 
                // Only 9600, 19200 and 38400 are accepted; for example 115200 throws
                // NotSupportedException. A new value reaches the card only on the next Open.
                if( value == 38400)
                    m_BaudRate = _MIRS422BoudRate.MI_BAUD_RATE_38400;
                else if(value == 9600)
                    m_BaudRate = _MIRS422BoudRate.MI_BAUD_RATE_9600;
                else if(value == 19200)
                    m_BaudRate = _MIRS422BoudRate.MI_BAUD_RATE_19200;
                else
                    throw new NotSupportedException("Invalid Baud Rate " + value.ToString());
            }
        }

        public System.IO.Ports.Parity Parity 
        { 
            get
            {
                // Unknown card parity values read back as None.
                if(m_Parity == _MIRS422Parity.MI_PARITY_NONE)
                    return System.IO.Ports.Parity.None;
                else if(m_Parity == _MIRS422Parity.MI_PARITY_ODD)
                    return System.IO.Ports.Parity.Odd;
                else if(m_Parity == _MIRS422Parity.MI_PARITY_EVEN)
                    return System.IO.Ports.Parity.Even;
                else
                    return System.IO.Ports.Parity.None;
            }

            set
            {
                // Mark and Space have no card equivalent and throw NotSupportedException.
                if(value == System.IO.Ports.Parity.None)
                    m_Parity = _MIRS422Parity.MI_PARITY_NONE;
                else if(value == System.IO.Ports.Parity.Odd)
                    m_Parity = _MIRS422Parity.MI_PARITY_ODD;
                else if(value == System.IO.Ports.Parity.Even)
                    m_Parity = _MIRS422Parity.MI_PARITY_EVEN;
                else
                    throw new NotSupportedException("Invalid Parity " + value.ToString());
            }
        }
        
        /// <summary>
        /// The four properties below report fixed values and silently ignore assignments.
        /// </summary>
        public int DataBits { get { return 8; } set { } }

        public StopBits StopBits { get { return StopBits.None; } set { } }

        public bool DtrEnable { get { return false; } set { } }

        public bool RtsEnable { get { return false; } set { } }

        /// <summary>
        /// True from construction with a non-null card until Close, even if Open was never called.
        /// </summary>
        public bool IsOpen { get { return m_BluefishPort != null; } }

        public int BytesToRead { get { return m_InputBuffer.Length; } }

        public bool Eventless { get { return true; } }

        public void Open()
        {
            lock(m_WriteSync)
            {
                lock(m_ReadSync)
                {
                    // After Close this returns early, so the object cannot be reopened.
                    if(m_BluefishPort == null)
                        return;

                    m_BluefishPort.Initialize(m_BaudRate, m_Parity);
                }
            }
        }

        public void Close()
        {
            lock(m_WriteSync)
            {
                lock(m_ReadSync)
                {
                    if(m_BluefishPort != null)
                    {
                        // Only the reference is released; no call is made on the card itself.
                        m_BluefishPort = null;
                    }
                }
            }
        }

        public void DiscardInBuffer()
        {
            // Affects only the reader loop's buffer; nothing is queued on the output side, so
            // DiscardOutBuffer has nothing to do.
            m_InputBuffer.Clear();
        }
        public void DiscardOutBuffer() 
        {
        }

        public byte ReadByte()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the first non-empty chunk, with count passed to the card as the maximum. With no
        /// data it makes 10 attempts of up to 50 ms each, so it gives up and returns 0 after
        /// roughly 500 ms. The caller's buffer must hold rxBytes bytes from offset.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            Object buf = null;
            int rxBytes = 0;

            int attempts = 0;

            lock(m_ReadSync)
            {
                if(m_BluefishPort == null)
                    return 0;

                do 
                {
                    // wait for rx interrupt with timeout
                    m_BluefishPort.WaitForReceiveInterruptMax50ms();

                    rxBytes = m_BluefishPort.Receive(ref buf, count);
                    if(rxBytes > 0)
                    {
                        // The card fills buf through the ref argument; the cast assumes it hands
                        // back a byte array.
                        byte[] rxBuffer = (byte[])buf;

                        Array.Copy(rxBuffer, 0, buffer, offset, rxBytes);
                        return rxBytes;
                        
                    }

                    attempts++;
                } while(attempts < 10);

                return 0;
            }
        }

        /// <summary>
        /// Only the length bytes starting at offset are passed to Send.
        /// </summary>
        public void Write(byte[] data, int offset, int length)
        {
            lock(m_WriteSync)
            {
                if(m_BluefishPort == null)
                    return;

                byte[] payload = data;
                // Copies only when a slice is requested: offset 2 and length 4 of a 10-byte array
                // sends a new 4-byte array, while the whole array is sent as is.
                if(offset != 0 || length != data.Length)
                {
                    payload = new byte[length];
                    Array.Copy(data, offset, payload, 0, length);
                }
                m_BluefishPort.Send(payload);
            }
        }

        /// <summary>
        /// Runs until the card reference is cleared, reading up to 512 bytes per pass and sleeping
        /// 5 ms between passes. Any exception is swallowed and the loop continues.
        /// </summary>
        void readerThreadMethod()
        {
            while(true)
            {
                try
                {
                    Object buf = null;
                    int rxBytes = 0;
                    lock(m_ReadSync)
                    {
                        if(m_BluefishPort == null)
                            break;

                        // wait for rx interrupt with timeout
                        m_BluefishPort.WaitForReceiveInterruptMax50ms();

                        rxBytes = m_BluefishPort.Receive(ref buf, 512);
                    }

                    // Buffering and the event happen after m_ReadSync is released, so handlers run
                    // without holding the read lock.
                    if(rxBytes > 0)
                    {
                        byte[] rxBuffer = (byte[])buf;

                        m_InputBuffer.Write(rxBuffer, 0, rxBytes);
                        

                        // Copying the delegate first keeps a concurrent unsubscribe from nulling
                        // it between the check and the call.
                        PortDataReceivedHandler rdh = DataReceived;
                        if(rdh != null)
                            rdh(this);
                    }

                    Thread.Sleep(5);
                }
                catch(Exception)
                {

                }
            }
        }

        #region IObmenoSerialPort Members


        public void Dispose()
        {
            Close();
        }

        #endregion

        #region IObmenoSerialPort Members




        public event PortDataReceivedHandler DataReceived;

        #endregion
    }
}
