/*
 * Supplies the metadata tab of the application settings dialog: a fixed key, a localized title and
 * a factory for a FrmMetadataEditorSettings page.
 */
using System.Runtime.CompilerServices;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
namespace Engine.Forms.Settings;

public class MetadataAppSettingsPanelExtension : IApplicationSettingsPageExtension
{
	private string m_Name;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MetadataAppSettingsPanelExtension()
	{
		Name = "Metadata";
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
			// Looked up again on each read, using the same statement the page shows as its group
			// box title; the setter ignores assignments.
			return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("dialogs_metadatasettings", "Metadata");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IApplicationSettingsPage CreatePage()
	{
		IObmenoLanguageProvider service = ServiceLocator.GetService<IObmenoLanguageProvider>();
		IIngestManager service2 = ServiceLocator.GetService<IIngestManager>();
		ApplicationSettings applicationSettings = service2.ApplicationSettings;
		// applicationSettings.MetadataSettings is what the page's Save copies the edited values
		// onto.
		FrmMetadataEditorSettings frmMetadataEditorSettings = new FrmMetadataEditorSettings(applicationSettings.MetadataSettings, service);
		frmMetadataEditorSettings.Caption = Text;
		return frmMetadataEditorSettings;
	}
}
