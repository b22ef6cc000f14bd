/*
 * Drives a Pro-Bel style routing matrix by turning switcher commands into framed byte messages and
 * decoding framed replies into plugin output messages. Outgoing commands pass through
 * PrepareCommandMessage, which builds a payload in getCommandData, fills in the byte count and
 * checksum, doubles any DLE byte and wraps the result in DLE STX … DLE ETX. Incoming bytes go
 * through OnDataReceived, which answers ACK or NAK after checking the frame and hands valid
 * payloads to processMessage. Plugin metadata and the supported command list live in static fields
 * set once by the static constructor and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.ComponentModel;
using Engine.Collections;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Extensibility.Switchers;
using Engine.Extensibility;
using Elnenor.Communication;
using Elnenor.Communication.COM;
using Elnenor.Communication.TCP;
using Elnenor.Communication.UDP;
using Engine.Utility;
using Elnenor.Forms;

namespace MatrixSwitchControl
{
    /// <summary>
    /// Multi-instance matrix switcher plugin; every instance points its m_PluginInfo at the same
    /// static SwitcherPluginInfo.
    /// </summary>
    class ProBelSwitchControl : MatrixSwitcherBase
    {
        /// <summary>
        /// Shared plugin description built once in the static constructor and returned both by
        /// GetPluginInfo and by each instance.
        /// </summary>
        static PluginInfo st_PlauginInfo;
        /// <summary>
        /// DLE marks the frame start and end and the two-byte ACK/NAK replies, so a DLE inside the
        /// payload must be sent twice.
        /// </summary>
        private const byte DLE = 0x10;
        private const byte STX = 0x02;
        private const byte ETX = 0x03;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        /// <summary>
        /// Commands this switcher accepts; PrepareCommandMessage returns null for any other type.
        /// </summary>
        static List<SwitcherCommandType> s_SupportedCommands;

        static ProBelSwitchControl()
        {
            SwitcherPluginInfo info = new SwitcherPluginInfo() { Identity = "524FEEDA-E1DF-4059-A833-716915F73A27", Name = "Pro-Bel and Grass Valley Switch Control", Description = "", PluginType = typeof(ProBelSwitchControl), InstanceType = PluginInstanceType.Multi };
            info.SupportedInterfaces.Add(typeof(IExternalOperationPlugin));
            info.SupportedInterfaces.Add(typeof(IToolPlugin));
            info.SupportedInterfaces.Add(typeof(ISwitcherPlugin));
            info.SupportsLevelSelection = true;
            // Sixteen levels, 0 to 15, because the level is packed into one 4-bit nibble of the
            // second payload byte.
            info.AllowedLevels = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };
            info.AdditionalSettingsPanels = new List<Type>(1);
            info.AdditionalSettingsPanels.Add(typeof(CtrlMachineLevelSettings));
            st_PlauginInfo = info;

            s_SupportedCommands = new List<SwitcherCommandType>(6);
            s_SupportedCommands.Add(SwitcherCommandType.ConnectInput);
            s_SupportedCommands.Add(SwitcherCommandType.GetAllInputNames);
            s_SupportedCommands.Add(SwitcherCommandType.GetAllOutputNames);
            s_SupportedCommands.Add(SwitcherCommandType.ACK);
            s_SupportedCommands.Add(SwitcherCommandType.NAK);
        }

        public ProBelSwitchControl()
        {
            m_PluginInfo = st_PlauginInfo;
        }

        internal static PluginInfo GetPluginInfo()
        {
            return st_PlauginInfo;
        }

        //Reecognized commands
        public override bool SupportsCommand(SwitcherCommandType cmd)
        {
            return s_SupportedCommands.Contains(cmd);
        }

        protected override byte[] PrepareCommandMessage(SwitcherCommand cmd)
        {
            if (!s_SupportedCommands.Contains(cmd.CmdType))
                return null;

            // ACK and NAK give a two-byte reply, the other supported types give a 7-byte payload,
            // and anything else gives null.
            byte[] data = getCommandData(cmd);
            if (data == null)
                return null;

            //Just wrap responses
            if (data.Length == 2)
                return data;

            //The byte count
            data[5] = (byte)(data.Length - 2);
            //The checksum
            data[6] = DataHelper.CalculateTwosComplement(data, 0, data.Length - 1);

            //Replace any value of DLE occuring in data to DLE DLE to indicate that this is data and not a command
            int extraLength = 0;
            // The byte count and checksum are escaped too, so they must already be set before this
            // pass runs. For example, a checksum of 0x10 is sent as 0x10 0x10.
            for (int i = 0; i < data.Length; i++)
                if (data[i] == DLE) extraLength++;
            if (extraLength > 0)
            {
                byte[] newData = new byte[data.Length + extraLength];
                int newDataIndex = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i] == DLE)
                    {
                        newData[newDataIndex] = DLE;
                        newData[newDataIndex + 1] = DLE;
                        newDataIndex += 2;
                    }
                    else
                    {
                        newData[newDataIndex] = data[i];
                        newDataIndex++;
                    }
                }
                data = newData;
            }

            //Wrapp the data with DLE + STX and DLE + ETX to indicate command begin and end            
            byte[] msgData = new byte[data.Length + 4];
            // The frame is four bytes longer than the escaped payload: DLE STX at the front and
            // DLE ETX at the end.
            Array.Copy(data, 0, msgData, 2, data.Length);
            msgData[0] = DLE;
            msgData[1] = STX;
            msgData[msgData.Length - 2] = DLE;
            msgData[msgData.Length - 1] = ETX;

            return msgData;
        }

        protected override void OnDataReceived(byte[] data)
        {            
            // A bare DLE ACK or DLE NAK reply from the device is only reported, never answered.
            if (data == null || data.Length < 2) return;
            if (data[0] != DLE) return;
            if (data[1] == ACK)
            {
                RaiseOutputMessage(new PluginMessageInfo("ACK"));
                return;
            }
            if (data[1] == NAK)
            {
                RaiseOutputMessage(new PluginMessageInfo("NAK"));
                return;
            }
            // The smallest valid frame is DLE STX, at least three payload bytes, then DLE ETX,
            // which is seven bytes.
            if (data.Length < 7)
            {
                RaiseOutputMessage(new PluginMessageInfo("Corrupt message. Message too small."));
                sendNAK(); return;
            }

            //Strip DLE                       
            List<byte> dataList = new List<byte>(data.Length - 4);
            // Drops the two framing bytes at each end and collapses each doubled DLE to one by
            // stepping past the second copy.
            for (int i = 2; i < data.Length - 2; i++)
            {
                dataList.Add(data[i]);
                if (data[i] == DLE) i++; //Skip the next DLE
            }
            
            //Check byte count
            if (dataList[dataList.Count - 2] != dataList.Count - 2)
            {
                RaiseOutputMessage(new PluginMessageInfo("Corrupt message. Invalid byte count."));
                sendNAK(); return;
            }

            //Check checksum
            byte chk = DataHelper.CalculateTwosComplement(dataList.ToArray(), 0, dataList.Count - 1);            
            if (chk != dataList[dataList.Count - 1])
            {
                RaiseOutputMessage(new PluginMessageInfo("Corrupt message. Invalid checksum."));
                sendNAK(); return;
            }

            // The device gets its ACK before the payload is decoded, so decoding never delays or
            // blocks the reply.
            sendACK();
            processMessage(dataList);
        }

        private void sendACK()
        {
            byte[] d = new byte[2];
            d[0] = DLE; d[1] = ACK;
            sendData(d);
        }

        private void sendNAK()
        {
            byte[] d = new byte[2];
            d[0] = DLE; d[1] = NAK;
            sendData(d);
        }

        //Plugin info and settings functions
        public override DevicePreset GetDefaultDevicePreset()
        {
            // The Levels default "0;2" uses the semicolon-separated format that GetSubCommands
            // splits, so a default ConnectInput switches levels 0 and 2.
            DevicePreset dp = new DevicePreset() { Name = "Default Preset", MatrixSettings = { SourceRangeOption = MatrixRangeOption.Range, SourceStart = 1, SourceEnd = 16, DestinationRangeOption = MatrixRangeOption.Range, DestStart = 1, DestEnd = 16 }, ConnectionSettings = { ConnectionType = ObmenoConnectionType.COM, LANSettings = new ObmenoLANSettings(), COMSettings = { BaudRate = 9600, Parity = Parity.None } } };
            dp.DeviceSettings.Add(new ObmenoCustomParameter("MachineNo", "int", "0"));
            dp.DeviceSettings.Add(new ObmenoCustomParameter("Levels", "string", "0;2"));
            return dp;
        }

        public override List<ObmenoConnectionType> GetSupportedConnectionTypes()
        {
            return new List<ObmenoConnectionType>(1) { ObmenoConnectionType.LAN, ObmenoConnectionType.COM };
        }

        public override MatrixSwitcherSettings LoadSettings()
        {
            // LoadSettings and SaveSettings use the same file name, so settings saved here are
            // read back from here.
            return loadSettings("ProBelSwitcher.dat");            
        }

        public override void SaveSettings(MatrixSwitcherSettings sett)
        {
            saveSettings(sett, "ProBelSwitcher.dat");
        }

        protected override bool IsMultiCommand(SwitcherCommand cmd)
        {
            // ConnectInput is the only type reported as multi, and it is the only type
            // GetSubCommands splits.
            if (cmd.CmdType == SwitcherCommandType.ConnectInput)
                return true;
            return false;
        }

        protected override List<SwitcherCommand> GetSubCommands(SwitcherCommand cmd)
        {
            //Split command for Crosspoint commands containing Levels parameter.
            if (cmd.CmdType != SwitcherCommandType.ConnectInput || cmd.Parameters == null || !cmd.Parameters.ContainsParameter("Levels"))
                return new List<SwitcherCommand>(new SwitcherCommand[] {cmd});

            List<SwitcherCommand> cmds = new List<SwitcherCommand>(2);
            string levels = cmd.Parameters["Levels"].Value;
            // "0;2" gives two clones, one with Level 0 and one with Level 2. An empty string, or
            // one with only separators such as ";;", falls back to level "0".
            string[] levs = !string.IsNullOrEmpty(levels) ? levels.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { "0" };
            if (levs.Length == 0) levs = new string[] { "0" };

            for (int i = 0; i < levs.Length; i++)
            {
                // Each level gets its own clone, so adding the Level parameter never changes the
                // original command or its sibling commands.
                SwitcherCommand tempCmd = cmd.Clone();
                tempCmd.Parameters.Add(new ObmenoCustomParameter("Level", "int", levs[i]));
                cmds.Add(tempCmd);
            }
            return cmds;
        }

        //Retreive command data
        private byte[] getCommandData(SwitcherCommand cmd)
        {            
            byte[] data = null;
            if (cmd.CmdType == SwitcherCommandType.ConnectInput)
            {
                data = new byte[7];
                data[0] = STX; //type

                int matrix = 0;
                int level = 0;
                // Source and destination numbers are 1-based for the user and 0-based on the wire.
                int dest = cmd.Destination - 1;
                int src = cmd.Source - 1;
                getMatrixLevelNo(cmd, ref level, ref matrix);

                int destSrcAddition = 0;
                // Addresses above 127 carry their high part in byte 2. Destination 201 and source
                // 300 become dest 200 and src 299, so byte 2 is (1<<4)+2 = 0x12, byte 3 is 72 and
                // byte 4 is 43.
                if (src > 127 || dest > 127)
                {
                    int destAddition = dest / 128;
                    int srcAddition = src / 128;
                    destSrcAddition = (destAddition << 4) + srcAddition;
                }
                // Byte 1 holds one value in the high nibble and one in the low nibble, so each
                // must stay within 0–15.
                data[1] = (byte)((level << 4) + matrix);
                data[2] = (byte)destSrcAddition;
                data[3] = (byte)(dest % 128);
                data[4] = (byte)(src % 128);
            }

            if (cmd.CmdType == SwitcherCommandType.ACK)
            {
                data = new byte[2];
                data[0] = DLE; data[1] = ACK;
            }

            if (cmd.CmdType == SwitcherCommandType.NAK)
            {
                data = new byte[2];
                data[0] = DLE; data[1] = NAK;
            }

            if (cmd.CmdType == SwitcherCommandType.GetAllInputNames)
            {
                data = new byte[7];
                data[0] = 0x65; //type
                
                int matrix=0;
                int level=0;
                getMatrixLevelNo(cmd, ref level, ref matrix);
                data[1] = (byte)((level << 4) + matrix);
                data[2] = STX;
                // Name requests carry the 0-based start number as a big-endian 16-bit value in
                // bytes 3 and 4. Source 300 gives 299, which is sent as 1 and 43.
                data[3] = (byte)((cmd.Source - 1) / 256);
                data[4] = (byte)((cmd.Source - 1) % 256);
            }

            if (cmd.CmdType == SwitcherCommandType.GetAllOutputNames)
            {
                data = new byte[7];
                data[0] = 0x67; //type

                int matrix = 0;
                int level = 0;
                getMatrixLevelNo(cmd, ref level, ref matrix);
                // Byte 1 here holds only the shifted value, so its low nibble is always zero.
                data[1] = (byte)(level << 4);
                data[2] = STX;
                data[3] = (byte)((cmd.Destination - 1) / 256);
                data[4] = (byte)((cmd.Destination - 1) % 256);
            }

            return data;
        }

        //Process received messages
        private void processMessage(List<byte> _dataList)
        {
            if (_dataList[0] == 0x63) //Tag data from control
            {                
            }
            // Rebuilds 1-based numbers from 7-bit parts. Byte 2 = 0x12, byte 3 = 72 and byte 4 =
            // 43 give dest (1<<7)+72+1 = 201 and src (2<<7)+43+1 = 300.
            if (_dataList[0] == 0x04 && _dataList.Count >= 5) //Crosspoint information
            {                
                // The level is read from the low nibble and the matrix from the high nibble of
                // byte 1.
                int level = _dataList[1] & 0xf;
                int matrix = (_dataList[1] >> 4) & 0xf;
                int dest = ((_dataList[2] >> 4) << 7) + _dataList[3] + 1;
                int src = ((_dataList[2] & 0xf) << 7) + _dataList[4] + 1;
                string strMessage = "Source " + src + " is connected to destination " + dest + " on matrix " + matrix + ", level " + level;
                CrossPointInfo info = new CrossPointInfo(src, dest, true);
                RaiseOutputMessage(new PluginMessageInfo(strMessage, "CrossPointInfo", info));
            }
            // 0x6a replies carry source names and 0x6b replies carry destination names. Bytes 3
            // and 4 give the 0-based number of the first name.
            if ((_dataList[0] == 0x6a || _dataList[0] == 0x6b) && _dataList.Count >= 6) //Source or Destination Names
            {               
                //Data             
                int start = (_dataList[3] << 8) + _dataList[4] + 1;
                string[] names = getNamesInMessage(_dataList);

                for (int i = 0; i < names.Length; i++)
                {                    
                    string strMessage = (_dataList[0] == 0x6a ? "Source:" : "Destination:") + (start + i) + ", Name:" + names[i];
                    // The first argument is true only for destination-name replies.
                    InputOutputInfo info = new InputOutputInfo(_dataList[0] == 0x6b, start + i, names[i]);
                    RaiseOutputMessage(new PluginMessageInfo(strMessage, "InputOutputInfo", info));
                }                
            }
        }

        /// <summary>
        /// Both outputs are left unchanged when Parameters is null or lacks the matching key, so
        /// callers' zero initial values act as defaults.
        /// </summary>
        private void getMatrixLevelNo(SwitcherCommand cmd, ref int matrixNo, ref int level)
        {
            if (cmd.Parameters != null)
            {
                if (cmd.Parameters.ContainsParameter("MachineNo"))
                    matrixNo = (int)cmd.Parameters["MachineNo"].GetRealValue();
                if (cmd.Parameters.ContainsParameter("Level"))
                    level = (int)cmd.Parameters["Level"].GetRealValue();
            }
        }

        private string[] getNamesInMessage(List<byte> dataList)
        {
            byte[] data = dataList.ToArray();
            // Byte 2 selects the name width: 0 gives 4 characters, 1 gives 8, and any other value
            // gives 12.
            int labelType = data[2];
            int qty = data[5];

            int charsPerName = 12;
            if (labelType == 0) charsPerName = 4;
            if (labelType == 1) charsPerName = 8;

            int dataIndex = 6;
            // Names start at index 6 and run up to the byte count and checksum, which take the
            // last two bytes.
            int available = Math.Max(0, data.Length - 2 - dataIndex);
            // Caps the count both by the quantity in byte 5 and by the whole names that fit. With
            // width 8, quantity 3 and a 32-byte payload, 24 bytes are available, so 3 names are
            // read.
            int count = Math.Min(qty, available / charsPerName);
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                // Each name is taken at its full fixed width as ASCII, so any padding stays in the
                // string.
                string name = System.Text.Encoding.ASCII.GetString(data, dataIndex, charsPerName);
                names[i] = name;
                dataIndex += charsPerName;
            }

            return names;
        }
    }
}
