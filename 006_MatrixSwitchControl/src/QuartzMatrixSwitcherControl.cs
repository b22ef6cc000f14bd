using System;
using System.Text;
using System.Collections.Generic;
using System.Timers;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;

using Elnenor.Communication;
using Elnenor.Communication.Protocols;
using Elnenor.Communication.TCP;

using Engine.Extensibility;
using Engine.Extensibility.Switchers;


namespace MatrixSwitchControl
{
	#region Plugin Protocol Definition

	//Quartz has 2 protocols. Use this one.
	//This is a delimited format with DELIMITER = <CR>.

	//Use the ".??" style commands. The commands with "." at the beginning allow you to have any number of levels and any physical ports.
	//These commands have a delimiter of <CR> on the end.

	//For replies like ".RA0" the first character, the "." refers to the Q-SYS System and the number after the ".RA" is the Q-SYS device number.
	//DUMMY CHARACTERS will be the number sign "#" after your command. What is after this "#" will be ignored by both your control program and the Quartz.

	//The items in quotations are required Q-SYS commands. Everything between the <> characters is a placeholder for the numbers/text you need to input for proper operation.

	// ----------------- COMMANDS -------------------------
	//  (data would be sent to a destination)
	//       ".SVABC<outnum>,<innum>" where outnum and innum are 1 based. 
	//       Make note that OutNum comes before InNum.

	//  (data would be sent to a source)
	//       ".DU<innum>” (data would be sent to a source) This standard command re-synchronizes the 
	//          router by asking for all destinations connected to a source input.

	//  (future functionality)
	//       ".DD<outnum>” future function – do not use 
	//       ".DA” future function - Upload all crosspoint information to the control system.

	//       ".DI" (Retrieve Input Labels) 
	//       ".DO" (Retrieve Output Labels)

	//  (future functionality)
	//       ".SI<innum>,<level>” future function - do not use 
	//       ".SL<outnum>,<level>” future function - do not use 
	//       ".ARE<0,1>" future function - Router Enable/Disable  

	//  (data would be sent to VGA output) with new firmware

	//       ".LDDC" Read the current setting of the Monitor’s I2C DDC control. [ON/OFF] 
	//       ".LDDC1" Turn ON the I2C DDC control, route and read back in .LDDC 
	//       ".LDDC0" Turn OFF the I2C DDC control, route and read back in .LDDC 
	//       ".LDDC-T" Toggle the I2C DDC control, route and read back in .LDDC 
	//       ".LEDI<innum>,<edidnum>" Set the EDID for a given input, where innum = input number and edidnum = the preset number the edid data was stored in 
	//       ".LEFL" Read back the list of available EDIDs stored in memory. 
	//       ".LEL" Read back the current EDID setting for each input. 
	//       ".LFL" read the list of frame grabbers [Frame Grabber 1, Frame Grabber 2] 

	//  (data would be sent to an input)
	//       ".RAD<innum>,<newname>") then Write Input Label.  
	//       ".RAS<outnum>,<newname>") then Write Output Label.  

	//  (return data when connected)
	//       ".U<outnum>,<innum>" crosspoint update sent by the router.

	//  (return data when labels are sent in)
	//       ",<innum>,<newlabel[0]>" input labels in comma delimited format dependt upon command given, ".RAD,input,label".
	//       ",<outnum>,<newlabel[0]>" output labels in comma delimited format dependt upon command given, ".RAS,input,label".

	//  (error terms returned)
	//       ".Eu" unknown command sent to the Quartz"
	//       ".Ei" incompete command bad format sent to the Quartz"
	#endregion

	internal class QuartzMatrixSwitcherControl : MatrixSwitcherBase
	{
		#region Members

		/// <summary>
		/// One shared PluginInfo is used by every instance of this switcher type.
		/// </summary>
		static PluginInfo st_PlauginInfo;

		#endregion

		#region Constructor

		static QuartzMatrixSwitcherControl()
		{
			st_PlauginInfo = new SwitcherPluginInfo
			{
				Identity = "280B4043-F473-45f1-BD07-89CE476AED22",
				Name = "Quartz Switch Control",
				Description = "",
				PluginType = typeof(QuartzMatrixSwitcherControl),
				InstanceType = PluginInstanceType.Multi,
				SupportedInterfaces =
					{
						  typeof(IExternalOperationPlugin),
						  typeof(IToolPlugin),
						  typeof(ISwitcherPlugin)
					}
			};
		}

		/// <summary>
		/// Constuctor for the QuartzMatrixSwitcherControl class.
		/// </summary>
		public QuartzMatrixSwitcherControl()
		{
			m_PluginInfo = st_PlauginInfo;

			// Replies are framed by the delimited protocol, so OnDataReceived sees one reply per
			// call.
			TransferProtocol = new DelimitedTransferProtocol();
		}

		#endregion

		#region methods

		#region 1. Supported protocols

		internal static PluginInfo GetPluginInfo()
		{
			return st_PlauginInfo;
		}

		#endregion

		#region IPlugin Members - BEGIN

		public override bool SupportsCommand(SwitcherCommandType cmd)
		{
			// Only these three command types are built by PrepareCommandMessage; others yield
			// null.
			switch (cmd)
			{
				case SwitcherCommandType.ConnectInput:
				case SwitcherCommandType.GetInputName:
				case SwitcherCommandType.GetOutputName:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Called when parsing SendCommand method
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		protected override byte[] PrepareCommandMessage(SwitcherCommand cmd)
		{
			string strCom = null;

			//UnSofware Variable Selection: .SVABC<Destination>,<Source>
			if (cmd.CmdType == SwitcherCommandType.ConnectInput)
			{
				// Destination comes before source, both sent as given (1 based); destination 3,
				// source 7 gives ".SVABC3,7".
				strCom = ".SVABC" + cmd.Destination.ToString() + "," + cmd.Source.ToString();
			}

			//Source request: .RS<Source>
			if (cmd.CmdType == SwitcherCommandType.GetInputName)
			{
				strCom = ".RS" + cmd.Source.ToString();
			}

			//Destination request: .RD<Destination>
			if (cmd.CmdType == SwitcherCommandType.GetOutputName)
			{
				strCom = ".RD" + cmd.Destination.ToString();
			}

			// An unsupported command type produces no bytes rather than an empty frame.
			if (strCom == null)
				return null;


			// Sized in ASCII bytes so one extra byte remains for the terminator.
			int cmdSize = ASCIIEncoding.ASCII.GetByteCount(strCom);
			byte[] data = new byte[cmdSize + 1];
			ASCIIEncoding.ASCII.GetBytes(strCom, 0, strCom.Length, data, 0);
			// Quartz commands end with a carriage return; ".RS5" is sent as five bytes ending in
			// 0x0D.
			data[cmdSize] = 0x0d;	//cr
			return data;
		}

		#endregion - END

		/// <summary>
		/// Turns one reply into an output message, attaching a typed payload for errors,
		/// crosspoints and labels.
		/// </summary>
		protected override void OnDataReceived(byte[] data)
		{
			string strOutData = null;
			string msgId = null;
			object msgData = null;

			try
			{
				strOutData = ASCIIEncoding.ASCII.GetString(data);
			}
			catch
			{
				RaiseOutputMessage(new PluginMessageInfo("Invalid data!"));
				return;
			}

			// Empty replies raise no message.
			if (String.IsNullOrEmpty(strOutData))
				return;
			//handle the possible responses
			//============================================
			if (strOutData.StartsWith(".E"))
			{
				// Any reply starting ".E" (".Eu" or ".Ei") is reported as a generic error with
				// code 0.
				strOutData += " - An error occured.";

				DeviceErrorInfo msg = new DeviceErrorInfo(DeviceErrorType.Error, 0);
				msgId = "DeviceErrorInfo";
				msgData = msg;
			}
			else if (strOutData.StartsWith(".U"))
			{
				// Skips the ".U" prefix; ".U4,9" yields destination 4 and source 9, router order
				// being output first.
				int indx = Engine.Utility.ObmenoStringHelper.FindFirstNumber(strOutData);
				try
				{
					// Malformed numbers or a missing comma are swallowed; the raw text is still
					// raised without a payload.
					string[] vals = strOutData.Substring(indx).Split(',');
					int dest = int.Parse(vals[0]);
					int src = int.Parse(vals[1]);

					strOutData += " - Source " +
								  src.ToString() +
								  " is connected to destination " +
								  dest.ToString();

					CrossPointInfo msg = new CrossPointInfo(src, dest, true);
					msgId = "CrossPointInfo";
					msgData = msg;
				}
				catch
				{ }
			}
			else if (strOutData.StartsWith(".RAD") ||
					 strOutData.StartsWith(".RAS"))
			{
				try
				{
					// ".RAD" replies are treated as input labels, ".RAS" as output labels.
					bool isInput = strOutData.StartsWith(".RAD");
					int num = 0;
					string name;

					// Without a comma the number stays 0 and everything after the four-character
					// prefix is the name.
					if (strOutData.IndexOf(',') > 0)
					{
						// ".RAD,3,Cam" has a comma right after the prefix, which is skipped so the
						// first field is the number.
						string[] res = strOutData.Substring(4).TrimStart(',').Split(',');
						num = int.Parse(res[0]);
						name = res[1];
					}
					else
					{
						name = strOutData.Substring(4);
					}

					strOutData += " - " +
								  (isInput ? "Destination:" : "Source:") +
								  num.ToString() +
								  ", Name:" +
								  name;

					InputOutputInfo msg = new InputOutputInfo(isInput, num, name);
					msgId = "InputOutputInfo";
					msgData = msg;
				}
				catch
				{ }
			}

			// Raised for every non-empty reply; msgId and msgData stay null when the reply was not
			// recognised.
			RaiseOutputMessage(new PluginMessageInfo(strOutData, msgId, msgData));
		}
		
		public override DevicePreset GetDefaultDevicePreset()
		{
			DevicePreset plsDef = new DevicePreset();

			plsDef.Name = "Default Preset";
			// Defaults to a 16 by 16 matrix on LAN, with 38400 baud for serial.
			plsDef.MatrixSettings.DestCount = 16;
			plsDef.MatrixSettings.SourceCount = 16;
			plsDef.ConnectionSettings.ConnectionType = ObmenoConnectionType.LAN;
			plsDef.ConnectionSettings.LANSettings = new ObmenoLANSettings();
			plsDef.ConnectionSettings.COMSettings.BaudRate = 38400;
			plsDef.ConnectionSettings.COMSettings.Parity = System.IO.Ports.Parity.None;

			return plsDef;
		}

		public override List<ObmenoConnectionType> GetSupportedConnectionTypes()
		{
			return new List<ObmenoConnectionType>(2)
                       {
                           ObmenoConnectionType.COM,
                           ObmenoConnectionType.LAN
                       };
		}

		public override MatrixSwitcherSettings LoadSettings()
		{
			// Each switcher type keeps its presets in its own file.
			return this.loadSettings("QuartzSwitcher.dat");
		}

		public override void SaveSettings(MatrixSwitcherSettings sett)
		{
			this.saveSettings(sett, "QuartzSwitcher.dat");
		}

		#endregion
	}
}
