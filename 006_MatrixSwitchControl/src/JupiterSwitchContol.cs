/*
 * Drives a switcher over an ASCII text protocol on a COM port. It accepts only connect-input
 * commands and encodes each one as a short ASCII command ending in a carriage return. Replies
 * become output messages, and a reply that reports a cross-point or a rejection also carries a
 * CrossPointInfo or a DeviceErrorInfo. Plugin metadata is built once per type in the static
 * constructor and handed to each instance. Connecting, sending and waiting stay in
 * MatrixSwitcherBase, which calls PrepareCommandMessage for each command and OnDataReceived for
 * each received block.
 */
using Engine.Extensibility;
using Engine.Extensibility.Switchers;
using Elnenor.Communication;
using System;
using System.Collections.Generic;


namespace MatrixSwitchControl
{
    internal class JupiterSwitchContol : MatrixSwitcherBase
    {

        #region Constructors

        /// <summary>
        /// This runs once before the type is first used, so every instance and GetPluginInfo share
        /// the same metadata object.
        /// </summary>
        static JupiterSwitchContol()
        {
            st_PlauginInfo = new SwitcherPluginInfo
            {
                Identity = "3ACDB781-DB84-4553-9AF3-8CE12503C3FE",
                Name = "Jupiter Switch Control",
                Description = "",
                PluginType = typeof(JupiterSwitchContol),
                InstanceType = PluginInstanceType.Multi,
                SupportedInterfaces = { typeof(IExternalOperationPlugin), typeof(IToolPlugin), typeof(ISwitcherPlugin) }
            };
        }

        public JupiterSwitchContol()
        {
            m_PluginInfo = st_PlauginInfo;
        }
        #endregion

        #region Overriden MI2Plugin methods

        private static PluginInfo st_PlauginInfo;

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
            // A null return makes RunOperation report "Command not supported" and return
            // InvalidCommand when the operation holds a single command.
            if (cmd.CmdType != SwitcherCommandType.ConnectInput)
                return null;

            // For example, destination 5 and source 12 give "ZS005012" plus a trailing byte 13,
            // nine bytes in all. Numbers of 1000 or more widen their field past three digits.
            string str = "ZS" + cmd.Destination.ToString("000") + cmd.Source.ToString("000");
            byte[] strBytes = System.Text.Encoding.ASCII.GetBytes(str);
            byte[] data = new byte[strBytes.Length + 1];
            Array.Copy(strBytes, data, strBytes.Length);
            data[data.Length - 1] = (byte)(char)13;

            return data;
        }

        protected override void OnDataReceived(byte[] data)
        {
            if (data == null || data.Length == 0)
                return;

            string strDebug = null;
            string strInfo = null;
            object info = null;

            try
            {
                // Each received block is read whole as one reply, and replies are told apart only
                // by their two-letter prefix.
                string msg = System.Text.Encoding.ASCII.GetString(data);

                if (msg.StartsWith("ZY"))
                {
                    // An accepted command only gets a label; no info object is attached.
                    strDebug = "Command accepted.";
                }
                else if (msg.StartsWith("ZN"))
                {
                    //Command rejected.
                    strDebug = "Command rejected.";

                    DeviceErrorInfo dei = new DeviceErrorInfo(DeviceErrorType.CommandRejected, 0);
                    strInfo = typeof(DeviceErrorInfo).Name;
                    info = dei;
                }
                else if (msg.StartsWith("ZR"))
                {
                    try
                    {
                        // The destination comes from indices 2 to 4 and the source from indices 6
                        // to 8, so index 5 is skipped. For example, "007" and then "003" in those
                        // places give source 3 connected to destination 7. A short or non-numeric
                        // reply throws, the empty catch swallows the exception, and only the raw
                        // text is reported.
                        int dest = Int32.Parse(msg.Substring(2, 3));
                        int src = Int32.Parse(msg.Substring(6, 3));
                        strDebug = "Source " +
                            src.ToString() +
                            " is connected to destination " +
                            dest.ToString();

                        CrossPointInfo cpi = new CrossPointInfo(src, dest, true);
                        strInfo = typeof(CrossPointInfo).Name;
                        info = cpi;
                    }
                    catch
                    {
                    }
                }

                // This chain is separate from the one above. Its prefixes do not overlap with
                // those, so at most one branch of each chain runs.
                if (msg.StartsWith("ZA"))
                {
                    //The remaining two digits are the FW version
                    //ignored.
                    strDebug = "Acknowledge (ASCII interface is running)";
                }
                else if (msg.StartsWith("ZX"))
                {
                    strDebug = "Device has been reset.";
                }
                else if (msg.StartsWith("ZJ"))
                {
                    //Junction box is connected
                    try
                    {
                        // Codes 0, 1 to 4 and 999 get a label. Any other code, or one that cannot
                        // be parsed, leaves the raw reply as the only text.
                        int jbx = Int32.Parse(msg.Substring(2, 3));
                        if (jbx == 0)
                        {
                            strDebug = "Jupiter control Panel";
                        }
                        else if (jbx > 0 && jbx < 5)
                        {
                            strDebug = "Party Line Control Panel";
                        }
                        else if (jbx == 999)
                        {
                            strDebug = "ASCII Interface";
                        }
                    }
                    catch
                    {
                    }
                }

                // Known replies become "<reply> - <label>" and unknown ones are reported verbatim,
                // so every reply that gets here without an exception produces a message.
                if (strDebug != null)
                {
                    strDebug = msg + " - " + strDebug;
                }
                else
                {
                    strDebug = msg;
                }
            }
            catch
            {
            }

            if (strDebug != null)
                RaiseOutputMessage(new PluginMessageInfo(strDebug, strInfo, info));
        }

        public override DevicePreset GetDefaultDevicePreset()
        {
            // Only the serial parameters are set; matrix sizes stay at the DevicePreset defaults.
            return new DevicePreset()
            {
                Name = "Default Preset",
                ConnectionSettings = { COMSettings = { BaudRate = 9600, StopBits = System.IO.Ports.StopBits.One, Parity = System.IO.Ports.Parity.None } },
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
            // The file sits next to the plugin assembly. When it is missing this returns null,
            // which GetPresets turns into an empty list.
            return loadSettings("JupiterSwitcher.dat");
        }

        /// <summary>
        /// Implemented by sub classes, should save the settings
        /// </summary>
        /// <param name="sett">MatrixSwitcherSettings object</param>
        public override void SaveSettings(MatrixSwitcherSettings sett)
        {
            // This writes to the same file name that LoadSettings reads, so saved presets reappear
            // on the next load.
            saveSettings(sett, "JupiterSwitcher.dat");
        }
        #endregion
    }
}
