/*
 * Shared declarations for the switcher plugins: a callback for connection state changes, a set of
 * device error kinds, a contract for settings panels that load a preset and save it, and a
 * protocol contract.
 */
using System;

using Engine.Extensibility;

namespace MatrixSwitchControl
{
	#region Delegates definition

	internal delegate void ConnectedStateChangedHandler(MatrixSwitcherBase plg, bool newVal);

	#endregion

	#region Types

	internal enum DeviceErrorType
	{
		None,
		Other,
		Error,
		Exception,
		ResponseTimeout,
		InvalidCommand,
		CommandRejected,
		OutOfRange,
		DeviceBusy,
		BufferOverflow,
		InvalidParameter,
		InvalidInputSignal,
		ConOpenFailed
	}

	#endregion

	#region Interfaces

	internal interface IPluginSettingsPanel
	{
		string Title { get; }

		void LoadSettings(Engine.Extensibility.Switchers.DevicePreset prst,
						  MatrixSwitcherBase swPlugin,
						  SwitcherPluginInfo plgInfo);

		bool SaveSettings();
	}

	/// <summary>
	/// Turns a command into bytes to send and parses received bytes, reporting the results through
	/// OnMessage.
	/// </summary>
	internal interface IProtocol
	{
		event Action<PluginMessageInfo> OnMessage;

		byte[] PrepareCommandMessage(Engine.Extensibility.Switchers.SwitcherCommand cmd);
		void ProcessMessage(byte[] data);
	}

	#endregion
}
