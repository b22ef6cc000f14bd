using System;
using System.Text;

using Elnenor.Communication.Protocols;
using Engine.Extensibility;
using Engine.Extensibility.Switchers;

namespace MatrixSwitchControl.Videohub
{
    #region Plugin Protocol Definition
    //		Serial Use™™

    //		Command Message Format
    //		_____________________________ _____________________________ _______________ 
    //		| Header (1 byte) | Contents (N bytes) | Terminator (1 byte) |
    //		|_________________ _______________|_____________________ _______________|
    //		Command Message Examples

    //		__________________ __________________ ________ ________ ________ ________
    //		| Header | Chip | Data | Data | Data <CR> |
    //		|________ ________|________ ________|________  _______ _________ _________|
    //		Header 
    //		Value: @
    //		Description: Header byte to precede any command message string.
    //		My_string[] = "@..."; // Data format for general command messages

    //		Chip 
    //		Value: space
    //		Description: The chip byte is a space character (32 hex).

    //		Data 
    //		Value: ASCII format
    //		Description: Serial ASCII words that are made of ASCII encoded letters, numbers, symbols 
    //		commands. 

    //		Terminator 
    //		Value: 13 (Hex) or <CR>
    //		Description: Termination byte to end a command message string.


    //		Example of command string for Input 10 to Output 15:
    // 
    //		@ X:0/15,10 <CR>

    //		--------------------------------------------------------------------------------

    //		Request Command Message Format
    //		_____________________________ _____________________________ _______________ 
    //		| Header (1 byte) | Contents (N bytes) | Terminator (1 byte) |
    //		|_________________ _______________|_____________________ _______________|
    //		Request Command Message Examples

    //		__________________ __________________ ________ ________ ________ ________
    //		| Header (@) | Chip | Data | Data | Data <CR> |
    //		|________ ________|________ ________|________  _______ _________ _________|


    //		Example of request string for switching status of Output 15:
    //  
    //		@ X?015 <CR>

    //		Response Format
    //		Byte 0 Header [ACK = Executed, NAK = Not understood]
    //		Byte 1 Value [Unassigned]
    //		Byte 2 Terminator [13 (Hex) or “<CR>"]

    #endregion

    class VideohubCOMProtocol : IProtocol
    {
        #region IProtocol Members

        public event Action<PluginMessageInfo> OnMessage;

        //---------------------------------------------------
        public byte[] PrepareCommandMessage(SwitcherCommand cmd)
        {
            // Builds "@ X:0/<dest>,<src>" style commands; destination 15, source 10 gives "@
            // X:0/15,10".
            string strCom = null;

            //UnSofware Variable Selection: “ X:0/<dest>,<src>”
            if (cmd.CmdType == SwitcherCommandType.ConnectInput)
                strCom = "@ X:0/" + cmd.Destination.ToString() + "," + cmd.Source.ToString();

            else if (cmd.CmdType == SwitcherCommandType.GetCrossPointStatus)
                strCom = "@ X?0" + cmd.Destination.ToString();

            else
                return null;

            int cmdSize = ASCIIEncoding.ASCII.GetByteCount(strCom);
            byte[] data = new byte[cmdSize + 1];

            ASCIIEncoding.ASCII.GetBytes(strCom, 0, strCom.Length, data, 0);
            // Terminated with a carriage return, 0x0D.
            data[cmdSize] = 0x0d;	//CR
            return data;
        }

        /// <summary>
        /// Serial replies raise no messages.
        /// </summary>
        public void ProcessMessage(byte[] data)
        {
        }

        #endregion
    }
}
