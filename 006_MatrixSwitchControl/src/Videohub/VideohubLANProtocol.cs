/*
 * Builds and parses the Videohub text protocol used over LAN. A command becomes a header line,
 * optional data lines and a closing blank line. Replies are split into lines, and ACK or NAK lines
 * plus the routing, input label and output label blocks are turned into messages raised through
 * OnMessage. Numbers are 1-based on the host and 0-based on the wire, so each conversion adds or
 * subtracts one.
 */
using System;
using System.Text;

using Elnenor.Communication.Protocols;
using Engine.Extensibility;
using Engine.Extensibility.Switchers;

namespace MatrixSwitchControl.Videohub
{
    class VideohubLANProtocol : IProtocol
    {
        #region IProtocol Members

        public event Action<PluginMessageInfo> OnMessage;

        //---------------------------------------------------
        public byte[] PrepareCommandMessage(SwitcherCommand cmd)
        {
            string strCom = null;

            //Routing block: "VIDEO OUTPUT ROUTING:" followed by "<dest> <src>" (0 based)
            if (cmd.CmdType == SwitcherCommandType.ConnectInput)
            {
                strCom = "VIDEO OUTPUT ROUTING:\n";
                strCom += (cmd.Destination - 1).ToString() + " " +
                          (cmd.Source - 1).ToString() + "\n";
            }
            else if (cmd.CmdType == SwitcherCommandType.GetAllOutputNames)
            {
                // Only the header line is sent, with no label lines; INPUT LABELS below works the
                // same way.
                strCom = "OUTPUT LABELS:\n";
            }
            else if (cmd.CmdType == SwitcherCommandType.GetAllInputNames)
            {
                strCom = "INPUT LABELS:\n";
            }

            if (strCom == null)
                return null;

            int cmdSize = ASCIIEncoding.ASCII.GetByteCount(strCom);
            byte[] data = new byte[cmdSize + 1];

            ASCIIEncoding.ASCII.GetBytes(strCom, 0, strCom.Length, data, 0);
            // The block text already ends in LF, so this extra LF leaves a blank line that closes
            // the block, e.g. VIDEO OUTPUT ROUTING: LF 14 9 LF LF.
            data[cmdSize] = 0x0a;	//LF
            return data;
        }


        public void ProcessMessage(byte[] data)
        {
            string strOutData = null;

            try
            {
                // One received chunk may hold several lines and blocks. The for index i is shared
                // with the inner block loops below.
                string[] reSonses = ASCIIEncoding.ASCII.GetString(data).Split('\n');

                for (int i = 0; i < reSonses.Length; i++)
                {
                    string strRes = reSonses[i];
                    // Skips empty and single-character lines, such as the blank line between
                    // blocks.
                    if (strRes.Length < 2) continue;

                    if (strRes.StartsWith("ACK"))
                    {
                        strOutData = "Command OK.";
                    }

                    else if (strRes.StartsWith("NAK"))
                    {
                        strOutData = "Command was not understood.";
                    }

                    else if (strRes.StartsWith("VIDEO OUTPUT ROUTING:"))
                    {
                        // Consumes the block's data lines by advancing i. On the closing blank
                        // line it breaks, and the outer loop's increment then moves past that
                        // line.
                        while (++i < reSonses.Length)
                        {
                            strRes = reSonses[i];
                            if (strRes.Length <= 1)
                                break;

                            // Each line is destination then source, so 14 9 gives destination 15
                            // and source 10.
                            string[] dt_src = strRes.Split(' ');
                            // The device numbers from 0 and the host from 1.
                            int dest = int.Parse(dt_src[0]) + 1;
                            int src = int.Parse(dt_src[1]) + 1;
                            CrossPointInfo msg = new CrossPointInfo(src, dest, true);
                            OnMessage(new PluginMessageInfo(" - Source " +
                                                      src.ToString() +
                                                      " is connected to destination " +
                                                      dest.ToString(), "CrossPointInfo", msg));
                        }
                    }

                    else if (strRes.StartsWith("INPUT LABELS:"))
                    {
                        while (++i < reSonses.Length)
                        {
                            strRes = reSonses[i];
                            if (strRes.Length <= 1)
                                break;

                            int indx = strRes.IndexOf(' ');
                            // The length indx + 1 includes the space, which int.Parse allows as
                            // trailing whitespace; "2 Cam" gives input 3.
                            int num = int.Parse(strRes.Substring(0, indx + 1)) + 1;
                            // Everything after the first space is the name, spaces included, e.g.
                            // Cam A. A line without a space makes int.Parse throw, and the outer
                            // catch then ends processing of all remaining lines.
                            string name = strRes.Substring(indx + 1);
                            InputOutputInfo msg = new InputOutputInfo(false, num, name);

                            OnMessage(new PluginMessageInfo(" - Source:" + num.ToString() +
                                                            ", Name:" + name, InputOutputInfo.DataName, msg));
                        }
                    }

                    else if (strRes.StartsWith("OUTPUT LABELS:"))
                    {
                        while (++i < reSonses.Length)
                        {
                            strRes = reSonses[i];
                            if (strRes.Length <= 1)
                                break;

                            int indx = strRes.IndexOf(' ');
                            int num = int.Parse(strRes.Substring(0, indx + 1)) + 1;
                            string name = strRes.Substring(indx + 1);
                            InputOutputInfo msg = new InputOutputInfo(true, num, name);

                            OnMessage(new PluginMessageInfo(" - Destination:" + num.ToString() +
                                                            ", Name:" + name, InputOutputInfo.DataName, msg));
                        }
                    }

                    // ACK and NAK set a status text that is raised here once and then cleared, so
                    // it is not raised again after the next line.
                    if (strOutData != null)
                    {
                        OnMessage(new PluginMessageInfo(strOutData));
                        strOutData = null;
                    }
                }
            }
            catch (Exception)
            { }
        }

        #endregion
    }
}
