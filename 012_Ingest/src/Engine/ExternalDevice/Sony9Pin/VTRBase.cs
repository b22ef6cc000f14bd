/*
 * Controls a tape deck over a serial port with a framed binary command protocol: BuildCommandArray
 * turns each CommandBlock into bytes, Send writes them, and ExecuteCommand puts the parsed reply
 * back into the caller's block. Replies are read in one of two ways: directly after the write on
 * Eventless ports, or through the DataReceived handler, which parses into m_cmd and signals
 * m_areRetrieve for the waiting caller. Open must run before any command; it configures the port,
 * pings the deck to learn its model and raises Opened. Repeated calls to DoRegularWork refresh the
 * five status bytes every fifth call, derive NotResponding from them, and read the time code on
 * every call. The public transport methods each build one command block and map the reply through
 * GetErrorCode.
 */
using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Batch.Devices.SerialPort;
using IngestCoreLib;
using MI2Database;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Engine.ExternalDevice.Sony9Pin
{
    public abstract class VTRBase : IDisposable
    {
        #region Declaration and initialize variable
        /// <summary>
        /// Supplies the port name, time code type, frame rate and drop-frame flag used by Open,
        /// UpdateTimeCode and the time-code setters.
        /// </summary>
        protected BatchCaptureSettings m_settings;

        private IMIEncoder m_EncoderPlugin = null;
        private IObmenoSerialPort m_port = null;
        /// <summary>
        /// Last time code decoded by UpdateTimeCode; it keeps its old value when a time request
        /// gets no recognised reply.
        /// </summary>
        private TimeCode m_VTRTime;

        public event EventHandler Opened;
        public event EventHandler Closed;
        public event EventHandler DeviceChanged;
        public event EventHandler NotRespondingChanged;

        private DeviceModel m_DeviceModel;
        private DeviceType m_DeviceType;

        /// <summary>
        /// Signalled by the DataReceived handler once m_cmd holds a reply (or an empty block after
        /// a failure); Send resets it before each write and ExecuteCommand waits on it.
        /// </summary>
        private ManualResetEvent m_areRetrieve = null;
        /// <summary>
        /// Five raw status bytes from the last ReadFullStatus; the indexer reads its bits and
        /// DoRegularWork treats all-zero as "not responding".
        /// </summary>
        private byte[] m_StatusSense = new byte[5];
        private bool m_NotResponding = false;
        /// <summary>
        /// Cycles 0..5 so that a full status read happens on one call in five to DoRegularWork.
        /// </summary>
        private int m_StatusCounter = 0;
        /// <summary>
        /// Reply parsed by the DataReceived handler; ExecuteCommand copies it out with Clone after
        /// the wait succeeds.
        /// </summary>
        private CommandBlock m_cmd;

        /// <summary>
        /// Byte count still expected after the first byte of a reply (command byte, data bytes,
        /// checksum); -1 while no reply is being parsed.
        /// </summary>
        private int m_RequiredBytesToRead = -1;
        private byte m_FirstByteOfBlock = 0;

        /// <summary>
        /// Sent as the single data byte of the time request in UpdateTimeCode; Open overwrites it
        /// from settings.
        /// </summary>
        private TimeRequestDataType m_TimeCodeType = TimeRequestDataType.LTC_TIME;

        /// <summary>
        /// Guards port creation and teardown and the periodic work in DoRegularWork; Open, Close
        /// and Dispose take it around port changes.
        /// </summary>
        protected readonly object m_SyncPortOp = new object();
        /// <summary>
        /// Serialises ExecuteCommand so that only one command/reply exchange is on the line at a
        /// time; the shared m_cmd, m_areRetrieve and m_ResponseBuffer depend on this.
        /// </summary>
        private readonly object m_ExecuteSync = new object();

        /// <summary>
        /// Copy of the servo-lock bit (byte 2, bit 0x80) taken after each full status read.
        /// </summary>
        private bool m_ServoLock = false;
        #endregion

        #region Constructor
        protected readonly IObmenoLanguageProvider m_Language;
        protected readonly IReportRepository m_Reports;
        internal VTRBase(IMIEncoder encoderPlugin, BatchCaptureSettings settings,
            IObmenoLanguageProvider lang, IReportRepository reportRep)
        {
            // Only stores the dependencies; no port exists until Open calls createPort.
            m_EncoderPlugin = encoderPlugin;
            m_settings = settings;
            m_Language = lang;
            m_Reports = reportRep;
            // Starts unsignalled so the first wait in ExecuteCommand blocks until a reply actually
            // arrives.
            m_areRetrieve = new ManualResetEvent(false);
            m_RequiredBytesToRead = -1;
            m_StatusCounter = 0;
            m_TimeCodeType = TimeRequestDataType.LTC_TIME;
        }
        #endregion

        #region Port operation
        private void createPort()
        {
            // Builds a new port object on each call; any previous one must already have been torn
            // down by destroyPort so its handler is detached.
            m_port = SerialPortFactory.CreatePort(m_settings.Port, m_EncoderPlugin);
            // 38400 baud, 8 data bits, odd parity, one stop bit; Open falls back to 9600 if
            // opening at this rate throws.
            m_port.BaudRate = 38400;
            m_port.Parity = Parity.Odd;
            m_port.DataBits = 8;
            m_port.StopBits = StopBits.One;
            m_port.DtrEnable = true;
            m_port.RtsEnable = true;
            // Lets replies be parsed on the port's receive path in non-Eventless mode; destroyPort
            // removes this subscription.
            m_port.DataReceived += m_port_DataReceived;
        }

        /// <summary>
        /// Receive buffer for the Eventless path of ExecuteCommand, reused across calls and cleared
        /// before each read; 64 bytes is the most one read can return.
        /// </summary>
        private byte[] m_ResponseBuffer = new byte[64];

        /// <summary>
        /// Detaches the receive handler and closes the port if open; the port object itself stays
        /// in m_port, so PortName still answers after Close.
        /// </summary>
        private void destroyPort(bool forOpen)
        {
            lock (m_SyncPortOp)
            {
                if (m_port != null)
                {
                    m_port.DataReceived -= m_port_DataReceived;

                    if (m_port.IsOpen)
                    {
                        m_port.Close();
                        // When called from Open, waits two seconds after closing so the port can
                        // be opened again.
                        if (forOpen)
                        {
                            Thread.Sleep(2000);
                        }
                    }
                }
            }
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            // Tears everything down under the port lock so no DoRegularWork or Open is midway
            // through a port change.
            lock (m_SyncPortOp)
            {
                if (m_areRetrieve != null)
                {
                    // Closing the handle means any later wait or Set on it throws; ExecuteCommand
                    // must not run after Dispose.
                    m_areRetrieve.Close();
                }

                destroyPort(false);

                if (m_test_log != null)
                {
                    m_test_log.Close();
                }

                // Dropping all subscribers so the object does not keep handlers alive or raise
                // events after disposal.
                Opened = null;
                Closed = null;
                DeviceChanged = null;
                NotRespondingChanged = null;
            }
        }
        #endregion Dispose

        #region Open/Close
        public void Open()
        {
            lock (m_SyncPortOp)
            {
                // Passing true adds the two-second pause when a previous port was open, before the
                // new port is created.
                destroyPort(true);

                createPort();

                // Applies the configured time code type before the first command, so the first
                // UpdateTimeCode already asks for the right time source.
                TimeCodeType = m_settings.TCType;

                try
                {
                    m_port.Open();
                }
                catch
                {
                    // Second attempt at 9600 baud on the same port object.
                    try
                    {
                        m_port.BaudRate = 9600;
                        m_port.Open();
                    }
                    catch (Exception _e)
                    {
                        // Puts the rate back to 38400 so the next Open starts from the default,
                        // then rethrows the second failure to the caller.
                        m_port.BaudRate = 38400;
                        throw _e;
                    }
                }

                // Drops stale bytes in both directions so the first reply is not mixed with
                // leftovers.
                m_port.DiscardInBuffer();
                m_port.DiscardOutBuffer();
            }

            // Runs outside the port lock; ExecuteCommand uses its own lock, and Ping fills in the
            // model and type and may raise DeviceChanged before Opened.
            this.Ping();

            var evt = Opened;
            if (evt != null)
            {
                evt(this, EventArgs.Empty);
            }
        }
        public void Close()
        {
            // Closes without the two-second delay and does not dispose the port object or the wait
            // handle, so Open can be called again.
            destroyPort(false);

            var evt = Closed;
            if (evt != null)
            {
                evt(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Command Execute
        public virtual Result DoRegularWork()
        {
            // Offline means the port is closed; the returned Result carries a message and no
            // command is sent.
            lock (m_SyncPortOp)
            {
                if (!IsOnline)
                {
                    return new Result(Resources2.CryptoHelper.DecryptPayloadText(10068));
                }

                // Wraps the counter after five calls (m_StatusSense.Length); e.g. calls 1..5 see
                // 0,1,2,3,4 and call 6 sees 5, resets to 0 and reads status again.
                if (m_StatusCounter >= m_StatusSense.Length)
                {
                    m_StatusCounter = 0;
                }

                if (m_StatusCounter == 0)
                {
                    ReadFullStatus();
                }

                // After this increment the counter equals 1 only on a call that has just read
                // status, which gates the check below.
                m_StatusCounter++;
            }

            if (m_StatusCounter == 1)
            {
                // Holds the previous NotResponding value so the event fires only on a change.
                bool isChanged = m_NotResponding;

                int st = 0;
                for (int i = 0; i < m_StatusSense.Length; ++i)
                {
                    // ORs all five status bytes together; any non-zero bit means the deck answered
                    // with real status.
                    st |= m_StatusSense[i];
                }

                // ReadFullStatus zeroes every byte when the reply is missing or wrong, so a failed
                // status read shows up here as not responding.
                m_NotResponding = (st == 0);

                if (m_NotResponding != isChanged)
                {
                    EventHandler evt = NotRespondingChanged;

                    if (evt != null)
                    {
                        // Raised asynchronously so that subscribers do not hold up the polling
                        // call.
                        evt.BeginInvoke(this, EventArgs.Empty, null, null);
                    }
                }
            }

            lock (m_SyncPortOp)
            {
                // The time code is requested on every call, not only on status calls.
                UpdateTimeCode();
            }

            return new Result();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Maps each status flag to one bit of the five cached status bytes from the last
        /// ReadFullStatus; flags with no case here, and any stale bytes, are returned as they stand
        /// without a new request.
        /// </summary>
        public bool this[StatusSense _status]
        {
            get
            {
                switch (_status)
                {
                    case StatusSense.TAPEOUT:
                        return (m_StatusSense[0] & 0x20) != 0;
                    case StatusSense.SERVOREFMISSING:
                        return (m_StatusSense[0] & 0x10) != 0;
                    case StatusSense.LOCAL:
                        return (m_StatusSense[0] & 0x01) != 0;
                    case StatusSense.STANDBY:
                        return (m_StatusSense[1] & 0x80) != 0;
                    case StatusSense.STOP:
                        return (m_StatusSense[1] & 0x20) != 0;
                    case StatusSense.EJECT:
                        return (m_StatusSense[1] & 0x10) != 0;
                    case StatusSense.REWIND:
                        return (m_StatusSense[1] & 0x08) != 0;
                    case StatusSense.FORWARD:
                        return (m_StatusSense[1] & 0x04) != 0;
                    case StatusSense.RECORD:
                        return (m_StatusSense[1] & 0x02) != 0;
                    case StatusSense.PLAY:
                        return (m_StatusSense[1] & 0x01) != 0;
                    case StatusSense.SERVOLOCK:
                        return (m_StatusSense[2] & 0x80) != 0;
                    case StatusSense.TSOMODE:
                        return (m_StatusSense[2] & 0x40) != 0;
                    case StatusSense.SHUTTLE:
                        return (m_StatusSense[2] & 0x20) != 0;
                    case StatusSense.JOG:
                        return (m_StatusSense[2] & 0x10) != 0;
                    case StatusSense.VAR:
                        return (m_StatusSense[2] & 0x08) != 0;
                    case StatusSense.TAPEDIR:
                        return (m_StatusSense[2] & 0x04) != 0;
                    case StatusSense.STILL:
                        return (m_StatusSense[2] & 0x02) != 0;
                    case StatusSense.CUEUP:
                        return (m_StatusSense[2] & 0x01) != 0;
                    case StatusSense.AUTOMODE:
                        return (m_StatusSense[3] & 0x80) != 0;
                    case StatusSense.FREEZEON:
                        return (m_StatusSense[3] & 0x40) != 0;
                    case StatusSense.CFMODE:
                        return (m_StatusSense[3] & 0x10) != 0;
                    case StatusSense.AOUT:
                        return (m_StatusSense[3] & 0x08) != 0;
                    case StatusSense.AIN:
                        return (m_StatusSense[3] & 0x04) != 0;
                    case StatusSense.OUT:
                        return (m_StatusSense[3] & 0x02) != 0;
                    case StatusSense.IN:
                        return (m_StatusSense[3] & 0x01) != 0;
                    case StatusSense.SELECTEE:
                        return (m_StatusSense[4] & 0x80) != 0;
                    case StatusSense.FULLEE:
                        return (m_StatusSense[4] & 0x40) != 0;
                    case StatusSense.EDIT:
                        return (m_StatusSense[4] & 0x10) != 0;
                    case StatusSense.REVIEW:
                        return (m_StatusSense[4] & 0x08) != 0;
                    case StatusSense.AUTOEDIT:
                        return (m_StatusSense[4] & 0x04) != 0;
                    case StatusSense.PREVIEW:
                        return (m_StatusSense[4] & 0x02) != 0;
                    case StatusSense.PREROLL:
                        return (m_StatusSense[4] & 0x01) != 0;
                }
                return false;
            }
        }

        public bool IsOpen
        {
            get
            {
                // Only checks the port object; it says nothing about whether the deck answers,
                // which NotResponding covers.
                return m_port != null && m_port.IsOpen;
            }
        }
        public bool NotResponding
        {
            get
            {
                return m_NotResponding;
            }
        }

        public bool IsOnline
        {
            get
            {
                return this.IsOpen;
            }
        }
        public bool ServoLock
        {
            get
            {
                return m_ServoLock;
            }
        }
        public string PortName
        {
            get
            {
                if (m_port == null)
                {
                    return null;
                }

                return m_port.PortName;
            }
        }
        public DeviceModel Model
        {
            get
            {
                // Each read of Model, DeviceName or Type pings the deck first, so it costs one
                // command/reply exchange and can raise DeviceChanged.
                this.Ping();
                return m_DeviceModel;
            }
        }
        public string DeviceName
        {
            get
            {
                this.Ping();

                return m_DeviceModel.ToString();
            }
        }
        public DeviceType Type
        {
            get
            {
                this.Ping();

                return m_DeviceType;
            }
        }
        public TimeCode LTCTime
        {
            get
            {
                // Offline returns TimeCode.Empty instead of the last cached value.
                if (this.IsOnline)
                {
                    return m_VTRTime;
                }

                return TimeCode.Empty;
            }
        }
        public TimeRequestDataType TimeCodeType
        {
            get
            {
                return m_TimeCodeType;
            }
            set
            {
                m_TimeCodeType = value;
            }
        }
        #endregion

        #region Executers
        protected byte[] BuildCommandArray(CommandBlock _Command)
        {
            // Frame layout: first byte is Cmd1 in the high nibble plus the data count in the low
            // nibble, then Cmd2, the data bytes and a one-byte checksum.
            byte cs = 0x00;
            // Two header bytes plus the checksum; the data count is added below.
            int l = 3;

            byte[] cmd = null;

            if (_Command.Data != null)
            {
                l += _Command.Data.Length;
            }
            cmd = new byte[l];
            // With no data the low nibble stays 0; e.g. Play (Cmd1 0x02, Cmd2 0x01) gives 0x20
            // 0x01.
            cmd[0] = (byte)(_Command.Cmd1 << 4);
            cmd[1] = _Command.Cmd2;

            if (_Command.Data != null)
            {
                // The data count goes into the low nibble, so at most 15 data bytes can be
                // described; e.g. one data byte with Cmd1 0x06 gives 0x61.
                cmd[0] += (byte)_Command.Data.Length;

                for (int i = 0; i < _Command.Data.Length; ++i)
                {
                    cmd[i + 2] = _Command.Data[i];
                }
            }
            for (int i = 0; i < cmd.Length - 1; ++i)
            {
                // The checksum is the byte sum of all preceding bytes, wrapping modulo 256; for
                // Play 0x20 + 0x01 = 0x21, giving the frame 0x20 0x01 0x21.
                cs += cmd[i];
            }

            cmd[cmd.Length - 1] = cs;

            return cmd;
        }
        // Return Values:
        //		 0 = OK
        //		 1 = Send Error
        //		 2 = Port Failure
        protected int Send(CommandBlock _Command)
        {
            try
            {
                // Returns 2 without building the frame when there is no open port.
                if (m_port == null || !m_port.IsOpen)
                {
                    return 2;
                }

                byte[] cmd = BuildCommandArray(_Command);

                // Clears unsent output so the frame is not queued behind older bytes.
                m_port.DiscardOutBuffer();

                if (!m_port.Eventless)
                {
                    if (m_areRetrieve != null)
                    {
                        // Resetting before the write ensures a Set left over from an earlier reply
                        // cannot satisfy the wait for this command's reply.
                        m_areRetrieve.Reset();
                    }
                }

                m_port.Write(cmd, 0, cmd.Length);
            }
            catch
            {
                // Any exception while building or writing, including a closed wait handle, is
                // reported as a send error rather than thrown.
                return 1;
            }

            return 0;
        }
        // Return Values:
        //		0 = OK
        //		1 = Recieve Error
        //		2 = Port Failure
        protected int Retrieve(ref CommandBlock _command)
        {
            try
            {
                if (m_port == null || !m_port.IsOpen)
                {
                    return 2;
                }

                List<byte> rbytes = new List<byte>();
                try
                {
                    // Collects bytes until ReadByte throws, e.g. on a read timeout, and treats
                    // that exception as the end of the reply.
                    while (true)
                    {
                        int c = m_port.ReadByte();
                        rbytes.Add((byte)c);
                        Console.WriteLine(c);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                // A valid frame needs at least the command byte, Cmd2 and the checksum.
                if (rbytes.Count < 3)
                {
                    return 1;
                }

                _command.Cmd1 = rbytes[0];
                _command.Cmd2 = rbytes[1];

                // Data count from the low nibble of the first byte; e.g. 0x74 means four data
                // bytes at positions 2..5.
                int l = rbytes[0] & 0x0F;

                _command.Data = new byte[l];
                for (int i = 0; i < l; ++i)
                {
                    _command.Data[i] = rbytes[i + 2];
                }

                // Takes the last received byte as the checksum; it is stored, not checked.
                _command.CheckSum = rbytes[rbytes.Count - 1];

                // Keeps only the high nibble so Cmd1 matches the form used when building commands,
                // e.g. 0x74 becomes 0x07.
                _command.Cmd1 = (byte)(_command.Cmd1 >> 4);
            }
            catch
            {
                return 1;
            }

            return 0;
        }
        protected void ExecuteCommand(ref CommandBlock _command)
        {
            // With no open port the block is left exactly as the caller built it, so GetErrorCode
            // sees the request, not a reply.
            if (!IsOpen)
            {
                return;
            }
            lock (m_ExecuteSync)
            {
                // On a send failure the request block is also returned unchanged.
                if (Send(_command) != 0)
                {
                    return;
                }

                bool read = false;

                if (m_port.Eventless)
                {
                    // Clears the shared buffer so bytes from an earlier reply cannot be parsed as
                    // part of this one.
                    for (int i = 0; i < m_ResponseBuffer.Length; ++i)
                    {
                        m_ResponseBuffer[i] = 0x00;
                    }

                    // Relies on one Read returning the whole reply; a zero-length read leaves the
                    // block unchanged and read false.
                    int response = m_port.Read(m_ResponseBuffer, 0, m_ResponseBuffer.Length);

                    if (response > 0)
                    {
                        _command = processResponseData(m_ResponseBuffer, response);
                        read = true;
                    }
                }
                else
                {
                    // Waits at most 40 ms for the receive handler; on timeout the caller's block
                    // keeps its request values.
                    read = m_areRetrieve.WaitOne(40, false);
                }

                try
                {
                    if (!m_port.Eventless && read)
                    {
                        // Takes a copy so that a later reply parsed into m_cmd cannot change the
                        // block handed back to the caller.
                        _command = m_cmd.Clone();
                    }
                }
                catch (Exception _e)
                {
                    // Failures while copying the reply are reported through the report repository
                    // and not thrown; the block keeps whatever it held.
                    m_Reports.Error(
                        m_Language.GetStatement(STATEMENTS.WARNING),
                        "Error while read response:" + string.Format(m_Language.GetStatement(STATEMENTS.WARNING_MSG_1), _e.Message)
                        );
                }
            }
        }
        private CommandBlock processResponseData(byte[] buffer, int readSize)
        {
            // Parses one frame from the start of the buffer; any bytes after the checksum are
            // ignored.
            m_FirstByteOfBlock = buffer[0];

            int length = m_FirstByteOfBlock & 0x0F;
            // Bytes after the first one: Cmd2, the data and the checksum; e.g. first byte 0x74
            // gives 1 + 4 + 1 = 6.
            m_RequiredBytesToRead = 1 + length + 1;

            CommandBlock _command = new CommandBlock();

            if (m_RequiredBytesToRead < 2)
            {
                return _command;
            }

            m_RequiredBytesToRead = -1;

            _command.Cmd1 = (byte)(buffer[0] >> 4);
            _command.Cmd2 = (byte)(buffer[1]);

            _command.Data = new byte[length];

            for (int i = 0; i < length; ++i)
            {
                _command.Data[i] = buffer[i + 2];
            }

            // Checksum sits right after the data, e.g. index 6 for a four-byte payload; it is
            // stored, not checked.
            _command.CheckSum = buffer[length + 2];

            return _command;
        }
        /// <summary>
        /// Counts consecutive receive attempts where the rest of a frame did not arrive in time.
        /// </summary>
        private int m_portDataErrorCount = 0;
        private void m_port_DataReceived(object sender)
        {
            // The first byte gives the frame's data count, so the rest of the frame can be sized
            // before reading.
            m_FirstByteOfBlock = m_port.ReadByte();

            int the_length = m_FirstByteOfBlock & 0x0F;

            m_RequiredBytesToRead = 1 + the_length + 1;

            if (m_RequiredBytesToRead < 2)
            {
                return;
            }

            int c = 0;
            // Polls up to five times with 5 ms sleeps, about 25 ms in all, for the remaining bytes
            // to arrive.
            while (m_port.BytesToRead < m_RequiredBytesToRead)
            {
                ++c;

                if (c > 5)
                {
                    // More than five consecutive incomplete frames flush both port buffers to get
                    // back in step with the frame boundaries.
                    ++m_portDataErrorCount;

                    if (m_portDataErrorCount > 5)
                    {
                        m_portDataErrorCount = 0;
                        m_port.DiscardInBuffer();
                        m_port.DiscardOutBuffer();
                    }

                    // Hands an empty block to the waiting caller and signals it, so ExecuteCommand
                    // returns at once with a reply that matches no expected command.
                    m_cmd = new CommandBlock();
                    m_areRetrieve.Set();
                    return;
                }

                System.Threading.Thread.Sleep(5);
            }

            m_portDataErrorCount = 0;
            // One extra slot for the first byte already read; e.g. 0x74 gives a seven-byte buffer:
            // first byte, Cmd2, four data bytes, checksum.
            byte[] buffer = new byte[m_RequiredBytesToRead + 1];

            buffer[0] = m_FirstByteOfBlock;

            // Created before the read so that on a read failure the caller still gets an empty
            // block.
            m_cmd = new CommandBlock();
            try
            {
                m_port.Read(buffer, 1, m_RequiredBytesToRead);
            }
            catch (Exception)
            {
                m_areRetrieve.Set();
                return;
            }

            // Removes Cmd2 and the checksum from the count to get the data length back, e.g. 6 - 2
            // = 4.
            int length = m_RequiredBytesToRead - 2;
            m_RequiredBytesToRead = -1;

            // Only the high nibble of the first byte is kept as Cmd1, e.g. 0x74 gives 0x07,
            // matching the checks in UpdateTimeCode and ReadFullStatus.
            m_cmd.Cmd1 = (byte)(buffer[0] >> 4);
            m_cmd.Cmd2 = (byte)(buffer[1]);
            m_cmd.Data = new byte[length];

            for (int i = 0; i < length; ++i)
            {
                m_cmd.Data[i] = buffer[i + 2];
            }

            m_cmd.CheckSum = buffer[buffer.Length - 1];

            // Releases ExecuteCommand's wait only after m_cmd is fully filled in.
            m_areRetrieve.Set();
        }
        #endregion

        #region VTR Functions
        // Return Values
        // 0 = OK
        //  * = Error

        protected int GetErrorCode(CommandBlock _Response)
        {
            // Cmd1 1 with Cmd2 0x01 is the acknowledge reply and maps to 0.
            if (_Response.Cmd1 == 1 && _Response.Cmd2 == 1)
            {
                return 0;
            }
            if (_Response.Cmd1 == 1 && _Response.Cmd2 == 0x12)
            {
                // Cmd1 1 with Cmd2 0x12 returns the first data byte as the error code; any other
                // reply, including an unchanged request after a timeout, yields 1.
                return _Response.Data[0];
            }
            return 1;
        }

        protected void Ping()
        {
            // Sends command 0x00/0x11 with no data; the reply expected is 0x01/0x11 with two data
            // bytes.
            CommandBlock _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x00;
            _cmd.Cmd2 = 0x11;

            ExecuteCommand(ref _cmd);

            DeviceModel devm = m_DeviceModel;

            // Cleared before parsing, so a timeout, wrong reply or short data leaves NODEVICE; in
            // that case no DeviceChanged is raised.
            m_DeviceModel = DeviceModel.NODEVICE;

            if (_cmd.Cmd1 == 0x01 && _cmd.Cmd2 == 0x11)
            {
                try
                {
                    if (_cmd.Data != null)
                    {
                        // The model combines the high nibble of the first data byte with the
                        // second byte; e.g. data 0x20 0x15 gives 0x215, and type 0 from the low
                        // nibble.
                        m_DeviceModel = (DeviceModel)(((_cmd.Data[0] >> 4) << 8) + _cmd.Data[1]);

                        m_DeviceType = (DeviceType)(_cmd.Data[0] & 0x0F);

                        // DeviceChanged fires only when a parsed model differs from the one held
                        // before this ping.
                        if (m_DeviceModel != devm)
                        {
                            EventHandler evt = DeviceChanged;

                            if (evt != null)
                            {
                                evt(this, EventArgs.Empty);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        public void UpdateTimeCode()
        {
            try
            {
                CommandBlock _cmd;

                _cmd = new CommandBlock();

                // Time request 0x06/0x0C with the time code type as its single data byte; offline,
                // Cmd1 stays 0x06 and the cached time is left as is.
                _cmd.Cmd1 = 0x06;
                _cmd.Cmd2 = 0x0C;
                _cmd.Data = new byte[1];
                _cmd.Data[0] = (byte)m_TimeCodeType;

                ExecuteCommand(ref _cmd);

                // A time reply has Cmd1 7 after the shift; any other reply keeps the previous
                // m_VTRTime.
                if (_cmd.Cmd1 == 0x07)
                {
                    // Clears the top two bits of the first data byte so that they are not decoded
                    // as part of the BCD value.
                    _cmd.Data[0] = (byte)(_cmd.Data[0] & 0x3F);

                    // Each accepted Cmd2 variant decodes the same BCD data at the configured frame
                    // rate; other Cmd2 values are ignored.
                    if (_cmd.Cmd2 == 0x04 || _cmd.Cmd2 == 0x14)
                    {
                        m_VTRTime = TimeCode.GetTimeFromBCD(_cmd.Data, m_settings.Framerate);
                    }
                    else if (_cmd.Cmd2 == 0x00)
                    {
                        m_VTRTime = TimeCode.GetTimeFromBCD(_cmd.Data, m_settings.Framerate);
                    }
                    else if (_cmd.Cmd2 == 0x06)
                    {
                        m_VTRTime = TimeCode.GetTimeFromBCD(_cmd.Data, m_settings.Framerate);
                    }
                }
            }
            catch
            {
            }
        }

        private void ReadFullStatus()
        {
            CommandBlock _cmd = new CommandBlock();

            // Status request 0x06/0x20 with one data byte 0x05.
            _cmd.Cmd1 = 0x06;
            _cmd.Cmd2 = 0x20;
            _cmd.Data = new byte[1];
            _cmd.Data[0] = 0x05;

            this.ExecuteCommand(ref _cmd);

            if (_cmd.Cmd1 == 0x07 && _cmd.Cmd2 == 0x20)
            {
                if (_cmd.Data != null && _cmd.Data.Length != 0)
                {
                    // Copies at most five bytes; a shorter reply updates only the leading bytes
                    // and the rest keep their earlier values.
                    int l = Math.Min(_cmd.Data.Length, m_StatusSense.Length);

                    for (int i = 0; i < l; ++i)
                    {
                        m_StatusSense[i] = _cmd.Data[i];
                    }
                }
            }
            else
            {
                // A missing or wrong reply zeroes all status, which DoRegularWork reads as the
                // deck not responding.
                for (int i = 0; i < m_StatusSense.Length; ++i)
                {
                    m_StatusSense[i] = 0x00;
                }
            }

            // Same bit as the SERVOLOCK case of the indexer, cached here for the ServoLock
            // property.
            m_ServoLock = (m_StatusSense[2] & 0x80) == 0x80;
        }

        //0x00,0x1D
        public int LocalEnable()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            // Sends 0x00/0x1D with no data and returns the acknowledge/error result.
            _cmd.Cmd1 = 0x00;
            _cmd.Cmd2 = 0x1D;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        public int LocalDisable()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            // Sends 0x00/0x0C with no data, unlike LocalEnable's 0x1D.
            _cmd.Cmd1 = 0x00;
            _cmd.Cmd2 = 0x0C;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        // Basic VTR Commands
        //0x20,0x01
        public int Play()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            // Sends Cmd1 0x02, which BuildCommandArray puts in the high nibble as 0x20, matching
            // the hex noted above each transport method.
            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x01;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        public int Pause()
        {
            // Shuttle forward at speed 0 with precision 0, sent as command 0x02/0x13.
            return this.ForwardShuttle(0x00, 0x00);
        }
        //0x20,0x38
        public int SetPlaySpeedFWD(byte _Speed)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x38;
            // The speed goes out as the only data byte, so the first frame byte is 0x21.
            _cmd.Data = new byte[1];
            _cmd.Data[0] = _Speed;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x39
        public int SetPlaySpeedRWD(byte _Speed)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x39;
            _cmd.Data = new byte[1];
            _cmd.Data[0] = _Speed;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x02
        public int Record()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x02;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x00
        public int Stop()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x00;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x0F
        public int Eject()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x0F;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x20
        public int Rewind()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x20;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x21
        public int RewindJog(byte _Speed, byte _Precision)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x21;
            // Speed and precision are sent as two data bytes in that order, making the first frame
            // byte 0x22.
            _cmd.Data = new byte[2];
            _cmd.Data[0] = _Speed;
            _cmd.Data[1] = _Precision;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x22
        public int RewindVariant(byte _Speed, byte _Precision)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x22;
            _cmd.Data = new byte[2];
            _cmd.Data[0] = _Speed;
            _cmd.Data[1] = _Precision;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x23
        public int RewindShuttle(byte _Speed, byte _Precision)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x23;
            _cmd.Data = new byte[2];
            _cmd.Data[0] = _Speed;
            _cmd.Data[1] = _Precision;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x10
        public int Forward()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x10;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x11
        public int ForwardJog(byte _Speed, byte _Precision)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x11;
            _cmd.Data = new byte[2];
            _cmd.Data[0] = _Speed;
            _cmd.Data[1] = _Precision;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x12
        public int ForwardVariant(byte _Speed, byte _Precision)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x12;
            _cmd.Data = new byte[2];
            _cmd.Data[0] = _Speed;
            _cmd.Data[1] = _Precision;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x13
        public int ForwardShuttle(byte _Speed, byte _Precision)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x13;
            _cmd.Data = new byte[2];
            _cmd.Data[0] = _Speed;
            _cmd.Data[1] = _Precision;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x30
        public int PreRoll()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x30;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x31
        public int SetPreRoll(TimeCode _time)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            _cmd.Cmd2 = 0x31;
            // Four bytes are allocated before the time code writes its BCD form into the block's
            // m_Data field; the first frame byte becomes 0x44.
            _cmd.Data = new byte[4];

            // Uses the drop-frame flag from settings, so the encoded value depends on
            // configuration.
            _time.SaveTimeToBCD(ref _cmd.m_Data, m_settings.IsDropFrame);

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x14
        public int SetIn(TimeCode _time)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            _cmd.Cmd2 = 0x14;
            _cmd.Data = new byte[4];

            _time.SaveTimeToBCD(ref _cmd.m_Data, m_settings.IsDropFrame);

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x31
        public int CueUp(TimeCode _time)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x31;
            _cmd.Data = new byte[4];

            _time.SaveTimeToBCD(ref _cmd.m_Data, m_settings.IsDropFrame);

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        public int CueUp(byte _Hour, byte _Minute, byte _Second, byte _Frame)
        {
            // Builds a time code from the four parts and sends the same 0x02/0x31 command as the
            // other overload.
            return this.CueUp(new TimeCode(_Hour, _Minute, _Second, _Frame));
        }
        //0x20,0x40
        public int Preview()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x40;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x41
        public int Review()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x41;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x05
        public int StandByOn()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x05;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x04
        public int StandByOff()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x04;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x6B
        public int FreezeOn()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x6B;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x20,0x60
        public int FreezeOff()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x02;
            _cmd.Cmd2 = 0x60;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x00
        public int SetTimer1(TimeCode time)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            // Same four-byte BCD encoding as SetIn and SetPreRoll, sent as 0x04/0x00.
            _cmd.Cmd1 = 0x04;
            _cmd.Cmd2 = 0x00;
            _cmd.Data = new byte[4];

            time.SaveTimeToBCD(ref _cmd.m_Data, m_settings.IsDropFrame);

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x08
        public int ResetTimer1()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            // No data, so the frame starts 0x40 0x08.
            _cmd.Cmd2 = 0x08;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x04
        public int SetTCPreset(TimeCode time)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            _cmd.Cmd2 = 0x04;
            _cmd.Data = new byte[4];

            time.SaveTimeToBCD(ref _cmd.m_Data, m_settings.IsDropFrame);

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x61
        public int SetLTCGenMode(LTCGeneratorMode genMode, LTCGeneratorUBMode ubMode)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            _cmd.Cmd2 = 0x61;
            _cmd.Data = new byte[2];
            // Both modes are sent as raw enum values, generator mode first.
            _cmd.Data[0] = (byte)genMode;
            _cmd.Data[1] = (byte)ubMode;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x63
        public int SetLTCRecordMode(LTCRecordMode recMode)
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            _cmd.Cmd2 = 0x63;
            _cmd.Data = new byte[1];
            _cmd.Data[0] = (byte)recMode;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x36
        public int SetTimerMode()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            _cmd.Cmd2 = 0x36;
            _cmd.Data = new byte[1];
            // Sends a single zero data byte.
            _cmd.Data[0] = 0;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        //0x40,0x61
        public int TempOp()
        {
            CommandBlock _cmd;

            _cmd = new CommandBlock();

            _cmd.Cmd1 = 0x04;
            // Same command code as SetLTCGenMode, with both mode bytes set to zero.
            _cmd.Cmd2 = 0x61;
            _cmd.Data = new byte[2];
            _cmd.Data[0] = 0x00;
            _cmd.Data[1] = 0x00;

            this.ExecuteCommand(ref _cmd);

            return this.GetErrorCode(_cmd);
        }
        #endregion

        #region Debug
        /// <summary>
        /// Closed in Dispose when set.
        /// </summary>
        System.IO.StreamWriter m_test_log;
        #endregion
    }
}
