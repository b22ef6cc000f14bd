/*
 * Links a GPIO device and the ingest encoders in both directions. Input pin changes are mapped
 * through the settings to encoder actions that run on the UI thread, and encoder state events
 * switch output pins on or off. Initialize loads settings from a file beside the assembly,
 * subscribes to encoder events and applies the settings, which acquires or releases the device;
 * Stop undoes this. m_SyncObj serializes Initialize, Stop, GetSettings and SetSettings, while the
 * two event handlers read the fields without locking. Settings are saved on every SetSettings and
 * on Dispose.
 */
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Extensibility;
using Engine.Extensibility.GPIO;
using Engine.Utility;
using MLIntegration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Forms = GPIO.Forms;

namespace GPIO
{
    internal class ObmenoGPIOEncoderController : MI2PluginBase, IToolPlugin
    {
        #region Fields

        /// <summary>
        /// Built once by the static constructor and shared by every instance and by GetPluginInfo,
        /// which the module uses to register the plugin.
        /// </summary>
        static PluginInfo st_PlauginInfo;
        object m_SyncObj;
        /// <summary>
        /// True only after active settings have been applied; both handlers ignore events while it
        /// is false.
        /// </summary>
        bool m_IsActive;
        bool m_IsInitialized;
        ObmenoGPIOEncoderControlSettings2 m_Settings;
        IGPIODevice m_GPIODevice;
        const string SettingsFileName = "GPIOControlSettings.dat";

        #endregion

        #region Properties

        internal bool IsActive => m_IsActive;

        /// <summary>
        /// Resolved on every access; it is used to move input actions onto the UI thread with
        /// BeginInvoke.
        /// </summary>
        private Control Invoker => Ingest.Services.ServiceLocator.GetService<IIngestManager>().Invoker;

        #endregion

        #region Construction and Destruction

        static ObmenoGPIOEncoderController()
        {
            st_PlauginInfo = new PluginInfo();
            st_PlauginInfo.Identity = "DACC3E66-43D6-40CC-BD85-4D3AF94FD8F1";
            st_PlauginInfo.Name = "GPIO Encoder Control";
            st_PlauginInfo.Description = "Controls GPIO Devices";
            st_PlauginInfo.Category = "";
            // Declared as a single-instance plugin; PluginModule fetches the instance by Identity
            // and calls Initialize on it.
            st_PlauginInfo.InstanceType = PluginInstanceType.Single;
            st_PlauginInfo.PluginType = typeof(ObmenoGPIOEncoderController);
            st_PlauginInfo.SupportedInterfaces.Add(typeof(IToolPlugin));
        }

        public ObmenoGPIOEncoderController()
        {
            this.m_PluginInfo = st_PlauginInfo;
            m_SyncObj = new object();
        }

        #endregion

        #region : IPluginBase  :

        /// <summary>
        /// Stop runs first, so the device is released and the event subscription is dropped before
        /// the settings are written and the form is closed.
        /// </summary>
        public override void Dispose()
        {
            this.Stop();

            saveSettings();

            if (Forms.FrmGPIOEncoderControl.Instance != null)
                Forms.FrmGPIOEncoderControl.Instance.Close();
        }

        public override string ToString()
        {
            return st_PlauginInfo.Name;
        }

        #endregion

        #region SharpPluginManager.IPluginManager Members :.

        internal static PluginInfo GetPluginInfo()
        {
            return st_PlauginInfo;
        }

        public override PluginOperationResult Run(object prms)
        {
            return PluginOperationResult.Succeeded;
        }

        #endregion

        #region Extensibility.IToolPlugin Method :.

        public void Show()
        {
            // The tool window opens only for the single-encoder-recorder main type; for any other
            // type Show does nothing.
            if (Ingest.Services.ServiceLocator.GetService<IIngestManager>().GetMainType() != (int)Engine.MainType.SingleEncoderRecorder)
                return;

            try
            {
                // Brings the open form forward instead of creating a second one.
                if (Forms.FrmGPIOEncoderControl.Instance != null)
                {
                    Forms.FrmGPIOEncoderControl.Instance.Show();
                    Forms.FrmGPIOEncoderControl.Instance.Focus();
                    return;
                }

                Control f = new Forms.FrmGPIOEncoderControl(this);

                f.Show();
                f.Focus();
            }
            catch (Exception x)
            {
                Ingest.Services.ServiceLocator.GetService<Ingest.Services.UI.IUserInterfaceService>().MessageBox.Show(string.Format(Ingest.Services.ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("Messages", "ErrMsg"), x.Message), MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Other Methods :.

        public void Initialize()
        {
            lock (m_SyncObj)
            {
                // A second call returns at once, so settings are loaded and the event is
                // subscribed only once.
                if (m_IsInitialized)
                    return;

                m_Settings = loadSettings();
                Ingest.Services.ServiceLocator.GetService<IEventHub>().Subscribe<EncoderStateEvent>(OnEncoderState);

                // The flag is set before SetSettings, so events raised by the device that
                // SetSettings prepares already pass the handlers' m_IsInitialized check.
                m_IsInitialized = true;
                // SetSettings stores a clone and saves it, so a file read in the old format is
                // written back in the new one; with no file, m_Settings is null and the controller
                // stays inactive.
                this.SetSettings(m_Settings, false);
            }
        }

        public void Stop()
        {
            lock (m_SyncObj)
            {
                if (!m_IsInitialized)
                    return;

                // Unsubscribing and clearing the flag come before the release, so both handlers
                // stop acting; a call made without Initialize returns at once.
                Ingest.Services.ServiceLocator.GetService<IEventHub>().Unsubscribe<EncoderStateEvent>(OnEncoderState);
                m_IsInitialized = false;
                releaseGPIODevice();
            }
        }

        public ObmenoGPIOEncoderControlSettings2 GetSettings()
        {
            lock (m_SyncObj)
            {
                if (m_Settings == null)
                    return null;

                // Returns a copy, so callers can edit it without changing the live settings.
                return m_Settings.Clone();
            }
        }

        public void SetSettings(ObmenoGPIOEncoderControlSettings2 sett, bool projLoad)
        {
            lock (m_SyncObj)
            {
                try
                {
                    // The input is cloned so the caller's later edits don't reach the live
                    // settings; passing null clears them, which deactivates the controller and
                    // releases the device.
                    if (sett is not null)
                        m_Settings = sett.Clone();
                    else
                        m_Settings = null;
                    if (m_Settings is not null && m_Settings.IsActive)
                    {
                        prepareGPIODevice();
                        m_IsActive = true;
                    }
                    else
                    {
                        m_IsActive = false;
                        releaseGPIODevice();
                    }
                }
                catch { }

                // Writes nothing when m_Settings is null, so clearing the settings leaves the
                // previous file on disk.
                saveSettings();
            }
        }

        /// <summary>
        /// Reads from the directory of the executing assembly and returns null when no file exists
        /// there. It tries the new format first, and if that yields null it reads the file as the
        /// old format and converts it.
        /// </summary>
        private ObmenoGPIOEncoderControlSettings2 loadSettings()
        {
            string sPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            sPath = System.IO.Path.Combine(sPath, SettingsFileName);

            if (!System.IO.File.Exists(sPath))
                return null;

            var sett = (ObmenoGPIOEncoderControlSettings2)ObmenoSerializationHelper.DeserializeXML_File(sPath, typeof(ObmenoGPIOEncoderControlSettings2), false);
            if (sett is null)
            {
                var oldSett = (ObmenoGPIOEncoderControlSettings)ObmenoSerializationHelper.DeserializeXML_File(sPath, typeof(ObmenoGPIOEncoderControlSettings), false);
                if (oldSett is not null && (oldSett.Encoders is not null))
                {
                    sett = new ObmenoGPIOEncoderControlSettings2();
                    sett.IsActive = oldSett.IsActive;
                    sett.DeviceID = oldSett.DeviceID;
                    sett.DeviceName = oldSett.DeviceName;

                    List<ObmenoGPIOEncoderControlSettings2.InputConfiguration> inList = new List<ObmenoGPIOEncoderControlSettings2.InputConfiguration>();
                    List<ObmenoGPIOEncoderControlSettings2.OutputConfiguration> outList = new List<ObmenoGPIOEncoderControlSettings2.OutputConfiguration>();
                    // Each old entry becomes one input that starts the encoder on ON and stops it
                    // on OFF, plus one output on the same pin. For example, {InOutNo 3, "Enc1"}
                    // gives input 3 with Start/Stop and output 3, both for "Enc1".
                    for (int i = 0; i < oldSett.Encoders.Length; i++)
                    {
                        var encMatch = oldSett.Encoders[i];

                        var inConfig = new ObmenoGPIOEncoderControlSettings2.InputConfiguration();
                        inConfig.No = encMatch.InOutNo;
                        inConfig.EncoderName = encMatch.EncoderName;
                        inConfig.ON_Action = InputStateActionType.Start;
                        inConfig.OFF_Action = InputStateActionType.Stop;

                        inList.Add(inConfig);

                        var outConfig = new ObmenoGPIOEncoderControlSettings2.OutputConfiguration();
                        outConfig.No = encMatch.InOutNo;
                        outConfig.EncoderName = encMatch.EncoderName;

                        outList.Add(outConfig);
                    }

                    sett.InputSettings = inList.ToArray();
                    sett.OutputSettings = outList.ToArray();
                }
            }

            // Null when neither format can be read, or when the old file has no Encoders.
            return sett;
        }

        private void saveSettings()
        {
            if (m_Settings is not null)
            {
                string sPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), SettingsFileName);
                ObmenoSerializationHelper.SerializeToXML_File(sPath, m_Settings, false);
            }
        }

        void prepareGPIODevice()
        {
            try
            {
                // A held device whose ID differs from the configured DeviceID is released first,
                // so the device named in the settings is acquired below.
                if ((m_GPIODevice is not null) && (m_Settings.DeviceID == m_GPIODevice.DeviceID) is false)
                {
                    releaseGPIODevice();
                }
                if (m_GPIODevice is null)
                {
                    // The device is looked up as a plugin instance by DeviceID. A null result
                    // leaves m_GPIODevice null, and both handlers then ignore events even though
                    // SetSettings marks the controller active.
                    m_GPIODevice = (IGPIODevice)Ingest.Services.ServiceLocator.GetService<IPluginHost>().GetPluginInstance(m_Settings.DeviceID);
                    if (m_GPIODevice is not null)
                    {
                        m_GPIODevice.InputStateChanged += m_GPIODevice_InputStateChanged;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns at once when no device is held. m_GPIODevice is cleared even if Dispose or
        /// unsubscribing throws.
        /// </summary>
        void releaseGPIODevice()
        {
            if (m_GPIODevice is null)
                return;

            try
            {
                m_GPIODevice.Dispose();
                m_GPIODevice.InputStateChanged -= m_GPIODevice_InputStateChanged;
            }
            catch { }

            m_GPIODevice = null;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. encoder is null for multi-encoder actions,
        /// which go only to the ingest manager. Any exception is ignored.
        /// </summary>
        private static void doInputChangeAction(IIngestEncoder encoder, InputStateActionType actionType)
        {
            try
            {
                if (actionType.IsSingleEncoderOperation())
                {
                    var encState = encoder.EncoderState;
                    switch (actionType)
                    {
                        case InputStateActionType.Start:
                            if (encState != IngestCoreLib._MIEncoderState.ES_Runned)
                                encoder.Run();
                            break;
                        case InputStateActionType.Stop:
                            encoder.Stop();
                            break;
                        case InputStateActionType.Pause:
                            if (encState == IngestCoreLib._MIEncoderState.ES_Runned)
                                encoder.Pause();
                            break;
                        case InputStateActionType.Split:
                            if (encState == IngestCoreLib._MIEncoderState.ES_Runned)
                                encoder.Split();
                            break;
                        case InputStateActionType.AddMarker:
                            {
                                // Adds a "Regular" marker to every profile of the encoder and
                                // creates metadata where it is missing; a failure on one profile
                                // doesn't stop the others.
                                var projSettings = Ingest.Services.ServiceLocator.GetService<IIngestManager>().ProjectSettings;
                                var fm = projSettings.FieldManager;
                                var profiles = encoder.Profiles;
                                if (profiles != null && profiles.Length != 0)
                                {
                                    for (int i = 0; i < profiles.Length; i++)
                                    {
                                        var profile = profiles[i];
                                        if (profile.Metadata == null)
                                            profile.Metadata = new MLMetadata();
                                        try
                                        {
                                            profile.Metadata.AddMarker("Regular", "", "", fm.CustomFields);
                                        }
                                        catch (Exception)
                                        { }
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    var im = Ingest.Services.ServiceLocator.GetService<IIngestManager>();
                    switch (actionType)
                    {
                        case InputStateActionType.StartAll:
                            im.StartAll();
                            break;
                        case InputStateActionType.StopAll:
                            im.StopAll();
                            break;
                        case InputStateActionType.PauseAll:
                            im.PauseAll();
                            break;
                        case InputStateActionType.SplitAll:
                            im.SplitAll();
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Mirrors each encoder's state onto the output pin configured for its name: Running
        /// switches the pin on and any other state switches it off. Encoders without an output
        /// entry are ignored. Names are compared exactly here, while the input path trims the
        /// encoder's name.
        /// </summary>
        private void OnEncoderState(EncoderStateEvent args)
        {
            // Acts only after Initialize, with active settings and an acquired device.
            if (!(m_IsActive && m_IsInitialized && m_GPIODevice is not null))
                return;

            try
            {
                var _enc = (IIngestEncoder)args.RecorderEncoder;
                var outputSetting = m_Settings.OutputSettings.FirstOrDefault(x => x.EncoderName == _enc.Name);

                if (outputSetting is not null)
                {
                    if (args.State == Engine.Events.MtsEncoderState.Running)
                        m_GPIODevice.SetOutState(outputSetting.No, true);
                    else
                        m_GPIODevice.SetOutState(outputSetting.No, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Device callback. It takes the first input entry with this pin number and picks ON_Action
        /// when isSet is true, OFF_Action otherwise, then queues that action on the UI thread. For
        /// example, with input 2 set to Start/Stop and isSet false, Stop is queued.
        /// </summary>
        private void m_GPIODevice_InputStateChanged(IGPIODevice dev, int inNo, bool isSet)
        {
            if (!(m_IsActive && m_IsInitialized && m_GPIODevice is not null))
                return;

            try
            {
                var _inputInfo = m_Settings.InputSettings.FirstOrDefault(x => x.No == inNo);
                if (_inputInfo is not null)
                {
                    InputStateActionType actionType = isSet ? _inputInfo.ON_Action : _inputInfo.OFF_Action;

                    if (actionType == InputStateActionType.None)
                        return;

                    IIngestEncoder encoder = null;

                    if (actionType.IsSingleEncoderOperation())
                    {
                        // The encoder's name is trimmed before it is compared with the configured
                        // name, which is not trimmed; when nothing matches, the action is dropped.
                        encoder = Ingest.Services.ServiceLocator.GetService<IIngestManager>().Encoders.FirstOrDefault(x => x.Name.Trim() == _inputInfo.EncoderName);
                        if (encoder is null)
                            return;
                    }

                    // BeginInvoke only queues the work, so the device callback returns without
                    // waiting for the encoder call; with no Invoker the action is dropped.
                    if (Invoker is not null)
                        Invoker.BeginInvoke(new Action<IIngestEncoder, InputStateActionType>(doInputChangeAction), encoder, actionType);
                }
            }
            catch { }
        }

        #endregion
    }
}
