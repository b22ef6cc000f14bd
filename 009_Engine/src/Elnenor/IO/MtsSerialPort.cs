/*
 * Wraps a System.IO.Ports.SerialPort and, once Open succeeds, polls it from a background thread,
 * raising DataReceived on that thread whenever bytes are waiting; the handler then drains them
 * with Read, ReadByte or ReadDataWaiting. Open must run before any watching happens, and Close
 * stops the loop, waits up to a second for the thread, then closes the port. The setting
 * properties and the I/O methods pass straight through to the inner port.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace Elnenor.IO
{
    public delegate void DataReceivedHandler(object sender);

    /// <summary>
    /// A serial port (System.IO.Ports.SerialPort) that raises DataReceived from its own watcher
    /// thread whenever bytes wait to be read; the handler reads them with ReadDataWaiting/Read.
    /// </summary>
    public class MtsSerialPort : IDisposable
    {
        private readonly SerialPort m_Port = new SerialPort();
        private System.Threading.Thread m_Watcher;
        /// <summary>
        /// Volatile so the watcher thread sees Close's false on its next loop test instead of a
        /// cached true.
        /// </summary>
        private volatile bool m_Watching;

        public event DataReceivedHandler DataReceived;

        public string PortName { get { return m_Port.PortName; } set { m_Port.PortName = value; } }
        public int BaudRate { get { return m_Port.BaudRate; } set { m_Port.BaudRate = value; } }
        public int DataBits { get { return m_Port.DataBits; } set { m_Port.DataBits = value; } }
        public Parity Parity { get { return m_Port.Parity; } set { m_Port.Parity = value; } }
        public StopBits StopBits { get { return m_Port.StopBits; } set { m_Port.StopBits = value; } }
        public bool DtrEnable { get { return m_Port.DtrEnable; } set { m_Port.DtrEnable = value; } }
        public bool RtsEnable { get { return m_Port.RtsEnable; } set { m_Port.RtsEnable = value; } }
        public bool IsOpen { get { return m_Port.IsOpen; } }
        public int BytesToRead { get { return m_Port.BytesToRead; } }

        public void Open()
        {
            m_Port.Open();
            // Set only after m_Port.Open returns, so a port that fails to open throws here and no
            // watcher starts.
            m_Watching = true;
            // Background, so a port left open does not keep the process alive.
            m_Watcher = new System.Threading.Thread(watch) { IsBackground = true, Name = "MtsSerialPort " + m_Port.PortName };
            m_Watcher.Start();
        }

        public void Close()
        {
            m_Watching = false;
            // Close called from a DataReceived handler runs on the watcher itself, which can never
            // finish while it is joining itself, so the join is skipped.
            if (m_Watcher != null && m_Watcher != System.Threading.Thread.CurrentThread)
                m_Watcher.Join(1000);
            m_Watcher = null;
            m_Port.Close();
        }

        public void Dispose()
        {
            // Close is skipped on an already closed port, so no join is attempted.
            if (m_Port.IsOpen)
                Close();
            m_Port.Dispose();
        }

        /// <summary>
        /// The number of received bytes waiting to be read.
        /// </summary>
        public int ReadDataWaiting()
        {
            return m_Port.BytesToRead;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return m_Port.Read(buffer, offset, count);
        }

        public byte ReadByte()
        {
            return (byte)m_Port.ReadByte();
        }

        public void Write(byte[] data)
        {
            m_Port.Write(data, 0, data.Length);
        }

        public void Write(byte[] data, int offset, int length)
        {
            m_Port.Write(data, offset, length);
        }

        public void DiscardInBuffer()
        {
            m_Port.DiscardInBuffer();
        }

        public void DiscardOutBuffer()
        {
            m_Port.DiscardOutBuffer();
        }

        private void watch()
        {
            while (m_Watching)
            {
                try
                {
                    if (m_Port.IsOpen && m_Port.BytesToRead > 0)
                    {
                        // The handler runs on the watcher thread, not the caller's or the UI
                        // thread.
                        DataReceived?.Invoke(this);
                        // Skips the sleep: if the handler leaves bytes unread, it is called again
                        // at once, and only a pass that finds 0 bytes waits.
                        continue;
                    }
                }
                catch (Exception)
                {
                    // a port closing under the watcher ends the watch
                    if (!m_Port.IsOpen)
                        return;
                }
                // About 10 ms between checks when nothing is waiting, which bounds how late
                // DataReceived fires.
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
