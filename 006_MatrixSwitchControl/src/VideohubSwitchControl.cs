/*
 * Switcher plugin for a Videohub router that hands the wire format to a LAN or COM protocol
 * object, chosen by the current connection type. Both protocol objects are created in the
 * constructor, and their messages are forwarded to the host through RaiseOutputMessage. Outgoing
 * commands and incoming data go to the same object for a given type. Each successful operation is
 * followed by a one-second pause, and presets default to LAN on port 9990.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Net.Sockets;
using System.ComponentModel;
using System.Threading;

using Elnenor.Communication;
using Elnenor.Communication.Protocols;
using Elnenor.Communication.TCP;
using MatrixSwitchControl.Videohub;

using Engine.Extensibility;
using Engine.Extensibility.Switchers;


namespace MatrixSwitchControl
{
	internal class VideohubSwitchControl : MatrixSwitcherBase
	{
		#region Members

		static PluginInfo st_PlauginInfo;

		/// <summary>
		/// Both protocol objects live for the whole instance; neither is replaced when the
		/// connection type changes.
		/// </summary>
		private IProtocol m_LANProtocol;
		private IProtocol m_COMProtocol;
		#endregion

		#region Constructor

		static VideohubSwitchControl()
		{
			st_PlauginInfo = new SwitcherPluginInfo
			{
				Identity = "BB1E9F97-BE55-4957-BAAF-B6B0B480FDA3",
				Name = "Blackmagic Videohub Switch Control",
				Description = "",
				PluginType = typeof(VideohubSwitchControl),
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
		/// Constuctor for the VideohubSwitchControl class.
		/// </summary>
		public VideohubSwitchControl()
		{
			m_PluginInfo = st_PlauginInfo;

			this.ResponseTimeOut = 1000;

			m_LANProtocol = new VideohubLANProtocol();
			// Both protocols report through one handler, so replies reach the host whichever
			// transport is active.
			m_LANProtocol.OnMessage += new Action<PluginMessageInfo>(Protocol_OnMessage);

			m_COMProtocol = new VideohubCOMProtocol();
			m_COMProtocol.OnMessage += new Action<PluginMessageInfo>(Protocol_OnMessage);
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
			switch (cmd)
			{
				case SwitcherCommandType.ConnectInput:
				case SwitcherCommandType.GetAllOutputNames:
				case SwitcherCommandType.GetAllInputNames:
					return true;
			}
			return false;
		}

		public override PluginOperationResult RunOperation(SwitcherOperation op)
		{
			PluginOperationResult res = base.RunOperation(op);

			//wait a bit before sending the next command
			if (res == PluginOperationResult.Succeeded)
			{
				// Blocks the calling thread for one second after each successful operation,
				// spacing out consecutive commands; failures return at once.
				Thread.Sleep(1000);
			}

			return res;
		}

		/// <summary>
		/// Called when parsing SendCommand method
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		protected override byte[] PrepareCommandMessage(SwitcherCommand cmd)
		{
			// The connection type is read on every call, so a preset change switches protocols.
			// Any other type produces no message.
			if (this.ConnectionSettings.ConnectionType == ObmenoConnectionType.LAN)
				return m_LANProtocol.PrepareCommandMessage(cmd);

			if (this.ConnectionSettings.ConnectionType == ObmenoConnectionType.COM)
				return m_COMProtocol.PrepareCommandMessage(cmd);

			return null;
		}

		#endregion - END

		protected override void OnDataReceived(byte[] data)
		{
			// Null or empty chunks are dropped before either protocol sees them.
			if (data == null || data.Length == 0)
				return;

			if (ConnectionSettings.ConnectionType == ObmenoConnectionType.LAN)
			{
				m_LANProtocol.ProcessMessage(data);
			}
			else if (ConnectionSettings.ConnectionType == ObmenoConnectionType.COM)
			{
				m_COMProtocol.ProcessMessage(data);
			}
		}

		public override DevicePreset GetDefaultDevicePreset()
		{
			DevicePreset plsDef = new DevicePreset();

			plsDef.Name = "Default Preset";
			plsDef.MatrixSettings.DestCount = 16;
			plsDef.MatrixSettings.SourceCount = 16;
			plsDef.ConnectionSettings.ConnectionType = ObmenoConnectionType.LAN;
			plsDef.ConnectionSettings.LANSettings = new ObmenoLANSettings();
			// The default LAN port is 9990.
			plsDef.ConnectionSettings.LANSettings.PortNo = 9990;
			plsDef.ConnectionSettings.COMSettings.BaudRate = 9600;
			plsDef.ConnectionSettings.COMSettings.StopBits = System.IO.Ports.StopBits.One;
			plsDef.ConnectionSettings.COMSettings.Parity = System.IO.Ports.Parity.None;

			return plsDef;
		}

		public override List<ObmenoConnectionType> GetSupportedConnectionTypes()
		{
			return new List<ObmenoConnectionType>(1)
                       { ObmenoConnectionType.LAN };
		}

		public override MatrixSwitcherSettings LoadSettings()
		{
			// Presets load from and save to the same file name through the base class helpers.
			return this.loadSettings("VideohubSwitch.dat");
		}

		public override void SaveSettings(MatrixSwitcherSettings sett)
		{
			this.saveSettings(sett, "VideohubSwitch.dat");
		}

		#endregion

		void Protocol_OnMessage(PluginMessageInfo obj)
		{
			RaiseOutputMessage(obj);
		}
	}
}
