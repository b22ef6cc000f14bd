/*
 * Forwards every IObmenoSerialPort member to an MtsSerialPort and reports Eventless as false, so
 * data arrival is signalled through DataReceived. The inner port's event is hooked in the
 * constructor and relayed through a single stored handler. Dispose unhooks that event, disposes
 * the inner port and clears the field.
 */
using Elnenor.IO;
using System.IO.Ports;

namespace Ingest.Batch.Devices.SerialPort
{
    class MtsSerialPortWrapper : IObmenoSerialPort
    {
        MtsSerialPort m_SerialPort = null;
        /// <summary>
        /// Holds at most one subscriber; see the event accessors below.
        /// </summary>
        PortDataReceivedHandler m_DataHandler;

        public MtsSerialPortWrapper()
        {
            m_SerialPort = new MtsSerialPort();
            m_SerialPort.DataReceived += new DataReceivedHandler(m_SerialPort_DataReceived);
        }

        public void Dispose()
        {
            if(m_SerialPort != null)
            {
                // A fresh delegate removes the original subscription because delegates compare
                // equal on target and method.
                m_SerialPort.DataReceived -= new DataReceivedHandler(m_SerialPort_DataReceived);
                m_SerialPort.Dispose();
                m_SerialPort = null;
            }
        }

        #region IObmenoSerialPort Members

        public string PortName
        {
            get { return m_SerialPort.PortName; }
            set { m_SerialPort.PortName = value; }
        }

        public int BaudRate
        {
            get { return m_SerialPort.BaudRate; }
            set { m_SerialPort.BaudRate = value; }
        }

        public System.IO.Ports.Parity Parity
        {
            get { return m_SerialPort.Parity; }
            set { m_SerialPort.Parity = value; }
        }

        public int DataBits
        {
            get { return m_SerialPort.DataBits; }
            set { m_SerialPort.DataBits = value; }
        }

        public System.IO.Ports.StopBits StopBits
        {
            get { return m_SerialPort.StopBits; }
            set { m_SerialPort.StopBits = value; }
        }

        public bool DtrEnable
        {
            get { return m_SerialPort.DtrEnable; }
            set { m_SerialPort.DtrEnable = value; }
        }

        public bool RtsEnable
        {
            get { return m_SerialPort.RtsEnable; }
            set { m_SerialPort.RtsEnable = value; }
        }

        public bool IsOpen { get { return m_SerialPort.IsOpen; } }

        public int BytesToRead { get { return m_SerialPort.BytesToRead; } }

        public bool Eventless { get { return false; } }

        public void Open()
        {
            m_SerialPort.Open();
        }

        public void Close()
        {
            m_SerialPort.Close();
        }

        public void DiscardInBuffer()
        {
            m_SerialPort.DiscardInBuffer();
        }
        public void DiscardOutBuffer()
        {
            m_SerialPort.DiscardOutBuffer();
        }

        public byte ReadByte()
        {
            return m_SerialPort.ReadByte();
        }


        public int Read(byte[] buffer, int offset, int count)
        {
            return m_SerialPort.Read(buffer, offset, count);
        }

        public void Write(byte[] data, int offset, int length)
        {
            m_SerialPort.Write(data, offset, length);
        }

        #endregion

        #region IObmenoSerialPort Members

        public event PortDataReceivedHandler DataReceived
        {
            // Adding replaces any existing subscriber instead of combining, and removing clears
            // the handler whichever delegate is passed.
            add { m_DataHandler = value; }
            remove { m_DataHandler = null; }
        }



        #endregion

        /// <summary>
        /// Reading the field into a local keeps a concurrent remove from nulling it between the
        /// check and the call.
        /// </summary>
        private void m_SerialPort_DataReceived(object sender)
        {
            // Does nothing if data arrives while no handler is subscribed.
            PortDataReceivedHandler handler = m_DataHandler;
            if (handler != null)
                handler(sender);
        }
    }
}
