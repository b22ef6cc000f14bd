/*
 * XML root Settings holding a Presets list of Preset items; the constructor makes the list empty
 * rather than null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using Engine.Extensibility.Switchers;

namespace MatrixSwitchControl
{
	[XmlRoot("Settings")]
	public class MatrixSwitcherSettings
	{
		[XmlArray("Presets")]
		[XmlArrayItem("Preset")]
		public List<DevicePreset> Presets;

		public MatrixSwitcherSettings()
		{
			Presets = new List<DevicePreset>();
		}
	}
}
