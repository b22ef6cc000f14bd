/*
 * Supplies the database page of the application settings dialog. The page title is looked up in
 * the "MTS" language section under the key held in Name. CreatePage resolves the language, ingest,
 * user-interface, maintenance and database services from ServiceLocator. It passes them to
 * FrmDatabaseSettings, together with the DatabaseOptions object taken from the ingest manager's
 * ApplicationSettings.
 */
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.Maintanence;
using Ingest.Services.UI;
using JetBrains.Annotations;
using MI2Database;

namespace Engine.Forms.Settings
{
	public class DatabaseAppSettingsPanelExtension : IApplicationSettingsPageExtension
	{
		public string Name { get; private set; }

		public string Text
		{
			get
			{
				return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("MTS", Name);
			}
			// Assignments are ignored, so the caption always comes from the language provider.
			set
			{
			}
		}

		[NotNull]
		public IApplicationSettingsPage CreatePage()
		{
			IObmenoLanguageProvider service = ServiceLocator.GetService<IObmenoLanguageProvider>();
			IIngestManager service2 = ServiceLocator.GetService<IIngestManager>();
			IUserInterfaceService service3 = ServiceLocator.GetService<IUserInterfaceService>();
			ApplicationSettings applicationSettings = service2.ApplicationSettings;
			// The form receives the DatabaseOptions reference held by the current
			// ApplicationSettings, and its Caption is filled from Text.
			return new FrmDatabaseSettings(applicationSettings.DatabaseOptions, service, service3, ServiceLocator.GetService<IMtsMaintanenceService>(), ServiceLocator.GetService<IDatabase>())
			{
				Caption = Text
			};
		}

		public DatabaseAppSettingsPanelExtension()
		{
			Name = "dbsettings";
		}
	}
}
