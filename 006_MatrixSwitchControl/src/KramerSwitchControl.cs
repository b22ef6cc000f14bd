/*
 * Drives a switcher over a four-byte binary protocol on a COM port. Connect-input commands become
 * byte frames in which source and destination are offset by 128. Each received block is classified
 * by its first byte as a connection, a reset or an error report. Connection reports carry a
 * CrossPointInfo and error reports a DeviceErrorInfo in the output message raised to listeners.
 * Metadata is built once in the static constructor and shared by each instance, while connecting,
 * sending and response waiting are handled by MatrixSwitcherBase.
 */
using Engine.Extensibility;
using Engine.Extensibility.Switchers;
using Elnenor.Communication;
using System.Collections.Generic;


namespace MatrixSwitchControl
{
    /// <summary>
    /// Class which implements switcher functions of Kramer devices
    /// </summary>
    internal class KramerSwitchControl : MatrixSwitcherBase
    {
        #region Static fields
        private static PluginInfo st_PlauginInfo;
        #endregion

        #region Constructors

        static KramerSwitchControl()
        {
            st_PlauginInfo = new SwitcherPluginInfo
            {
                Identity = "2A8C51DE-DF37-4210-A039-26F147B6B751",
                Name = "Kramer Switch Control",
                Description = "",
                PluginType = typeof(KramerSwitchControl),
                InstanceType = PluginInstanceType.Multi,
                SupportedInterfaces = { typeof(IExternalOperationPlugin), typeof(IToolPlugin), typeof(ISwitcherPlugin) }
            };
        }

        public KramerSwitchControl()
        {
            // Every instance points at the one static metadata object, so CreateNew and Edit label
            // operations with the same identity and name.
            m_PluginInfo = st_PlauginInfo;
        }
        #endregion

        #region Static Methods

        internal static PluginInfo GetPluginInfo()
        {
            return st_PlauginInfo;
        }
        #endregion

        #region Overriden Methods

        public override bool SupportsCommand(SwitcherCommandType cmd)
        {
            if (cmd == SwitcherCommandType.ConnectInput)
                return true;

            return false;
        }

        protected override byte[] PrepareCommandMessage(SwitcherCommand cmd)
        {
            if (cmd.CmdType != SwitcherCommandType.ConnectInput)
                return null;

            // For example, source 3 and destination 1 give {0x01, 0x83, 0x81, 0x81}. Values above
            // 127 wrap modulo 256 under default unchecked arithmetic.
            byte[] msg = new byte[] { 0x01, (byte)(128 + cmd.Source), (byte)(128 + cmd.Destination), 0x81 };
            return msg;
        }

        protected override void OnDataReceived(byte[] data)
        {
            if (data == null || data.Length == 0)
                return;

            // 255 - 64 is 0xBF, so this clears bit 6 of the first byte before it is classified;
            // for example, 0x41 is read as 0x01. The caller's array is changed in place.
            var b3 = (byte)(data[0] & (255 - 64));
            data[0] = b3;
            byte b0 = data[0];

            string strDebug = null;
            string strInfoType = null;
            object info = null;

            // Only the first byte selects the case. A connection reply also needs at least three
            // bytes, otherwise it falls through to the raw byte dump.
            if (b0 == 0x00)
            {
                strDebug = "Reset video.";
            }
            else if ((b0 == 0x01 || b0 == 0x02) && data.Length >= 3)
            {
                //Video or Audio connection.
                int src = data[1] - 128;
                // This removes the 128 offset added when sending; for example, bytes 0x83 and 0x81
                // give source 3 and destination 1.
                int dest = data[2] - 128;
                strDebug = (b0 == 0x01 ? "Video" : "Audio") +
                    " source " +
                    src.ToString() +
                    " is connected to destination " +
                    dest.ToString();

                strInfoType = "CrossPointInfo";
                info = new CrossPointInfo(src, dest, true);
            }
            else if (b0 == 0x10)
            {
                //Error or Busy
                strDebug = "Error/Busy. ";

                DeviceErrorType et = DeviceErrorType.Other;
                // The code is the second byte with its top bit cleared, or the first byte's when
                // the reply is a single byte. A lone 0x10 therefore gives code 16, which no case
                // matches, so the type stays Other.
                int code = (data.Length > 1 ? data[1] : data[0]) & 127;
                switch (code)
                {
                    case 0x00:
                        strDebug += "Error.";
                        et = DeviceErrorType.Error;
                        break;

                    case 0x01:
                        strDebug += "Invalid instruction.";
                        et = DeviceErrorType.InvalidCommand;
                        break;

                    case 0x02:
                        strDebug += "Out of range.";
                        et = DeviceErrorType.OutOfRange;
                        break;

                    case 0x03:
                        strDebug += "Machine busy.";
                        et = DeviceErrorType.DeviceBusy;
                        break;

                    // Codes 4 and 5 replace the "Error/Busy. " prefix instead of appending to it,
                    // and code 5 keeps the type Other. A DeviceErrorInfo is still attached for
                    // every code in this branch.
                    case 0x04:
                        strDebug = "Invalid input detected.";
                        et = DeviceErrorType.InvalidInputSignal;
                        break;

                    case 0x05:
                        strDebug = "Valid input detected.";
                        break;

                    case 0x06:
                        strDebug += "RX buffer overflow.";
                        et = DeviceErrorType.BufferOverflow;
                        break;
                }

                strInfoType = "DeviceErrorInfo";
                info = new DeviceErrorInfo(et, code);
            }
            else if (b0 == 0x12)
            {
                //Reset audio.
                strDebug = "Reset audio.";
            }
            else
            {
                // An unrecognized reply is shown as its byte count followed by each byte in
                // decimal; for example, bytes 0x20 and 0x05 give "(2 bytes)  [32] [5]".
                strDebug = "(" + data.Length.ToString() + " bytes) ";
                try
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        strDebug = strDebug + " [" + data[i].ToString() + "]";
                    }
                }
                catch
                {
                }
            }

            // A message is raised for every non-empty block, known or not.
            RaiseOutputMessage(new PluginMessageInfo(strDebug, strInfoType, info));
        }

        public override DevicePreset GetDefaultDevicePreset()
        {
            // The defaults describe 16 sources and one destination; stop bits are not set here.
            return new DevicePreset()
            {
                Name = "Default Preset",
                MatrixSettings = { DestCount = 1, SourceCount = 16 },
                ConnectionSettings = { COMSettings = { BaudRate = 9600, Parity = System.IO.Ports.Parity.None } },
            };
        }

        public override List<ObmenoConnectionType> GetSupportedConnectionTypes()
        {
            return new List<ObmenoConnectionType> { ObmenoConnectionType.COM };
        }

        /// <summary>
        /// Implemented by sub classes, should load and return settings
        /// </summary>
        /// <returns>MatrixSwitcherSettings object</returns>
        public override MatrixSwitcherSettings LoadSettings()
        {
            // This class uses its own settings file, so its presets are stored apart from those of
            // the text-protocol switcher.
            return loadSettings("KramerSwitcher.dat");
        }

        /// <summary>
        /// Implemented by sub classes, should save the settings
        /// </summary>
        /// <param name="sett">MatrixSwitcherSettings object</param>

        public override void SaveSettings(MatrixSwitcherSettings sett)
        {
            saveSettings(sett, "KramerSwitcher.dat");
        }
        #endregion
    }
}
