/*
 * Adds a level selection flag, allowed level names and extra settings panel types to the plugin
 * description.
 */
using System;
using System.Collections.Generic;

using Engine.Extensibility;


namespace MatrixSwitchControl
{
	internal class SwitcherPluginInfo : PluginInfo
	{
		public bool SupportsLevelSelection;
		public List<string> AllowedLevels;
		public List<Type> AdditionalSettingsPanels;
	}
}
