/*
 * Adapts an AJA RS-422 control object to the IObmenoSerialPort interface. Baud rate and parity are
 * mapped to the device's own enums and reach the device only when Open calls Initialize. The other
 * line settings are fixed. Read polls the device directly, while readerThreadMethod pushes
 * received chunks into a sliding buffer that BytesToRead and DiscardInBuffer act on. Close drops
 * only the device reference, which is what IsOpen tests.
 */
using System;

namespace Ingest.Batch.Devices.SerialPort
{
    class AJA422SerialPort:IObmenoSerialPort, IDisposable
    {
        #region Atributes

        IngestCoreLib.IMIRS422SerialControl m_AJAPort;
        /// <summary>
        /// This setting is applied only by Open, so changing it on an open port does not
        /// reconfigure the device.
        /// </summary>
        IngestCoreLib._MIRS422BoudRate m_BaudRate;
        /// <summary>
        /// The constructor does not set it, so it keeps the enum's default value until Parity is
        /// assigned.
        /// </summary>
        IngestCoreLib._MIRS422Parity m_Parity;

        /// <summary>
        /// Only readerThreadMethod fills this buffer. Read does not take bytes from it.
        /// </summary>
        Engine.Utility.Collections.SlidingStream m_InputBuffer;

        /// <summary>
        /// Read and every receive step of the reader loop hold this lock, so the two never call
        /// Receive at the same time.
        /// </summary>
        object m_ReadSync;
        object m_WriteSync;

        #endregion Atributes

        #region Properties

        public event PortDataReceivedHandler DataReceived;

        public string PortName
        {
            get
            {
                return "AJA";
            }
            set
            { }
        }

        public int BaudRate
        {
            get
            {
                // Unknown enum values fall back to 38400, the same rate the constructor picks.
                if (m_BaudRate == IngestCoreLib._MIRS422BoudRate.MI_BAUD_RATE_38400)
                    return 38400;
                else if (m_BaudRate == IngestCoreLib._MIRS422BoudRate.MI_BAUD_RATE_9600)
                    return 9600;
                else if (m_BaudRate == IngestCoreLib._MIRS422BoudRate.MI_BAUD_RATE_19200)
                    return 19200;
                else
                    return 38400;
            }
            set
            {
                // Only 9600, 19200 and 38400 are accepted. Any other value, such as 115200, throws
                // NotSupportedException and keeps the previous rate.
                if (value == 38400)
                    m_BaudRate = IngestCoreLib._MIRS422BoudRate.MI_BAUD_RATE_38400;
                else if (value == 9600)
                    m_BaudRate = IngestCoreLib._MIRS422BoudRate.MI_BAUD_RATE_9600;
                else if (value == 19200)
                    m_BaudRate = IngestCoreLib._MIRS422BoudRate.MI_BAUD_RATE_19200;
                else
                    throw new NotSupportedException("Baud rate not supported in AJA: " + value.ToString());
            }
        }

        public System.IO.Ports.Parity Parity
        {
            get
            {
                if (m_Parity == IngestCoreLib._MIRS422Parity.MI_PARITY_NONE)
                    return System.IO.Ports.Parity.None;
                else if (m_Parity == IngestCoreLib._MIRS422Parity.MI_PARITY_ODD)
                    return System.IO.Ports.Parity.Odd;
                else if (m_Parity == IngestCoreLib._MIRS422Parity.MI_PARITY_EVEN)
                    return System.IO.Ports.Parity.Even;
                else
                    return System.IO.Ports.Parity.None;
            }
            set
            {
                if (value == System.IO.Ports.Parity.None)
                    m_Parity = IngestCoreLib._MIRS422Parity.MI_PARITY_NONE;
                else if (value == System.IO.Ports.Parity.Odd)
                    m_Parity = IngestCoreLib._MIRS422Parity.MI_PARITY_ODD;
                else if (value == System.IO.Ports.Parity.Even)
                    m_Parity = IngestCoreLib._MIRS422Parity.MI_PARITY_EVEN;
                else
                    throw new NotSupportedException("Parity not supported in AJA: " + value.ToString());
            }
        }

        /// <summary>
        /// Fixed at 8. The setter discards its value, and StopBits, DtrEnable and RtsEnable behave
        /// the same way.
        /// </summary>
        public int DataBits
        {
            get
            {
                return 8;
            }
            set
            {
            }
        }

        public System.IO.Ports.StopBits StopBits
        {
            get
            {
                return System.IO.Ports.StopBits.None;
            }
            set
            {
            }
        }

        public bool DtrEnable
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public bool RtsEnable
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public bool IsOpen
        {
            get
            {
                // True from construction with a non-null device until Close clears the reference.
                // Open does not change it.
                return (m_AJAPort != null);
            }
        }

        public int BytesToRead
        {
            get
            {
                return m_InputBuffer.Length;
            }
        }
        #endregion Properties

        #region Methods

        public AJA422SerialPort(IngestCoreLib.IMIRS422SerialControl ajaPort)
        {
            m_BaudRate = IngestCoreLib._MIRS422BoudRate.MI_BAUD_RATE_38400;
            m_ReadSync = new object();
            m_WriteSync = new object();

            m_AJAPort = ajaPort;
            m_InputBuffer = new Engine.Utility.Collections.SlidingStream();
        }

        public void Open()
        {
            // Close takes the two locks in the same order, write then read, so Open and Close
            // cannot each hold one lock while waiting for the other.
            lock (m_WriteSync)
            {
                lock (m_ReadSync)
                {
                    if (m_AJAPort != null)
                    {
                        m_AJAPort.Initialize(m_BaudRate, m_Parity);
                    }
                }
            }
        }

        public void Close()
        {
            lock (m_WriteSync)
            {
                lock (m_ReadSync)
                {
                    if (m_AJAPort != null)
                    {
                        // The device object is not shut down here. Dropping the reference makes
                        // Read and Write return early and ends the reader loop.
                        m_AJAPort = null;
                    }
                }
            }
        }

        public void DiscardInBuffer()
        {
            //hack: working also on idle since reader loop never discards read data.
            m_InputBuffer.Clear();
        }

        public void DiscardOutBuffer()
        {
            //hack: not sure it's feasible in AJA
        }

        public byte ReadByte()
        {
            // Single-byte reads are not available, so callers must use Read.
            throw new NotSupportedException();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            object data = null;
            int len = 0;
            int cnt = 0;
            lock (m_ReadSync)
            {
               if (m_AJAPort == null)
                   return 0;
                // Up to 10 attempts, each waiting for a receive interrupt first. A timeout and a
                // negative error code are both retried, and after the tenth failure Read returns
                // 0. The reader loop stalls for the whole time because m_ReadSync is held.
                do
                {
                    m_AJAPort.WaitForReceiveInterruptMax50ms();
                    len = m_AJAPort.Receive(ref data, count);//0 = ::MIRs422TimeOut,  number of bytes on success, negative on error
                    if (len > 0)
                    {
                        byte[] read = (byte[])data;
                        Array.Copy(read, 0, buffer, offset, len);
                        return len;
                    }
                    cnt++;
                }
                while (cnt < 10);
            }
            return 0;
        }

        public void Write(byte[] data, int offset, int length)
        {
            lock (m_WriteSync)
            {
                if (m_AJAPort == null)
                    return;

                // Sends only the requested slice of the array.
                byte[] toSend = data;
                // The copy is skipped when the slice is the whole array. Otherwise a new array is
                // sent: offset 2 and length 3 on a 10-byte array send a new 3-byte array.
                if (offset != 0 || length != data.Length)
                {
                    toSend = new byte[length];
                    Array.Copy(data, offset, toSend, 0, length);
                }
                m_AJAPort.Send(toSend);
            }
        }

        public void Dispose()
        {
            Close();
        }

        private void readerThreadMethod()
        {
            while (true)
            {
                // An exception in any pass is swallowed and the loop polls again. Only a device
                // reference cleared by Close ends the loop, and each poll asks for up to 512
                // bytes.
                try
                {
                    object data = null;
                    int len = 0;
                    lock (m_ReadSync)
                    {
                        if (m_AJAPort == null)
                            break;
                        m_AJAPort.WaitForReceiveInterruptMax50ms();
                        len = m_AJAPort.Receive(ref data, 512);//0 = ::MIRs422TimeOut,  number of bytes on success, negative on error
                    }
                    // Buffering and DataReceived run outside m_ReadSync, so Read callers are not
                    // held up while handlers run.
                    if (len > 0)
                    {
                        byte[] read = (byte[])data;
                        // The bytes are appended before DataReceived fires, so handlers already
                        // see them in BytesToRead.
                        m_InputBuffer.Write(read, 0, len);
                        if (DataReceived != null)
                            DataReceived(this);
                    }
                    // The 5 ms pause between polls keeps the loop from spinning when no data
                    // arrives.
                    System.Threading.Thread.Sleep(5);
                }
                catch (Exception)
                { }
            }
        }

        public bool Eventless
        {
            get { return true; }
        }
        #endregion Methods
    }
}
