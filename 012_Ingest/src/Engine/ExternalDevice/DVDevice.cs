/*
 * Drives an external tape device through a seek interface and a DirectShow-style transport
 * interface, both taken from the object given to the constructor. The setter of Seek pulls the
 * transport, timecode and device-info interfaces out of the source device, and most other methods
 * return early if that setter got null. A caller is expected to poll DoRegularWork: it reads the
 * position and mode, fires change events, and turns frame positions into In/Out capture events
 * through a small state machine. SetTimecode seeks on a thread-pool worker, and an auto-reset
 * event lets only one seek run at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using IngestCoreLib;
using Engine.Utility;
using Engine.Tools.DShow;
using Engine.Tools;
using Ingest.Services.UI;

namespace Engine.ExternalDevice
{
    /// <summary>
    /// Classe controllo dispositivo tramite interfaccia Seek
    /// </summary>
    class DVDevice: IDeviceControl, IDisposable

    {
        #region Constructors
        /// <summary>
        /// Classe controllo dispositivo tramite interfaccia Seek
        /// </summary>
        public DVDevice(Engine.Settings.BatchCaptureSettings _settings, object _extDevice, Engine.Utility.Language.IObmenoLanguageProvider lang, IUserInterfaceService uiServ)
        {
            m_timecode = TimeCode.Empty;
            m_Language = lang;
            m_UIService = uiServ;
            m_settings = _settings;
            // Seek is assigned after m_Language and m_UIService because its setter may show a
            // message box through them.
            Seek = (IMISourceSeek)_extDevice;

            // Created signaled, so the first SetTimecode call passes its WaitOne at once.
            m_hSetpositon = new AutoResetEvent(true);

            
        }
        #endregion

        #region Fields

        private Engine.Settings.BatchCaptureSettings m_settings; //Configurazione
        private object m_extDevice; //Oggetto device
        private IAMExtTransport m_extTransport;
        private IAMTimecodeReader m_extTimecodeReader;
        private IMISourceSeek m_seek;
        private TimeCode m_timecode; //Timecode attuale
        private DeviceMode m_devicemode; //Modalità attuale

        private TimeCode m_in;
        private TimeCode m_out;

        /// <summary>
        /// Last shuttle value that was acted on; it starts at 0, so Shuttle(0) returns early until
        /// a non-zero value has been applied.
        /// </summary>
        private double m_oldJogValue;

        private AutoResetEvent m_hSetpositon;
        /// <summary>
        /// True while the pool worker is seeking; SetTimecode reads it to pause a seek that is
        /// still running.
        /// </summary>
        private bool m_positioning;

        /// <summary>
        /// State of the In/Out trigger machine in DoRegularWork: None means not armed, In means
        /// waiting to reach the In point, Out means waiting to reach the Out point.
        /// </summary>
        enum Detect
        {
            None,
            In,
            Out
        }
        private Detect m_detectMode = Detect.None;

        /// <summary>
        /// Count of GetMode failures in a row; DoRegularWork clears it on the first success.
        /// </summary>
        private int m_GetModeErrorCount = 0;
        private bool m_NotResponding = false;

        private Engine.Utility.Language.IObmenoLanguageProvider m_Language;
        private IUserInterfaceService m_UIService;


        #endregion

        #region Metodi

        #region Assegnazione MISourceSeek

        /// <summary>
        /// Inizializza l'interfaccia
        /// </summary>
        public IMISourceSeek Seek
        {
            get
            {
                return m_seek;
            }
            private set
            {
                // Null detaches the device: every derived interface and all info strings are
                // cleared, and DeviceChanged still fires.
                if (value == null)
                {
                    m_seek = null;
                    m_extDevice = null;
                    m_extTimecodeReader = null;
                    m_extTransport = null;

                    m_PortName = "";
                    m_DeviceID = "";
                    m_DeviceVersion = null;

                    DeviceChanged?.Invoke(this, EventArgs.Empty);
                }
                else if (value != null)
                {
                    m_seek = value;

                    m_extDevice = null;

                    // The seek object supplies the underlying device, and the transport, timecode
                    // reader and device-info interfaces are all cast from it.
                    m_seek.GetSourceDevice(ref m_extDevice);

                    m_extTransport = m_extDevice as IAMExtTransport;

                    if (m_extTransport == null)
                    {
                        // A device with no transport still stays attached. SetMode and GetMode
                        // will then return an error result, and GetMode failing each poll
                        // eventually marks the device as not responding.
                        m_UIService.MessageBox.Show(string.Format(m_Language.GetStatement("MsgOBMENONotAMTKPortInTheSourceStream", "The source stream has no transport port: {0}"), "DVSeek %1"));
                    }

                    m_extTimecodeReader = m_extDevice as IAMTimecodeReader;

                    IAMExtDevice mtsext = m_extDevice as IAMExtDevice;

                    if (mtsext != null)
                    {
                        // Errors while reading the port or version are swallowed on purpose, so
                        // the fields keep their previous values and attaching continues.
                        try
                        {
                            ExtDevicePort port = ExtDevicePort.Usb;
                            mtsext.get_DevicePort(out port);

                            m_PortName = port.ToString();
                        }
                        catch { }

                        try
                        {
                            // The ID is always blank here, so DeviceName is made up of a space
                            // followed by the version.
                            m_DeviceID = "";
                            mtsext.get_ExternalDeviceVersion(out m_DeviceVersion);
                        }
                        catch { }
                    }

                    DeviceChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Work
        /// <summary>
        /// Polling step. It reads the position and fires OnTimeCodeChange only when the position
        /// changes, which may also raise In/Out capture. It then reads the mode, fires OnModeChange
        /// on a change, and updates the not-responding flag.
        /// </summary>
        public Result DoRegularWork()
        {
            if (Seek == null)
            {
                return new Result(-1, "Seek interface is not avaiable");
            }

            TimeCode newTc;
            var resTc = GetTimecode(out newTc);

            if (newTc != m_timecode)
            {
                m_timecode = newTc;

                // Capture detection runs only when both points are set and In comes strictly
                // before Out.
                if (m_in != TimeCode.Empty && m_out != TimeCode.Empty && m_in.TotalFrames < m_out.TotalFrames)
                {
                    var now = m_timecode.TotalFrames;
                    var intc = m_in.TotalFrames;
                    var outtc = m_out.TotalFrames;

                    // Example with In=100 and Out=200. A frame below 100 arms In. Reaching 100 or
                    // more switches to Out and raises OnInCapture. Reaching 200 or more raises
                    // OnOutCapture and goes back to None. Starting inside the range raises
                    // nothing, because None only arms on a frame below In.
                    if (m_detectMode == Detect.None)
                    {
                        if (now < intc)
                            m_detectMode = Detect.In;
                    }
                    else if (m_detectMode == Detect.Out)
                    {
                        // Rewinding to In or earlier while waiting for Out disarms the machine. A
                        // later poll with a frame below In is then needed to arm it again.
                        if (now <= intc)
                            m_detectMode = Detect.None;
                    }

                    if (m_detectMode == Detect.In && now >= intc)
                    {
                        m_detectMode = Detect.Out;
                        RaiseOnInCapture();
                    }
                    else if (m_detectMode == Detect.Out && now >= outtc)
                    {
                        m_detectMode = Detect.None;
                        RaiseOnOutCapture();
                    }
                }

                OnTimeCodeChange?.Invoke(this, null);
            }

            DeviceMode devMode;
            var newMode = GetMode(out devMode);

            if (devMode != m_devicemode)
            {
                m_devicemode = devMode;
                OnModeChange?.Invoke(this, null);
            }

            // Kept so the event below fires only when the flag actually changes.
            bool lastNotResponding = m_NotResponding;

            if (newMode.Succeeded)
            {
                if (m_GetModeErrorCount > 0)
                    m_GetModeErrorCount = 0;
                if (m_NotResponding)
                    m_NotResponding = false;
            }
            else if (!m_NotResponding)
            {
                m_GetModeErrorCount++;
                // The flag turns on at the 11th failure in a row (count above 10). A single
                // success clears both the count and the flag.
                if (m_GetModeErrorCount > 10)
                    m_NotResponding = true;
            }

            if (m_NotResponding != lastNotResponding)
            {
                // Raised asynchronously through BeginInvoke, so handlers run off the polling
                // thread.
                NotRespondingChanged?.BeginInvoke(this, EventArgs.Empty, null, null);
            }

            return new Result();
        }

        private void RaiseOnInCapture()
        {
            if (OnInCapture != null)
            {
                // Sleeps on the polling thread for the configured in-handle before raising the
                // event. No position is read while it waits.
                System.Threading.Thread.Sleep(m_settings.HandleIn);
                OnInCapture(this, null);
            }
        }

        private void RaiseOnOutCapture()
        {
            if (OnOutCapture != null)
            {
                // Same delay pattern as the In capture, using the configured out-handle.
                System.Threading.Thread.Sleep(m_settings.HandleOut);
                OnOutCapture(this, null);
            }
        }

        /// <summary>
        /// Imposta il timecode
        /// </summary>
        /// <param name="_state"></param>
        private void SetTimecode(object _state)
        {
            // The state is an object pair built by the public SetTimecode: the target TimeCode,
            // then the DeviceMode to apply after the seek.
            object[] state = _state as object[];

            m_positioning = true;
            m_hSetpositon.Reset();

            //Tc da settare
            TimeCode tc = (TimeCode)state[0];

            //Pausa
            m_extTransport?.put_Mode(Engine.Tools.DShow.ExtTransportModes.Freeze);

            m_seek.SetPosition((int)tc.TotalFrames);

            //Modalità
            SetMode((DeviceMode)state[1]);

            m_positioning = false;
            // Signals the event so that a waiting SetTimecode call can queue its seek.
            m_hSetpositon.Set();
        }

        public void SetInOut(TimeCode inTC, TimeCode outTC)
        {
            m_in = inTC;
            m_out = outTC;
            // Resetting to None means a frame below the new In is needed before OnInCapture can
            // fire.
            m_detectMode = Detect.None;

            OnInChanged?.Invoke(this, null);
            OnOutChanged?.Invoke(this, null);
        }

        public void ReDetectOut()
        {
            // Arms the Out trigger directly, so OnOutCapture fires when the position reaches Out
            // without first passing In.
            m_detectMode = Detect.Out;
        }

        #endregion

        #region Eventi

        public event EventHandler OnInChanged;
        public event EventHandler OnOutChanged;
        public event EventHandler OnTimeCodeChange;
        public event EventHandler OnModeChange;
        public event EventHandler OnInCapture;
        public event EventHandler OnOutCapture;
        public event EventHandler OnMakeCurrentIn;
        public event EventHandler OnMakeCurrentOut;
        public event EventHandler Opened;
        public event EventHandler Closed;
        public event EventHandler DeviceChanged;
        public event EventHandler NotRespondingChanged;
        #endregion

        #region Proprietà
        public TimeCode Time
        {
            get { return m_timecode; }
        }
        public DeviceMode Mode
        {
            get { return m_devicemode; }
        }
        #endregion

        #region Controllo periferica
        /// <summary>
        /// Imposta la modalità dispositivo
        /// </summary>
        public Result SetMode(DeviceMode _mode)
        {
            if (Seek == null)
            {
                return new Result(-1, "Seek interface is not avaiable");
            }

            ExtTransportModes eMode = ExtTransportModes.None;

            // A mode with no case here, such as None or _Shuttle, leaves eMode as
            // ExtTransportModes.None and still sends it to the device.
            switch (_mode)
            {
                case DeviceMode.Play:
                    eMode = ExtTransportModes.Play;
                    break;

                case DeviceMode.Stop:
                    eMode = ExtTransportModes.Stop;
                    break;

                case DeviceMode.Pause:
                    eMode = ExtTransportModes.Freeze;
                    break;

                case DeviceMode.Rew:
                    eMode = ExtTransportModes.Rew;
                    break;

                case DeviceMode.FF:
                    eMode = ExtTransportModes.FF;
                    break;

                case DeviceMode.StepRew:
                    eMode = ExtTransportModes.StepRew;
                    break;

                case DeviceMode.StepFF:
                    eMode = ExtTransportModes.Step;
                    break;

                case DeviceMode.PlayFastestFwd:
                    eMode = ExtTransportModes.PlayFastestFwd;
                    break;

                case DeviceMode.PlaySlowestFwd:
                    eMode = ExtTransportModes.PlaySlowestFwd;
                    break;

                case DeviceMode.PlayFastestRev:
                    eMode = ExtTransportModes.PlayFastestRev;
                    break;

                case DeviceMode.PlaySlowestRev:
                    eMode = ExtTransportModes.PlaySlowestRev;
                    break;

                case DeviceMode.RevPlay:
                    eMode = ExtTransportModes.RevPlay;
                    break;

                case DeviceMode.RewFastest:
                    eMode = ExtTransportModes.RewFastest;
                    break;
            }

            // This check comes after the mapping, so an unmapped mode and a missing transport both
            // end in a Result with no device call.
            if (m_extTransport == null)
            {
                return new Result(-1, "Transport interface is not avaiable");
            }

            var hr = m_extTransport.put_Mode(eMode);
            // The transport return code is wrapped as-is; DoRegularWork reads its success through
            // Succeeded.
            return new Result(hr, null);
        }

        /// <summary>
        /// Ritorna la modalità dispositivo
        /// </summary>
        public Result GetMode(out DeviceMode _mode)
        {
            _mode = DeviceMode.None;

            if (Seek == null)
            {
                return new Result(-1, "Seek interface is not avaiable");
            }

            if (m_extTransport == null)
            {
                return new Result(-1, "Transport interface is not avaiable");
            }

            ExtTransportModes mode;
            var hr = m_extTransport.get_Mode(out mode);

            // The mode is mapped even when get_Mode fails. All four fixed-speed play modes
            // collapse into _Shuttle, so they can't be told apart from what this returns.
            switch (mode)
            {
                case ExtTransportModes.Play:
                    _mode = DeviceMode.Play;
                    break;

                case ExtTransportModes.Stop:
                    _mode = DeviceMode.Stop;
                    break;

                case ExtTransportModes.Freeze:
                    _mode = DeviceMode.Pause;
                    break;

                case ExtTransportModes.FF:
                    _mode = DeviceMode.FF;
                    break;


                case ExtTransportModes.Rew:
                    _mode = DeviceMode.Rew;
                    break;

                case ExtTransportModes.StepRew:
                    _mode = DeviceMode.StepRew;
                    break;

                case ExtTransportModes.Step:
                    _mode = DeviceMode.StepFF;
                    break;

                case ExtTransportModes.PlayFastestFwd:
                    _mode = DeviceMode._Shuttle;
                    break;

                case ExtTransportModes.PlaySlowestFwd:
                    _mode = DeviceMode._Shuttle;
                    break;

                case ExtTransportModes.PlayFastestRev:
                    _mode = DeviceMode._Shuttle;
                    break;

                case ExtTransportModes.PlaySlowestRev:
                    _mode = DeviceMode._Shuttle;
                    break;

                case ExtTransportModes.RevPlay:
                    _mode = DeviceMode.RevPlay;
                    break;

                case ExtTransportModes.RewFastest:
                    _mode = DeviceMode.RewFastest;
                    break;

                default:
                    // Unlisted transport values are cast straight across, which depends on the two
                    // enums sharing numeric values.
                    _mode = (DeviceMode)mode;
                    break;

            }
            return new Result(hr, null);
        }

        /// <summary>
        /// Ritorna il timecode
        /// </summary>
        public Result GetTimecode(out TimeCode _timecode)
        {
            _timecode = TimeCode.Empty;

            if (Seek == null)
            {
                return new Result(-1, "Seek interface is not avaiable");
            }

            int iTime = 0;
            // Frame rate is fixed at 25 before the seek position, in frames, is stored as
            // TotalFrames.
            _timecode.FrameRate = 25;
            m_seek.GetPosition(ref iTime);
            _timecode.TotalFrames = iTime;

            // Always reports success once Seek is present, whatever GetPosition did.
            return new Result(0, null);
        }

        /// <summary>
        /// Refreshes Time without firing events or running capture detection, unlike DoRegularWork.
        /// </summary>
        public void UpdateTimeCode()
        {
            TimeCode newTC;
            var hr = GetTimecode(out newTC);

            if (newTC != m_timecode)
            {
                m_timecode = newTC;
            }
        }

        /// <summary>
        /// Posiziona sul timecode impostato
        /// </summary>
        public Result SetTimecode(TimeCode _timecode, DeviceMode _modeafterset)
        {
            if (Seek == null)
            {
                return new Result(-1, "Seek interface is not avaiable");
            }

            // A seek that is still running is paused first, so the wait below doesn't have to last
            // through a long transport move.
            if (m_positioning)
            {
                SetMode(DeviceMode.Pause);
            }

            // Blocks the caller until the previous seek worker has finished. The auto-reset event
            // then goes back to non-signaled, so only one worker is queued at a time.
            m_hSetpositon.WaitOne();

            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(SetTimecode), new object[] { _timecode, _modeafterset });

            // Returns success as soon as the work is queued; the seek result is not reported back.
            return new Result(0, null);
        }

        public Result SetCurrentIn()
        {
            // Uses the last polled Time, not a fresh read from the device.
            In = this.Time;
            OnMakeCurrentIn?.Invoke(this, null);
            return new Result();
        }

        public Result SetCurrentOut()
        {
            Out = this.Time;
            OnMakeCurrentOut?.Invoke(this, null);
            return new Result();
        }

        public Engine.Utility.TimeCode In
        {
            get
            {
                return m_in;
            }
            // Unlike SetInOut, the property setters leave the capture state machine in its current
            // state.
            set
            {
                m_in = value;
                OnInChanged?.Invoke(this, null);
            }

        }
        public Engine.Utility.TimeCode Out
        {
            get
            {
                return m_out;
            }
            set
            {
                m_out = value;
                OnOutChanged?.Invoke(this, null);
            }

        }


        /// <summary>
        /// Maps a jog value to a transport mode. For example, 0 gives Pause, -0.3 and -0.8 both
        /// give PlayFastestRev, 0.3 gives PlaySlowestFwd, and 0.5 through 1 gives PlayFastestFwd. A
        /// value above 1 keeps None.
        /// </summary>
        public Result Shuttle(double _value)
        {
            if (Seek == null)
            {
                return new Result(-1, "Seek interface is not avaiable");
            }

            if (_value == m_oldJogValue)
            {
                return new Result();
            }

            DeviceMode newMode = DeviceMode.None;

            if (_value == 0)
            {
                newMode = DeviceMode.Pause;
            }
            else if (_value < -0.5)
            {
                newMode = DeviceMode.PlayFastestRev;
            }
            else if (_value < 0)
            {
                newMode = DeviceMode.PlayFastestRev;
            }
            else if (_value < 0.5)
            {
                newMode = DeviceMode.PlaySlowestFwd;
            }
            else if (_value <= 1)
            {
                newMode = DeviceMode.PlayFastestFwd;
            }

            // Compared against the polled mode. The play-speed modes are polled back as _Shuttle,
            // so in practice only Pause matches here.
            if (newMode ==  m_devicemode)
                return new Result();

            var hr = SetMode(newMode);
            // Saved even if SetMode failed, so repeating the same value won't try again.
            m_oldJogValue = _value;

            return new Result();
        }
        #endregion  

        #endregion

        public void Dispose()
        {
        }

        /// <summary>
        /// Open, Close, Reset and Dispose take no action and return a default Result.
        /// </summary>
        public Result Open()
        {
            return new Result();
        }

        public Result Close()
        {
            return new Result();
        }

        public Result Reset()
        {
            return new Result();
        }

        public int Preroll
        {
            get { return m_settings.Preroll; }
        }

        public bool IsOpen
        {
            get
            {
                // Mode is only filled in by DoRegularWork, so this stays false until a poll has
                // reported a mode other than None.
                return (Seek != null && m_devicemode != DeviceMode.None);
            }
        }

        public bool NotResponding
        {
            get
            {
                return m_NotResponding;
            }
        }

        private string m_DeviceID;
        private string m_DeviceVersion;
        private string m_PortName;

        public string PortName
        {
            get
            {
                return m_PortName;
            }
        }

        public string DeviceName
        {
            get
            {
                // When the version is null, string concatenation turns it into an empty string.
                return m_DeviceID + " " + m_DeviceVersion;
            }
        }
    }
}
