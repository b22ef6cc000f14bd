/*
 * Exposes one shared PCI7230 card as a 16-input, 16-output GPIO device to any number of plugin
 * instances. The constructor counts instances under a static lock and creates the card for the
 * first one; Dispose decrements the count and releases the card after the last. Each instance
 * subscribes to the card's input callback, compares the new input word with its own last copy and
 * raises InputStateChanged once per flipped bit. Output writes update a shared cached word and
 * send the whole word to the card, and state reads are answered from the cached words.
 */
using Engine.Extensibility;
using Engine.Extensibility.GPIO;
using Elnenor.Utility;
using System;
using System.Diagnostics;
using System.IO;

namespace GPIO.Adlink
{
    #region Used Class columns

    partial class AdlinkGPIOPlugin : MI2PluginBase, IGPIODevice
    {
        #region Plugin class constants

        /// <summary>
        /// Built once in the static constructor and shared by every instance and by GetPluginInfo.
        /// </summary>
        private static Engine.Extensibility.PluginInfo st_PlauginInfo;
        /// <summary>
        /// Shared by all instances; it is non-null from the first construction until the last
        /// Dispose.
        /// </summary>
        private static PCI7230 s_Device;

        #endregion


        #region Events

        public event Action<IGPIODevice, Int32, bool> InputStateChanged;
        public event Action<IGPIODevice, Int32, bool> OutputStateChanged;

        #endregion


        #region Static constructor

        static AdlinkGPIOPlugin()
        {
            s_StaticSync = new Object();
            s_RefCount = 0;
            s_IsDeviceInitialized = false;

            // creating base plug-in information
            st_PlauginInfo = new Engine.Extensibility.PluginInfo();
            st_PlauginInfo.Identity = "A1C7EE5D-6000-401A-9525-4B8E34B8D574";
            st_PlauginInfo.Name = "Adlink PCI7230 GPIO Control";
            st_PlauginInfo.Description = "";
            st_PlauginInfo.PluginType = typeof(AdlinkGPIOPlugin);
            st_PlauginInfo.InstanceType = PluginInstanceType.Multi;
            st_PlauginInfo.SupportedInterfaces.Add(typeof(IGPIODevice));
        }

        #endregion


        #region Constructor/Destructor

        public AdlinkGPIOPlugin()
        {
            // The static lock keeps the count, the device creation and the subscription ordered
            // against Dispose and the input callback.
            lock (s_StaticSync)
            {
                s_RefCount++;
                m_PluginInfo = st_PlauginInfo;
                m_SyncObj = new object();

                m_IsDisposed = false;

                // if this is the first instance then create and init device
                if (s_Device == null)
                {
                    createDevice();
                }
                // Every instance listens to the card, from the inputs as they are now.
                s_Device.OnInputState += new InputStateChange(s_Device_OnInputState);
                m_LastInputVal = s_LastInputVal;
            }
        }

        public override void Dispose()
        {
            lock (m_SyncObj)
            {
                // Later calls return here, so each instance decrements the count only once.
                if (m_IsDisposed == true) return;

                m_IsDisposed = true;

                InputStateChanged = null;
                OutputStateChanged = null;
            }

            // Taken only after the instance lock is released, so Dispose never holds both locks at
            // once.
            lock (s_StaticSync)
            {
                s_RefCount--;
                if (s_Device != null)
                    s_Device.OnInputState -= new InputStateChange(s_Device_OnInputState);
                // When the last instance goes, the card is released; a later constructor creates a
                // new one.
                if (s_RefCount < 1 && s_Device != null)
                {
                    releaseDevice();
                }
            }
        }

        #endregion


        #region Public methods

        public override string ToString()
        {
            return st_PlauginInfo.Name;
        }

        internal static PluginInfo GetPluginInfo()
        {
            return st_PlauginInfo;
        }

        public override Engine.Extensibility.PluginOperationResult Run(Object prms)
        {
            // Always reports failure.
            return PluginOperationResult.Failed;
        }

        #endregion


        #region Device private methods

        private void createDevice()
        {
            s_Device = new PCI7230();
            // The result of InitCard is stored, and the card is read and written afterwards
            // whatever it returned.
            s_IsDeviceInitialized = s_Device.InitCard(0);
            s_LastInputVal = s_Device.Input;
            // The cache and the card are both zeroed, so the cached output word starts out
            // matching the hardware.
            s_LastOutputVal = 0;
            s_Device.Output = 0;
        }

        private void releaseDevice()
        {
            s_Device.Dispose();
            s_Device = null;
            s_IsDeviceInitialized = false;
        }

        /// <summary>
        /// Runs on each subscribed instance for every input event from the card, with the full
        /// 16-bit input word.
        /// </summary>
        void s_Device_OnInputState(UInt16 value)
        {
            lock (s_StaticSync)
            {
                UInt16 lastInput = m_LastInputVal;
                m_LastInputVal = value;
                // Also updates the shared word that GetInState reads for every instance.
                s_LastInputVal = value;

                #region check for changed inputs and send notifications

                // Checks each bit and numbers inputs from 1: a last word of 0x0001 and a new word
                // of 0x0003 differ only in bit 1, so input 2 is reported as true.
                for (int i = 0; i < 16; i++)
                {
                    UInt16 bitValue = (UInt16)(0x01 << i);
                    bool currVal = ((lastInput & bitValue) != 0);
                    bool newVal = ((s_LastInputVal & bitValue) != 0);

                    if (newVal != currVal)
                    {
                        // Exceptions from subscribers are swallowed, so the remaining bits are
                        // still reported.
                        try
                        {
                            InputStateChanged?.Invoke(this, i + 1, newVal);
                        }
                        catch { }
                    }

                }

                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Calls to this method are left out of builds that do not define the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        static private void writeToFile(string txt)
        {
            s_DebugFile.WriteLine(txt);
            s_DebugFile.Flush();
        }
    }

    #endregion

    #region IGPIODevice implementation

    partial class AdlinkGPIOPlugin : IGPIODevice
    {
        #region Private readonly members

        private Object m_SyncObj;
        private Boolean m_IsDisposed;
        private UInt16 m_LastInputVal;

        static Object s_StaticSync;
        static Int32 s_RefCount;
        static UInt16 s_LastInputVal;
        static UInt16 s_LastOutputVal;
        static bool s_IsDeviceInitialized;

        static StreamWriter s_DebugFile;


        #endregion


        #region IGPIODevice Members

        public string DeviceID => "1E32FF7F-04BB-4DCA-9EE8-4BEBAFDB2606";

        public Int32 InputCount => 16;
        public Int32 OutputCount => 16;

        public Int32 GetInState(Int32 no)
        {
            // Input numbers start at 1, and the result is the masked bit rather than 0 or 1: input
            // 3 set gives 4, clear gives 0, and -1 is returned after Dispose.
            lock (s_StaticSync) return !m_IsDisposed ? s_LastInputVal & (0x01 << (no - 1)) : -1;
        }

        public Int32 GetOutState(Int32 no)
        {
            lock (s_StaticSync) return !m_IsDisposed ? s_LastOutputVal & (0x01 << (no - 1)) : -1;
        }

        public bool SetOutState(Int32 outNo, bool isSet)
        {
            lock (s_StaticSync)
            {
                if (m_IsDisposed == true) return false;
                if (isSet == true)
                {
                    // Sets bit outNo-1 in the cached word and writes the whole word to the card.
                    s_LastOutputVal = (UInt16)(s_LastOutputVal | (0x01 << (outNo - 1)));
                    s_Device.Output = s_LastOutputVal;
                }
                else
                {
                    // For outNo 3 the mask is 0x0004, and XOR with 0xFFFF gives 0xFFFB, which
                    // clears only that bit.
                    s_LastOutputVal = (UInt16)(s_LastOutputVal & ((0x01 << (outNo - 1)) ^ 0xffff));
                    s_Device.Output = s_LastOutputVal;
                }
            }

            // True only means the write was made before this instance was disposed.
            return true;
        }

        #endregion
    }

    #endregion
}
