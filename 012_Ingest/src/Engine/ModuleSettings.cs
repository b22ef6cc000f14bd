using Engine.Utility;
using Ingest.Services;
using Ingest.Services.UI;
using System.IO;

namespace Engine
{
	/// <summary>
	/// Static paths for the ingest application; every derived path stays null until
	/// SyvoRixAppFolder is set.
	/// </summary>
	public static class ModuleSettings
	{
		private static string m_IngestAppFolder;

		public static string PluginsFolder { get; private set; }

		public static string PresetsFolder { get; private set; }

		public static string ApplicationSettingsFile { get; private set; }

		public static string LayoutSettingsFile { get; private set; }

		public static string HotkeySettingsFile { get; private set; }

		public static string AppDataFolder { get; private set; }

		/// <summary>
		/// File names under AppDataFolder: the recent project list and the custom fields every new
		/// project imports.
		/// </summary>
		public const string RecentProjectsFileName = "RecentProjects.xml";

		public const string CustomFieldsFileName = "CustomFields.mifp";

		/// <summary>
		/// Name and extension of an unnamed project saved to the default folder (Project1.mip).
		/// </summary>
		public const string ProjectFileName = "Project";

		public const string ProjectExt = ".mip";

		public static string SyvoRixAppFolder
		{
			get
			{
				return ModuleSettings.m_IngestAppFolder;
			}
			set
			{
				// Setting the folder recomputes all derived paths at once, so they always match
				// the last value assigned; a null value makes Path.Combine throw.
				ModuleSettings.m_IngestAppFolder = value;
				ModuleSettings.AppDataFolder = Path.Combine(ModuleSettings.m_IngestAppFolder, "APPDATA");
				ModuleSettings.PresetsFolder = Path.Combine(ModuleSettings.AppDataFolder, "Presets");
				ModuleSettings.ApplicationSettingsFile = Path.Combine(ModuleSettings.m_IngestAppFolder, "Settings.xml");
				ModuleSettings.LayoutSettingsFile = Path.Combine(ModuleSettings.m_IngestAppFolder, "Viewsettings.xml");
				ModuleSettings.HotkeySettingsFile = Path.Combine(ModuleSettings.AppDataFolder, "Hotkeys.xml");
				// PluginsFolder has no trailing separator; the Plugins list below joins it to the
				// file name with Path.Combine.
				ModuleSettings.PluginsFolder = Path.Combine(ModuleSettings.m_IngestAppFolder, "PLUGINS");
			}
		}

		/// <summary>
		/// Creates the MEDIA folder on first read if absent, so callers can write into the returned
		/// path without checking.
		/// </summary>
		public static string SyvoRixMediaFolder
		{
			get
			{
				string text = Path.Combine(ModuleSettings.m_IngestAppFolder, "MEDIA");
				if (!Directory.Exists(text))
				{
					Directory.CreateDirectory(text);
				}
				return text;
			}
		}

		/// <summary>
		/// Builds a new array on every read; each entry names a ProgramID that is loaded from the
		/// same native ObmenoCodec.dll, with Managed set to false.
		/// </summary>
		public static Plugins[] Plugins
		{
			get
			{
				return new Plugins[]
				{
					new Plugins
					{
						ProgramID = "D935E007-94FE-401b-9007-0FD9B40A68C7",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "42B35E18-DA26-4e30-8BAB-AF0AE8E98EA4",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "68F4A697-8294-40eb-9050-E701A061F6A5",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "3B585E79-35D1-466e-8059-B19D109F2538",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "FD0E6C11-5CB4-4ec1-8425-18E3817EE17C",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "4A23B6DE-8C58-41a1-9ADF-A195A5630064",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "C69747F6-120C-4cd3-B5DC-AF9754F19661",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "0308C2C0-5E8A-4cd2-BD7E-4AE252FE9244",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "CD7B1F7F-351C-4af2-9AC1-61CB972F4939",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "6C54A447-AA97-4eeb-8B15-200666E8B99C",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "C02BBEBE-00FD-4121-ACCB-21A6123BB11F",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					},
					new Plugins
					{
						ProgramID = "3AA85064-994F-436f-8D2E-BE7003A6B030",
						File = Path.Combine(ModuleSettings.PluginsFolder, "ObmenoCodec.dll"),
						Managed = false
					}
				};
			}
		}
	}
}
