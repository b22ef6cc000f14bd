/*
 * Supplies the default-presets page of the application settings dialog. Its title is looked up in
 * the "MTS" language section under the key in Name. CreatePage builds FrmDefaultPresets from the
 * DefaultPresets object of the ingest manager's ApplicationSettings and the language provider.
 */
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using JetBrains.Annotations;

namespace Engine.Forms.Settings
{
	public class DefaultPresetsAppSettingsPanelExtension : IApplicationSettingsPageExtension
	{
		public string Name { get; private set; }

		public string Text
		{
			get
			{
				return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("MTS", Name);
			}
			set
			{
			}
		}

		[NotNull]
		public IApplicationSettingsPage CreatePage()
		{
			IObmenoLanguageProvider service = ServiceLocator.GetService<IObmenoLanguageProvider>();
			IIngestManager service2 = ServiceLocator.GetService<IIngestManager>();
			ApplicationSettings applicationSettings = service2.ApplicationSettings;
			// The form edits this DefaultPresets object only when its Save runs.
			return new FrmDefaultPresets(applicationSettings.DefaultPresets, service)
			{
				Caption = Text
			};
		}

		public DefaultPresetsAppSettingsPanelExtension()
		{
			Name = "defaultpresets";
		}
	}
}
