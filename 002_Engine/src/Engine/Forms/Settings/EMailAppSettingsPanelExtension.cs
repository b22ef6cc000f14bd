/*
 * Supplies the mail tab of the application settings dialog: a fixed key, a title looked up in the
 * language provider, and a factory that builds a FrmMailSettings page over the email settings of
 * the ingest manager's application settings.
 */
using System.Runtime.CompilerServices;
using Ingest.Services;
using Ingest.Services.Alerters;
using Ingest.Services.UI;
namespace Engine.Forms.Settings;

public class EMailAppSettingsPanelExtension : IApplicationSettingsPageExtension
{
	private string m_Name;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EMailAppSettingsPanelExtension()
	{
		Name = "mail";
	}

	public string Name
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return m_Name;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private set
		{
			m_Name = value;
		}
	}

	public string Text
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// The title is fetched again on every read, so it follows the current language; the
			// setter discards any value it is given.
			return ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("dialogs_optionsform", "tab_mail");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IApplicationSettingsPage CreatePage()
	{
		Engine.Utility.Language.IObmenoLanguageProvider service = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
		IIngestManager service2 = ServiceLocator.GetService<IIngestManager>();
		IUserInterfaceService service3 = ServiceLocator.GetService<IUserInterfaceService>();
		ApplicationSettings applicationSettings = service2.ApplicationSettings;
		// The page gets applicationSettings.EmailSettings, plus the UI service and email alerter
		// resolved from the service locator at the moment the page is created.
		FrmMailSettings frmMailSettings = new FrmMailSettings(applicationSettings.EmailSettings, service, service3, ServiceLocator.GetService<IEmailAlerter>());
		frmMailSettings.Caption = Text;
		return frmMailSettings;
	}
}
