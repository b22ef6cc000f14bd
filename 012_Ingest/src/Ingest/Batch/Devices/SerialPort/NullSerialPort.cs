/*
 * Implements IObmenoSerialPort without any I/O, for when no port is configured. Settings are
 * stored and returned unchanged without validation, Open, Close, Write and the discard methods do
 * nothing, reads yield 0, and IsOpen stays false. DataReceived is declared but never raised,
 * matching Eventless being true.
 */
using System.IO.Ports;

namespace Ingest.Batch.Devices.SerialPort
{
    class NullSerialPort : IObmenoSerialPort
    {
        /// <summary>
        /// Until assigned these read as their defaults: 0 for the integers, the zero enum values
        /// and false.
        /// </summary>
        int _BaudRate;
        System.IO.Ports.Parity _Parity;
        int _DataBits;
        System.IO.Ports.StopBits _StopBits;
        bool _DtrEnable;
        bool _RtsEnable;

        #region IObmenoSerialPort Members



        public event PortDataReceivedHandler DataReceived;

        public string PortName
        {
            get
            {
                // Matches the name that SerialPortFactory maps to this class; assigned names are
                // discarded.
                return "NULL";
            }
            set
            {

            }
        }

        public int BaudRate
        {
            get
            {
                return _BaudRate;
            }
            set
            {
                // Any value is kept, unlike the card port, which rejects unsupported rates.
                _BaudRate = value;
            }
        }

        public System.IO.Ports.Parity Parity
        {
            get
            {
                return _Parity;
            }
            set
            {
                _Parity = value;
            }
        }

        public int DataBits
        {
            get
            {
                return _DataBits;
            }
            set
            {
                _DataBits = value;
            }
        }

        public void Open() { }
        public void Close() { }

        public void DiscardInBuffer() { }
        public void DiscardOutBuffer() { }

        /// <summary>
        /// Returns 0 at once instead of blocking, so callers cannot tell it from a real zero byte.
        /// </summary>
        public byte ReadByte() { return 0; }


        public System.IO.Ports.StopBits StopBits
        {
            get
            {
                return _StopBits;
            }
            set
            {
                _StopBits = value;
            }
        }
        public bool DtrEnable
        {
            get
            {
                return _DtrEnable;
            }
            set
            {
                _DtrEnable = value;
            }
        }

        public bool RtsEnable
        {
            get
            {
                return _RtsEnable;
            }
            set
            {
                _RtsEnable = value;
            }
        }


        public bool IsOpen
        {
            // Stays false even after Open.
            get { return false; }
        }

        public int BytesToRead
        {
            get { return 0; }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            // Leaves the caller's buffer untouched.
            return 0;
        }

        public void Write(byte[] data, int offset, int length) { }

        #endregion
        public void Dispose() { }

        #region IObmenoSerialPort Members


        public bool Eventless
        {
            get { return true; }
        }

        #endregion
    }
}
